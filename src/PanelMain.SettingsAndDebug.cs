/*
 * Spends hyperbits, reads the OS version and device name, and loads and saves PanelMain's
 * settings, balance and database rows, along with debug helpers that reset, unlock or measure game
 * state. SettingsInit runs once per instance. It reads device info, sets up four ES2Settings,
 * initializes the DB, and then calls SettingsLoadAll, which loads preferences, IAP flags and stats
 * before calling SettingsBalanceLoad and SettingsDBLoad. Those two loaders migrate the legacy ES2
 * files gamesav.dat and dbsav.dat into MySettings. When a file exists they read its tagged values,
 * run the newer loader with those values as defaults, flush to disk and delete the file, so the
 * migration runs only on the first launch that finds it.
 */
using BigNum2;
using GameAnalyticsSDK;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class PanelMain
{
    /// <summary>
    /// Spends hb hyperbits and returns whether the spend went through. If the balance is short and
    /// DebugAllFree is off, it plays the error sound and returns false before anything else
    /// happens. For example, with a balance of 50 and hb 80 it returns false; with a balance of 100
    /// it deducts 80 and logs analytics. The success sound and particles play before the
    /// DebugAllFree check, so free mode still gives feedback.
    /// </summary>
    public bool HyperbitSpend(HyperbitSpendType type, long hb, bool playSuccessSound, GameObject spawnPoint)
    {
        if (_currentHyperbit < hb && !GameVars.Instance.DebugAllFree) { 
            SoundManager.PlaySound(SoundName.UIError, 1, 1); 
            return false; 
        }

        if (playSuccessSound) 
        { 
        	SoundManager.PlaySound(SoundName.HyperbitSuccess, 1, 1); 
        }

        if (spawnPoint != null)
        {
        	// The particle effect receives the amount cast to int.
        	Instance.ParticleHbBuy( spawnPoint, (int)hb);
        }

        // In free mode the spend reports success, but the balance, Flurry and analytics are left
        // untouched.
        if (GameVars.Instance.DebugAllFree)
        	return true;

        // The amount is passed negated, so the shared change path subtracts it from the balance.
        HyperbitChange(CoinSourceType.spend, -hb);

        // PANEL - HB Spend
        MyFlurry.LogEvent(FlurryEvent.HbSpend, FlurryParams.Amount, hb.ToString(), FlurryParams.Type, type.ToString());

        // Logged as a single item bought in the current era, with hb as the cost in hyperbit
        // currency, cast to int.
        QuamefenAnalytics.instance.PurchaseItem( EraManager.currentEra, type.ToString(), 1, QuamefenCurrencyName.Hyperbit, (int)hb, "default");
        // Recorded as a sink flow so hyperbits leaving the economy are tracked apart from sources.
        GameAnalytics.NewResourceEvent( GAResourceFlowType.Sink, "Hyperbits", hb, "NA", type.ToString());

        return true;
    }
}

public partial class PanelMain
{
    /// <summary>
    /// Fills iOSVersionString and iOSMajorVersion, but only on iPhone or in the editor; the editor
    /// substitutes a fixed OS string so the parsing path can be exercised. The major version is
    /// first taken from the match's first character and then refined by splitting on '.'. For
    /// "iPhone OS 10.0.2" the match is "10.0.2", the first character gives 1, and the split gives
    /// 10. If the split parse throws, the single-digit value stays.
    /// </summary>
    private void GetiOSVersion()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor)
        {
            string sOS = SystemInfo.operatingSystem;
            if (Application.isEditor)
                sOS = "iPhone OS 10.0.2";

            // "iPhone OS 6.0.1"
            Match mResult = Regex.Match(sOS, @"\b([0-9][0-9]*.[0-9].*)\b");
            if (mResult.Success)
            {
                iOSVersionString = mResult.Groups[1].Value;
                iOSMajorVersion = int.Parse(mResult.Groups[1].Value[0].ToString());
                try
                {
                    iOSMajorVersion = int.Parse(iOSVersionString.Split('.')[0]); // 6
                }
                catch {}
            }
        }

        // Logs only when a major version above zero was found; on other platforms iOSMajorVersion
        // keeps whatever value it already had.
        if (iOSMajorVersion > 0)
            D.LogD(string.Format("iOS Version: {0} iOSMajorVersion: {1}", iOSVersionString, iOSMajorVersion));
    }

    /// <summary>
    /// Builds two cleaned forms of the device name and model. The display form keeps letters,
    /// digits, spaces and hyphens; the file-name form keeps only letters and digits. For example,
    /// "My Phone-2!" becomes "My Phone-2" and "MyPhone2". Empty values are replaced with a
    /// placeholder before cleaning. Display forms are capped at 64 characters and file-name forms
    /// at 32.
    /// </summary>
    private void GetDeviceNameAndModel()
    {
        // Remove any potential invalid characters
        Regex r = new Regex("[^a-zA-Z0-9]");
        Regex rName = new Regex("[^a-zA-Z0-9 -]");

        string sDeviceName = SystemInfo.deviceName;
        if (string.IsNullOrEmpty(sDeviceName))
            sDeviceName = "UnknownDeviceName"; 

        _DeviceNameSafe = rName.Replace(sDeviceName, string.Empty);
        _DeviceNameSafeFileName = r.Replace(sDeviceName, string.Empty);

        string sDeviceModel = SystemInfo.deviceModel;
        if (string.IsNullOrEmpty(sDeviceModel))
            sDeviceModel = "UnknownDeviceModel"; 

        _DeviceModelSafe = rName.Replace(sDeviceModel, string.Empty);
        _DeviceModelSafeFileName = r.Replace(sDeviceModel, string.Empty);

        _DeviceNameSafe = _DeviceNameSafe.Truncate(64);
        _DeviceModelSafe = _DeviceModelSafe.Truncate(64);
        // The iOS model fields are not assigned in this method; they are only truncated to the
        // same limits as the other fields.
        _DeviceModeliOSSafe = _DeviceModeliOSSafe.Truncate(64);

        _DeviceNameSafeFileName = _DeviceNameSafeFileName.Truncate(32);
        _DeviceModelSafeFileName = _DeviceModelSafeFileName.Truncate(32);
        _DeviceModeliOSSafeFileName = _DeviceModeliOSSafeFileName.Truncate(32);

        D.LogD("DeviceModel: {0} DeviceName: {1}", _DeviceModelSafe, _DeviceNameSafe);
    }

    // EncryptPrefs = > PlayerPrefs
    public void SettingsInit()
    {
        // _es2SettingsFile doubles as the initialized flag, so later calls return at once and the
        // device probes, DB init and settings load run a single time.
        if (_es2SettingsFile != null)
            return;

        // Device info must come first, because SettingsLoadAll picks the notification default from
        // iOSMajorVersion.
        GetiOSVersion();
        GetDeviceNameAndModel();

        // Four settings objects cover file versus PlayerPrefs storage, paired as plain and encrypt
        // variants; of the four, only the prefs variant gets encrypt set to true here.
        _es2SettingsFile = new ES2Settings();
        _es2SettingsPrefs = new ES2Settings();

        _es2SettingsEncryptFile = new ES2Settings();
        _es2SettingsEncryptPrefs = new ES2Settings();

        _es2SettingsFile.saveLocation = ES2Settings.SaveLocation.File;
        _es2SettingsFile.encrypt = false;

        _es2SettingsPrefs.saveLocation = ES2Settings.SaveLocation.PlayerPrefs;
        _es2SettingsPrefs.encrypt = false;

        _es2SettingsEncryptFile.saveLocation = ES2Settings.SaveLocation.File;
        _es2SettingsEncryptFile.encrypt = false;

        _es2SettingsEncryptPrefs.saveLocation = ES2Settings.SaveLocation.PlayerPrefs;
        _es2SettingsEncryptPrefs.encrypt = true;
        _es2SettingsEncryptPrefs.encryptionPassword = "ENCRYPTION_PASSWORD";

        // FIRST Init the DB
        _ControllerGameDB.DBInit();

        // Expects an EmailRewards component in the loaded scene; if none exists, er is null and
        // the Init call throws.
        EmailRewards er = GameObject.FindObjectOfType<EmailRewards>();
        er.Init();

        // Records the running bundle version and code as the last played ones on every launch.
        MySettings.Save(SaveKeys.lastPlayedVersionNew, _bundleVersion);
        MySettings.Save(SaveKeys.lastPlayedBundleCode, _bundleCode);

        // These values are parsed from strings because they are far beyond long's range: 10^27,
        // 10^28, 2×10^28 and 99999×10^24.
        _biOneBrontoBit = BigInteger.Parse("1000000000000000000000000000");
        _biTenBrontoBit = BigInteger.Parse("10000000000000000000000000000");
        _bi20BrontoBit = BigInteger.Parse("20000000000000000000000000000");
        _biBiggestNumberInGame = BigInteger.Parse("99999000000000000000000000000");

        // Load the settings 
        
        // AFTER DB INIT
        SettingsLoadAll(false);
    }

    // AFTER DB INIT
    private void SettingsLoadAll(bool bChangedEra)
    {
        // Range with int arguments excludes the upper bound, so the candidate seed lies between
        // 1000 and 99999.
        int randomSeed = UnityEngine.Random.Range(1000,100000);
        _MainSeed = MySettings.Load(SaveKeys.mainSeed, randomSeed);
        // The random candidate is the default, so getting it back means no seed was stored and it
        // is saved now; later launches reuse the stored seed.
        if (_MainSeed == randomSeed)
            MySettings.Save(SaveKeys.mainSeed, _MainSeed);

        // Boolean Setting are "Muted"
        SoundManager.isMusicEnabled = !MySettings.Load(SaveKeys.MusicMuted, false);
        // The stored flags record "muted", so they are negated to get the enabled state.
        SoundManager.isSoundEnabled = !MySettings.Load(SaveKeys.SoundMuted, false);
		// Because the SoundManager does not force play Music when it loads
		// We want no Music during the splash page if debugging
		if (GameVars.Instance.DebugMode && SoundManager.isMusicEnabled)
			SoundManager.Instance.MusicToggle();

        // Local notifications default to on when iOSMajorVersion is below 8, which includes 0 on
        // non-iOS platforms, and off for 8 and above. For example, version 10 gives false and
        // Android gives true.
        bool defValue = iOSMajorVersion >= 8 ? false : true;
        AppNotifications.isNotificationEnabled = MySettings.Load(SaveKeys.settingNotifications, defValue);

        // Remote notifications default to off on iPhone and on everywhere else; a stored value
        // overrides either default.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            AppNotifications.isRemoteNotificationEnabled = MySettings.Load(SaveKeys.settingRemoteNotifications, false);
        else
            AppNotifications.isRemoteNotificationEnabled = MySettings.Load(SaveKeys.settingRemoteNotifications, true);

        defValue = true;
        EmailRewards.isEnabled = MySettings.Load(SaveKeys.settingsEmailRewards, defValue);

        _isFirstPlay = MySettings.Load(SaveKeys.firstPlay, true);

        // Load FreeStuff
        AppFreeStuff.isBannerAdEnabled = MySettings.Load(SaveKeys.freeStuffBannerAds, false);

        RandomEvent._PremiumVideoCount = MySettings.Load(SaveKeys.premiumVideoCount, 0);

        EmailRewards._VideoViewCount = MySettings.Load(SaveKeys.emailVideoCount, 0);
        EmailRewards._AdViewCount = MySettings.Load(SaveKeys.emailAdCount, 0);
        EmailRewards._BannerViewCount = MySettings.Load(SaveKeys.emailBannerCount, 0);
        EmailRewards._EmailPushPrompt = MySettings.Load(SaveKeys.emailPushPrompt, false);
        EmailRewards._EmailInvitePrompt = MySettings.Load(SaveKeys.emailInvitePrompt, false);

        OfflineRewards._IsDailyDoubleAvailable = MySettings.Load(SaveKeys.offlineDDAvailable, true);

        // IAP - always load the highest level
        _IAPAutoMinerLevel = Mathf.Max(_IAPAutoMinerLevel, MySettings.Load(SaveKeys.IAPAutoMinerLevel, 0));
        // A flag is loaded only while it is false, so a true value already set in memory is never
        // turned back off. A stored true can still upgrade an in-memory false. The auto-miner
        // level uses Max for the same effect.
        if (_IAPHbDoubler == false) // allow for EventInvisibleItem
            _IAPHbDoubler = MySettings.Load(SaveKeys.IAPHbDoubler, false);

        if (_IAPCoinDoubler == false) // allow for EventInvisibleItem
            _IAPCoinDoubler = MySettings.Load(SaveKeys.IAPCoinDoubler, false);

        if (_IAPCoinDoubler2 == false)
            _IAPCoinDoubler2 = MySettings.Load(SaveKeys.IAPCoinDoubler2, false);

        if (_IAPCat == false)
            _IAPCat = MySettings.Load(SaveKeys.IAPCat, false);

        // Offline Perms
        if (_IAPPermOffline1 == false)
            _IAPPermOffline1 = MySettings.Load(SaveKeys.IAPOfflinePerm1, false);

        if (_IAPPermOffline2 == false)
            _IAPPermOffline2 = MySettings.Load(SaveKeys.IAPOfflinePerm2, false);

        if (_IAPPermOffline3 == false)
            _IAPPermOffline3 = MySettings.Load(SaveKeys.IAPOfflinePerm3, false);

        if (_IAPPermOffline4 == false)
            _IAPPermOffline4 = MySettings.Load(SaveKeys.IAPOfflinePerm4, false);

        // Card
        if (_IAPCardMaster == false)
            _IAPCardMaster = MySettings.Load(SaveKeys.IAPCardMaster, false);

        // Bundle
        if (_IAPWelcomeBundle1 == false) 
            _IAPWelcomeBundle1 = MySettings.Load(SaveKeys.IAPWelcomeBundle1, false);

        // Writes the merged values back, so a perk granted in memory before this load persists
        // across launches.
        MySettings.Save(SaveKeys.IAPAutoMinerLevel, _IAPAutoMinerLevel);
        MySettings.Save(SaveKeys.IAPHbDoubler, _IAPHbDoubler);
        MySettings.Save(SaveKeys.IAPCoinDoubler, _IAPCoinDoubler);
        MySettings.Save(SaveKeys.IAPCoinDoubler2, _IAPCoinDoubler2);
        MySettings.Save(SaveKeys.IAPCat, _IAPCat);

        MySettings.Save(SaveKeys.IAPOfflinePerm1, _IAPPermOffline1);
        MySettings.Save(SaveKeys.IAPOfflinePerm2, _IAPPermOffline2);
        MySettings.Save(SaveKeys.IAPOfflinePerm3, _IAPPermOffline3);
        MySettings.Save(SaveKeys.IAPOfflinePerm4, _IAPPermOffline4);

        MySettings.Save(SaveKeys.IAPCardMaster, _IAPCardMaster);
        MySettings.Save(SaveKeys.IAPWelcomeBundle1, _IAPWelcomeBundle1);

        _IAPAutoMinerEnabled = MySettings.Load(SaveKeys.IAPAutoMinerEnabled, true);

        // The hyperbit cap depends only on the doubler flag.
        if (_IAPHbDoubler)
            _lHBCap = GameVars.HyperbitCapIAP;            
        else 
            _lHBCap = GameVars.HyperbitCapNormal;

        // After an era change, balance and stats are zeroed in memory. SettingsBalanceLoadNew
        // later passes these current values as defaults to its loads.
        if (bChangedEra)
        {
            _currentBTC = 0;
            _StatTimeOnlinePlayed = 0;
            _StatTimeOnlineThisEra = 0;
            _StatTimeOnlineThisEraReinvest = 0;
            _StatBoxesOpen = 0;
            _StatMiningTapsAllTime = 0;
            _StatMiningTapsThisSession = 0;
            _StatTasksCompleted = 0;
            _biTapTaskValue = 0;
        }

        int softwareVersion = MySettings.Load(SaveKeys.softwareVersion, 0);
        // An out-of-range stored index falls back to 0. For example, a stored 7 with 5 versions in
        // the DB loads version index 0.
        if (softwareVersion < 0 || softwareVersion >= _ControllerGameDB._dbVersions.Count)
            softwareVersion = 0;

        _softwareVersion = _ControllerGameDB._dbVersions[softwareVersion];
        _StatLoseInvestment = MySettings.Load(SaveKeys.statLoseInvestment, 0);

        _StatResets = MySettings.Load(SaveKeys.statResets, 0);
        _StatReinvests = MySettings.Load(SaveKeys.statResetsWithBonus, 0);
        _StatUnboxedHbAllTime = MySettings.Load(SaveKeys.statUnboxedHbAllTime, 0L);

        // Owning the welcome bundle marks its offer as expired and already presented, then
        // reapplies what the bundle grants.
        if (_IAPWelcomeBundle1)
        {
            MySettings.Save(SaveKeys.welcomeBundle1Expired,true);
            MySettings.Save(SaveKeys.presentedWelcomeBundle1, true);

            WelcomeBundle1RestoreActions();
        }

        // The tap value is set before the balance and DB loads; the DB load ends by computing
        // passive income.
        Software_SetTapValue();
        SettingsBalanceLoad();
        SettingsDBLoad();
    }

    public void VerifyLinkedIAPs()
    {
        // The welcome bundle implies the auto miner, so an owner still at level 0 is granted the
        // first auto-miner SKU through the normal purchase handler.
        if (_IAPWelcomeBundle1 && _IAPAutoMinerLevel == 0)
        {
            AppSupercharge.Instance.OnAutoClickerPurchased(IAPsku.Sku_AutoMiner1);            
        }
    }

    private string SettingsKeyIntStr(SaveKeys sk)
    {
        // The enum's integer as text is the tag format of the legacy file; SettingsBalanceLoad
        // parses the tags back with int.TryParse.
        return ((int)sk).ToString();
    }

    public void SettingsBalanceSaveOld()
    {
        // Legacy writer: BigIntegers go in as byte arrays, and every value is tagged with its
        // SaveKeys number.
        using (ES2Writer writer = ES2Writer.Create("gamesav.dat", _es2SettingsFile))
        {
            writer.Write(_currentBTC.ToByteArray(), SettingsKeyIntStr(SaveKeys.currentBTC));
            writer.Write(_StatTimeOnlinePlayed, SettingsKeyIntStr(SaveKeys.statTimeOnlinePlayed));
            writer.Write(_StatBoxesOpen, SettingsKeyIntStr(SaveKeys.statBoxOpens));

            writer.Write(_StatMiningTapsAllTime, SettingsKeyIntStr(SaveKeys.statMiningTaps));
            writer.Write(_StatMiningTapsThisSession, SettingsKeyIntStr(SaveKeys.statMiningTapsSession));
            writer.Write(_StatTasksCompleted, SettingsKeyIntStr(SaveKeys.statTasksCompleted));
            writer.Write(_biTapTaskValue.ToByteArray(), SettingsKeyIntStr(SaveKeys.currentBTCTaskTap));

            // Save to the file and all virtual data is cleared
            writer.Save(false);
        }
    }

    /// <summary>
    /// Saves investments first, then the balance, tap-task value and time and tap stats to
    /// MySettings. Hyperbits are not written here. The disk flush is skipped in the editor.
    /// </summary>
    public void SettingsBalanceSave()
    {
        // MACHINES
        SaveAllInvestments();

        MySettings.Save(SaveKeys.currentBTC, _currentBTC);
        MySettings.Save(SaveKeys.currentBTCTaskTap, _biTapTaskValue);

        MySettings.Save(SaveKeys.statTimeOnlinePlayed, _StatTimeOnlinePlayed);
        MySettings.Save(SaveKeys.statTimeOnlineThisEra, _StatTimeOnlineThisEra);
        MySettings.Save(SaveKeys.statTimeOnlineThisEraReinvest, _StatTimeOnlineThisEraReinvest);

        MySettings.Save(SaveKeys.statMiningTaps, _StatMiningTapsAllTime);
        MySettings.Save(SaveKeys.statMiningTapsSession, _StatMiningTapsThisSession);

        if (!Application.isEditor)
            MySettings.SaveToDisk();
    }

    public void SettingsBalanceLoadNew()
    {
        // Every load passes the current in-memory value as its default, so values read from a
        // legacy file, or zeroed after an era change, fill any key MySettings lacks.
        _currentBTC = MySettings.Load(SaveKeys.currentBTC, _currentBTC);

        _StatTimeOnlinePlayed = MySettings.Load(SaveKeys.statTimeOnlinePlayed, _StatTimeOnlinePlayed);
        _StatTimeOnlineThisEra = MySettings.Load(SaveKeys.statTimeOnlineThisEra, _StatTimeOnlineThisEra);
        _StatTimeOnlineThisEraReinvest = MySettings.Load(SaveKeys.statTimeOnlineThisEraReinvest, _StatTimeOnlineThisEraReinvest);
        
        // Sync time of this era if it comes in as zero
        if (_StatTimeOnlineThisEra == 0d && EraManager.currentEra == GameEra.Modern)
            _StatTimeOnlineThisEra = _StatTimeOnlinePlayed;

        // Sync reinvest time
        if (_StatTimeOnlineThisEraReinvest == 0d)
            _StatTimeOnlineThisEraReinvest = _StatTimeOnlineThisEra;

        _StatBoxesOpen = MySettings.Load(SaveKeys.statBoxOpens, _StatBoxesOpen);

        _StatMiningTapsAllTime = MySettings.Load(SaveKeys.statMiningTaps, _StatMiningTapsAllTime);
        _StatMiningTapsThisSession = MySettings.Load(SaveKeys.statMiningTapsSession, _StatMiningTapsThisSession);
        _StatTasksCompleted = MySettings.Load(SaveKeys.statTasksCompleted, _StatTasksCompleted);
        _biTapTaskValue = MySettings.Load(SaveKeys.currentBTCTaskTap, _biTapTaskValue);

        // Hyperbits are kept in encrypted prefs, apart from the other balance keys.
        _currentHyperbit = this.SettingLoadPrefsEnc<long>(SaveKeys.currentHyperbit, _currentHyperbit);

        // The check runs right after hyperbits load, so an inflated stored balance is corrected
        // before HyperbitUpdate shows it.
        HbCheatCheck(false);
    }

    /// <summary>
    /// Both the stored keys and the in-memory flags must be cleared. SettingsLoadAll never turns an
    /// in-memory true back off and saves it again, so clearing only the keys would not reset
    /// anything.
    /// </summary>
    public void Debug_DeleteAllPermIAP()
    {
        MySettings.Delete(SaveKeys.IAPAutoMinerLevel);
        MySettings.Delete(SaveKeys.IAPHbDoubler);
        MySettings.Delete(SaveKeys.IAPCoinDoubler);
        MySettings.Delete(SaveKeys.IAPCoinDoubler2);
        MySettings.Delete(SaveKeys.IAPCat);

        MySettings.Delete(SaveKeys.IAPOfflinePerm1);
        MySettings.Delete(SaveKeys.IAPOfflinePerm2);
        MySettings.Delete(SaveKeys.IAPOfflinePerm3);
        MySettings.Delete(SaveKeys.IAPOfflinePerm4);

        MySettings.Delete(SaveKeys.IAPCardMaster);
        MySettings.Delete(SaveKeys.IAPWelcomeBundle1);

        // Now reset them
        Instance._IAPAutoMinerLevel = 0;
        Instance._IAPHbDoubler = false;
        Instance._IAPCoinDoubler = false;
        Instance._IAPCoinDoubler2 = false;
        Instance._IAPCat = false;

        Instance._IAPPermOffline1 = false;
        Instance._IAPPermOffline2 = false;
        Instance._IAPPermOffline3 = false;
        Instance._IAPPermOffline4 = false;

        Instance._IAPCardMaster = false;
        Instance._IAPWelcomeBundle1 = false;

        PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "PERM IAP", "All Perm IAP Reset", null);
    }

    public void Debug_TimeMoney()
    {
        // Each call flips the timer; a new measuring coroutine starts only when the flag ends up
        // on.
        _debugTimeMoney = !_debugTimeMoney;
        D.LogD("Stopping Timer");
        StopCoroutine(Debug_TimeMoneyCR());

        if (_debugTimeMoney)
        {
            StartCoroutine(Debug_TimeMoneyCR());
        }
    }

    /// <summary>
    /// Measures income over about ten seconds and compares it with the target rate. Accuracy is
    /// target divided by measured, times 100. For example, 500 earned in 10 seconds is 50 per
    /// second, and a target of 45 shows 90%. Pressing OK starts another round while the flag is
    /// still on, so measurements repeat until toggled off.
    /// </summary>
    IEnumerator Debug_TimeMoneyCR()
    {
        _debugTimeMoney = true;
        D.LogD("Starting Timer - 10 Seconds");
        float timeStart = Time.time;
        BigInteger biStart = PanelMain.Instance._currentBTC;
        yield return new WaitForSeconds(10);

        // If the timer was turned off during the wait, the coroutine ends without a popup.
        if (!_debugTimeMoney)
            yield break;

        BigInteger biEnd = PanelMain.Instance._currentBTC;
        float timeDiff = Time.time - timeStart;
        BigInteger biMade = biEnd - biStart;

        BigFloat bfPerSec = BF.FromBigInt(biMade) / BF.num(timeDiff);
        BigInteger biPerSec = BF.ToBigInt(bfPerSec);

        string sMade = QuameFen.SizeSuffixBig(biEnd - biStart, "{0:0.##}");
        string sPerSec = QuameFen.SizeSuffixBig(biPerSec, "{0:0.##}");

        string sPerSecReal = QuameFen.SizeSuffixBig(PanelMain.Instance._biPassiveBTCAdjusted, "{0:0.##}");
        BigFloat bfAccuracy = BF.FromBigInt(PanelMain.Instance._biPassiveBTCAdjusted) / bfPerSec;
        // The BigFloat ratio reaches double through its string form before scaling to a
        // percentage.
        double dAccuracy = double.Parse(bfAccuracy.ToString()) * 100;

        string results = string.Format("Elapsed Time: {0:0.00} secs\nMoney Made: {1}\nSpeed: {2}/sec\nTarget: {3}/sec\n\nAccuracy: {4:0.00}%", timeDiff, sMade, sPerSec, sPerSecReal, dAccuracy);
        string msg = string.Format("Money Timer Results:\n\n{0}", results);
        PopupWindow.Instance.Show(PopupWindowStyle.Main, "DEBUG", msg, string.Empty, string.Empty, "OK!", string.Empty, (int btnID2, string result2) =>
        {
            if (_debugTimeMoney)
                StartCoroutine(Debug_TimeMoneyCR());

            return;

        }, string.Empty, string.Empty, string.Empty);
    }

    public void Debug_ResetEventItems(AppStoreEvents.EventID eventID)
    {
        // Event items are upgrades whose level is -500 or lower, with the level equal to the
        // event's ID. EventID.None matches every event item. Matches have their alert flag cleared
        // and are locked.
        foreach (UpgradeEntry ue in GameDB.Instance._dbUpgrade)
        {
            if (ue.level <= -500)
            {
                if (ue.level == (int)eventID || eventID == AppStoreEvents.EventID.None)
                {
                    ue.eventItemAlerted = false;
                    ue.Lock(true);
                }
            }
        }
    }

    public void Debug_UnlockEventItems(AppStoreEvents.EventID eventID)
    {
        // Uses the same event-item matching as Debug_ResetEventItems, but calls TestUnlock instead
        // of Lock.
        foreach (UpgradeEntry ue in GameDB.Instance._dbUpgrade)
        {
            if (ue.level <= -500)
            {
                if (ue.level == (int)eventID || eventID == AppStoreEvents.EventID.None)
                {
                    ue.eventItemAlerted = false;
                    ue.TestUnlock(true);
                }
            }
        }
    }

    public void Debug_UnlockAllPets(bool bLock = false)
    {
        // Covers only the Pet slot; bLock chooses between locking and test-unlocking, and the
        // alert flag is cleared either way.
        foreach (UpgradeEntry ue in GameDB.Instance._dbUpgrade)
        {
            if (ue.slot != UpgradeSlot.Pet)
                continue;

            ue.eventItemAlerted = false;

            if (bLock)
                ue.Lock(true);
            else
                ue.TestUnlock(true);
        }        
    }


    public void Debug_FreshEra()
    {
        // Wipes the current era's progress. It zeroes balance, hyperbits and stats, locks every
        // upgrade, saves the balance, resets the reset counters and achievements, runs ResetGame,
        // and then asks the player to close the app.
        Instance.BuffPassiveDone();
        
        AppFreeStuff.Instance.Debug_ResetAllFreeStuff();
        _currentBTC = 0;
        _StatTimeOnlinePlayed = 0;
        _StatTimeOnlineThisEra = 0;
        _StatTimeOnlineThisEraReinvest = 0;

        _currentHyperbit = 0;
        // Hyperbits go through the encrypted prefs path, matching how SettingsBalanceLoadNew reads
        // them.
        this.SettingSavePrefsEnc<long>(SaveKeys.currentHyperbit, _currentHyperbit);

        _StatBoxesOpen = 0;
        MySettings.Save(SaveKeys.statBoxOpens, _StatBoxesOpen);

        _StatMiningTapsAllTime = 0;
        _StatMiningTapsThisSession = 0;
        _StatTasksCompleted = 0;
        MySettings.Save(SaveKeys.statTasksCompleted, _StatTasksCompleted);

        _biTapTaskValue = 0;
        List<UpgradeEntry> lUpgrades = _ControllerGameDB._dbUpgrade;
        
        foreach (UpgradeEntry ue in lUpgrades)
        {
            ue.Lock(false);
        }

        // The zeroed balance and stats are saved before ResetGame runs.
        SettingsBalanceSave();

        _StatReinvests = 0;
        _StatResets = 0;
        MySettings.Save(SaveKeys.statResetsWithBonus, _StatReinvests);
        MySettings.Save(SaveKeys.statResets, _StatResets);

        AchievementSystem.Instance.Debug_LockEverything();
        ResetGame(false);

        PopupWindow.Instance.Show(PopupWindowStyle.Main, "RESTART APP", "Hit close to save changes and close app.\n\nAchievement syncing will be disabled.", string.Empty, string.Empty,
            "CLOSE", string.Empty, (int a, string b) =>
            {
                // The counters are zeroed and saved again at close, so the values stored at quit
                // are zero whatever ResetGame did to them. First-play and the task keys are
                // deleted and achievement sync is disabled, then the app flushes and quits.
                _StatReinvests = 0;
                _StatResets = 0;
                MySettings.Save(SaveKeys.statResetsWithBonus, _StatReinvests);
                MySettings.Save(SaveKeys.statResets, _StatResets);
                MySettings.Delete(SaveKeys.firstPlay);

                MySettings.Save(SaveKeys.syncAchievementDisabled, true);

                D.Log("Deleteing Tasks");
                MySettings.Delete(SaveKeys.highestTaskCompleted);
                MySettings.Delete(SaveKeys.taskStageCompleted);
                MySettings.Delete(SaveKeys.taskGenType);
                MySettings.Delete(SaveKeys.taskGenGoalItem);
                MySettings.Delete(SaveKeys.taskGenGoalTotal);
                MySettings.Delete(SaveKeys.taskGenGoalTotalBig);
                MySettings.Delete(SaveKeys.taskGenGoalVersion);
                MySettings.Delete(SaveKeys.taskGenGoalCoinTotal);
                MySettings.Delete(SaveKeys.taskGenGoalReward);
                MySettings.Delete(SaveKeys.taskGenGoalRewardType);


                MySettings.SaveToDisk();
                Application.Quit();

            }, string.Empty, string.Empty, string.Empty);
    }

    public void Debug_Jump246()
    {
        // Refuses to move to the second-to-last version once the current version is 25 or higher,
        // and shows a notice instead.
        if (_softwareVersion.Version >= 25)
        {
            string sMessage = string.Format("Can't downgrade from 25.0, please Reinvest first");

            PopupWindow.Instance.Show(PopupWindowStyle.Main, "DEBUG", sMessage, string.Empty, string.Empty, "OK!", string.Empty, (int btnID2, string result2) =>
            {
                return;

            }, string.Empty, string.Empty, string.Empty);

            return;
        }
        if (SmartPhone.Instance.isPhoneOpen)
            SmartPhone.Instance.Click_Home();

        // Selects the second-to-last DB version, then recomputes coin bonuses for it.
        _softwareVersion = GameDB.Instance._dbVersions[GameDB.Instance._dbVersions.Count-2];
        UpdateCoinBonuses();

        bool fastUnlocks = GameVars.Instance.DebugFastUpgrade;
        // Fast upgrade is forced on only around CheckNewUnlocks, then restored to its previous
        // value.
        GameVars.Instance.DebugFastUpgrade = true;
        AppUpgrades.Instance.CheckNewUnlocks();
        GameVars.Instance.DebugFastUpgrade = fastUnlocks;
    }

    private void HbCheatCheck(bool legacyiOSCheck)
    {
        // Runs once per install, because the flag is saved before the check itself. The
        // legacyiOSCheck argument is not read.
        bool bFirstCheckAlready = MySettings.Load(SaveKeys.firstHbCheatCheck, false);
        if (bFirstCheckAlready)
            return;

        MySettings.Save(SaveKeys.firstHbCheatCheck, true);

        long lStart, lMax;
        int iStarterHB = 9000;

        // The threshold lStart falls between 9010 and 9199, and lMax is three times that.
        lStart = UnityEngine.Random.Range(iStarterHB + 10, iStarterHB + 200);
        lMax = lStart * 3;

        // For example, with lStart 9100 and lMax 27300: a balance of 30000 drops to 80–119, 10000
        // drops to 800–1199, and 5000 is left unchanged. Only a changed balance is saved.
        if (_currentHyperbit > lStart)
        {
            if (_currentHyperbit > lMax) 
                _currentHyperbit = UnityEngine.Random.Range(80, 120);
            else if(_currentHyperbit > lStart) 
                _currentHyperbit = UnityEngine.Random.Range(800, 1200);

            this.SettingSavePrefsEnc<long>(SaveKeys.currentHyperbit, _currentHyperbit);
        }
    }

    public void SettingsBalanceLoad()
    {
        // Without the legacy file, only the newer loader runs, followed by a hyperbit display
        // update.
        if (!ES2.Exists("gamesav.dat", _es2SettingsFile))
        {
            SettingsBalanceLoadNew();
            HyperbitUpdate(false);
            return;
        }

        try
        {
            using (ES2Reader reader = ES2Reader.Create("gamesav.dat", _es2SettingsFile))
            {
                // Tags that do not parse as integers are skipped, and unknown keys fall through
                // the switch.
                string[] keys = reader.GetTags();
                int iDictionaryKey;
                foreach (string tag in keys)
                {
                    if (!int.TryParse(tag, out iDictionaryKey))
                        continue;

                    switch ((SaveKeys) iDictionaryKey)
                    {
                        case SaveKeys.currentBTC:
                            _currentBTC = new BigInteger(reader.ReadArray<byte>(tag));                    
                            break;

                        // A legacy hyperbit value is ignored; hyperbits come only from encrypted
                        // prefs.
                        case SaveKeys.currentHyperbit:
                            break;

                        case SaveKeys.statTimeOnlinePlayed:
                            _StatTimeOnlinePlayed = reader.Read<double>(tag);  
                            break;

                        case SaveKeys.statBoxOpens:
                            _StatBoxesOpen = reader.Read<long>(tag);
                            break;

                        case SaveKeys.statMiningTaps:
                            _StatMiningTapsAllTime = reader.Read<long>(tag);
                            break;

                        case SaveKeys.statMiningTapsSession:
                            _StatMiningTapsThisSession = reader.Read<long>(tag);
                            break;

                        case SaveKeys.statTasksCompleted:
                            _StatTasksCompleted = reader.Read<long>(tag);
                            break;

                        case SaveKeys.currentBTCTaskTap:
                            _biTapTaskValue = new BigInteger(reader.ReadArray<byte>(tag));
                            break;
                    }
                }
            }
        }
        catch (Exception err)
        {
            // A read error is logged and migration continues, so the newer loader still runs and
            // the file is still deleted.
            Debug.LogError("SettingsBalanceLoad error: " + err);
        }

        // Legacy values are now in memory and act as defaults for the newer loader. They are
        // flushed before the file is deleted, so the next launch takes the fast path.
        SettingsBalanceLoadNew();
        MySettings.SaveToDisk();
        HyperbitUpdate(false);
        ES2.Delete("gamesav.dat", _es2SettingsFile);
    }

    public void SettingsDBSaveOld()
    {
        // Legacy DB writer: investment tags use a "b" prefix with the rowID, and upgrade tags use
        // a "u" prefix with the legacyID.
        using (ES2Writer writer = ES2Writer.Create("dbsav.dat", _es2SettingsFile))
        {
            string sRowGroup;
            foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments)
            {
                sRowGroup = string.Format("b{0}_", ie.rowID);
                writer.Write(ie.qty, sRowGroup + "qty");
                writer.Write(ie.offlineLevel, sRowGroup + "offlineLevel");
                writer.Write(ie.price.ToByteArray(), sRowGroup + "price");
            }

            foreach (UpgradeEntry ue in _ControllerGameDB._dbUpgrade)
            {
                sRowGroup = string.Format("u{0}_", ue.legacyID);

                writer.Write(ue.isActive, sRowGroup + "isActive");
                writer.Write(ue.isUnlocked, sRowGroup + "isUnlocked");
                writer.Write(ue.isHidden, sRowGroup + "isHidden");
            }

            // Save to the file and all virtual data is cleared
            writer.Save(false);   
        }

        D.Log("DB Saved!");
    }

    public void SettingsDBLoad()
    {
        // Without the legacy file, it loads DB rows from MySettings and computes passive income.
        if (!ES2.Exists("dbsav.dat", _es2SettingsFile))
        {
            SettingsDBLoadNew();
            CalculatePassiveBTC();
            return;
        }

        try
        {
            using (ES2Reader reader = ES2Reader.Create("dbsav.dat", _es2SettingsFile))
            {
                string sRowGroup, sTag;
                string[] tags = reader.GetTags();
                // Copied into a list so each expected tag can be checked with Contains before
                // reading.
                List<string> lTags = new List<string>(tags);

                foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments)
                {
                    sRowGroup = string.Format("b{0}_", ie.rowID);
                    sTag = sRowGroup + "qty";
                    if (lTags.Contains(sTag))
                    {
                        ie.qty = reader.Read<int>(sTag);                        
                    }

                    sTag = sRowGroup + "offlineLevel";
                    if (lTags.Contains(sTag))
                    {
                        ie.offlineLevel = reader.Read<int>(sTag);
                    }

                    // A price is restored only for owned investments; unowned ones keep their DB
                    // price.
                    if (ie.qty > 0)
                    {
                        sTag = sRowGroup + "price";
                        if (lTags.Contains(sTag))
                        {
                            ie.price = new BigInteger(reader.ReadArray<byte>(sTag));
                        }
                    }

                    if (ie.menuItem != null)
                        ie.menuItem.UpdateItem();
                }

                foreach (UpgradeEntry ue in _ControllerGameDB._dbUpgrade)
                {
                    sRowGroup = string.Format("u{0}_", ue.legacyID);

                    sTag = sRowGroup + "isUnlocked";
                    if (lTags.Contains(sTag))
                    {
                        // Sets backing fields directly, then refreshes menus once per upgrade.
                        ue._isUnlocked = reader.Read<bool>(sTag);
                    }

                    sTag = sRowGroup + "isActive";
                    if (lTags.Contains(sTag))
                    {
                        ue._isActive = reader.Read<bool>(sTag);
                    }

                    sTag = sRowGroup + "isHidden";
                    if (lTags.Contains(sTag))
                    {
                        ue._isHidden = reader.Read<bool>(sTag);                        
                    }

                    ue.UpdateMenuItems();
                }
            }

            // Passive income is computed from the legacy rows only when no exception was thrown.
            CalculatePassiveBTC();
        }
        catch (Exception err)
        {
            Debug.LogError("SettingsDBLoad error: " + err);
        }

        // Same order as the balance migration: the newer loader, a flush, then deleting the legacy
        // file, even after an error.
        SettingsDBLoadNew();
        MySettings.SaveToDisk();
        ES2.Delete("dbsav.dat", _es2SettingsFile);
    }


}
