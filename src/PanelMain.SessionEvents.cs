/*
 * Handles session-level events for the main panel: the startup version check, the first-play flow
 * after avatar customization, era transitions, daily hyperbit cap resets and upsells, idle and
 * pause handling, and offline earnings totals. Persistent state goes through MySettings under
 * SaveKeys, so each in-memory field here (_isFirstPlay, _lHBCurrent, _lSecondsToMidnight and
 * others) is saved right after it changes. Server time from ServerSettings is the clock for both
 * the daily cap window and offline elapsed time. When server time is missing, GetTimePassedSeconds
 * returns 0, and DailyCapResets raises _bResetHBDailyCaps so OnServerTimeAvailable can store the
 * reference date later. Popup callbacks here act only when the button ID is 3, the slot given the
 * confirm label, and actions that open another screen are delayed by a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using BigNum2;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Purchasing;

public partial class PanelMain : MonoBehaviour
{
    /// <summary>
    /// Compares the bundle version with the server's latest version and, only when the server's is
    /// higher, offers an update popup whose confirm button opens a platform-specific store page.
    /// </summary>
    void OnStartupCheckVersion()
    {
        Version versionLocal;
        Version versionServer;
        string parseStr = _bundleVersion;

        // An unparseable local version (empty, or with non-numeric parts) falls back to 1.0, so
        // the comparison below still runs instead of throwing.
        try { versionLocal = new Version(parseStr); }
        catch { versionLocal = new Version(1, 0); }

        // System.Version needs at least major.minor, so a bare "3" would throw; appending ".0"
        // gives "3.0". This writes back into GameVars.SS_LatestVersion, so later readers see the
        // padded string.
        if (GameVars.SS_LatestVersion.IndexOf('.') < 0)
        {
            GameVars.SS_LatestVersion += ".0";
        }

        try { versionServer = new Version(GameVars.SS_LatestVersion); }
        catch { versionServer = new Version(1, 0); }

        D.LogD("App Version: Local={0} Server={1}", versionLocal, versionServer);

        // Version compares component by component, so 1.10 counts as newer than 1.9, unlike a
        // string comparison.
        if (versionServer > versionLocal)
        {
            string sMsg = "There is a new version of\nBitcoin Billionaire available!\n\nPlease UPDATE now to enjoy new features and fixes!";
            PopupWindow.Instance.Show(
				PopupWindowStyle.PushMsg,
                "NEW VERSION AVAILABLE",
                sMsg,
                "TB_FizzNews",
                "NAH", string.Empty,
                "UPDATE!",
                (int btn, string data) =>
                {
                    if (btn == 3)
                    {
                        string sURL = "http://www.studio.example/bitcoin-billionaire.html";
                        // Platforms other than Android and iPhone player keep the default web page
                        // address.
                        switch (Application.platform)
                        {
                            case RuntimePlatform.Android: sURL = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID"; break;
                            case RuntimePlatform.IPhonePlayer: sURL = "https://itunes.apple.com/app/idYOUR_APP_ID"; break;
                        }
                        StartCoroutine(URLOpenCR(sURL));
                    }
                });
        }
    }

    public IEnumerator URLOpenCR(string url)
    {
        // WaitForSeconds runs on scaled time, so with Time.timeScale at 0 the URL would never
        // open.
        yield return new WaitForSeconds(0.5f);
        Application.OpenURL(url);
    }
    
    /// <summary>
    /// Runs only on first play and hands off to the IAP helper's restore-purchase check; the rest
    /// of the first-play flow is in OnAvatarCustomizeFinishNext.
    /// </summary>
    public void OnAvatarCustomizeFinish()
    {
        if (_isFirstPlay)
        {
            MyUnityIAP.Instance.CheckRestorePurchasePopup();
        }
    }

    /// <summary>
    /// Picks one of three first-play routes in order: offer a cloud save restore if one exists,
    /// skip the tutorial in debug editor mode, or start the tutorial.
    /// </summary>
    public void OnAvatarCustomizeFinishNext()
    {
        if (_isFirstPlay)
        {
            // Set before the branches so every route, including the cloud restore, counts as a new
            // player's first session.
            _isFirstSession = true; // New players only

            if (AppCloudSave.HasCloudSavesAvailable)
            {
                // First play is cleared and saved before the popup is answered, so the
                // _isFirstPlay gate above will not let this branch run again.
                _isFirstPlay = false;
                MySettings.Save(SaveKeys.firstPlay, false);
                EventEnsureTime(120);

                string sMsg = "You have Cloud save games available!\n\nDo you want to restore one?";
                PopupWindow.Instance.Show(
                    PopupWindowStyle.Phone,
                    "Cloud Save",
                    sMsg,
                    "IconSettings-Cloud",
                    "NAH", string.Empty,
                    "YES!",
                    (int btnID, string btnStr) =>
                    {
                        if (btnID == 3)
                        {
                            // Restoring skips the tutorial, opens the cloud save app after the
                            // popup's close delay, and grants offline earnings with the first flag
                            // set.
                            TaskSystem.Instance.SkipTutorial(true);
                            StartCoroutine(OpenExternalAppDelayedCR(BBAppSelection.CloudSave));
                            OfflineAward(true, false, "OnAvatarCustomizeFinish", 0);
                        }
                        else
                        {
                            // Declining falls back to the normal tutorial, which clears first play
                            // itself once its opening bubble finishes.
                            StartTutorial();
                        }
                    });

                // Returning here keeps the code below from also starting the tutorial or skipping
                // it.
                return;
            }

            // In debug editor mode the tutorial is skipped outright and first play is saved as
            // done, with no popup.
            if (GameVars.Instance.DebugEditorMode == true)
            {
                _isFirstPlay = false;
                MySettings.Save(SaveKeys.firstPlay, false);
                TaskSystem.Instance.SkipTutorial(true);

                return;
            }

            StartTutorial();
        }
    }

    /// <summary>
    /// Blocks speech input while the "Starting" bubble shows. First play is cleared only in the
    /// bubble's callback, so if the app quits before that callback runs, the flag stays saved as
    /// true. The callback then unblocks input and asks TaskSystem for the first task.
    /// </summary>
    void StartTutorial()
    {
        SpeechBubble.Instance.BlockSpeechInput.SetActive(true);
        SpeechBubble.Show(GameDB.Misc_GetString("Starting"), 0, false, (a, b) =>
        {
            _isFirstPlay = false;
            MySettings.Save(SaveKeys.firstPlay, false);

            SpeechBubble.Instance.BlockSpeechInput.SetActive(false);
            TaskSystem.Instance.CheckNextTask();
        });
    }
    /// <summary>
    /// Resumes buffs saved with time left. The passive buff needs both a type other than none and a
    /// positive time, while the turbo miner needs only a positive time. The saved passive type
    /// itself is not passed on, only its seconds and modifier.
    /// </summary>
    void PersistChecks()
    {
        BuffPassiveType passiveType = (BuffPassiveType)MySettings.Load(SaveKeys.passiveBuffType, 0);
        float fTime = MySettings.Load(SaveKeys.passiveBuffLeft, 0f);
        int passiveMod = MySettings.Load(SaveKeys.passiveBuffMod, 0);
        if (passiveType != BuffPassiveType.none && fTime > 0f)
        {
            D.Log("Resuming {0} for {1} Seconds - Mod: {2}", passiveType, fTime, passiveMod);

            BuffStartPassive(fTime, passiveMod, true);
        }

        fTime = MySettings.Load(SaveKeys.buffTurboMinerLeft, 0f);
        passiveMod = MySettings.Load(SaveKeys.buffTurboMinerMod, 0);
        if (fTime > 0f)
        {
            BuffTurboMinerStart(fTime, passiveMod, true);
        }
    }

    void OnFirstPurchase()
    {
    }

    /// <summary>
    /// Tears down transient state before an era switch. When the switch comes from a cloud load,
    /// the local pause timers and balance are not saved. In every case it clears queued speech,
    /// forfeits any offline claim, cancels all tweens, despawns every pooled coin and empties
    /// _biAddValues, so no pending animation or coin value carries into the new era.
    /// </summary>
    public void OnEraPreChange(bool bCloudLoad)
    {
        if (bCloudLoad == false)
        {
            SaveOfflinePauseTimers();
            SettingsBalanceSave();
        }

        SpeechBubble.Instance.ClearQueueAndClose();
        OfflineRewards.Instance.ForfeitClaim(true);

        LeanTween.cancelAll();
        PoolManager.Pools["Coins"].DespawnAll();
        _biAddValues.Clear();
    }

    public void OnSlotSwitched(UpgradeEntry ue)
    {
    }

    /// <summary>
    /// Marks the tutorial done and requests the daily spin; SpinDaily may still turn it off under
    /// its Modern-era checks.
    /// </summary>
    public void OnTutorialComplete(bool bSkipped)
    {
        tutorialCompleted = true;

        SpinDaily(true);
        EventResetTimer(-1f);

        AppStoreEvents.Instance.CheckNewItemsAlert();
    }
    
    /// <summary>
    /// Rebuilds everything that depends on the era. The GameDB change and the full settings reload
    /// come first, because each app's OnEraChange reads that data. Coin bonuses are recalculated
    /// after the apps, and the box, event timer, phone and badge selectors are reset next. The
    /// offline award and any stored hyperbit award run last.
    /// </summary>
    public void OnEraChanged()
    {
        GameDB.Instance.OnEraChange();
        SettingsLoadAll(true);

        // Adjusted investment values may have changed from upgrades or specials
        AppInvestments.Instance.OnEraChange();
        AppUpgrades.Instance.OnEraChange();
        AppStorePets.Instance.OnEraChange();
        AppAchievements.Instance.OnEraChange();
        AppReinvest.Instance.OnEraChange();
        AppStoreEvents.Instance.OnEraChange();
        AppStoreSpecial.Instance.OnEraChange();
        TaskSystem.Instance.OnEraChange();
        NewsTicker.Instance.OnEraChange("You have traveled through time! Interdimensional Wi-Fi activated!");
        SoundManager.Instance.OnEraChange();
        RandomEvent.Instance.OnEraChange();
        EmailRewards.Instance.OnEraChange();
        SpeechBubble.Instance.OnEraChange();

        // Set Coin Bonuses
        UpdateCoinBonuses();

        BoxClose();
        BoxResetTimer();

        EventEnsureTime(10);

        if (SmartPhone.Instance.isPhoneOpen == true)
        {
            SmartPhone.Instance.ClosePhone();
        }

        BadgeSelectorInvestments.instance.OnEraChange();
        BadgeSelectorUpgrades.instance.OnEraChange();

        AmplitudeAnalyticsAdapter.instance.InitUserProperties();

        OfflineAward(false, false, "OnEraChanged", 0);

        // A pending hyperbit award is spawned once at the avatar and then zeroed, so a later era
        // change cannot grant it again.
        if (_OnEraChangeHBAward > 0)
        {
            SpawnCoin(CoinSourceType.TaskComplete, SpawnMode.spawnHyperbit, _OnEraChangeHBAward, Avatar.Instance._CharIdle, 0);
            _OnEraChangeHBAward = 0;
        }
    }

    /// <summary>
    /// Sets and saves the daily spin state, then refreshes the phone badge. In the Modern era the
    /// request is overridden to false when the player has a zero passive base and no resets, or
    /// when TaskSystem disallows the spin. For example, SpinDaily(true) with _biPassiveBTCBase 0
    /// and _StatResets 0 saves false. Other eras pass the request through unchanged.
    /// </summary>
    public void SpinDaily(bool enable)
    {
        if (EraManager.currentEra == GameEra.Modern)
        {
            if ((_biPassiveBTCBase == new System.Numerics.BigInteger(0) && _StatResets == 0) || TaskSystem.Instance.AllowDailySpin() == false)
            {
                enable = false;
            }
        }

        _SpinDailyEnabled = enable;
        BadgeSetStatus();
        MySettings.Save(SaveKeys.dailySpin, enable);
    }

    /// <summary>
    /// Asks for confirmation before leaving for the browser; only the confirm button opens the URL,
    /// after the popup's close delay.
    /// </summary>
    public void OpenExternalLinkPrompt(string sURL)
    {
        string body = "This link will open in\nyour web browser.\n\nContinue?";
        PopupWindow.Instance.Show(
			PopupWindowStyle.Main,
            string.Empty,
            body,
            string.Empty,
            "NAH", string.Empty,
            "YES!",
            (int btnID, string btnStr) => 
            {
                if (btnID == 3)
                {
					StartCoroutine(OpenURLDelayedCR(sURL));
                }
            });
    }

    IEnumerator OpenURLDelayedCR(string sURL)
    {
        yield return new WaitForSeconds(0.5f);
        Application.OpenURL(sURL);
    }

    IEnumerator OpenExternalAppDelayedCR(BBAppSelection app)
    {
        // Give A Delay Longer Than PopupWindow Closes!
        yield return new WaitForSeconds(0.5f);

        SmartPhone.Instance.OpenExternalApp(app);
    }

    /// <summary>
    /// Totals the phone badge count from the daily spin, achievements and each phone app, then
    /// shows or hides the badge. Before task 3 is done it returns early and leaves both the badge
    /// and _lastBadgeCount untouched.
    /// </summary>
    public void BadgeSetStatus()
    {
        if (TaskSystem._highestTaskCompleted < 3)
        {
            return;
        }

        int badgeCount = 0;
        bool playSound = false;

        if (_SpinDailyEnabled == true)
        {
            ++badgeCount;
        }
        SmartPhone.Instance.goBadgeCasino.SetActive(_SpinDailyEnabled);

        // Achievements add to the total only while their app is not on screen, but the
        // achievements icon badge follows visibility alone.
        if (AchievementSystem.isBadgeVisible && !AppAchievements.Instance.gameObject.activeInHierarchy)
        {
            ++badgeCount;
        }
        SmartPhone.Instance.goBadgeAchievements.SetActive(AchievementSystem.isBadgeVisible);


        // All apps that can update obtain their count from here
        badgeCount += SmartPhone.Instance.GetBadgeCount();


        // The alert sound plays when the badge goes from hidden to shown, or when the count rises.
        // For example, going from 2 to 3 plays it, while going from 3 to 2 does not.
        if (_goPhoneBadgeParent.activeSelf == false && badgeCount > 0)
        {
            // NEW Badge, Alert with sound
            playSound = true;
        }

        _LabelPhoneBadge.text = badgeCount.ToString();
        if (badgeCount > 0)
        {
            _goPhoneBadgeParent.SetActive(true);

            if (badgeCount > _lastBadgeCount)
            {
                // More than before, alert with sound
                playSound = true;
            }

            if (playSound == true)
            {
                SoundManager.PlaySound(SoundName.alertBadge);
            }
        }
        else
        {
            _goPhoneBadgeParent.SetActive(false);
        }

        // Stored after every refresh past the early return, so the next call compares against the
        // count shown now.
        _lastBadgeCount = badgeCount;
    }

    #region Hyperbit Daily Cap Stuff -----------------------------------------------------
    /// <summary>
    /// Loads today's hyperbit count and midnight offset with -1 defaults. A negative value means
    /// neither was ever saved, or they were reset, so the day starts fresh; otherwise the saved
    /// window is checked for expiry. The saved daily spin (default true) goes through SpinDaily so
    /// the Modern-era rules apply again.
    /// </summary>
    public void DailyCapInit()
    {
        _lHBCurrent = MySettings.Load(SaveKeys.hbToday, -1L);
        _lSecondsToMidnight = MySettings.Load(SaveKeys.hbMidnight, -1L);

        SpinDaily(MySettings.Load(SaveKeys.dailySpin, true));

        if (_lHBCurrent < 0 || _lSecondsToMidnight < 0)
        {
            // First Time Check Or After Reset
            DailyCapResets(); // First Time Play
        }
        else
        {
            HyperbitCapCheck();
        }
    }
    /// <summary>
    /// Resets the day once the server seconds since hbServerDate pass _lSecondsToMidnight. For
    /// example, a reset at 22:00 local time stored 7200, so an elapsed 7201 triggers a new day. It
    /// does nothing while a server time check is running, and without server time the elapsed value
    /// is 0, so no reset happens.
    /// </summary>
    void HyperbitCapCheck()
    {
        if (ServerSettings.isCheckingServerTime == true)
        {
            return;
        }

        long lTimeNow = GetTimePassedSeconds(true);
        _lHBTimeLeft = _lSecondsToMidnight - lTimeNow;

        if (lTimeNow > _lSecondsToMidnight)
        {
            // New Day - Reset HB To Today
            DailyCapResets();
        }
    }

    /// <summary>
    /// Called when server time arrives. If offline earnings were not yet granted, the forfeited
    /// claim is reset and the award runs now. The server date is saved only when a reset earlier
    /// lacked server time, which completes that reset.
    /// </summary>
    public void OnServerTimeAvailable(DateTime dtServer)
    {
        D.LogD("OnServerTimeAvailable - Saving Server Date: {0}", dtServer);

        if (_hasOfflineBeenAwarded == false)
        {
            OfflineRewards.Instance.ForfeitClaim(false); // May have just updated video context now, allow offline
            OfflineAward(false, false, "OnServerTimeAvailable", 0);
        }

        Int64 serverBinary = dtServer.ToBinary();

        if (_bResetHBDailyCaps == true)
        {
            MySettings.Save(SaveKeys.hbServerDate, serverBinary);
            _bResetHBDailyCaps = false;
        }
    }

    /// <summary>
    /// Starts a new hyperbit day: it logs yesterday's count, re-enables the daily spin, zeroes
    /// today's count, and resets the daily video, ad, email and rating counters along with their
    /// saved copies. The previous count is logged only when it is 0 or more, so the first-time -1
    /// is skipped.
    /// </summary>
    public void DailyCapResets()
    {
        // Tracking Target Completion
        if (_lHBCurrent >= 0)
        {
            // Initial Setting = -1
            MyFlurry.LogEvent(FlurryEvent.HbUnboxedDay, FlurryParams.Amount, _lHBCurrent.ToString());
        }
        SpinDaily(true);
        DebugResetDayCounters();

        _lHBCurrent = 0;
        MySettings.Save(SaveKeys.hbToday, 0L);

        // The midnight offset uses the local clock. At 18:30:00 it is 24:00 minus 18:30, which is
        // 19800 seconds, and the cast to long drops any fraction. HyperbitCapCheck later measures
        // elapsed time against this value on the server clock.
        TimeSpan tsMidnight = DateTime.Today.AddDays(1) - DateTime.Now;

        _lSecondsToMidnight = (long)tsMidnight.TotalSeconds;
        MySettings.Save(SaveKeys.hbMidnight, _lSecondsToMidnight);
        _bResetHBDailyCaps = false;

        long serverBinary;
        // Server time at reset is the reference that HyperbitCapCheck's elapsed seconds are
        // measured from.
        var serverNow = ServerSettings.Instance.GetServerTimeCalculated();
        if (serverNow.HasValue)
        {
            serverBinary = serverNow.Value.ToBinary();
            MySettings.Save(SaveKeys.hbServerDate, serverBinary);
        }
        else
        {
            _bResetHBDailyCaps = true; // Will keep trying forever until server responds with time...
        }

        // Can Give Premium Video Again
        RandomEvent._PremiumVideoCount = 0;
        MySettings.Save(SaveKeys.premiumVideoCount, 0);

        // Email Reward Windows
        EmailRewards._VideoViewCount = 0;
        MySettings.Save(SaveKeys.emailVideoCount, 0);
        EmailRewards._AdViewCount = 0;
        MySettings.Save(SaveKeys.emailAdCount, 0);
        EmailRewards._BannerViewCount = 0;
        MySettings.Save(SaveKeys.emailBannerCount, 0);
        EmailRewards._EmailPushPrompt = false;
        MySettings.Save(SaveKeys.emailPushPrompt, false);
        EmailRewards._EmailInvitePrompt = false;
        MySettings.Save(SaveKeys.emailInvitePrompt, false);

        // Offline Daily HB Upsell
        OfflineRewards._IsDailyDoubleAvailable = true;
        MySettings.Save(SaveKeys.offlineDDAvailable, true);

        // Rating Window
        AppRater.ResetTodayPrompt();
    }

    /// <summary>
    /// Adds unboxed hyperbits to today's count and the all-time stat, saves both, and flashes
    /// today's count against the cap in the top label.
    /// </summary>
    void HyperbitCapAdd(long hbAdd)
    {
        _lHBCurrent += hbAdd;
        _StatUnboxedHbAllTime += hbAdd;

        MySettings.Save(SaveKeys.hbToday, _lHBCurrent);
        MySettings.Save(SaveKeys.statUnboxedHbAllTime, _StatUnboxedHbAllTime);
        OnFinished_LabelMinedHb();

        _LabelTopStatus.fontSize = 36;
        _LabelTopStatus.color = Color.green;
        _LabelTopStatus.text = string.Format("Today's Unboxed\nHyperbits: {0}/{1}", _lHBCurrent, _lHBCap);
        // Resetting to the beginning before playing forward restarts the fade even if an earlier
        // one is still running.
        _LabelTopStatus.GetComponent<TweenAlpha>().enabled = true;
        _LabelTopStatus.GetComponent<TweenAlpha>().ResetToBeginning();
        _LabelTopStatus.GetComponent<TweenAlpha>().Play(true);

        if (_DebugFastMode == true && _lHBCurrent >= _lHBCap)
        {
            PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "DEBUG", "Hit Hb Cap For Today\n\nCheck Stats for Time", null);
        }

        // At or over the cap, the hyperbit doubler is offered first. Once that is owned, the next
        // missing coin doubler tier is offered. Because this check runs on every addition, each
        // addition past the cap shows the prompt again; for example, with a cap of 20, adding 1 at
        // 19 and then 1 more at 20 prompts twice.
        if (_lHBCurrent >= _lHBCap)
        {
            if (_IAPHbDoubler == false)
            {
                UpsellHyperbitDoublerPrompt();
            }
            else
            {
                if (_IAPCoinDoubler == false || _IAPCoinDoubler2 == false)
                {
                    UpsellCoinDoublerPrompt();
                }
            }
        }
    }

    /// <summary>
    /// Offers the hyperbit doubler with the store's localized price. The price stays empty when the
    /// product or its price string is missing, and in the editor it is a fixed placeholder.
    /// </summary>
    void UpsellHyperbitDoublerPrompt()
    {
        if (_IAPHbDoubler == true)
        {
            return; // Already purchased
        }

        string sPrice = string.Empty;
        Product iap = MyUnityIAP.GetItemDetails(IAPsku.Sku_HbDoubler);
        if (iap != null)
        {
            if (!string.IsNullOrEmpty(iap.metadata.localizedPriceString))
            {
                sPrice = iap.metadata.localizedPriceString;
            }
        }

        if (Application.isEditor == true)
        {
            sPrice = "$0.00"; // Editor Only
        }
        string msg = string.Format("You have reached your daily limit of unboxed hyperbits.\n\nWould you like to Double Box Hyperbits to 50 per day Forever for {0}?", sPrice);                            
        
        PopupWindow.Instance.Show(
            PopupWindowStyle.Main,
            "BUY HYPERBIT DOUBLER",
            msg,
            "IconSC_HbDoublerBig",
            "NAH",
            string.Empty,
            "SURE!",
            (int btnID, string btnStr) =>
                {
                    if (btnID == 3)
                    {
                        // The debug flags are checked in order: IAP disabled shows a notice; IAP
                        // free asks once more and then grants the item directly with no store
                        // purchase; otherwise the store purchase starts, tagged with the cap
                        // upsell source.
                        if (GameVars.Instance.DebugIAPDisabled)
                        {
                            PopupWindow.Instance.ShowIAPDisabled();
                            return;
                        }

                        if (GameVars.Instance.DebugIAPFree)
                        {
                            msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", "HYPERBIT DOUBLER");

                            PopupWindow.Instance.Show(
                                PopupWindowStyle.Phone,
                                "DEBUG",
                                msg,
                                string.Empty,
                                "NO",
                                string.Empty,
                                "YES!",
                                (int btnID2, string btnStr2) =>
                                    {
                                        if (btnID2 == 3)
                                        {
                                            AppSupercharge.Instance.OnHbDoublerPurchased();
                                        }
                                    }
                            );
                        }
                        else
                        {
                            MyUnityIAP.PurchaseSku(IAPsku.Sku_HbDoubler, IAPSource.HbLimitUpsell);
                        }
                    }
                });
    }

    /// <summary>
    /// Offers the next coin doubler tier. The first tier is offered until it is owned, then the
    /// second; it returns when both are owned. Title, icon and message follow the chosen tier, and
    /// skuBuy is captured by the callbacks so the direct grant and the store purchase both use the
    /// same tier.
    /// </summary>
    void UpsellCoinDoublerPrompt()
    {
        if (_IAPCoinDoubler == true && _IAPCoinDoubler2 == true)
        {
            return; // Can't upsell anymore
        }

        IAPsku skuBuy = IAPsku.Sku_CoinDoubler;
        if (_IAPCoinDoubler == true)
        {
            skuBuy = IAPsku.Sku_CoinDoubler2;
        }

        string sPrice = string.Empty;
        Product iap = MyUnityIAP.GetItemDetails(skuBuy);
        if (iap != null)
        {
            if (!string.IsNullOrEmpty(iap.metadata.localizedPriceString))
            {
                sPrice = iap.metadata.localizedPriceString;
            }
        }

        if (Application.isEditor == true)
        {
            sPrice = "$0.00"; // Editor Only
        }
        string msg = string.Format("You have reached your daily limit of unboxed hyperbits.\n\n");
        string tex = "IconSC_CoinDoublerBig";

        string title = "BUY COIN DOUBLER";

        if (skuBuy == IAPsku.Sku_CoinDoubler)
        {
            msg += string.Format("Would you like to Double Coin Earning Forever for {0}?", sPrice);
        }
        else
        {
            msg += string.Format("Would you like to Quadruple Coin Earning Forever for {0}?", sPrice);
            tex = "IconSC_CoinDoubler2Big";
            title = "BUY COIN DOUBLER 2.0";
        }               

        PopupWindow.Instance.Show(
			PopupWindowStyle.Main,
            title,
            msg,
            tex,
            "NAH",
            string.Empty,
            "SURE!",
            (int btnID, string btnStr) =>
            {
                if (btnID == 3)
                {
                    if (GameVars.Instance.DebugIAPDisabled)
                    {
                        PopupWindow.Instance.ShowIAPDisabled();
                        return;
                    }

                    if (GameVars.Instance.DebugIAPFree)
                    {
                        msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", title);

                        PopupWindow.Instance.Show(
                            PopupWindowStyle.Phone,
                            "DEBUG",
                            msg,
                            string.Empty,
                            "NO",
                            string.Empty,
                            "YES!",
                            (int btnID2, string btnStr2) =>
                                {
                                    if (btnID2 == 3)
                                    {
                                        AppSupercharge.Instance.OnCoinDoublerPurchased(skuBuy);
                                    }
                                }
                        );
                    }
                    else
                    {
                        MyUnityIAP.PurchaseSku(skuBuy, IAPSource.HbLimitUpsell);
                    }
                }
            });
    }

	#endregion

    /// <summary>
    /// Steps through speech bubbles of one to five lines, one step per right click. Each step waits
    /// for the press and then the release, so holding the button down advances only one step.
    /// </summary>
    IEnumerator crTestSpeechBubble()
    {
        while(!Input.GetMouseButtonDown(1)) yield return null;
        while(!Input.GetMouseButtonUp(1)) yield return null;

        SpeechBubble.Show("Line 1", 0, false);
        while(!Input.GetMouseButtonDown(1)) yield return null;
        while(!Input.GetMouseButtonUp(1)) yield return null;

        SpeechBubble.Show("Line 1\nLine 2", 0, false);
        while(!Input.GetMouseButtonDown(1)) yield return null;
        while(!Input.GetMouseButtonUp(1)) yield return null;

        SpeechBubble.Show("Line 1\nLine 2\nLine 3", 0, false);
        while(!Input.GetMouseButtonDown(1)) yield return null;
        while(!Input.GetMouseButtonUp(1)) yield return null;

        SpeechBubble.Show("Line 1\nLine 2\nLine 3\nLine 4", 0, false);
        while(!Input.GetMouseButtonDown(1)) yield return null;
        while(!Input.GetMouseButtonUp(1)) yield return null;

        SpeechBubble.Show("Line 1\nLine 2\nLine 3\nLine 4\nLine 5", 0, false);
    }

    /// <summary>
    /// Runs each frame from Update. Two idle timers grow with frame time; the character comment
    /// resets only its own timer. The phone and customizer auto-close once the idle time passes its
    /// max, but only when there is no hand pointer, random events are allowed and no IAP is
    /// processing. That idle timer is not reset here, so the close check repeats every frame until
    /// input resets it.
    /// </summary>
    void HandleIdleTime()
    {
        _timeIdleTimer += Time.deltaTime;
        _timeCharIdleTimer += Time.deltaTime;


        // With spawns disabled, both timers are held at 1 second, so neither the idle comment nor
        // the auto-close ever fires.
        if (GameVars.Instance.DebugNoSpawns == true)
        {
            _timeIdleTimer = 1f;
            _timeCharIdleTimer = 1f;
            return;
        }

        if (_timeCharIdleTimer > GameVars.IdleCharComment)
        {
            SpeechBubble.Instance.CharIdleComment();
            _timeCharIdleTimer = 0f;
        }

        if (_timeIdleTimer > GameVars.IdlePhoneTimeMax && TaskSystem.Instance._sprHandPoint.gameObject.activeInHierarchy == false && TaskSystem.Instance.AllowRandomEvents() == true && MyUnityIAP._isProcessing == false)
        {
            if (_ControllerSmartPhone.isPhoneOpen == true)
            {
                _ControllerSmartPhone.ClosePhone();
                PopupWindow.Instance.CloseAll();
            }

            if (Avatar.Instance.isCustomizerOpen == true)
            {
                Avatar.Instance.CloseCustomizer();
                PopupWindow.Instance.CloseAll();
            }
        }

        // On handheld devices any touch resets idle time, and the return skips the mouse checks;
        // other devices count left-button activity or scroll-wheel movement instead.
        if (SystemInfo.deviceType == DeviceType.Handheld)
        {
            if (Input.touches.Length > 0)
            {
                IdleTimeReset();
            }

            return;
        }
        
        if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0) || Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            IdleTimeReset();
        }
    }

    /// <summary>
    /// Saves to the cloud, hides the shipping box and closes all popups before showing a wake
    /// popup. Its single middle "OK!" button brings the box back and clears _isSleepMode.
    /// </summary>
    void OnSleepModeActivated()
    {
        AppCloudSave.Instance.CloudSaveAttempt(false, true);
        _isSleepMode = true;
        ShippingBox.SetVisible(false);
        PopupWindow.Instance.CloseAll();

        PopupWindow.Instance.Show(
            PopupWindowStyle.Phone,
        "SLEEP MODE",
        "Tap OK To Wake Up",
        string.Empty,
        string.Empty,
        "OK!",
        string.Empty,
        (a,b) =>
            {
                ShippingBox.SetVisible(true);
                _isSleepMode = false;
            });

    }

    public void IdleTimeReset()
    {
        _timeCharIdleTimer = 0f;
        _timeIdleTimer = 0f;
    }

    /// <summary>
    /// Per frame, it advances session time, handles idle timing and updates the speed display. In
    /// debug fast mode it shows elapsed time as hours, minutes and seconds; TimeSpan.Hours wraps at
    /// 24, and days are not shown.
    /// </summary>
    void Update ()
	{
        TimeSinceStart += Time.deltaTime;
        HandleIdleTime();
        UpdateSpeedDisplay();

        if (_DebugFastMode == true)
        {
            _DebugTimePassed += Time.deltaTime;
            TimeSpan ts = TimeSpan.FromSeconds(_DebugTimePassed);
            _LabelDebugTimer.text = string.Format("{0:D1}h {1:D1}m {2:D1}s", ts.Hours, ts.Minutes, ts.Seconds);
        }

        // Unity reports the Android back button as Escape, so the same handler serves both.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnDeviceBackButtonPressed();
        }

        if (Application.isEditor == true)
        {

            if (Input.GetKeyUp(KeyCode.F2))
            {
                DebugSpawnRandom();
            }

            // Editor-only F3 forces a new hyperbit day and ends the tap and passive buffs.
            if (Input.GetKeyUp(KeyCode.F3))
            {
                DailyCapResets();
                BuffTapDone();
                BuffPassiveDone();
            }

            if (Input.GetKeyUp(KeyCode.F4))
            {
                _timeTilNextBox = Time.time;
            }

            if (Input.GetKeyUp(KeyCode.F5))
            {
                GameVars.BannerAdSeconds = 3;
                EmailRewards.Instance.SpawnEmail();
            }

            if (Input.GetKeyUp(KeyCode.F6))
            {
                AppRater.StartRatingCheck(false);
            }

            if (Input.GetKeyUp(KeyCode.F7))
            {
                // Editor-only F7 grants offline earnings with 600 as the final argument.
                OfflineAward(false, false, "Debug F7", 600);
            }
            
            if (Input.GetKeyUp(KeyCode.F8))
            {
                SpawnCoin(CoinSourceType.StandardSpin, SpawnMode.spawnCoinValue, 0, null, _bi20BrontoBit);
            }
        }
        
    }

    void HandleRoomEditorInput()
    {
        
    }

    /// <summary>
    /// The back button is ignored while tasks disallow items or a random event or popup is showing.
    /// An open phone takes the press itself; otherwise the player is asked to confirm quitting.
    /// </summary>
    public void OnDeviceBackButtonPressed()
    {
        if (!TaskSystem.Instance.AllowItems())
        {
            return;
        }
        if (RandomEvent.Instance.isVisible == true)
        {
            return;
        }

        if (PopupWindow.Instance.isVisible == true)
        {
            return;
        }

        if (SmartPhone.Instance.isPhoneOpen == true)
        {
            SmartPhone.Instance.OnDeviceBackButtonPressed();
            return;
        }

        PopupWindow.Instance.Show(
				PopupWindowStyle.Main,
                string.Empty,
                "Close the game?",
                string.Empty,
                "NAH", string.Empty,
                "YES!",
                (int btnId, string btnStr) =>
                {
                    if (btnId == 3)
                    {
                        Application.Quit();
                    }
                });
    }

    public void DebugSpawnRandom()
    {
        if (RandomEvent.Instance.isVisible == false)
        {
            RandomEvent.Instance.Show();
        }
    }

    #region Pausing
    /// <summary>
    /// Returns seconds of device uptime. Android uses SystemClock.elapsedRealtime, which is
    /// milliseconds and keeps counting through sleep. Other platforms use Environment.TickCount, a
    /// signed int that turns negative after about 24.9 days. The uint cast keeps it positive up to
    /// about 49.7 days; for example, -1 becomes 4294967295 ms, or 4294967 seconds. The warning is
    /// logged once per run, outside the editor.
    /// </summary>
    public long GetUpTimeSeconds()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                using (AndroidJavaClass s = new AndroidJavaClass("android.os.SystemClock"))
                {
                    long realTime = s.CallStatic<long>("elapsedRealtime");
                    realTime /= 1000;
                    return realTime;
                }

            default:
                if (!Application.isEditor && !_bUptimeDesktopWarning)
                {
                    Debug.LogWarning("GetUpTimeSeconds() - Defaulting to Environment.TickCount, may not count time accurate for sleep, etc.");
                    _bUptimeDesktopWarning = true;
                }
                return (uint)Environment.TickCount / 1000;
        }
    }

    /// <summary>
    /// Returns whole server-clock seconds since a saved reference: hbServerDate for the cap window
    /// or lastServerDate for offline time. Without server time it returns 0. A missing reference
    /// (0) is set to now and saved, so that call returns 0 and later calls measure from that
    /// moment. If the saved date is later than now, the result is negative.
    /// </summary>
    public long GetTimePassedSeconds(bool bHBCapTimes)
    {

        long serverBinaryPrev;

        var dtServerNow = ServerSettings.Instance.GetServerTimeCalculated();
        if (dtServerNow.HasValue == false)
        {
            // No Server Time (DD will connect on app load)
            return 0;
        }

        DateTime dtServerNowValue = dtServerNow.Value;

        if (bHBCapTimes == true)
        {
            // Hb Cap Midnight
            serverBinaryPrev = MySettings.Load(SaveKeys.hbServerDate, 0L);
            if (serverBinaryPrev == 0)
            {
                D.LogW("GetTimePassedSeconds Error: hbServerDate=0 Resetting to={0}", dtServerNowValue);
                serverBinaryPrev = dtServerNowValue.ToBinary();
                MySettings.Save(SaveKeys.hbServerDate, serverBinaryPrev);
            }
        }
        else
        {
            // True Server Last Saved Login
            serverBinaryPrev = MySettings.Load(SaveKeys.lastServerDate, 0L);
            if (serverBinaryPrev == 0)
            {
                D.LogW("GetTimePassedSeconds Error: lastServerDate=0 Resetting to={0}", dtServerNowValue);
                serverBinaryPrev = dtServerNowValue.ToBinary();
                MySettings.Save(SaveKeys.lastServerDate, serverBinaryPrev);
            }
        }

        // ToBinary and FromBinary keep the DateTime Kind, so the saved and current values subtract
        // on the same basis.
        DateTime dtServerPrev = DateTime.FromBinary(serverBinaryPrev);

        TimeSpan tsResults = dtServerNowValue.Subtract(dtServerPrev);

        return (long)tsResults.TotalSeconds;
    }

    /// <summary>
    /// The event timer gets the paused seconds only while no random event is on screen.
    /// </summary>
    public void NewSessionFromPause(float timePaused)
    {
        if (RandomEvent.Instance.isVisible == false)
        {
            EventResetTimer(timePaused);
        }

    }

    /// <summary>
    /// Saves the server time as lastServerDate and resets local notifications. Until offline
    /// earnings have been granted it does neither, so lastServerDate is not moved past time that is
    /// still owed.
    /// </summary>
    public void SaveOfflinePauseTimers()
    {
        if (_hasOfflineBeenAwarded == false)
        {
            D.LogD("SaveOfflinePauseTimers Skipping Until Offline Awarded!");
            return;
        }

        var dtNow = ServerSettings.Instance.GetServerTimeCalculated();
        if (dtNow != null)
        {
            MySettings.Save(SaveKeys.lastServerDate, dtNow.Value.ToBinary());
        }

        AppNotifications.Instance.ResetLocalNotifications();
    }

    /// <summary>
    /// On resume the frame rate is set to 60 before the startup guard, so it applies even in the
    /// first 2 seconds. pausedSeconds is the real time since the last pause or resume call. For
    /// example, pausing at 100.0 and resuming at 190.0 gives 90, which starts a new session (over
    /// 60) and grants offline earnings (over 20); a 30-second pause only grants offline earnings.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            Application.targetFrameRate = 60;
        }

        if (Time.time < 2f) // Startup doesn't count
        {
            return;
        }

        float pausedSeconds = Time.realtimeSinceStartup - _timePausedStart;

        _timePausedStart = Time.realtimeSinceStartup;

        if (pause == true)
        {
            D.LogD("OnApplicationPause: PAUSED");
            EventEnsureTime(2);
            SettingsBalanceSave();
            SaveOfflinePauseTimers();
            AppNotifications.Instance.ResetLocalNotifications();
        }
        else
        {
            D.LogD("OnApplicationPause: UNPAUSED - {0} Seconds Paused", pausedSeconds);
            EventEnsureTime(5);

            if (pausedSeconds > 60)
            {
                NewSessionFromPause(pausedSeconds);
            }

            if (pausedSeconds > 20)
            {
                OfflineAward(false, false, "OnApplicationPause", 0);
            }
        }
    }

    /// <summary>
    /// Quitting runs the same save path as pausing: event time, balance, pause timers and
    /// notifications.
    /// </summary>
    void OnApplicationQuit()
    {
        // Unity iOS DOESNT call OnApplicationPause(false)
        OnApplicationPause(true);
    }
    #endregion

    #region Offline Minimum Hyperbit Calculations
    /// <summary>
    /// Used to calculate what is the highest amount of btc offline earnings can spawn for Hb
    /// </summary>
    public BigFloat OfflinePerSecondMax(out BigFloat bfOfflineBonus, out BigFloat bfInvestBonus)
    {
        // Sums qty * value over owned investments as the base, and half of it as the per-second
        // offline rate. With a bonus modifier above 1, the excess fraction is added to the rate
        // and reported separately for both totals. For example, qty 10 and value 4 give a base of
        // 40 and a rate of 20; with a bonus of 1.5 the offline bonus is 10, the result is 30 and
        // the invest bonus is 20.
        bfOfflineBonus = BF.num(0);
        bfInvestBonus = BF.num(0);
        BigFloat bf;

        BigFloat bfSpawnSeconds = BF.num(0);
        BigFloat highestBaseTotal = BF.num(0);

        foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments)
        {
            if (ie.qty < 1) continue;

			bf = BF.FromBigInt(ie.qty * ie.value);
            highestBaseTotal += bf;

            BigFloat bfSecs = BF.num(0.5f);
            bfSpawnSeconds += (bf * bfSecs);
        }

        double doubBonus = GetBonusModifier(true);
        if (doubBonus > 1)
        {
            bfOfflineBonus = bfSpawnSeconds * BF.num(doubBonus-1);
            bfSpawnSeconds += bfOfflineBonus;

            bfInvestBonus = highestBaseTotal * BF.num(doubBonus-1);
        }

        return bfSpawnSeconds;
    }
    #endregion

    /// <summary>
    /// 86400 seconds is one day.
    /// </summary>
    public long OfflineMaxTimer()
    {
        return 86400L;
    }

    /// <summary>
    /// For each owned investment it adds qty * value * pausedSecs * 0.5, truncated to a BigInteger.
    /// The bonus modifier then multiplies the sum once when it is above 1. For example, qty 10,
    /// value 4 and 600 seconds give 12000, and a bonus of 1.5 makes it 18000. pausedSecs is not
    /// clamped here to OfflineMaxTimer.
    /// </summary>
    public BigInteger OfflineCalculateTotal(long pausedSecs, bool bDebug)
    {
        BigFloat bfHold;
        BigFloat bfSpawnRate;
        BigInteger biOfflineBTCAward = 0;

        _debug_OfflineHighestAwardSecs = 0;
        _debug_OfflineHighestSecs = 0;
        _debug_ieOfflineHighest = null;
        _debug_OfflinePausedSecs = pausedSecs;

        // OfflineInvestments: Supercharge - (Qty * Value) * ((secs / 2)) * bonus
        foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments)
        {
            if (ie.qty < 1) continue;

			bfHold = BF.FromBigInt(ie.qty * ie.value);
            bfSpawnRate = BF.num(0.5f);
            double fCalc = pausedSecs;
            bfHold *= BF.num(fCalc);
            bfHold *= bfSpawnRate;
            biOfflineBTCAward += BF.ToBigInt(bfHold);
        }

        // _debug_OfflineHighestSecs was zeroed above and is not changed in the loop, so this debug
        // value is capped by the paused seconds.
        _debug_OfflineHighestAwardSecs = _debug_OfflineHighestSecs;
        if (_debug_OfflineHighestAwardSecs > _debug_OfflinePausedSecs)
        {
            _debug_OfflineHighestAwardSecs = _debug_OfflinePausedSecs;
        }

        double doubBonus = GetBonusModifier(true);
        if (doubBonus > 1d)
        {
            bfHold = BF.FromBigInt(biOfflineBTCAward);
            bfHold *= BF.num(doubBonus);
            biOfflineBTCAward = BF.ToBigInt(bfHold);
        }

        return biOfflineBTCAward;
    }


    /// <summary>
    /// Waits 4 seconds of scaled time, then finishes the free-stuff URL reward for the given menu
    /// item.
    /// </summary>
    public IEnumerator CR_ClaimReward(MenuItemStoreFreeStuff mi)
    {
        yield return new WaitForSeconds(4f);
        AppFreeStuff.Instance.ClaimURLRewardFinish(mi);
    }
}
