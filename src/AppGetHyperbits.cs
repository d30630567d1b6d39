/*
 * Runs the phone's hyperbit purchase screen. Init clones one MenuItemStoreHyperbits row per pack
 * from the template into gridMenu, and each OnEnable overwrites the row prices with the store's
 * localized price strings. Clicked blocks the purchase, fakes it through a debug popup, or hands
 * the row's sku to MyUnityIAP. OnPurchaseSucceded turns a sku into a hyperbit count and either
 * adds it to the restore summary during first play or spawns it as coins.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.Purchasing;

public class AppGetHyperbits : AppBase
{
    public static AppGetHyperbits Instance;

	public GameObject goMenuItem;
	public UIGrid gridMenu;
	public UILabel LabelTitle;

    List<StoreHyberbitItem> lItems = new List<StoreHyberbitItem>();
	List<MenuItemStoreHyperbits> mItems = new List<MenuItemStoreHyperbits>();

	public override void OnEnable()
	{
		base.OnEnable();

		foreach (MenuItemStoreHyperbits mi in mItems)
		{
			Product upInfo = MyUnityIAP.GetItemDetails(mi.sku);
			// A row keeps the price it got from SetItem when the product is unknown or has an
			// empty price string.
			if (upInfo != null && !string.IsNullOrEmpty(upInfo.metadata.localizedPriceString))
			{
				mi.SetPrice(upInfo.metadata.localizedPriceString);
			}
		}

        MyAnalytics.DesignEvent("UI:Store:Hyperbits");
	}

	public override void Init()
	{
		base.Init();
        Instance = this;

        lItems.Add(StoreHyberbitItem.Hb50);
        lItems.Add(StoreHyberbitItem.Hb150);
        lItems.Add(StoreHyberbitItem.Hb350);
        lItems.Add(StoreHyberbitItem.Hb1000);
        lItems.Add(StoreHyberbitItem.Hb2200);
        lItems.Add(StoreHyberbitItem.Hb5000);

        int count = 0;
		GameObject go;
		MenuItemStoreHyperbits mi;
        foreach (StoreHyberbitItem item in lItems)
        {
            // The first pack reuses the template itself; the others are clones under the grid.
            if (count == 0)
            {
                go = goMenuItem;
            }
            else
            {
                go = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
            }

            go.name = string.Format("StoreGetHb_Item {0:d3}", count);
            mi = go.GetComponent<MenuItemStoreHyperbits>();
            mi.SetItem(item);
            count++;
            mItems.Add(mi);
        }

        gridMenu.repositionNow = true;
	}

	override public void Clicked(object item)
	{
		base.Clicked(item);
		MenuItemStoreHyperbits mi = (MenuItemStoreHyperbits)item;

        // Checked first, so a disabled flag wins over DebugIAPFree.
        if (GameVars.Instance.DebugIAPDisabled)
        {
            PopupWindow.Instance.ShowIAPDisabled();
            return;
        }

        if (GameVars.Instance.DebugIAPFree)
        {
            string msg = string.Format("Buy {0} Hyperbits?\n\nNOTE: IAP is free in this build.", mi.Hyperbits);
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!",
                (btnID, btn) =>
                {
                    if (btnID == 3)
                    {
                        // The free debug path calls the success handler directly, skipping
                        // MyUnityIAP.
                        OnPurchaseSucceded(mi.sku);
                    }
                });
        }
        else
        {
            MyUnityIAP.PurchaseSku(mi.sku, IAPSource.HbShop, false);
        }
	}

	public void OnPurchaseSucceded(IAPsku skuType)
    {
        // Stays 0 for any sku the switch does not list.
        long n = 0;

        switch (skuType)
        {
            case IAPsku.Sku_Hb50:
                n = 50;
                break;

            case IAPsku.Sku_Hb150:
                n = 150;
                break;

            case IAPsku.Sku_Hb250:
                n = 250;
                break;

            case IAPsku.Sku_Hb500:
                n = 500;
                break;

            case IAPsku.Sku_Hb1000:
                n = 1000;
                break;

            case IAPsku.Sku_Hb2200:
                n = 2200;
                break;

            case IAPsku.Sku_Hb5000:
                n = 5000;
                break;

            case IAPsku.Sku_Hb350:
                n = 350;
                break;
		}

        // Packs of 350 or more (350, 500, 1000, 2200, 5000) unlock BlingBot; 50, 150 and 250 do
        // not.
        if (n >= 350)
        {
            AppStorePets.Instance.UnlockPet(AppStorePets.PetIDs.BlingBot, false);
        }

        // During first play the pack is only recorded, e.g. "350 Hyperbits\n" appended to
        // RestoredList, and no coins are spawned here.
        if (PanelMain.Instance._isFirstPlay)
        {
			MyUnityIAP.RestoredList += string.Format("{0} Hyperbits\n", n);
            return;
        }

        // The coins spawn with LabelTitle's object passed as the origin.
        PanelMain.Instance.SpawnCoin(CoinSourceType.IAPPack, PanelMain.SpawnMode.spawnHyperbit, n, LabelTitle.gameObject);
    }
}
