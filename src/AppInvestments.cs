using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine.Purchasing;

public class AppInvestments : AppBase
{
	// HOOKUP VARS FROM INSPECTOR
	//  ID the fullview variables here
	public UIPanel FullView;

	public UISprite FullViewBG; // the old background

	public UILabel labelFVTitle;
	public UILabel labelFVEarning;

	public UILabel labelFVQty;
	public UILabel labelFVLevel;
	public UILabel labelFVLevelCost;
	public UILabel labelFVButtonUpgrade;
	public UILabel labelFVTip;
	public UISprite sprFVIcon;

	public GameObject goFVButtonBuy;
	public GameObject goFVButtonUpgrade;
	public GameObject goFVButtonPerm;
	public GameObject goFVButtonUpgradeParent;

	public UIButton buttonBuy;
	public UILabel labelButtonBuy;

	public GameObject goMenuItem;
	public UIGrid gridMenu;


	public List<MenuItemInvestments> menuItems = new List<MenuItemInvestments>(); // the menu items we built for calcs 
	static public AppInvestments Instance = null;
	//  ID other non-fullview vars here

	InvestmentEntry ieCurrentFullView;
	[System.NonSerialized] public bool isFullViewVisible; // = of FullView.activeSelf
	public bool isOpen = false; // used to stop updates when closed

	float updateTimer;

	public bool _haveScrolledToSaved;

	private void Update()
	{
		updateTimer += Time.deltaTime;
		// Affordability is refreshed every tenth of a second rather than every frame; the
		// remainder past 0.1 is dropped, not carried over.
		if (updateTimer > 0.1f)
		{
			updateTimer = 0;
			// here, update values continuously
			//  this runs 10 times a second, is cheap

			foreach (MenuItemInvestments item in menuItems)
			{
				// DebugAllFree marks every item available regardless of price.
				if (PanelMain.Instance.BitcoinCheck(item.ie.price, true) || GameVars.Instance.DebugAllFree)
				{
					item.SetAvailable(true); // see func to double check what happens
				}
				else
				{
					item.SetAvailable(false);
				}
			}
		}
	}

	public static bool OnDeviceBackButtonPressed()
	{
		bool b = false;

		if (Instance == null)
		{
			return false;
		}

		if (!Instance.gameObject.activeSelf)
		{ 	// our panel isn't open, don't eat the button
			return false;
		}

		// Only the open full view consumes the back button; with the list alone showing it returns
		// false so the caller can handle it.
		if (Instance.isFullViewVisible)
		{
			Instance.Click_FullView_Back();
			b = true;
		}

		return b;
	}

	public override void OnEnable()	// when this app is opened, is it reloaded and re-enabled?
	{
		base.OnEnable();
		isOpen = true;

		// Opening the app always starts on the list, even if the panel was shut while the full
		// view was open.
		FullView.gameObject.SetActive(false); // should never happen, but if we shut the panel the full view may not have been closed
		UpdateAllBonuses();
	}

	public void OnDisable()
	{
		isOpen = false;
		// Saved negated so ScrollToLastCR can compare it directly against negated item positions.
		MySettings.Save(SaveKeys.investLastScrollY, -ScrollView.clipOffset.y);
	}

	public override void OnScrollViewReady()
	{
		base.OnScrollViewReady();
		StartCoroutine(ScrollToLastCR());
	}

	public void UpdateAllBonuses()
	{
		// update all menu items that could be shown or not, to make sure
		//   any changes (from like supercharge) are displayed
		foreach (MenuItemInvestments item in menuItems)
		{
			item.UpdateBonus();
		}
	}

	public void UpdateAllItems()
	{
		//   update for changes from any of our actions
		foreach (MenuItemInvestments item in menuItems)
		{
			item.UpdateItem();
		}
	}

	IEnumerator ScrollToLastCR()
	{
		// NOTE be sure to wait until frame on yield to go again, more consistent spanning coroutine instances
		yield return new WaitForEndOfFrame();
		// Three end-of-frame waits give the grid time to reposition the items, since the clamp
		// below reads their local positions.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		// The saved value is the negated clip offset from OnDisable, so a positive value means
		// scrolled down the list; it is clamped between the first and last item rows before use.
		float fYOffset = MySettings.Load(SaveKeys.investLastScrollY, 0);
		// Throws if menuItems is empty, since both ends of the list are indexed.
		float yMin = -menuItems[0].transform.localPosition.y;
		float yMax = -menuItems[menuItems.Count - 1].transform.localPosition.y; // if these look backwards its because yMin is a negative number

		// NOTE also not that im subtracting yMin in the positive direction which above will negtive it to a subtration

		// clamp our offset
		if (fYOffset < yMin)
		{
			fYOffset = yMin;
		}

		if (fYOffset > yMax)
		{
			fYOffset = yMax;
		}

		// now see if we've scrolled
		if (!_haveScrolledToSaved)
		{
			_haveScrolledToSaved = true;
			// Position and clip offset move in opposite directions by the same amount so the
			// visible content stays consistent; 594 is the base local Y of the scroll view.
			ScrollView.transform.localPosition = new Vector3(0, 594 + fYOffset, 0);
			ScrollView.clipOffset = new Vector2(0, -fYOffset);
		}
	}


	void CheckViewableItems()
	{
		bool bShow = false;
		bool bFoundKoin = false;

		MenuItemInvestments firstBlockedItem = null;

		// over each item in the menu
		foreach (MenuItemInvestments item in menuItems)
		{
			bShow = false; // hide it so we don't show it by default

			// does this investment exist: if so, show it
			if (item.ie.qty > 0)
			{
				bShow = true; // we own it: always show
			}

			// do we have enough koin to make our first purchase: if so, show it
			if (!bShow)
			{
				if (PanelMain.Instance.BitcoinCheck(item.ie.price, true))
				{
					bShow = true; // we can afford it, so show it
					bFoundKoin = true; // with koin we can always make the first purchase of the first item we can afford
				}
			}

			// Items are checked in list order, so this keeps the earliest hidden investment.
			if (!bShow && firstBlockedItem == null) // we can't show it, is it the first blocked item?
			{
				firstBlockedItem = item;
			}

			item.gameObject.SetActive(bShow);
		}

		// if we haven't found a match, then show the first hidden item in order
		//  because that item probably needs > 50% of what we have to buy

		if (firstBlockedItem != null && bFoundKoin == false)
		{
			firstBlockedItem.gameObject.SetActive(true);
		}

		gridMenu.repositionNow = true;
	}

	public override void Clicked(object item)
	{
		base.Clicked(item);
		// we don't change the clicked color, we don't need to

		MenuItemInvestments mi = (MenuItemInvestments) item;

		Click_FullView_Buy (mi.ie);
	}

	public void FullView_Show(InvestmentEntry ie)
	{
		GameObject goFullViewBG = FullViewBG.gameObject;

		FullView.gameObject.SetActive(true);

		// build the investment
		ieCurrentFullView = ie;

		isFullViewVisible = true;

		FullView_UpdateItem(ie);

		Vector3 bgStart = Background.transform.localPosition; // along with for offscreen
		FullViewBG.SetDimensions((int) Background.localSize.x, (int) Background.localSize.y); // is basically identical to phone
		// The full view starts one background width to the right, then slides to zero.
		goFullViewBG.transform.localPosition = new Vector3(bgStart.x + Background.localSize.x, 0, 0);

		// Killing by id stops an unfinished open or close tween from fighting the new one.
		HOTween.Kill("FullViewAnimation");
		HOTween.To(goFullViewBG.transform, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuint).Id("FullViewAnimation"));
	}

	public void FullView_Close(bool animate)
	{
		GameObject goFullViewBG = FullViewBG.gameObject;

		// update our bool first
		isFullViewVisible = false;
		Vector3 bgStart = Background.transform.localPosition; // along with for offscreen

		if (animate)
		{
			HOTween.Kill("FullViewAnimation");
			HOTween.To(goFullViewBG.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(bgStart.x + Background.localSize.x, 0, 0)).Ease(EaseType.EaseOutQuint).Id("FullViewAnimation").OnComplete( () =>
			{
				FullView.gameObject.SetActive(false);
			}));
		}
		else
		{
			// Without animation the panel is only moved offscreen; it stays active, unlike the
			// animated path which deactivates it on completion.
			goFullViewBG.transform.localPosition = new Vector3(bgStart.x + Background.localSize.x, 0, 0); // for no animation
		}
	}

	public void FullView_UpdateItem(InvestmentEntry ie)
	{
		// updates a inv in fullview 
		ie.menuItem.UpdateItem();

		// Indexes the first three investments directly, so the database must hold at least three
		// entries.
		if(PanelMain.Instance._ControllerGameDB._dbInvestments[0].qty>1 || PanelMain.Instance._ControllerGameDB._dbInvestments[1].qty > 0 ||
		   PanelMain.Instance._ControllerGameDB._dbInvestments[2].qty > 0)
			WelcomeBundleManager.Instance.ActivateBundle();

	}

	public void Click_FullView_MakePerm()
	{
		IAPsku sku = AppSupercharge.OfflinePermSkuFromEra();

		// intentially dont use localized price string here, we don't really have any dialog space
		string sPriceToday = "";
		Product p = MyUnityIAP.GetItemDetails(sku);
		if (p != null)
		{
			if (string.IsNullOrEmpty(p.metadata.localizedPriceString) == false) // dev builds don't have prices
			{
				sPriceToday = p.metadata.localizedPriceString;
			}
		}
		// In the editor the placeholder price replaces any store price.
		if (Application.isEditor)
		{
			sPriceToday = "$0.00"; // just to show somethigns
		}

		string sMessage = string.Format("Would you like to make Offline investment levels never reset in {1} era for {0}?",
			sPriceToday, EraManager.GetFriendlyName(GameEra.none));

		PopupWindow.Instance.Show(PopupWindowStyle.Main, "BUY OFFLINE PERMANENT", sMessage, "IconSC_OfflinePermanentBig", "NAH", "", "SURE!", (int btnID, string btnStr) =>
		{
			// Button id 3 is the confirm button in these popups.
			if (btnID == 3)
			{
				// great, lets do it
				Click_FullView_Back();

				if (GameVars.Instance.DebugIAPDisabled)
				{
					PopupWindow.Instance.ShowIAPDisabled();
				}
				else if (GameVars.Instance.DebugIAPFree)
				{
					sMessage = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", "OFFLINE PERMANENT");
					PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", sMessage, "", "NO", "", "YES!", (int btnID2, string btnStr2) =>
					{
						if (btnID2 == 3)
						{
							AppSupercharge.Instance.OnOfflinePermPurchased(sku);	///  OFFLINE MODE CALLBACK
						}
					});
				}
				else
				{
					MyUnityIAP.PurchaseSku(sku, IAPSource.InvestMakePerm);
				}
			}
		});
	}

	public void Click_FullView_Buy(InvestmentEntry ie)
	{
		if(PanelMain.Instance.Inv_Buy(ie))
		{	// something changed, updte our view
			FullView_UpdateItem(ie);
		}
	}

	public void Click_FullView_Upgrade(InvestmentEntry ie)
	{
		if(PanelMain.Instance.Inv_Uprade(ie, goFVButtonUpgrade))
		{	// something changed, update our view
			FullView_UpdateItem(ie);
		}
	}

	public void Click_UpgradeHelp()
	{
	}

	public void Click_HelpMain()
	{
		string sMessage = "View Investments in the Help App?";
		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "", sMessage, "", "NAH", "", "YES!", (int btnId, string btnStr) =>
		{
			if (btnId == 3)
			{
				SmartPhone.Instance.OpenExternalApp(BBAppSelection.MoreHelp, 2, null, false);
			}
		});
	}

	public void Click_FullView_Back()
	{
		FullView_Close(true);
	}

	public override void Init()
	{
		base.Init();
		Instance = this;
		CreateItemList();
		GetHighestInvestmentLevel();
	}

	public int GetHighestInvestmentLevel()
	{
		int highestLevel = 0;
		// doing this by passing over our loaded investments
		//  Will update over time as we change era's
		foreach (MenuItemInvestments item in menuItems)
		{	// only invests that we own count
			// Levels of investments not owned are ignored, so with nothing owned the result is 0.
			if (item.ie.qty > 0)
			{
				if (item.ie.level > highestLevel)
				{
					highestLevel = item.ie.level;
				}
			}
		}

		PanelMain.Instance.highestInvestmentLevel = highestLevel;
		return highestLevel;
	}

	private void CreateItemList()
	{
		GameObject goNewItem;
		MenuItemInvestments newItem;
		int iIndex = 0;

		// The template is activated only while cloning so the clones start active, then hidden
		// again.
		goMenuItem.SetActive(true);

		// read the investments from the panelmain
		List<InvestmentEntry> dbi = PanelMain.Instance._ControllerGameDB._dbInvestments;

		foreach (InvestmentEntry ie in dbi)
		{
			// create a new menu item
			goNewItem = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
			// Three-digit zero padding keeps names sorting in list order, e.g. index 7 becomes
			// "Inv_Item 007".
			goNewItem.name = string.Format("Inv_Item {0:d3}", iIndex);
			newItem = goNewItem.GetComponent<MenuItemInvestments>();
			// set the script information
			newItem.SetEntry(ie);
			// save the menuitem here in our list so we can start adding to it later
			menuItems.Add(newItem);
			iIndex++;
		}

		goMenuItem.SetActive(false);
		// tell the grid to realign itself
		gridMenu.repositionNow = true;
	}

	public void OnEraChange()
	{
		foreach (MenuItemInvestments item in menuItems)
		{
			// Destroy is deferred to end of frame, so the old objects remain briefly while the new
			// ones are built.
			Destroy(item.gameObject);
		}
		menuItems.Clear();

		// Reset before and after rebuilding so the scroll view bounds match the new item set.
		uiScrollView.ResetPosition();

		CreateItemList();
		UpdateAllBonuses();	// this takes care of it all

		uiScrollView.ResetPosition();

		_haveScrolledToSaved = false; // when this scrolls view, we'll let it do that again
	}

}
