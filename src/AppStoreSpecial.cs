/*
 * Builds the special-event store page from upgrade database entries whose level equals a special
 * event ID. For each visible event it inserts one made-up header entry, then sorts and clones menu
 * rows. Static dictionaries hold each event's lock and visible flags, and a missing key reads as
 * false. UpdateUpgradeItems copies the lock flags onto each row's isUnlocked, with the Arcade lock
 * taken from the welcome-bundle purchase flag. Clicks on locked rows spend hyperbits; clicks on
 * unlocked rows go to AppUpgrades.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppStoreSpecial : AppBase
{
	public enum SpecialEventID
	{
		None             = -999999,
		Arcade           = -1000000,
	}

	public enum WBSpeechTypes
	{
		None = 0,
		BundleBought,
	}

	public static SpecialEventID recentEventID = SpecialEventID.Arcade;

	public static SpecialEventID _CurrentSpecialEventID = SpecialEventID.None;
	public static List<SpecialEventID> _AllSpecialEventIDs = new List<SpecialEventID> {
																							 SpecialEventID.Arcade,
	};

	private static Dictionary<SpecialEventID, bool> lockStates = new Dictionary<SpecialEventID, bool>();
	private static Dictionary<SpecialEventID, bool> visableStates = new Dictionary<SpecialEventID, bool>();

	/// <summary>
	/// Adds the key or overwrites it. An event never set reads back as false from
	/// GetEventLockState, so it counts as not bought.
	/// </summary>
	public static void SetEventLockState(SpecialEventID specialEventID, bool state)
	{
		if (!lockStates.ContainsKey(specialEventID))
		{
			lockStates.Add(specialEventID, state);
		}
		else
		{
			lockStates[specialEventID] = state;
		}
	}

	public static void SetEventVisibleState(SpecialEventID specialEventID, bool state)
	{
		if (!visableStates.ContainsKey(specialEventID))
		{
			visableStates.Add(specialEventID, state);
		}
		else
		{
			visableStates[specialEventID] = state;
		}
	}

	/// <summary>
	/// IDs with no stored value give false, and nothing is added.
	/// </summary>
	public static bool GetEventLockState(SpecialEventID specialEventID)
	{
		if (!lockStates.ContainsKey(specialEventID))
		{
			return false;
		}

		return lockStates[specialEventID];
	}

	public static bool GetEventVisibleState(SpecialEventID specialEventID)
	{
		if (!visableStates.ContainsKey(specialEventID))
		{
			return false;
		}

		return visableStates[specialEventID];
	}
	
	public	static AppStoreSpecial 						Instance;
	
	public	UnityEngine.GameObject			goMenuItem;
	public	UIGrid							gridMenu;
	public	UILabel							labelInfo;
	private List<MenuItemUpgrades> menuItems = new List<MenuItemUpgrades>();
	
	public	override	void OnEnable()
	{		
		// Returning before base.OnEnable means neither the base logic nor the sort runs until the
		// database is ready. The new-items flag is cleared only on such a full visit.
		if (!GameDB.isReady) { return; }

		base.OnEnable();

		ResortList();

		MySettings.Save(SaveKeys.specialEventNewItems, false);
	}

	private void ResortList()
	{
		// false sorts before true, so the order is: event level ascending, the header first,
		// unlocked rows before locked ones, then by name. Example: within Arcade you get the
		// header, then the unlocked items A–Z, then the locked items A–Z.
		menuItems = menuItems.OrderBy(c => c.ue.level).ThenBy(c => !c.ue.isHeaderItem).ThenBy(c => !c.ue.isUnlocked).ThenBy(c => c.ue.name).ToList();
		int index = 0;
		foreach (MenuItemUpgrades item in menuItems)
		{
			// index+=1 yields the new value, so the first row is named 001 here, whereas
			// CreateItemList numbers from 000.
			item.gameObject.name = string.Format("Special_Event_Item {0:d3} - {1}", index+=1, item.ue.name);
		}
		gridMenu.repositionNow = true;
	}

	public static string GetFriendlyEventName(SpecialEventID specialEventID)
	{
		switch (specialEventID)
		{
			case SpecialEventID.Arcade:
				return GameDB.Misc_GetString("WB01_RoomPack");
			default:
				break;
		}

		// Any ID without a case gets this generic title.
		return "Special Event";
	}

	public	override	void Init()
	{
		base.Init();

		Instance = this;

		CreateItemList();
	}
	
	public void OnEraChange()
	{
		// Each row is also removed from its entry's menuItems list so that the entry keeps no link
		// to a destroyed object.
		foreach (MenuItemUpgrades item in menuItems)
		{
			Destroy(item.gameObject);
			item.ue.menuItems.Remove(item);
		}

		menuItems.Clear();
		uiScrollView.ResetPosition();
		CreateItemList();
		uiScrollView.ResetPosition();

		WelcomeBundleManager.Instance.Init();
	}

	private void CreateItemList()
	{
		// The flag counts as set if it was saved, or if Welcome Bundle 1 is the bundle now
		// offered, or if it was bought. Any one of these makes the Arcade event visible. Nothing
		// here sets visibility back to false.
		bool hasPresentedWelcomeBundle1 = MySettings.Load(SaveKeys.presentedWelcomeBundle1, false);
		if (!hasPresentedWelcomeBundle1)
		{
			if (AppStoreBundle.bundleAvailable == WelcomeBundleManager.SpecialBundles.WelcomeBundle1)
			{
				hasPresentedWelcomeBundle1 = true;
			}
			else
			{
				if (MySettings.Load(SaveKeys.IAPWelcomeBundle1, false))
				{
					hasPresentedWelcomeBundle1 = true;
				}
			}
		}

		//Fix for already bought or already have a WB1 bundle and has seen the bundle active before but new room pack code to address this issue
		if (hasPresentedWelcomeBundle1)
		{
			SetEventVisibleState(SpecialEventID.Arcade, true);
		}

		GameObject go;
		MenuItemUpgrades mi;
		int iIndex = 0;
		List<UpgradeEntry> lEntries = PanelMain.Instance._ControllerGameDB._dbUpgrade;
	
		// The template is made active so that clones start active; it is hidden again after the
		// loop.
		goMenuItem.SetActive(true);

		List<UpgradeEntry> tempEntries = new List<UpgradeEntry>();
		List<int> eventIDsAssigned = new List<int>();

		foreach (UpgradeEntry entry in lEntries)
		{
			if (!_AllSpecialEventIDs.Contains((SpecialEventID)entry.level))
			{
				continue; //not a special event
			}

			//Add header items.
			if (GetEventVisibleState((SpecialEventID)entry.level))
			{
				// Many entries share one event level, so eventIDsAssigned lets only the first one
				// create the header. The header's row is built from fixed strings plus the event
				// level.
				if (!eventIDsAssigned.Contains(entry.level))
				{
					eventIDsAssigned.Add(entry.level);
					UpgradeEntry ueNew = new UpgradeEntry();
					ueNew.level = entry.level;
					ueNew.name = GetFriendlyEventName((SpecialEventID)entry.level);
					ueNew.isHeaderItem = true;
					ueNew.row = new Google2u.DB_RoomUpgradesRow("ID_HDR", "-1", "0", entry.level.ToString(), ueNew.name, "Header", string.Empty, "0", string.Empty, "0", "0", "0", "0", string.Empty, string.Empty, string.Empty, string.Empty);
					tempEntries.Add(ueNew);
				}
			}

			//Add special event items.
			if (GetEventVisibleState((SpecialEventID)entry.level))
			{
				tempEntries.Add(entry);
			}
		}

		// In the shown callers menuItems is empty at this point, so this call's effect is to
		// refresh the Arcade lock state.
		UpdateUpgradeItems();

		//Sort and create special event items.
		tempEntries = tempEntries.OrderBy(c => c.level).ThenBy(c => !c.isHeaderItem).ThenBy(c => !c.isUnlocked).ThenBy(c => c.name).ToList();
		foreach (UpgradeEntry entry in tempEntries)
		{
			go = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
			// These names are temporary; ResortList renames every row after sorting.
			go.name = string.Format("Special_Event_Item {0:d3} - {1}", iIndex, entry.name);
			mi = go.GetComponent<MenuItemUpgrades>();

			menuItems.Add(mi);

			mi.storeType = MenuItemUpgrades.StoreType.SpecialEvent;
			mi.isUnlockItem = false;
			mi.SetEntry(entry);
			iIndex++;
		}

		goMenuItem.SetActive(false);
		// The info label shows only when no row was made, for example when no event is visible.
		labelInfo.gameObject.SetActive(menuItems.Count == 0);

		ResortList();
		UpdateUpgradeItems();
	}

	/// <summary>
	/// Only non-header rows of recentEventID count. Example: 5 such rows with 2 unlocked returns 3
	/// and sets itemsTotal to 5.
	/// </summary>
	public int CurrentEvent_LockedItemsLeft(out int itemsTotal)
	{
		int hitCount = 0;
		itemsTotal = 0;
		foreach (MenuItemUpgrades menuItem in menuItems)
		{
			if (menuItem.ue.isHeaderItem)
			{
				continue;
			}

			if (menuItem.ue.level != (int)AppStoreSpecial.recentEventID)
			{
				continue;
			}

			itemsTotal++;

			if (!menuItem.ue.isUnlocked)
			{
				hitCount++;
			}
		}

		return hitCount;
	}

	public void CheckNewItemsAlert()
	{
		bool specialEventNewItems = MySettings.Load(SaveKeys.specialEventNewItems, false);
		if (!specialEventNewItems)
		{
			return;
		}

		BadgeEnable(true);
	}

	public override	void BadgeEnable(bool enable)
	{
		base.BadgeEnable(enable);

		// Enabling also lights the parent AppStore badge; disabling leaves that badge as it is.
		if (enable)
		{
			AppStore.Instance.BadgeEnable(enable);
		}
	}

	public override	void Clicked(object item)
	{
		base.Clicked(item);

		MenuItemUpgrades mi = (MenuItemUpgrades) item;

		if (false == mi.ue.isUnlocked)
		{
			BuyItem(mi);
		}
		else	//switch appropriate upgrade item
		{
			AppUpgrades.Instance.Clicked(item);
			UpdateUpgradeItems();
		}
	}

	private void BuyItem(MenuItemUpgrades mi)
	{
		// The cost comes from the entry's row. A failed check or spend returns before the unlock.
		if (!PanelMain.Instance.HyperbitCheck(mi.ue.row._HbCost, true, IAPSource.BuyEventItem))
		{
			return;
		}

		if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.EventItem, mi.ue.row._HbCost, true, mi.LabelHB.gameObject))
		{
			return;
		}

		OnItemPurchased(mi);
	}

	public void OnItemPurchased(MenuItemUpgrades mi)
	{
		// The unlock is set before the refresh and the save, so both see the new state; coin
		// bonuses are then recomputed.
		mi.ue.isUnlocked = true;
		mi.UpdateItem();
		mi.ue.Save();

		PanelMain.Instance.UpdateCoinBonuses();
	}

	public void UpdateUpgradeItems()
	{
		//we use unlock state as an event bought flag
		SetEventLockState(SpecialEventID.Arcade, PanelMain.Instance._IAPWelcomeBundle1);

		foreach (MenuItemUpgrades menuItem in menuItems)
		{
			// Rows with _Era2 of 0 or equal to the current era take the event's lock state; rows
			// for any other era are locked.
			if (menuItem.ue.row._Era2 == 0 || menuItem.ue.row._Era2 == (int)EraManager.currentEra)
			{
				menuItem.ue.isUnlocked = true;
				menuItem.ue.isUnlocked = GetEventLockState((SpecialEventID)menuItem.ue.level);
			}
			else
			{
				menuItem.ue.isUnlocked = false;
			}
		}
	}

	/// <summary>
	/// Unlike OnEraChange, this does not re-run WelcomeBundleManager.Init, and it applies
	/// UpdateUpgradeItems once more after the rebuild.
	/// </summary>
	public void RecreateUpgradeItems()
	{
		foreach (MenuItemUpgrades item in menuItems)
		{
			Destroy(item.gameObject);
			item.ue.menuItems.Remove(item);
		}

		menuItems.Clear();
		uiScrollView.ResetPosition();
		CreateItemList();
		UpdateUpgradeItems();
		uiScrollView.ResetPosition();
	}

	public void SpawnAllOfEventType(SpecialEventID specialEventID)
	{
		uiScrollView.ResetPosition();
		RecreateUpgradeItems();
		uiScrollView.ResetPosition();

		foreach (MenuItemUpgrades menuItem in menuItems)
		{
			if (menuItem.ue.isHeaderItem)
			{
				continue;
			}

			// This filter uses row._Level, while other methods here use ue.level; header rows are
			// skipped before this check either way.
			if (menuItem.ue.row._Level != (int)specialEventID)
			{
				continue;
			}

			if (menuItem.ue.isActive)
			{
				continue;
			}

			AppUpgrades.Instance.SwitchItem(menuItem.ue, false, false);
		}

		//don't forget the megaphone because we need it
		foreach(UpgradeEntry entry in GameDB.Instance._dbUpgrade)
		{
			// Every entry with this _ID2 is switched, with no isActive check, unlike the loop
			// above.
			if (entry.row._ID2 == 16)
			{
				AppUpgrades.Instance.SwitchItem(entry, false, false);
			}
		}
	}

	public void SpecialSpeech(WBSpeechTypes type, int eventNumber)
	{
		// Example: eventNumber 1 with BundleBought gives the key "WB01_BundleBought". A key with
		// no row shows the fallback text.
		string strSpecial = string.Format("WB{0:D2}_{1}", eventNumber, type.ToString());
		string strSpecialCaptionedLine = "NO LINE FOUND";
		if (GameDB.Misc_GetRow(strSpecial) != null)
		{
			strSpecialCaptionedLine = GameDB.Misc_GetString(strSpecial);
		}
		SpeechBubble.Show(strSpecialCaptionedLine, 0f, false, null);
	}
}
