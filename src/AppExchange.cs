/*
 * A phone app screen that lists six fixed exchange offers, each turning hyperbits into coins. Init
 * builds the list, and OnEnable may show a one-time intro or a closed notice. Clicked checks the
 * hyperbit balance and the coin cap, spends the hyperbits and spawns the coins.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class AppExchange : AppBase
{
	public static AppExchange Instance;
	public GameObject goMenuItem;
	public UIGrid gridMenu;
	public UILabel LabelTitle;

	List<StoreExchangeItem> lItems = new List<StoreExchangeItem>();
	
	public AppExchange()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		
		// Watch for weird stuff
		if (PanelMain.Instance == null || SmartPhone.Instance == null){
			return;
		}


		// NOTE: This is here in case they copy save file from an employee with lots of coins
		if (PanelMain.Instance._biPassiveBTCBase == 0 && SmartPhone.Instance.isPhoneOpen){
			
				PopupWindow.Instance.Show( 
					PopupWindowStyle.Phone, 
					"CLOSED",
					"Please come back after you have bought some investments.",
					"","",
					"OK!" , "" , delegate(int id , string result){
						SmartPhone.Instance.Click_Home();
					});
			return;

		}
		
		// A stored value of 1, also the default when nothing is saved, means the intro hasn't been
		// seen. Saving 0 means it shows only once.
		if ( SmartPhone.Instance.isPhoneOpen && MySettings.LoadMigratePP( "ExchangeFirstOpen" , SaveKeys.exchangeFirstOpen , 1 ) == 1 ){
			MySettings.Save(SaveKeys.exchangeFirstOpen , 0);
			PopupWindow.Instance.Show(
				PopupWindowStyle.Phone,
				"EXCHANGE RATES",
				"The exchange rates grow with your investments.\n\nAlways check back here for current rates!",
				"","",
				"OK!" , "" , delegate(int id , string result){});
			return;
		}
	}
	
	
	public override void Init()
	{
		base.Init();
		
		Instance = this;

		lItems.Add( StoreExchangeItem.Hb1 );
		lItems.Add( StoreExchangeItem.Hb5 );
		lItems.Add( StoreExchangeItem.Hb10 );
		lItems.Add( StoreExchangeItem.Hb25 );
		lItems.Add( StoreExchangeItem.Hb50 );
		lItems.Add( StoreExchangeItem.Hb100 );

		int index = 0;
		GameObject goClone;
		MenuItemStoreExchange mCode;
		foreach (StoreExchangeItem item in lItems){
			// The first offer reuses the template object itself and the rest are clones parented
			// to the grid. Names are zero-padded, for example "StoreExchange_Item 003".
			if (index == 0){
				goClone = goMenuItem;
			}else{
				goClone = goMenuItem.ProperClone(gridMenu.transform); // new NGUI
			}
			goClone.name = string.Format("StoreExchange_Item {0:d3}" , index);
			mCode = goClone.GetComponent<MenuItemStoreExchange>();
			mCode.SetItem(item);
			index++;
		}
		
		gridMenu.repositionNow = true;
		
	}
	
	
	public override void Clicked(object item)
	{
		base.Clicked( item );
		
		// The cast throws InvalidCastException if the clicked item isn't a MenuItemStoreExchange.
		MenuItemStoreExchange mst = (MenuItemStoreExchange)item;
		
		// Making sure
		if (!PanelMain.Instance.HyperbitCheck(mst.Hyperbits,true , IAPSource.StandardSpin)){
			return;
		}
		
		// The cap check comes before spending, so no hyperbits are taken when the balance is
		// already at the maximum.
		if (PanelMain.Instance._currentBTC >= PanelMain.Instance._biBiggestNumberInGame){
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "MAX BALANCE" ,  "You are currently at the max game balance." );
			return;
		}
		
		
		// Coins spawn only when HyperbitSpend returns true.
		if (PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.Exchange , mst.Hyperbits , false , mst.LabelPriceHb.gameObject )){
			PanelMain.Instance.SpawnCoin( 
				CoinSourceType.Exchange, 
				PanelMain.SpawnMode.spawnCoinValue, 
				0 , 
				LabelTitle.gameObject , 
				mst.biValue , 
				true);
		}
		
	}

}
