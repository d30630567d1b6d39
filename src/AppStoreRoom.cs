/*
 * Runs a store-room menu with one cat item cloned from a template row. A click takes either the
 * hyperbit path or the in-app purchase path, and both reach OnCatPurchased. That method saves
 * ownership, refreshes the row and coin bonuses, then offers a switch into the upgrades app. On
 * each enable the row's price is refreshed from the store's product details.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class AppStoreRoom : AppBase
{
	public static AppStoreRoom Instance;

	public GameObject goMenuItem;
	public UIGrid     gridMenu;

	private List<MenuItemStoreRoom> lMenuItems = new List<MenuItemStoreRoom>();

	public override void OnEnable()
	{
		base.OnEnable();
		UpdateItems();
	}

	public override void Init()
	{
		base.Init();
		Instance = this;

		// The template is cloned under the grid, then hidden, so only the clone shows;
		// repositionNow makes the grid lay out the new child.
		MenuItemStoreRoom mi = QuameFen.ProperClone(goMenuItem, gridMenu.transform).GetComponent<MenuItemStoreRoom>();
		mi.SetItem(StoreRoomItem.Cat);
		lMenuItems.Add(mi);
		goMenuItem.SetActive(false);
		gridMenu.repositionNow = true;
	}

	public void ClickedHb(object item)
	{
		MenuItemStoreRoom mi = (MenuItemStoreRoom) item;
		if (mi.isOwned) { return; }

		StoreRoomItem type = mi.type;
		switch (type)
		{
			case StoreRoomItem.Cat:
				BuyCatHb(mi);
				break;
		}
	}

	public void ClickedIAP(object item)
	{
		MenuItemStoreRoom mi = (MenuItemStoreRoom) item;
		// An owned cat turns the IAP button into a shortcut to the cat in AppUpgrades rather than
		// a second purchase.
		if (mi.isOwned)
		{
			AppUpgrades.Instance.ExternalSwitchOld(AppUpgrades.ExternalItemType.cat);
			mi.UpdateItem();
			return;
		}

		StoreRoomItem type = mi.type;
		switch (type)
		{
			case StoreRoomItem.Cat:
				BuyCatIAP(mi);
				break;
		}
	}

	private void BuyCatHb(MenuItemStoreRoom mi)
	{
		// The check runs before the spend, and either one failing returns with nothing granted.
		if (!PanelMain.Instance.HyperbitCheck(mi.Hyperbits, true, IAPSource.BuyCat))
		{
			return;
		}

		if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.Cat, mi.Hyperbits, true, mi.LabelPriceHb.gameObject))
		{
			return;
		}

		OnCatPurchased();
	}

	private void BuyCatIAP(MenuItemStoreRoom mi)
	{
		if (GameVars.Instance.DebugIAPDisabled)
		{
			PopupWindow.Instance.ShowIAPDisabled();
			return;
		}

		if (GameVars.Instance.DebugIAPFree)
		{
			string b = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", mi.Name.text);
			PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", b, string.Empty, "NO", string.Empty, "YES!", delegate(int btnID, string btn) {
				// Only callback id 3 grants the cat; any other button closes the popup with no
				// effect.
				if (btnID == 3)
				{
					OnCatPurchased();
				}
			},
			string.Empty, string.Empty, string.Empty);
			return;
		}

		// Nothing is granted here; OnCatPurchased is public and is the shared grant step.
		MyUnityIAP.PurchaseSku(IAPsku.Sku_Cat, IAPSource.none, false);
	}

	public void OnCatPurchased()
	{
		// This guard makes repeat calls do nothing, so a duplicate grant neither saves again nor
		// shows the popup twice.
		if (PanelMain.Instance._IAPCat)
		{
			return;
		}

		MySettings.Save(SaveKeys.IAPCat, true);
		PanelMain.Instance._IAPCat = true;
		UpdateItem(StoreRoomItem.Cat);
		PanelMain.Instance.UpdateCoinBonuses();

		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "You now own a cat and added a permanent 5% coin earning bonus!\n\nCheck Stats for more info.", string.Empty, string.Empty, "OK!", string.Empty,
			(btnID, btnStr) =>
		{
			// The switch runs only if this app is still shown when the popup closes.
			if (gameObject.activeInHierarchy)
			{
				AppUpgrades.Instance.ExternalSwitchOld(AppUpgrades.ExternalItemType.cat);
			}
		},
		string.Empty, string.Empty, string.Empty);
	}

	private void UpdateItem(StoreRoomItem type)
	{
		foreach (MenuItemStoreRoom mi in lMenuItems)
		{
			if (mi.type == type)
			{
				mi.UpdateItem();
				break;
			}
		}
	}

	private void UpdateItems()
	{
		foreach (MenuItemStoreRoom mi in lMenuItems)
		{
			Product p = MyUnityIAP.GetItemDetails(mi.sku);
			if (p != null && !string.IsNullOrEmpty(p.metadata.localizedPriceString))
			{
				mi.SetPrice(p.metadata.localizedPriceString);
			}
			else
			{
				mi.UpdateItem();
			}
			// The loop stops after its first item, so only that entry gets a price or a refresh.
			break;
		}
	}
}
