/*
 * Drives one row of the supercharge store. SetItem picks the row's title, description, icon and
 * either a hyperbit cost or a store SKU. UpdateItem then sets ownership labels and row visibility
 * from PanelMain's purchase flags. SetPrice stores the price string from the store and reruns
 * UpdateItem, so that price replaces the initial "N/A" wherever the item is not owned. Update runs
 * every frame and, while the TurboMiner buff or SpecialDelivery fast mode is running, swaps the
 * hyperbit button for a countdown or a boxes-left count.
 */
using System.Numerics;
using BigNum2;
using System;
using UnityEngine;

public class MenuItemStoreSupercharge : MenuItemBase
{
	/// <summary>
	/// LabelPrice is the text on the price button: the store price, OWNED!, the auto miner
	/// ENABLE/DISABLE toggle, or the live buff status written by Update.
	/// </summary>
	public UILabel LabelPrice;
	/// <summary>
	/// Receives the hyperbit cost only when SetItem finds Hyperbits above zero.
	/// </summary>
	public UILabel LabelPriceHb;
    /// <summary>
    /// goButtonPrice and goButtonHb are shown one at a time. SetItem shows goButtonHb for hyperbit
    /// items and goButtonPrice for store purchases, and Update swaps them while a buff is running.
    /// </summary>
    public GameObject goButtonPrice;
    public GameObject goButtonHb;
	public UILabel LabelName2;
	/// <summary>
	/// Its sprite is recoloured by SetAutoMinerButton once an auto miner tier is owned.
	/// </summary>
	public UIButton ButtonPrice;

	[System.NonSerialized]
	public StoreSuperchargeItem type;
	/// <summary>
	/// On a fresh row this is zero for store SKUs, which makes SetItem put PriceString on
	/// LabelPrice instead of a hyperbit cost.
	/// </summary>
	[System.NonSerialized]
	public int Hyperbits;
	/// <summary>
	/// Set by UpdateItem from PanelMain flags, only for the types that can be owned.
	/// </summary>
	[System.NonSerialized]
	public bool isOwned;
	[System.NonSerialized]
	public IAPsku sku;
	/// <summary>
	/// Windfall's coin reward, computed by SetWindfallValue.
	/// </summary>
	[System.NonSerialized]
	public BigInteger biValue  ;
	/// <summary>
	/// Shown until SetPrice supplies the store's price.
	/// </summary>
	string PriceString = "N/A";


    void Update()
    {
        switch (type)
        {
            case StoreSuperchargeItem.TurboMiner:
                // A positive finish time means TurboMiner is running. The remaining time is the
                // finish time minus Time.time: a finish at 130 with the clock at 100 gives a 30
                // second span, shown on the price button in place of the hyperbit button.
                if (PanelMain._timeBuffTurboMinerFinished > 0)
                {
                    float time = PanelMain._timeBuffTurboMinerFinished - Time.time;
                    System.TimeSpan t = TimeSpan.FromSeconds(time);
                    goButtonPrice.SetActive(true);
                    goButtonHb.SetActive(false);
                    LabelPrice.text =   string.Format("{0}", QuameFen.TimeSpanString(t));
                }
                else
                {
                    goButtonPrice.SetActive(false);
                    goButtonHb.SetActive(true);
                }
                break;

            case StoreSuperchargeItem.SpecialDelivery:
                // While fast auto mode is on, the price button shows the remaining box count, such
                // as "7 Left", until the mode ends and the hyperbit button returns.
                if (ShippingBox.isFastAutoMode)
                {
                    goButtonPrice.SetActive(true);
                    goButtonHb.SetActive(false);
                    LabelPrice.text = string.Format("{0} Left", ShippingBox.iFastModeBoxesLeft);
                }
                else
                {
                    goButtonPrice.SetActive(false);
                    goButtonHb.SetActive(true);
                }
                break;

            // Other types keep the buttons chosen by SetItem and UpdateItem.
            default:
                break;
        }

    }

	/// <summary>
	/// Configures the row for one item type and must run before UpdateItem, which branches on type
	/// and sku. LabelName2 is cleared first, so a type without a case is left with no title.
	/// </summary>
	public void SetItem(StoreSuperchargeItem _type)
	{
		type = _type;
		LabelName2.text = string.Empty;
		switch (type)
		{
			// The first five cases are bought with a fixed hyperbit cost. Windfall's description
			// is written later by SetWindfallValue through UpdateItem.
			case StoreSuperchargeItem.Windfall :
				goButtonPrice.SetActive(false);
				goButtonHb.SetActive(true);

				Hyperbits = 15;
				LabelName2.text = "Windfall";
				Icon.spriteName = "IconSC_Windfall";
				break;

			case StoreSuperchargeItem.SpecialDelivery :
				goButtonPrice.SetActive(false);
				goButtonHb.SetActive(true);

				Hyperbits = 5;
				Name.text = string.Format("Deliver and Open {0} Boxes Super Fast", 20);
				LabelName2.text = "Special Delivery";
				Icon.spriteName = "IconSC_SpecialDeliver";
				break;

			case StoreSuperchargeItem.TurboMiner:
				goButtonPrice.SetActive(false);
				goButtonHb.SetActive(true);

				Name.text = string.Format("Hold Finger to Tap (+{0}/sec) for {1} Mins", GameVars.BUFF_AutoTapSpeed, GameVars.BUFF_AutoTapMinutes);
				Hyperbits = 15;
				LabelName2.text = "Turbo Miner";
				Icon.spriteName = "IconSC_TurboMiner";
				break;

			case StoreSuperchargeItem.InvestBuff :
				goButtonPrice.SetActive(false);
				goButtonHb.SetActive(true);

				Name.text = string.Format("{0}x Investment Bonus for {1} Mins", GameVars.SpinPassiveX, GameVars.SpinPassiveMins);
				Hyperbits = 15;
				LabelName2.text = "Market Spike";
				Icon.spriteName = "IconSC_MarketSpike";
				break;

			case StoreSuperchargeItem.TapBuff :
				goButtonPrice.SetActive(false);
				goButtonHb.SetActive(true);

				Name.text = string.Format("{0}x Tap Value for {1} Secs", GameVars.SpinTapX, GameVars.SpinTapSeconds);
				Hyperbits = 15;
				LabelName2.text = "Struck Gold";
				Icon.spriteName = "IconSC_StruckGold";
				break;

			// From here on the cases are store purchases identified by sku. The six auto miner
			// tiers differ only in tap speed from GameVars, the sku and the version in the title.
			case StoreSuperchargeItem.AutoClicker1 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Hold Finger to Tap ({0}/sec) Forever", GameVars.IAP_AutoTapSpeed1);
				sku = IAPsku.Sku_AutoMiner1;
				Icon.spriteName = "IconSC_AutoMiner";
				LabelName2.text = "Auto Miner 1.0";
				break;

			case StoreSuperchargeItem.AutoClicker2 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Hold Finger to Tap ({0}/sec) Forever", GameVars.IAP_AutoTapSpeed2);
				sku = IAPsku.Sku_AutoMiner2;
				Icon.spriteName = "IconSC_AutoMiner";
				LabelName2.text = "Auto Miner 2.0";
				break;

			case StoreSuperchargeItem.AutoClicker3 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Hold Finger to Tap ({0}/sec) Forever", GameVars.IAP_AutoTapSpeed3);
				sku = IAPsku.Sku_AutoMiner3;
				Icon.spriteName = "IconSC_AutoMiner";
				LabelName2.text = "Auto Miner 3.0";
				break;

			case StoreSuperchargeItem.AutoClicker4 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Hold Finger to Tap ({0}/sec) Forever", GameVars.IAP_AutoTapSpeed4);
				sku = IAPsku.Sku_AutoMiner4;
				Icon.spriteName = "IconSC_AutoMiner";
				LabelName2.text = "Auto Miner 4.0";
				break;

			case StoreSuperchargeItem.AutoClicker5 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Hold Finger to Tap ({0}/sec) Forever", GameVars.IAP_AutoTapSpeed5);
				sku = IAPsku.Sku_AutoMiner5;
				Icon.spriteName = "IconSC_AutoMiner";
				LabelName2.text = "Auto Miner 5.0";
				break;

			case StoreSuperchargeItem.AutoClicker6 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Hold Finger to Tap ({0}/sec) Forever", GameVars.IAP_AutoTapSpeed6);
				sku = IAPsku.Sku_AutoMiner6;
				Icon.spriteName = "IconSC_AutoMiner";
				LabelName2.text = "Auto Miner 6.0";
				break;

			case StoreSuperchargeItem.HbDoubler :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Double Box Hyperbits to 50/day Forever", GameVars.SpinPassiveX);
				sku = IAPsku.Sku_HbDoubler;
				Icon.spriteName = "IconSC_HbDoubler";
				LabelName2.text = "Hb Doubler";
				break;

			case StoreSuperchargeItem.CoinDoubler :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Double Coin Earning Forever", GameVars.SpinPassiveX);
				sku = IAPsku.Sku_CoinDoubler;
				Icon.spriteName = "IconSC_CoinDoubler";
				LabelName2.text = "Coin Doubler";
				break;

			case StoreSuperchargeItem.CoinDoubler2 :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Quadruple Coin Earning Forever", GameVars.SpinPassiveX);
				sku = IAPsku.Sku_CoinDoubler2;
				Icon.spriteName = "IconSC_CoinDoubler2";
				LabelName2.text = "Coin Doubler 2.0";
				break;

			case StoreSuperchargeItem.OfflinePerm :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Offline investment levels never reset in THIS era.", GameVars.SpinPassiveX);
				// The offline permanent SKU depends on the current era, so it is looked up here
				// and again on every UpdateItem.
				sku = AppSupercharge.OfflinePermSkuFromEra();
				Icon.spriteName = "IconSC_OfflinePermanent";
				LabelName2.text = "Offline Permanent";
				break;

			case StoreSuperchargeItem.CardMaster :
				goButtonPrice.SetActive(true);
				goButtonHb.SetActive(false);

				Name.text = string.Format("Doubles Card Effects Forever", GameVars.SpinPassiveX);
				sku = IAPsku.Sku_CardMaster;
				Icon.spriteName = "IconSC_Cardmaster";
				LabelName2.text = "Card Master";
				break;
		}
		// Resizes the icon to the native size of its new sprite.
		Icon.MakePixelPerfect();
		
		// A nonzero hyperbit cost fills the hyperbit label; otherwise the price label gets
		// whatever price is known so far.
		if (Hyperbits > 0)
		{
            LabelPriceHb.text = string.Format("{0}", Hyperbits);
		}
		else
		{
			LabelPrice.text = PriceString;
		}
		// Applies ownership, visibility and the Windfall value straight away instead of waiting
		// for the next SetPrice.
		UpdateItem();
	}

	/// <summary>
	/// Turns an owned auto miner's price button into an on/off toggle. The label names the action a
	/// tap would take (DISABLE while enabled), and the sprite is green when enabled and red when
	/// disabled.
	/// </summary>
	void SetAutoMinerButton()
	{
		string spriteName = string.Empty;

		if (PanelMain._IAPAutoMinerEnabled)
		{
			LabelPrice.text = "DISABLE";
			spriteName = "Button-Green";
		}
		else
		{
			LabelPrice.text = "ENABLE";
			spriteName = "Button-Red";
		}

		// Both the sprite and the UIButton's normalSprite are set, because NGUI's UIButton
		// restores normalSprite when it returns to its normal state and would otherwise undo the
		// colour.
		UISprite sp = ButtonPrice.GetComponent<UISprite>();
		sp.spriteName = spriteName;
		ButtonPrice.normalSprite = spriteName;

	}

	///<summary>
	/// Checks all offline perm flags by era
	///</summary>
	public static bool OfflinePermIsOwned()
	{
		// Only the current era's flag is read, one flag for each of four eras; any other era
		// reports not owned.
		switch (EraManager.currentEra)
		{
			case GameEra.Modern :
				return PanelMain.Instance._IAPPermOffline1;

			case GameEra.Prehistoric :
				return PanelMain.Instance._IAPPermOffline2; 

			case GameEra.Futuretopia :
				return PanelMain.Instance._IAPPermOffline3; 

			case GameEra.DungeonsBitcoins :
				return PanelMain.Instance._IAPPermOffline4; 

			default :
				return false;
		}
	}

	/// <summary>
	/// Refreshes ownership labels, the Windfall value and whether the row is shown. It is called
	/// from SetItem and SetPrice. Types without a case here, such as the timed buffs, keep what
	/// SetItem set.
	/// </summary>
	public void UpdateItem()
	{
		switch (type)
		{
			case StoreSuperchargeItem.Windfall :
				SetWindfallValue();
				break;

			case StoreSuperchargeItem.OfflinePerm :
				// Re-read because the era may have changed since SetItem.
				sku = AppSupercharge.OfflinePermSkuFromEra();
				isOwned = OfflinePermIsOwned();
				if (isOwned)
				{
					LabelPrice.text = "OWNED!";
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				break;

			case StoreSuperchargeItem.HbDoubler :
				isOwned = PanelMain.Instance._IAPHbDoubler;
				if (isOwned)
				{
					LabelPrice.text = "OWNED!";
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				break;

			case StoreSuperchargeItem.CoinDoubler :
				isOwned = PanelMain.Instance._IAPCoinDoubler;
				if (isOwned)
				{
					LabelPrice.text = "OWNED!";
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// With neither doubler bought, only this row shows. After CoinDoubler is bought,
				// both rows show. Once CoinDoubler2 is owned, this row hides and only CoinDoubler2
				// remains.
				if (PanelMain.Instance._IAPCoinDoubler2)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.CoinDoubler2 :
				isOwned = PanelMain.Instance._IAPCoinDoubler2;
				if (isOwned)
				{
					LabelPrice.text = "OWNED!";
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				if(!PanelMain.Instance._IAPCoinDoubler)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.AutoClicker1 :
				// Tier n counts as owned once _IAPAutoMinerLevel reaches n, and its row is visible
				// only while the level is n-1 or n (tier 1 up to level 1, tier 6 from level 5). At
				// level 2, tier 2 shows its toggle, tier 3 shows its price and every other tier is
				// hidden.
				isOwned = PanelMain.Instance._IAPAutoMinerLevel > 0;
				if (isOwned)
				{
					SetAutoMinerButton();
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// hide all other managers
				if (PanelMain.Instance._IAPAutoMinerLevel > 1)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.AutoClicker2 :
				isOwned = PanelMain.Instance._IAPAutoMinerLevel > 1;
				if (isOwned)
				{
					SetAutoMinerButton();
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// hide all other managers
				if (PanelMain.Instance._IAPAutoMinerLevel < 1 || PanelMain.Instance._IAPAutoMinerLevel > 2)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.AutoClicker3 :
				isOwned = PanelMain.Instance._IAPAutoMinerLevel > 2;
				if (isOwned)
				{
					SetAutoMinerButton();
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// hide all other managers
				if (PanelMain.Instance._IAPAutoMinerLevel < 2 || PanelMain.Instance._IAPAutoMinerLevel > 3)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.AutoClicker4 :
				isOwned = PanelMain.Instance._IAPAutoMinerLevel > 3;
				if (isOwned)
				{
					SetAutoMinerButton();
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// hide all other managers
				if (PanelMain.Instance._IAPAutoMinerLevel < 3 || PanelMain.Instance._IAPAutoMinerLevel > 4)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.AutoClicker5 :
				isOwned = PanelMain.Instance._IAPAutoMinerLevel > 4;
				if (isOwned)
				{
					SetAutoMinerButton();
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// hide all other managers
				if (PanelMain.Instance._IAPAutoMinerLevel < 4 || PanelMain.Instance._IAPAutoMinerLevel > 5)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.AutoClicker6 :
				isOwned = PanelMain.Instance._IAPAutoMinerLevel > 5;
				if (isOwned)
				{
					SetAutoMinerButton();
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				// The top tier has no upper bound, so after purchase it stays visible with its
				// toggle.
				if (PanelMain.Instance._IAPAutoMinerLevel < 5)
				{
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
				break;

			case StoreSuperchargeItem.CardMaster :
				isOwned = PanelMain.Instance._IAPCardMaster;
				if (isOwned)
				{
					LabelPrice.text = "OWNED!";
				}
				else
				{
					LabelPrice.text = PriceString;
				}
				break;
		}
	}

	public void SetPrice(string price)
	{
		PriceString = price;
		UpdateItem();
	}

	/// <summary>
	/// Windfall coins are the hyperbit-to-coin conversion times Hyperbits times 1.5, rounded by
	/// QuameFen.RoundTo3DigitValue and capped at the game's largest number. A conversion of 1000
	/// with 15 hyperbits gives 15000, then 22500 before rounding.
	/// </summary>
	void SetWindfallValue()
	{

		const float WINDFALL_BTC_CONV = 1.5f;
		
		BigInteger hBtcConv = PanelMain.Instance.GetHyperbitBTCConversion();

		biValue = hBtcConv * Hyperbits;
		// BigInteger cannot be multiplied by a fraction, so the value goes through BF's number
		// type for the 1.5 factor and comes back as a BigInteger.
		biValue = BF.ToBigInt( BF.FromBigInt(biValue) * BF.num(WINDFALL_BTC_CONV) );
		
		biValue = QuameFen.RoundTo3DigitValue(biValue);

		// The reward never exceeds _biBiggestNumberInGame.
		if (biValue >= PanelMain.Instance._biBiggestNumberInGame)
		{
			biValue = PanelMain.Instance._biBiggestNumberInGame;
		}
		
		// SizeSuffixBig shortens the large value for the description, with up to two decimals.
		Name.text = string.Format("Gain {0} Coins Instantly!", QuameFen.SizeSuffixBig(biValue, "{0:0.##}"));
	}
}
