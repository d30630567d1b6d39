/*
 * Builds and runs the Events tab of the phone store, whose items are upgrade database entries with
 * an EventID value in their level field. CreateItemList loads each matching entry's save state,
 * unlocks free items of the current event, raises a new-items flag, adds one generated header
 * entry per event, then sorts the entries and clones a menu item for each. OnEnable re-sorts the
 * list and clears the saved flag, which CheckNewItemsAlert reads to light the badge. Locked items
 * are bought with Hyperbits through Clicked, while CurrentEvent_RandomUnlock grants a random
 * locked item of _CurrentEventID and can open this app once its popup closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class AppStoreEvents : AppBase
{

    // Instance variables
    public static AppStoreEvents Instance;

    /// <summary>
    /// These values are stored in UpgradeEntry.level and cast back, so an entry belongs to an event
    /// when its level equals one of them; Start and Christmas2015 are the same value, -500.
    /// </summary>
    public enum EventID
    {
        Start = -500,
        Christmas2015 = Start,
        Valentines2016 = -501,
        Easter2016 = -502,
        Christmas2016 = -503,
        Halloween2017 = -504,
        Christmas2017 = -505,
        Summerfest2018 = -506,
        Halloween2018 = -507,
        Christmas2018 = -508,
        Valentines2019 = -509,
        /// <summary>
        /// None (-700) is in none of the lists below, so it matches no entry.
        /// </summary>
        None = -700
    }

    /// <summary>
    /// While this is None, no entry matches the current event, so there is no auto-unlock, alert,
    /// or random unlock.
    /// </summary>
    public static EventID _CurrentEventID = EventID.None;
    /// <summary>
    /// Events whose entries this app lists; CreateItemList and GetNumberOfEventItems skip any entry
    /// whose level is not in this list.
    /// </summary>
    public static List<EventID> _AllEventIDs = new List<EventID>()
    {
        EventID.Start, 
        EventID.Valentines2016,
        EventID.Easter2016,
        EventID.Christmas2016,
        EventID.Halloween2017,
        EventID.Christmas2017,
        EventID.Summerfest2018,
        EventID.Halloween2018,
        EventID.Christmas2018,
        EventID.Valentines2019
    };
    public static List<EventID> _BoxItemEventIDs = new List<EventID>()
    {
        EventID.Valentines2016,
        EventID.Easter2016,
        EventID.Christmas2016,
        EventID.Halloween2017,
        EventID.Christmas2017,
        EventID.Summerfest2018,
        EventID.Halloween2018,
        EventID.Christmas2018,
        EventID.Valentines2019
    };
    public static List<EventID> _SnowEventIDs = new List<EventID>()
    {
        EventID.Start,
        EventID.Christmas2016,
        EventID.Christmas2017,
        EventID.Christmas2018,
    };


    // REFERENCES =====================

    #region REFERENCES

    #endregion

    public GameObject goMenuItem;
    public UIGrid gridMenu;
    public UILabel labelInfo;

    /// <summary>
    /// Menu items built by CreateItemList, header items included; ResortList reorders this list and
    /// renames the items.
    /// </summary>
    List<MenuItemUpgrades> menuItems = new List<MenuItemUpgrades>();

    public override void OnEnable()
    {
        if (!GameDB.isReady)
            return;

        base.OnEnable();

        ResortList();

        MyAnalytics.DesignEvent("UI:Store:Events");

        // Opening the app clears the saved new-items flag, so CheckNewItemsAlert will not light
        // the badge again until CreateItemList sets the flag once more.
        MySettings.Save(SaveKeys.eventNewItems, false);
    }

    void ResortList()
    {
        // Sort order is by event level ascending, then the header first (false sorts before true),
        // then unlocked before locked, then by name; because levels are negative, -509 comes
        // before -500.
        menuItems = menuItems.OrderBy(c => c.ue.level)
            .ThenBy(c => !c.ue.isHeaderItem)
            .ThenBy(c => !c.ue.isUnlocked)
            .ThenBy(c => c.ue.name)
            .ToList();

        int iCount2 = 0;
        foreach (MenuItemUpgrades m in menuItems)
        {
            // The prefix increment numbers items from 1 in sorted order, for example Event_Item
            // 001 for the first header.
            m.gameObject.name = string.Format("Event_Item {0:d3} - {1}", ++iCount2, m.ue.name);
        }
        gridMenu.repositionNow = true;
    }

    /// <summary>
    /// Any value without a case here, None included, falls back to the generic label Event.
    /// </summary>
    public static string GetFriendlyEventName(EventID eventID)
    {
        switch (eventID)
        {
            case EventID.Christmas2015: return "Christmas 2015";
            case EventID.Christmas2016: return "Christmas 2016";
            case EventID.Christmas2017: return "Christmas 2017";
            case EventID.Easter2016: return "Easter 2016";
            case EventID.Halloween2017: return "Halloween 2017";
            case EventID.Valentines2016: return "Valentines 2016";
            case EventID.Summerfest2018: return "Summerfest 2018";
            case EventID.Halloween2018: return "Halloween 2018";
            case EventID.Christmas2018: return "Christmas 2018";
            case EventID.Valentines2019: return "Valentines 2019";
            default: return "Event";
        }
    }

    public override void Init()
    {
        base.Init();
        Instance = this;

        CreateItemList();
	}

    public void OnEraChange()
    {
        // Each menu object is destroyed and also removed from its entry's menuItems list before
        // the rebuild, so the entry keeps no reference to it.
        foreach (MenuItemUpgrades mi in menuItems)
        {
            Destroy(mi.gameObject);
            mi.ue.menuItems.Remove(mi);
        }
        menuItems.Clear();
        uiScrollView.ResetPosition();
        CreateItemList();

        uiScrollView.ResetPosition();
    }

    void CreateItemList()
    {
        GameObject g;
        MenuItemUpgrades mi;
        int iCount = 0;
        List<UpgradeEntry> dbUpgradeEntries = PanelMain.Instance._ControllerGameDB._dbUpgrade;

        // The template is active only while clones are made from it, and is hidden again after the
        // loop.
        goMenuItem.SetActive(true);

        List<UpgradeEntry> items = new List<UpgradeEntry>();
        List<int> eventIDs = new List<int>();
        bool bNewItemAlert = false;

        foreach (UpgradeEntry ue in dbUpgradeEntries)
        {
            // Casting any int to the enum succeeds, so the list membership test is what filters
            // out entries that are not event items.
            if (!_AllEventIDs.Contains((EventID)ue.level))
                continue;

            // Check SAVE to see if it's unlocked already
            PanelMain.Instance.SettingsDBLoadUpgrade(ue);

            // Check for Event Item Alerts
            if (!ue.isUnlocked && ue.level == (int)_CurrentEventID)
            {
                // This applies only to locked entries of the current event. Free ones (cost 0) are
                // unlocked and saved outright; paid ones are marked as alerted once. Both cases
                // raise the new-items flag.
                if (ue.row._HbCost == 0)
                {
                    // if it's a free event item, then unlock it!
                    ue.isUnlocked = true;
                    bNewItemAlert = true;

                    PanelMain.Instance.SettingsDBSaveUpgrade(ue);
                   
                } else if (!ue.eventItemAlerted)
                {
                    ue.eventItemAlerted = true;
                    bNewItemAlert = true;

                    // Save it
                    PanelMain.Instance.SettingsDBSaveUpgrade(ue);
                }
                

            }

            // eventIDs records the levels that already have a header, so each event gets exactly
            // one header, created when its first entry is seen.
            if (!eventIDs.Contains(ue.level))
            {
                eventIDs.Add(ue.level);
                UpgradeEntry headerItem = new UpgradeEntry
                {
                    level = ue.level,
                    name = GetFriendlyEventName((EventID)ue.level),
                    isHeaderItem = true,
                    row = new Google2u.DB_RoomUpgradesRow("ID_HDR", "-1", "0", ue.level.ToString(), GetFriendlyEventName((EventID)ue.level), "Header", string.Empty, "0", string.Empty, "0", "0", "0", "0", string.Empty, string.Empty, string.Empty, string.Empty)
                };
                items.Add(headerItem);
            }

            items.Add(ue);
        }

        // Uses the same sort keys as ResortList, so clones are created in display order.
        items = items.OrderBy(c => c.level)
            .ThenBy(c => !c.isHeaderItem)
            .ThenBy(c => !c.isUnlocked)
            .ThenBy(c => c.name)
            .ToList();
     

        foreach (UpgradeEntry ue in items)
        {
            g = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
            g.name = string.Format("Event_Item {0:d3} - {1}", iCount, ue.name);
            mi = g.GetComponent<MenuItemUpgrades>();
            menuItems.Add(mi);
            mi.storeType = MenuItemUpgrades.StoreType.Event;
            mi.isUnlockItem = false;
            mi.SetEntry(ue);
            iCount++;
        }

        goMenuItem.SetActive(false);
        // The info label shows only when no menu items were created at all, headers included.
        labelInfo.gameObject.SetActive(menuItems.Count == 0);

        //// Sort
        ResortList();

        // The flag is only set here; it is cleared only by OnEnable.
        if (bNewItemAlert)
        {
            MySettings.Save(SaveKeys.eventNewItems, true);
        }
    }

    /// <summary>
    /// Counts unlocked event entries directly from the database after reloading each one's save
    /// state; headers are not database entries, so they are never counted.
    /// </summary>
    public int GetNumberOfEventItems()
    {
        int count = 0;
        List<UpgradeEntry> dbUpgradeEntries = PanelMain.Instance._ControllerGameDB._dbUpgrade;
        foreach (UpgradeEntry ue in dbUpgradeEntries)
        {
            if (!_AllEventIDs.Contains((EventID)ue.level))
                continue;

            // Check SAVE to see if it's unlocked already
            PanelMain.Instance.SettingsDBLoadUpgrade(ue);

            if (ue.isUnlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Reads only the built menu items, so it returns 0 before CreateItemList runs. Headers and
    /// items of other events are skipped. For example, 5 current-event items with 2 unlocked
    /// returns 3 and sets itemsTotal to 5.
    /// </summary>
    public int CurrentEvent_LockedItemsLeft(out int itemsTotal)
    {
        int itemsLocked = 0;
        itemsTotal = 0;

        foreach (MenuItemUpgrades m in menuItems)
        {
            if (m.ue.isHeaderItem)
                continue;

            if (m.ue.level != (int)_CurrentEventID)
                continue;

            itemsTotal++;

            if (!m.ue.isUnlocked)
            {
                itemsLocked++;
            }
        }

        return itemsLocked;
    }

    public void CurrentEvent_RandomUnlock()
    {
        List<UpgradeEntry> itemList = new List<UpgradeEntry>();
        int total = 0;
        int locked = 0;
        int unlocked = 0;
        foreach (MenuItemUpgrades m in menuItems)
        {
            if (m.ue.isHeaderItem)
                continue;
            if (m.ue.level != (int)_CurrentEventID)
                continue;

            if (!m.ue.isUnlocked)
            {
                itemList.Add(m.ue);
                locked++;
            }
            else
            {
                unlocked++;
            }

            total++;
        }

        // With nothing left locked, the method logs a warning and shows nothing.
        if (itemList.Count == 0)
        {
            D.LogW("AppStoreEvents.RandomUnlock - No Items Left");
            return;
        }

        UpgradeEntry u = itemList.PickRandom();
        u.isUnlocked = true;
        u.Save();

        // The counters are adjusted after the pick so the log and the analytics value include this
        // unlock; for example, 2 of 5 unlocked becomes Unlocked=3, Locked=2.
        unlocked++;
        locked--;

        D.Log("AppStoreEvents.RandomUnlock Total={0} Unlocked={1} Locked={2}", total, unlocked, locked);
        MyAnalytics.DesignEvent("Event:" + _CurrentEventID, unlocked);

        // News ticker
        NewsTicker.Instance.OnNewUnlock(u);

        // Sound
        SoundManager.PlaySound(SoundName.casino_bigwin, 1, 1);

        // Alert
        PopupWindow.Instance.Show(PopupWindowStyle.RoomUpgrade, "UNLOCKED EVENT ITEM",
            "Congratulations!!! You have unlocked a new item:" +
            "\n[00FF00]" + u.name + "[FFFFFF]" +
            "\n\nYou can now SWITCH to it from Store->Events App!",
            u.icon, 
            "BACK", String.Empty, "GO!", 
            (btnID, result) => {
                // Button 3 is GO!. The coroutine runs on PanelMain, so its wait does not depend on
                // this app's object being active.
                if (btnID == 3)
                {
                    PanelMain.Instance.StartCoroutine( OpenEventsAppCR() );
                }
            },
            String.Empty, String.Empty, String.Empty);
    }

    /// <summary>
    /// Waits one frame at a time until the popup is hidden, then opens the Events store app.
    /// </summary>
    IEnumerator OpenEventsAppCR()
    {
        while (PopupWindow.Instance.isVisible)
        {
            yield return new WaitForEndOfFrame();
        }

        SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreEvents);

        yield break;
    }

    public void CheckNewItemsAlert()
    {
        bool bNewItems = MySettings.Load(SaveKeys.eventNewItems, false);
        if (!bNewItems)
            return;

        BadgeEnable(true);
    }

    /// <summary>
    /// Enabling the badge also lights the parent store app's badge; disabling it leaves the parent
    /// badge as it is.
    /// </summary>
    public override void BadgeEnable(bool enable)
    {
        base.BadgeEnable(enable);

        if (enable)
        {
            AppStore.Instance.BadgeEnable(enable);
        }
    }

    #region EVENTS

    public override void Clicked(object item)
    {
        // Pass the event onto our parent (show info)... If the item is already unlocked, then do stuff
        base.Clicked(item);
        MenuItemUpgrades mi = (MenuItemUpgrades)item;
        // Locked items go to purchase; unlocked items are handed on to
        // AppUpgrades.Instance.Clicked.
        if (!mi.ue.isUnlocked)
        {
            BuyItem(mi);
        }
        else
        {
            AppUpgrades.Instance.Clicked(item);
        }
    }

    void BuyItem(MenuItemUpgrades mi)
    {
        // Every event item costs the fixed GameVars.HbEventItemCost rather than a per-row price;
        // both the check and the spend must succeed before the item is granted.
        if (!PanelMain.Instance.HyperbitCheck(GameVars.HbEventItemCost, true, IAPSource.BuyEventItem))
            return;

        if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.EventItem, GameVars.HbEventItemCost, true, mi.LabelHB.gameObject))
        {
            return;
        }

        // Purchase it!
        OnItemPurchased(mi);
    }

    /// <summary>
    /// Marks the entry unlocked, refreshes its menu item, saves the entry and recomputes the coin
    /// bonuses.
    /// </summary>
    public void OnItemPurchased(MenuItemUpgrades mi)
    {
        // Award the item
        mi.ue.isUnlocked = true;
        mi.UpdateItem();
        mi.ue.Save();

        PanelMain.Instance.UpdateCoinBonuses();
    }
    #endregion

}
