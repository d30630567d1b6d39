/*
 * Runs the phone's free-reward store screen. Init clones one row per StoreFreeItem from the
 * template into gridMenu, in lItems order, and hides every row whose save key already reads 1, so
 * claimed rewards stay hidden across launches. Clicked routes each tap: link rewards show a
 * confirm popup, then ClaimURLRewardStart credits the hyperbits up front, persists the claim and
 * opens the link. ClaimURLRewardFinish hides the row and, once the player closes its popup, takes
 * the up-front amount back out and pays it through SpawnCoin. The banner item toggles a saved
 * flag, and the push item goes through a two-step prompt that AwardPushReward or OnPushEnabled
 * completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppFreeStuff : AppBase
{
    /// <summary>
    /// Assigned in Init rather than Awake, so it stays null until this app has been initialized.
    /// </summary>
    public static AppFreeStuff Instance = null;

	public GameObject goMenuItem;
	public UIGrid gridMenu;
	public UILabel LabelTitle;
    /// <summary>
    /// Static and loaded in Init from SaveKeys.freeStuffBannerAds; BannerAdsToggle flips it, saves
    /// it and tells PanelMain about the change.
    /// </summary>
    public static bool isBannerAdEnabled;

    /// <summary>
    /// The order here sets both row order and the numbered object names given in Init.
    /// </summary>
    List<StoreFreeItem> lItems = new List<StoreFreeItem>();
	/// <summary>
	/// Holds every row built in Init in lItems order, including rows hidden as already claimed, so
	/// OnEnable and Debug_ResetAllFreeStuff can reach them.
	/// </summary>
	List<MenuItemStoreFreeStuff> menuItems = new List<MenuItemStoreFreeStuff>();
	/// <summary>
	/// Stays null unless Init built an EnablePush row; StartPushEnable and AwardPushReward both
	/// check for that.
	/// </summary>
	private MenuItemStoreFreeStuff _miEnablePush;
    private MenuItemStoreFreeStuff _miInvite;
    /// <summary>
    /// Set to true in Init only when the InviteFBFriends row was hidden because its save key read
    /// 1; nothing in this class sets it back to false.
    /// </summary>
    public static bool isInviteDoneToday;

	public override void OnEnable()
	{
		base.OnEnable();

        // The coroutine waits several frames before repositioning, so it runs after this enable
        // pass and any row hiding below.
        StartCoroutine(ResetScrollViewCR());

        MyAnalytics.DesignEvent("UI:Store:FreeStuff");

        // Lets the grid be repositioned only when a row was actually hidden on this enable.
        bool bGridLayoutUpdate = false;

        // is coinbase disabled?
        foreach (MenuItemStoreFreeStuff mi in menuItems)
        {
            var itemType = mi.type;

            if (itemType == StoreFreeItem.CoinbaseWallet)
            {
                // Rows are only hidden here and never shown again when SS_CoinbaseEnabled becomes
                // nonzero; the activeSelf check stops an already hidden row from forcing another
                // reposition.
                if (GameVars.SS_CoinbaseEnabled == 0 && mi.gameObject.activeSelf)
                {
                    D.LogD("SS_CoinbaseEnabled == 0, Disabling Coinbase");
                    mi.gameObject.SetActive(false);
                    bGridLayoutUpdate = true;
                }

                continue;
            }
        }

        // make update now
        if (bGridLayoutUpdate)
        {
            gridMenu.repositionNow = true;
        }
    }

	public override void Init()
	{
        base.Init();
	    Instance = this;

		lItems.Add(StoreFreeItem.FacebookLike);
		lItems.Add(StoreFreeItem.TwitterFollow);
		lItems.Add(StoreFreeItem.Instagram);
		lItems.Add(StoreFreeItem.RedditSub);
		lItems.Add(StoreFreeItem.LearnBitcoin);
		lItems.Add(StoreFreeItem.MoreGames);

        isBannerAdEnabled = MySettings.Load(SaveKeys.freeStuffBannerAds, false);

		int count = 0;
		GameObject go;
		MenuItemStoreFreeStuff mi;
        foreach (StoreFreeItem item in lItems)
        {
            // The first item reuses the template object itself, so six items give the template
            // plus five clones.
            if (count == 0)
            {
                go = goMenuItem;
            }
            else
            {
                go = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
            }

            // The count is zero-padded to three digits, e.g. count 4 gives "FreeStuff_Item 004",
            // so the names sort in creation order.
            go.name = string.Format("FreeStuff_Item {0:d3}", count);
            mi = go.GetComponent<MenuItemStoreFreeStuff>();
            mi.SetItem(item);
            // The row is shown first so an inactive template still appears, and the claimed check
            // below may then hide it again.
            mi.gameObject.SetActive(true);

            switch (mi.type)
            {
                case StoreFreeItem.FacebookLike:
                case StoreFreeItem.TwitterFollow:
                case StoreFreeItem.LearnBitcoin:
                case StoreFreeItem.InviteFBFriends:
                case StoreFreeItem.EnablePush:
                case StoreFreeItem.RedditSub:
                case StoreFreeItem.CoinbaseWallet:
                case StoreFreeItem.Instagram:
                    // A saved 1 marks a one-time reward as claimed; 0 or no saved value keeps the
                    // row visible. Types not listed, such as MoreGames and EnableBannerAds, always
                    // stay visible.
                    if (MySettings.Load(mi.saveKey, 0) == 1)
                    {
                        mi.gameObject.SetActive(false);
                    }
                    break;
            }

            // keep references to the special items
            if (mi.type == StoreFreeItem.EnablePush)
            {
                _miEnablePush = mi;
            }
            if (mi.type == StoreFreeItem.InviteFBFriends)
            {
                if (!mi.gameObject.activeSelf)
                {
                    isInviteDoneToday = true;
                }
                _miInvite = mi;
            }
            // Hidden rows are kept in the list too, so the debug reset and the Coinbase check can
            // still reach them.
            menuItems.Add(mi);
            count++;
        }

        // Requested once, after every row exists and any claimed rows are hidden.
        gridMenu.repositionNow = true;
	}

    /// <summary>
    /// Zeros every row's save key, MoreGames included, and shows every row; it leaves
    /// isBannerAdEnabled and isInviteDoneToday unchanged.
    /// </summary>
    public void Debug_ResetAllFreeStuff()
    {
        foreach (MenuItemStoreFreeStuff mi in menuItems)
        {
            MySettings.Save(mi.saveKey, 0);
            mi.gameObject.SetActive(true);
        }
        gridMenu.repositionNow = true;
    }

	public void ClaimURLRewardStart(MenuItemStoreFreeStuff mi, string url)
	{
		PanelMain.Instance.EventEnsureTime(5.0f);
		PanelMain.Instance._currentHyperbit += mi.HbReward;	// temporarily add hb, will subtract later
		PanelMain.Instance.SettingsBalanceSave();
		// Saved before the link opens, so a relaunch hides the row through Init's check even if
		// the finish step never runs.
		MySettings.Save(mi.saveKey, 1);
		// Run on PanelMain rather than this app, so the coroutine does not depend on this screen
		// staying active after the phone closes.
		PanelMain.Instance.StartCoroutine(PanelMain.Instance.CR_ClaimReward(mi));
		SmartPhone.Instance.ClosePhone();

		PanelMain.Instance.StartCoroutine(URLOpenCR(mi, url));
	}

	public IEnumerator URLOpenCR(MenuItemStoreFreeStuff mi, string url)
	{
		// Gives ClosePhone half a second before the game hands off to another app.
		yield return new WaitForSeconds(0.5f);
		bool canOpenNative = true;

		// try to open native version of app if we can
		canOpenNative = AndroidHelpers.tryOpenURL(url);
		// When the app-scheme URL opened, the browser fallback is skipped.
		if (canOpenNative) yield break;

		// if can't, open a URL in browser
        if (!canOpenNative)
        {
            // For Facebook, Twitter and Instagram the app-scheme URL is swapped for a web address;
            // every other type keeps the URL it was given, which is already http or https.
            switch (mi.type)
            {
                case StoreFreeItem.FacebookLike:
                    url = string.Format("http://www.facebook.com/1000000000000000");
                    break;
                case StoreFreeItem.TwitterFollow:
                    url = string.Format("http://www.twitter.com/QuameFen");
                    break;
                case StoreFreeItem.Instagram:
                    url = string.Format("http://instagram.com/quamefengames");
                    break;
                default:
                    break;
            }
        }
        Application.OpenURL(url);
	}

	public void ClaimURLRewardFinish(MenuItemStoreFreeStuff mi)
	{
		mi.gameObject.SetActive(false);

		// Only started while this screen is active, because Unity cannot start a coroutine on an
		// inactive object.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(ResetScrollViewCR());
		}

		string msg = string.Format("You earned {0} hyperbit!", mi.HbReward);

		PanelMain.Instance.EventEnsureTime(5.0f);
		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "CONGRATULATIONS", msg, "GetHyperbits1", string.Empty, "YAY!", string.Empty,
			(id, str) =>
			{
				// Removes the amount added up front in ClaimURLRewardStart right before SpawnCoin
				// pays the same reward through PanelMain.
				PanelMain.Instance._currentHyperbit -= mi.HbReward;	// subtract temp value
				PanelMain.Instance.SpawnCoin(CoinSourceType.FreeStuffURL, PanelMain.SpawnMode.spawnHyperbit, mi.HbReward, null, 0, true);
			});
	}

	override public void Clicked(object item)
	{
		base.Clicked(item);
		// A direct cast, so an item of any other type throws InvalidCastException.
		MenuItemStoreFreeStuff mi = (MenuItemStoreFreeStuff)item;
		PanelMain.Instance.EventEnsureTime(10.0f);
		MyFlurry.LogEvent(FlurryEvent.FreeStuff, FlurryParams.Type, mi.type.ToString());
		switch (mi.type)
		{
			case StoreFreeItem.FacebookLike:
				string msg = "You will be taken to our Facebook page.\n\nTap 'LIKE' and come back to claim your reward!";
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "FACEBOOK", msg, mi.Icon.spriteName, "NAH", string.Empty, "OK!",
					(btnId, btnStr) =>
					{
						// Only button id 3, the one labeled "OK!" in this popup, starts the claim;
						// "NAH" does nothing.
						if (btnId == 3)
						{
							string url = string.Format("fb://page/1000000000000000");
							ClaimURLRewardStart(mi, url);
						}
					});
				break;

			case StoreFreeItem.TwitterFollow:
				msg = "You will be taken to QuameFen's Twitter.\n\nTap 'FOLLOW' and come back to claim your reward!";
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "TWITTER", msg, mi.Icon.spriteName, "NAH", string.Empty, "OK!",
					(btnId, btnStr) =>
					{
						if (btnId == 3)
						{
							string url = string.Format("twitter://user?screen_name=QuameFen");
							ClaimURLRewardStart(mi, url);
						}
					});
				break;

			case StoreFreeItem.LearnBitcoin:
				msg = "You will be taken to a short video about Bitcoin.\n\nCome back afterwards to claim your reward!";
                PopupWindow.Instance.Show(PopupWindowStyle.Phone, "BITCOIN VIDEO", msg, mi.Icon.spriteName, "NAH", string.Empty, "OK!",
					(btnId, btnStr) => 
					{
						if (btnId == 3)
						{
							string url = string.Format("http://x.co/BBLearnBit");
							ClaimURLRewardStart(mi, url);
						}
					});
				break;

			case StoreFreeItem.CoinbaseWallet:
				msg = "You will be taken to the Coinbase Bitcoin Wallet app where you can create an account.\n\nCome back afterwards to claim your reward!";
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "Bitcoin Wallet", msg, mi.Icon.spriteName, "NAH", string.Empty, "OK!",
					(btnId, btnStr) =>
					{
						if (btnId == 3)
						{
                            // iOS gets one link and every other platform gets the other; both go
                            // through the same claim flow.
                            if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                string url = string.Format("http://x.co/BBCBApple");
                                ClaimURLRewardStart(mi, url);
                            }
                            else
                            {
                                string url = string.Format("https://control.kochava.com/v1/cpi/click?campaign_id=YOUR_KOCHAVA_CAMPAIGN_ID&network_id=2426&device_id=device_id&site_id=1&append_app_conv_trk_params=1");
                                ClaimURLRewardStart(mi, url);
                            }
						}
					});
				break;

            case StoreFreeItem.Instagram:
                msg = "You will be taken to QuameFen's Instagram.\n\nTap 'FOLLOW' and come back to claim your reward!";
                PopupWindow.Instance.Show(PopupWindowStyle.Phone, "INSTAGRAM", msg, mi.Icon.spriteName, "NAH", string.Empty, "OK!",
                    (btnId, btnStr) =>
                    {
                        if (btnId == 3)
                        {
                            string url = string.Format("instagram://user?username=quamefengames");
                            ClaimURLRewardStart(mi, url);
                        }
                    });
                break;
                
			case StoreFreeItem.RedditSub:
				msg = "You will be taken to our Subreddit page.\n\nOn the right side column, Tap 'SUBSCRIBE' and come back to claim your reward!";
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "REDDIT", msg, mi.Icon.spriteName, "NAH", string.Empty, "OK!",
					(btnId, btnStr) =>
					{
						if (btnId == 3)
						{
                            string url = "http://x.co/BBRedditFS";
                            ClaimURLRewardStart(mi, url);
						}
					});
				break;

			case StoreFreeItem.EnableBannerAds:
				// No confirm popup here: each tap flips the setting at once.
				BannerAdsToggle(mi);
				break;

			case StoreFreeItem.EnablePush:
				EnablePush(mi);
				break;

			case StoreFreeItem.MoreGames:
                // MoreGames gives no reward and sets no save key, so its row is never hidden.
                NoodleNewsClient.ShowMoreGames();
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Flips and saves the flag, refreshes this row, notifies PanelMain, and then shows the message
	/// that matches the new state.
	/// </summary>
	void BannerAdsToggle(MenuItemStoreFreeStuff mi)
	{
		isBannerAdEnabled = !isBannerAdEnabled;
		MySettings.Save(SaveKeys.freeStuffBannerAds, isBannerAdEnabled);
		mi.UpdateItem();
		PanelMain.Instance.OnBannerAdPermOptInChange();

        if (isBannerAdEnabled)
        {
            PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "BANNER AD BONUS", "Banner Ad Bonus activated!\n\nYou can disable at any time.", null);
		} else
        {
            PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "BANNER AD BONUS", "Banner Ad Bonus de-activated!\n\nYou can re-enable at any time.", null);
		}
	}

	void EnablePush(MenuItemStoreFreeStuff mi)
	{
		// A device token that already exists is paid at once with the "already enabled" text;
		// otherwise the player is taken through the prompts.
		if (AppNotifications.isDeviceTokenAvailable)
		{
			// award immediately
            AwardPushReward(true);
		}
		else
		{
			StartPushEnable();
		}
	}

	/// <summary>
	/// aDone gets 1 only when the player accepts the second popup and the native request is
	/// started, and 0 when push is already on or the player declines. No reward is given here; it
	/// comes later through OnPushEnabled.
	/// </summary>
	public void StartPushEnable(System.Action<int> aDone = null)
	{
		// Returns at once, with no popup and no reward, when remote notifications are already
		// enabled.
		if (AppNotifications.isRemoteNotificationEnabled)
		{
			if (aDone != null)
			{
				aDone(0);
			}
			return;
		}

		PanelMain.Instance.EventEnsureTime(10.0f);
		string msg = "Maximize your earnings by allowing us to notify you when you have lots of bitcoins piled up.\n\nYou can disable in settings at any time.";
		// Uses the EnablePush row's icon when Init created that row, otherwise no icon.
		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "ENABLE PUSH", msg, _miEnablePush != null ? _miEnablePush.Icon.spriteName : string.Empty, string.Empty, "NEXT >", string.Empty,
			(btnId, btnStr) =>
			{
				// push request popup!
				msg = "Would you like to Enable Push Notifications?";
				PanelMain.Instance.EventEnsureTime(10.0f);
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "ENABLE PUSH", msg, string.Empty, "NAH", string.Empty, "OK!",
					(btnId2, btnStr2) =>
					{
						if (btnId2 == 3)
						{
							// native push request!
							MyFlurry.LogEvent(FlurryEvent.PushStart);
							PanelMain.Instance.EventEnsureTime(5.0f);
							// The phone is closed before the native permission request starts.
							if (SmartPhone.Instance.isPhoneOpen)
							{
								SmartPhone.Instance.ClosePhone();
							}
							AppNotifications.Instance.EnableRemoteAward();

							if (aDone != null)
							{
								aDone(1);
							}
						}
						else
						{
							if (aDone != null)
							{
								aDone(0);
							}
						}
					});
			});
	}

	/// <summary>
	/// Waits two frames before repositioning the grid and two more before resetting the scroll, so
	/// the layout settles between steps.
	/// </summary>
	IEnumerator ResetScrollViewCR()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		gridMenu.repositionNow = true;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		ScrollView.GetComponent<UIScrollView>().ResetPosition();
	}

    private void AwardPushReward(bool bAlreadyEnabled)
    {
		// Without the EnablePush row there is no reward to give.
		if (_miEnablePush == null) return;
		// Persisted before the popup, so the row stays hidden even if the popup is never closed.
		MySettings.Save(_miEnablePush.saveKey, 1);
		_miEnablePush.gameObject.SetActive(false);

		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(ResetScrollViewCR());
		}

		string msg = string.Empty;
        if (bAlreadyEnabled)
        {
            msg = string.Format("Push Notifications already enabled!\n\nYou earned {0} hyperbit!", _miEnablePush.HbReward);
        }
        else
        {
			msg = string.Format("Push Notifications enabled!\n\nYou earned {0} hyperbit!", _miEnablePush.HbReward);
        }

		PanelMain.Instance.EventEnsureTime(5.0f);
        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "CONGRATULATIONS", msg, "GetHyperbits1", string.Empty, "YAY!", string.Empty,
			(id, str) =>
			{
				// The lambda reads _miEnablePush when the player closes the popup, not when it is
				// shown.
				PanelMain.Instance.SpawnCoin(CoinSourceType.PushEnable, PanelMain.SpawnMode.spawnHyperbit, _miEnablePush.HbReward, null, 0, true);
			});
    }

    /// <summary>
    /// Called from native push request success callback.
    /// </summary>
    public void OnPushEnabled()
    {
        AwardPushReward(false);
		// Logged after the reward has been paid, including when the EnablePush row is absent and
		// no reward is paid.
		MyFlurry.LogEvent(FlurryEvent.PushSuccess);
    }
}
