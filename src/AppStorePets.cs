/*
 * Runs the Pets tab of the phone store, listing upgrade entries in the Pet slot as unlockable menu
 * items. CreateItemList clones one item per pet and loads each entry's save state; Winky stays
 * hidden until the welcome bundle purchase flag is saved. ResortList adds an AZ_ name prefix to
 * unlocked or paid pets and then repositions the grid. Pets are unlocked by a Hyperbit purchase
 * through Clicked, by the cat in-app purchase, or by UnlockPet, which can show a popup offering to
 * open this store. The cat also has a separate saved flag, mirrored in PanelMain._IAPCat, and each
 * unlocked pet adds its unlockBonus to GetUnlockedBonus.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AppStorePets : AppBase
{
    /// <summary>
    /// These values match the _ID2 column of pet rows; every lookup compares against that column,
    /// not the list position.
    /// </summary>
    public enum PetIDs
    {
        Dog = 1,
        Cat = 2,
        Chinchilla = 3,
        TRex = 4,
        BlingBot = 5,
        Android = 6,
        Hedo = 7,
        MiniTM = 8,
        Winky = 16
    }

    // Instance variables
    public static AppStorePets Instance;

    // REFERENCES =====================

    #region REFERENCES

    #endregion

    public GameObject goMenuItem;
    public UIGrid gridMenu;

    List<MenuItemUpgrades> menuItems = new List<MenuItemUpgrades>();

    public override void OnEnable()
    {
        if (!GameDB.isReady)
            return;
            
        base.OnEnable();

        ResortList();

        MyAnalytics.DesignEvent("UI:Store:Pets");
    }

    void ResortList()
    {
        // Float the unlocked items to the top
        foreach (MenuItemUpgrades m in menuItems)
        {
            // A pet is tagged if it is unlocked or has a price above zero, even when still locked.
            // The StartsWith check keeps the prefix from stacking on repeated calls.
            if (m.ue.isUnlocked || m.ue.row._HbCost > 0)
            {
                if (!m.gameObject.name.StartsWith("AZ_"))
                {
                    m.gameObject.name = "AZ_" + m.gameObject.name;
                }
            }
        }

        gridMenu.repositionNow = true;
    }


    public override void Init()
    {
        base.Init();
        Instance = this;

        CreateItemList();

        // Check if we have a save key - sometimes cat in not unlocked
        if (PanelMain.Instance._IAPCat)
        {
            // Passing true makes the unlock silent, so no sound or popup plays during Init;
            // UnlockPet does nothing if the cat is already unlocked.
            UnlockPet(AppStorePets.PetIDs.Cat, true);
        }
    }

    public void OnEraChange()
    {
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

    /// <summary>
    /// Sums unlockBonus over unlocked pets; returns 0 when none are unlocked or when the list has
    /// not been built yet.
    /// </summary>
    public double GetUnlockedBonus()
    {
        double bonus = 0;
        foreach (MenuItemUpgrades m in menuItems)
        {
            if (m.ue.isUnlocked)
            {
                bonus += m.ue.unlockBonus;
            }
        }
        return bonus;
    }

    public bool UnlockPet(PetIDs id, bool bSilent = false)
    {
        foreach (MenuItemUpgrades m in menuItems)
        {
            // Unlocks only the first locked pet with this ID; if the pet is already unlocked or
            // not listed, the method returns false without side effects.
            if (m.ue.row._ID2 == (int)id && !m.ue.isUnlocked)
            {
                m.ue.isUnlocked = true;
                m.ue.Save();

                // This can happen at first startup
                if (gameObject.activeInHierarchy)
                {
                    // Resorting is skipped while this app is inactive; OnEnable resorts anyway
                    // when the app opens.
                    ResortList();
                }

                if (bSilent)
                    return true;

                // Queue Popup
                SoundManager.PlaySound(SoundName.fanfare2, 1, 1);
                PopupWindow.Instance.Show(PopupWindowStyle.RoomUpgrade, "UNLOCKED PET",
                    "Congratulations!!! You have unlocked a new pet:" +
                    "\n[00FF00]" + m.ue.name + "[FFFFFF]" +
                    "\n\nYou can now SWITCH to it from the Pet Store!",
                    m.ue.icon,
                    "BACK", String.Empty, "GO!",
                    (btnID, result) =>
                    {
                        if (btnID == 3)
                        {
                            // Started on PanelMain, so the wait for the popup to close does not
                            // depend on this app's object being active.
                            PanelMain.Instance.StartCoroutine( OpenPetStoreCR() );
                        }
                    },
                    String.Empty, String.Empty, String.Empty);
                
                return true;
            }
        }
        return false;
    }

    IEnumerator OpenPetStoreCR()
    {
        // Polls once per frame until the unlock popup is no longer visible before switching apps.
        while (PopupWindow.Instance.isVisible)
        {
            yield return new WaitForEndOfFrame();
        }

        SmartPhone.Instance.OpenExternalApp(BBAppSelection.StorePets, -1, null, false);

        yield break;
    }

    public void CreateItemList()
    {
        GameObject g;
        MenuItemUpgrades mi;
        int iCount = 0;

        List<UpgradeEntry> dbUpgradeEntries = PanelMain.Instance._ControllerGameDB._dbUpgrade;

        goMenuItem.SetActive(true);

        List<UpgradeEntry> items = new List<UpgradeEntry>();
        foreach (UpgradeEntry ue in dbUpgradeEntries)
        {
            if (ue.slot != UpgradeSlot.Pet)
                continue;

            // Winky is only listed once the welcome bundle has been purchased
            if (ue.row._ID2 == (int)AppStorePets.PetIDs.Winky && !MySettings.Load(SaveKeys.IAPWelcomeBundle1, false))
            {
                continue;
            }

            items.Add(ue);
        }


        foreach (UpgradeEntry ue in items)
        {
            g = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
            g.name = string.Format("Unlock_Item {0:d3}", iCount);
            mi = g.GetComponent<MenuItemUpgrades>();
            menuItems.Add(mi);
            mi.storeType = MenuItemUpgrades.StoreType.Pet;
            mi.isUnlockItem = true;
            mi.SetEntry(ue);
            // The save state is loaded here, so the ResortList call below sees each pet's saved
            // unlock status.
            PanelMain.Instance.SettingsDBLoadUpgrade(ue);
            iCount++;
        }

        goMenuItem.SetActive(false);

        // Sort
        ResortList();
    }

    #region EVENTS

    public override void Clicked(object item)
    {
        // Pass the event onto our parent (show info)... If the item is already unlocked, then do stuff
        base.Clicked(item);
        MenuItemUpgrades mi = (MenuItemUpgrades)item;
        // Only locked pets with a price go to purchase; free locked pets and unlocked pets are
        // handed on to AppUpgrades.
        if (!mi.ue.isUnlocked && (mi.ue.row._HbCost > 0))
        {
            BuyPet(mi);
        }
        else
        {
            AppUpgrades.Instance.Clicked(item);
        }
    }

    public void OnCatIAPPurchased()
    {
        MenuItemUpgrades mi = GetItemByID(PetIDs.Cat);

        OnPetPurchased(mi);
    }

    void BuyPet(MenuItemUpgrades mi)
    {
        // Unlike event items, the price here comes from the pet's own row.
        if (!PanelMain.Instance.HyperbitCheck(mi.ue.row._HbCost, true, IAPSource.BuyPet))
            return;

        if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.Pet, mi.ue.row._HbCost, true, mi.LabelHB.gameObject))
        {
            return;
        }

        // Purchase it!
        OnPetPurchased(mi);
    }

    public void OnPetPurchased(MenuItemUpgrades mi)
    {
        // Award the item
        if (mi.ue.row._ID2 == (int)AppStorePets.PetIDs.Cat)
        {
            // If the cat is already flagged as purchased, the method returns before touching the
            // entry, so the flag, save and bonus update happen once.
            if (PanelMain.Instance._IAPCat)
                return;

            MySettings.Save(SaveKeys.IAPCat, true);
            PanelMain.Instance._IAPCat = true;
        }

        mi.ue.isUnlocked = true;
        mi.ue.Save();

        // Resort items
        ResortList();
        PanelMain.Instance.UpdateCoinBonuses();
    }

    /// <summary>
    /// Reverses an unlock for testing: clears the cat flag when needed, relocks and saves the
    /// entry, and strips the AZ_ prefix so ResortList tags the item by its new state.
    /// </summary>
    public void Debug_LockPet(PetIDs petID)
    {
        if (petID == PetIDs.Cat)
        {
            PanelMain.Instance._IAPCat = false;
            MySettings.Save(SaveKeys.IAPCat, false);
        }

        MenuItemUpgrades mi = GetItemByID(petID);
        mi.ue.isUnlocked = false;
        mi.ue.Save();
        
        mi.gameObject.name = mi.gameObject.name.Replace("AZ_", string.Empty);

        ResortList();

        PanelMain.Instance.UpdateCoinBonuses();
    }

    /// <summary>
    /// Refreshes only the first menu item whose row _ID2 matches the ID.
    /// </summary>
    void UpdateItemByID(PetIDs petID)
    {
        foreach (MenuItemUpgrades m in menuItems)
        {
            if (m.ue.row._ID2 == (int)petID)
            {
                m.UpdateItem();
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first menu item whose row _ID2 matches the ID, or null when none does.
    /// </summary>
    MenuItemUpgrades GetItemByID(PetIDs petID)
    {
        foreach (MenuItemUpgrades m in menuItems)
        {
            if (m.ue.row._ID2 == (int)petID)
            {
                return m;
            }
        }
        return null;
    }

    #endregion

}
