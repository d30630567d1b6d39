using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Numerics;
using System.Text;


public class MySettings
{
	/// <summary>
	/// The prefix to prepend to all setting keys. Examples: "" or "BBDAT_". Note: prefix must end with "_"
	/// </summary>
	public static string prefixString = "BBDAT_";

	public static bool isLegacyMode = true;


	//////// CLOUD SAVE SYSTEM ///////
	public static int dbID; // ID for dynamic DB items (investments etc)

	public static string _CloudSavePrefix = "BBSave";
	public static string _CloudListName = "BBList";

	public MySettings()
	{
	}

	/// <summary>
	/// Loads a setting. Will try and migrate PlayerPrefs from the old system if this is the first time running
	/// with no settings
	/// </summary>
	/// <param name="key"></param>
	public static int Load(SaveKeys key, int def)
	{
		return LoadEra(key,def,GameEra.none);
	}

	public static int LoadEra(SaveKeys key, int def, GameEra era)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, era);

		// In legacy mode a missing key is first filled from PanelMain and stored under the new
		// name, so GetInt below returns the migrated value.
		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			SaveEra(key, PanelMain.Instance.SettingLoad(key, def), era);
		}


		return PlayerPrefs.GetInt(keyStr, def);
	}
	/// <summary>
	/// This overload does no legacy migration and reads only the new store.
	/// </summary>
	public static long LoadEra(SaveKeys key, long def, GameEra era)
	{
		string keyStr = GetKeyString(key, era);

		// Long, double and BigInteger are stored as Base64 strings of their bytes, since
		// PlayerPrefs has no 64-bit or big-number type.
		if (!PlayerPrefs.HasKey(keyStr))
		{
			return def;
		}

		try {
			// Bytes that fail to decode, or fewer than 8, make this return def.
			byte[] asd = Convert.FromBase64String(PlayerPrefs.GetString(keyStr));
			return BitConverter.ToInt64(asd, 0);
		}
		catch { }

		return def;
	}

	public static string Load(SaveKeys key, string def)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, GameEra.none);

		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			Save(key, PanelMain.Instance.SettingLoad(key, def));
		}


		return PlayerPrefs.GetString(keyStr, def);
	}

	public static bool Load(SaveKeys key, bool def)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, GameEra.none);

		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			Save(key, PanelMain.Instance.SettingLoad(key, def));
		}


		// Bools are stored as 0 or 1; any nonzero value reads as true.
		int i = def ? 1 : 0;
		int val = PlayerPrefs.GetInt(keyStr, i);
		return val!=0;
	}

	public static long Load(SaveKeys key, long def)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, GameEra.none);

		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			Save(key, PanelMain.Instance.SettingLoad(key, def));
		}


		if (!PlayerPrefs.HasKey(keyStr))
		{
			return def;
		}

		try {
			byte[] asd = Convert.FromBase64String(PlayerPrefs.GetString(keyStr));
			return BitConverter.ToInt64(asd, 0);
		}
		catch { }

		return def;			
	}


	public static float Load(SaveKeys key, float def)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, GameEra.none);

		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			Save(key, PanelMain.Instance.SettingLoad(key, def));
		}


		return PlayerPrefs.GetFloat(keyStr, def);
	}

	// Backwards compatibility while we migrate keys to doubles (for things like Ads)
	public static double Load(SaveKeys key, double def)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, GameEra.none);

		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			Save(key, PanelMain.Instance.SettingLoad(key, def));
		}


		if (!PlayerPrefs.HasKey(keyStr))
		{
			return def;
		}

		try {
			byte[] asd = Convert.FromBase64String(PlayerPrefs.GetString(keyStr));
			return BitConverter.ToDouble(asd, 0);
		}
		catch { }

		return def;
	}

	public static BigInteger Load(SaveKeys key, BigInteger def)
	{
		// Migrate settings from the old system (will only do so if an old setting is not found)
		string keyStr = GetKeyString(key, GameEra.none);

		if (isLegacyMode && !PlayerPrefs.HasKey(keyStr))
		{
			// Load from PanelMain, then save with MySettings
			Save(key, new BigInteger(PanelMain.Instance.SettingLoadRaw(key, def.ToByteArray())));
		}

		// Checked again because migration may not have written a value, or legacy mode is off.
		if (!PlayerPrefs.HasKey(keyStr))
		{
			return def;
		}

		try {
			byte[] asd = Convert.FromBase64String(PlayerPrefs.GetString(keyStr));
			// An empty byte array decodes to zero.
			return new BigInteger(asd);
		}
		catch { }

		return def;
	}

	public static void SaveEra(SaveKeys key, int val, GameEra era)
	{
		PlayerPrefs.SetInt(GetKeyString(key,era), val);
	}
	public static void Save(SaveKeys key, int val)
	{
		PlayerPrefs.SetInt(GetKeyString(key, GameEra.none), val);
	}

	public static void Save(SaveKeys key, string val)
	{
		PlayerPrefs.SetString(GetKeyString(key, GameEra.none), val);
	}

	public static void Save(SaveKeys key, float val)
	{
		PlayerPrefs.SetFloat(GetKeyString(key, GameEra.none), val);
	}

	public static void Save(SaveKeys key, long val)
	{
		// BitConverter uses the machine's byte order, so the stored bytes are read back correctly
		// only on a platform with the same order.
		byte[] asd = BitConverter.GetBytes(val);
		PlayerPrefs.SetString(GetKeyString(key, GameEra.none), Convert.ToBase64String(asd));
	}
	// kept for backwards compatibility while migrating Ads
	public static void Save(SaveKeys key, double val)
	{
		byte[] asd = BitConverter.GetBytes(val);
		PlayerPrefs.SetString(GetKeyString(key, GameEra.none), Convert.ToBase64String(asd));
	}

	public static void Save(SaveKeys key, BigInteger val)
	{
		PlayerPrefs.SetString(GetKeyString(key, GameEra.none), Convert.ToBase64String(val.ToByteArray()));
	}

	public static void Save(SaveKeys key, bool val)
	{
		// Save as int: 0 or 1
		int i = val ? 1 : 0;
		PlayerPrefs.SetInt(GetKeyString(key, GameEra.none), i);
	}

	public static void Delete(SaveKeys key)
	{
		PlayerPrefs.DeleteKey(GetKeyString(key, GameEra.none));
	}

	public static void SaveToDisk()
	{
		PlayerPrefs.Save();
	}
	public static bool HasKey(SaveKeys key)
	{
		string keyStr = GetKeyString(key, GameEra.none);
		return PlayerPrefs.HasKey(keyStr);
	}

	/// <summary>
	/// Migrates away from an old playerprefs string to a new event string.
	/// Loads the value and deletes the old key.
	/// </summary>
	/// <returns>The migrate PP.</returns>
	/// <param name="oldKey">Old key.</param>
	/// <param name="skNew">Sk new.</param>
	/// <param name="def">The def.</param>
	public static int LoadMigratePP(string oldKey, SaveKeys skNew, int def)
	{
		if (PlayerPrefs.HasKey(oldKey)) {
			int loaded = PlayerPrefs.GetInt(oldKey);
			PlayerPrefs.DeleteKey(oldKey);

			Save(skNew, loaded);

			D.Log("LoadMigratePP Migrated {0} to {1} = {2}", oldKey, skNew, loaded);
		}

		// Loads either the migrated key, or the default value passed in
		return Load(skNew, def);
	}

	/// <summary>
	/// Gets the string name of the key.
	/// </summary>
	/// <returns>The key string.</returns>
	/// <param name="sk">Sk.</param>
	public static string GetKeyString(SaveKeys sk, GameEra era = GameEra.none)
	{
		// none means we use the current game era
		if (era == GameEra.none)
		{
			era = EraManager.currentEra;
		}
		// Need to append the current DB ID to the key for these to make it unique between rows
		switch (sk)
		{
			// Investments
		case SaveKeys.DBInvestmentQty:
		case SaveKeys.DBInvestmentOfflineLevel:
		case SaveKeys.DBInvestmentPrice:
			// Append dbID to key
			return string.Format("{0}DBI_{1}-{2}", prefixString,dbID, (int)sk);

			// Upgrades
		case SaveKeys.DBUpgradeActive:
		case SaveKeys.DBUpgradeUnlocked:
		case SaveKeys.DBUpgradeHidden:
		case SaveKeys.DBEventItemAlerted:
			return string.Format("{0}DBU_{1}-{2}", prefixString,dbID, (int)sk);
		case SaveKeys.DBUpgradeActiveEra:
		case SaveKeys.DBUpgradeHiddenEra:
			return string.Format("{0}DBU_{1}-E{2}-{3}", prefixString,dbID, (int)era, (int)sk);

			// Achievements
		case SaveKeys.achvUnlocked: // eg BBDAT_ACHV_1-5 (prefix_db.id.achv id)
		case SaveKeys.achvTierUnlocked:
		case SaveKeys.achvAlertOn:
			return string.Format("{0}ACHV_{1}-{2}", prefixString, dbID, (int)sk);
		}

		// Make keys era specific for main game era stats
		if (era != GameEra.Modern && IsKeyEraSpecific(sk))
		{
			return string.Format("{0}E{1}-{2}",prefixString, (int)era, (int)sk);
		}

		return string.Format("{0}{1}", prefixString, (int)sk);
	}
	/// <summary>
	/// Lists keys stored separately per era; adding a key here changes its stored name outside
	/// Modern, so existing values under the old name stop being read.
	/// </summary>
	public static bool IsKeyEraSpecific(SaveKeys sk)
	{
		switch (sk)
		{
		case SaveKeys.taskStageCompleted:
		case SaveKeys.taskTotalStages:
		case SaveKeys.statLoseInvestment:
		case SaveKeys.statResets:
		case SaveKeys.statResetsWithBonus:
		case SaveKeys.statMiningTapsSession:
		case SaveKeys.taskGenType:
		case SaveKeys.taskGenGoalItem:
		case SaveKeys.taskGenGoalTotal:
		case SaveKeys.taskGenGoalTotalBig:
		case SaveKeys.taskGenGoalVersion:
		case SaveKeys.firstResetWithBonus:
		case SaveKeys.statTasksCompleted:
		case SaveKeys.taskGenGoalCoinTotal:
		case SaveKeys.currentBTCTaskTap:
		case SaveKeys.taskSkipDisabled:
			// These keys take account of the difference between modern and an era
		case SaveKeys.totalAchievements:
		case SaveKeys.appUpgradesVersionSeen:
		case SaveKeys.appLatestInvestment:
		case SaveKeys.appSeenInvestment:
		case SaveKeys.currentBTC:
		case SaveKeys.softwareVersion:
		case SaveKeys.lastPause:
		case SaveKeys.lastServerDate:
		case SaveKeys.taskSkipCount:
		case SaveKeys.taskGenGoalRewardType:
		case SaveKeys.taskBadgeVisible:
		case SaveKeys.taskGenGoalReward:
		case SaveKeys.statTimeOnlineThisEra:
		case SaveKeys.investLastScrollY:
		case SaveKeys.DBUpgradeActiveEra:
		case SaveKeys.DBUpgradeHiddenEra:
		case SaveKeys.lastPauseDate:
		case SaveKeys.roomChanged:
		case SaveKeys.statTimeOnlineThisEraReinvest:
		case SaveKeys.lastReinvestTime:
			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds one setting to the backup under the same key name it has in prefs. Keys with no stored
	/// value, an empty value, a Skip or Unknown type, or an already present name are left out.
	/// </summary>
	private static void CloudItemAdd(SaveKeys sk, Dictionary<string,string> dict, GameEra era)
	{
		string key = GetKeyString(sk, era);
		string strVal = string.Empty;

		// Skip adding non-era keys for non-modern eras
		if (era != GameEra.Modern && !IsKeyEraSpecific(sk))
		{
			return;
		}

		SaveKeyType tType = GetSaveKeyType(sk);

		switch (tType)
		{
		case SaveKeyType.Encrypted:
			// Have to handle encrypted/custom types
			switch (sk)
			{
			case SaveKeys.currentHyperbit:
				strVal = PanelMain.Instance._currentHyperbit.ToString();
				break;

			case SaveKeys.premiumSpinOwned:
				strVal = PanelMain.Instance.SettingLoadPrefsEnc(SaveKeys.premiumSpinOwned,0).ToString();
				break;
			}
			break;
		case SaveKeyType.String:
			if (PlayerPrefs.HasKey(key)) {
				strVal = PlayerPrefs.GetString(key);
			}
			else
				strVal = null;
			break;
		case SaveKeyType.Float:
			if (PlayerPrefs.HasKey(key)) {
				strVal = PlayerPrefs.GetFloat(key).ToString();
			}
			else
				strVal = null;
			break;
		case SaveKeyType.Integer:
			if (PlayerPrefs.HasKey(key)) {
				strVal = PlayerPrefs.GetInt(key).ToString();
			}
			else
				strVal = null;
			break;
		case SaveKeyType.Skip:
			return;

		default:
			// If we get here we're trying to add a key to cloud save that we haven't specified it's type, bad!
			D.LogW("CloudAdd unhandled SaveKeyType {0}, skipping", tType);
			return;
		}

		// Keys are added only once; the first era pass that produces a name keeps its value.
		if (dict.ContainsKey(key))
		{
			D.LogW("CloudAdd already contains key {0}, skipping", key);
			return;
		}

		if (string.IsNullOrEmpty(strVal))
			return;
		
		dict.Add(key, strVal);
	}

	// Some keys will get an enum type instead of null
	private static SaveKeyType GetSaveKeyType(SaveKeys sk)
	{
		switch (sk)
		{
		case SaveKeys.currentHyperbit:
		case SaveKeys.premiumSpinOwned:
			return SaveKeyType.Encrypted;


		case SaveKeys.reviewVersionPromptNew:	// Note: new key from reviewVersionPrompt and lastPlayedVersion
		case SaveKeys.lastPlayedVersionNew:
		case SaveKeys.installVersion:
		case SaveKeys.installCountry:
		case SaveKeys.gender:
		case SaveKeys.marketingPublisher:
		case SaveKeys.marketingPublisherSource:
		case SaveKeys.marketingCampaignName:
		case SaveKeys.marketingCreativeName:
			return SaveKeyType.String;

		// Try to conver to decimal/bigint
		case SaveKeys.currentBTC:
		case SaveKeys.taskGenGoalCoinTotal:
		case SaveKeys.currentBTCTaskTap:
		case SaveKeys.DBInvestmentPrice:
			return SaveKeyType.String;


		// Try to convert to long
		case SaveKeys.statTimeOnlinePlayed:
		case SaveKeys.statTimeOnlineThisEra:
		case SaveKeys.statTimeOnlineThisEraReinvest:
		case SaveKeys.taskTimeTravelLastTime:
			return SaveKeyType.String;



		// Try and convert to decimal
		case SaveKeys.hbToday:
		case SaveKeys.randomEventHb:
		case SaveKeys.randomEventMod:
		case SaveKeys.statBoxOpens:
		case SaveKeys.statMiningTaps:
		case SaveKeys.statMiningTapsSession:
		case SaveKeys.taskGenGoalTotalBig:
		case SaveKeys.lastServerSettingUpdate:
		case SaveKeys.statTasksCompleted:
		case SaveKeys.lastSelfiePrompt:
		case SaveKeys.statUnboxedHbAllTime:
		case SaveKeys.lastVunglePlayedDate:
		case SaveKeys.offeredWelcomeBundle1DateTime:
			return SaveKeyType.String;	// Changed to string because it gets converted to decimal

		// Try and convert to float
		case SaveKeys.randomEventMinutes:	// these used to be Doubles, BBdat saved using SetFloat, therefore float is a legacy migration
		case SaveKeys.passiveBuffLeft:
		case SaveKeys.taskGenGoalVersion:
		case SaveKeys.lastPlayedVersion:
		case SaveKeys.reviewVersionPrompt:
		case SaveKeys.buffTurboMinerLeft:
		case SaveKeys.investLastScrollY:
		case SaveKeys.totalIAPRevenue:
		case SaveKeys.highestIAPPricePurchase:
		case SaveKeys.purchaseLast:
		case SaveKeys.purchaseSecondLast:
		case SaveKeys.purchaseThirdLast:
		case SaveKeys.totalAdRevenue:
			return SaveKeyType.Float;

			// try and cast to int
		case SaveKeys.softwareVersion:
		case SaveKeys.randomEventPicked:
		case SaveKeys.passiveBuffType:
		case SaveKeys.passiveBuffMod:
		case SaveKeys.highestTaskCompleted:
		case SaveKeys.taskStageCompleted:
		case SaveKeys.statLoseInvestment:
		case SaveKeys.statResets:
		case SaveKeys.statResetsWithBonus:
		case SaveKeys.charShirtColor:
		case SaveKeys.charHairColor:
		case SaveKeys.charSkinColor:
		case SaveKeys.charShirtType:
		case SaveKeys.charHairType:
		case SaveKeys.charHatType:
		case SaveKeys.charGender:
		case SaveKeys.IAPAutoMinerLevel:
		case SaveKeys.charFacialHairType:
		case SaveKeys.charFacialHairColor:
		case SaveKeys.charGlassesType:
		case SaveKeys.taskGenType:
		case SaveKeys.taskGenGoalItem:
		case SaveKeys.taskGenGoalTotal:
		case SaveKeys.premiumVideoCount:
		case SaveKeys.emailVideoCount:
		case SaveKeys.emailBannerCount:
		case SaveKeys.taskGenGoalReward:
		case SaveKeys.reviewBuildPrompt:
		case SaveKeys.taskSkipCount:
		case SaveKeys.taskGenGoalRewardType:
		case SaveKeys.DBInvestmentQty:
		case SaveKeys.DBInvestmentOfflineLevel:
		case SaveKeys.EraCurrent:
		case SaveKeys.emailAdCount:
		case SaveKeys.roomChanged:
		case SaveKeys.exchangeFirstOpen:
		case SaveKeys.achvUnlocked:
		case SaveKeys.achvTierUnlocked:
		case SaveKeys.achvAlertOn:
		case SaveKeys.buffTurboMinerMod:
		case SaveKeys.mainSeed:
		case SaveKeys.lastPlayedBundleCode:
		case SaveKeys.timeTravelPrompts:
		case SaveKeys.FastModeBoxes:
		case SaveKeys.timeTravelUnlocks:
		case SaveKeys.timeTravelLastUnlocked:
		case SaveKeys.charMaskType:
		case SaveKeys.lastReinvestTime:
		case SaveKeys.installDate:
		case SaveKeys.numberOfPurchases:
		case SaveKeys.totalAdsWatched:
		case SaveKeys.totalAdsFailed:
		case SaveKeys.totalAdsInterrupted:
		case SaveKeys.totalNumberOfSessions:
		case SaveKeys.totalHyperbitsSpent:
		case SaveKeys.totalHyperbitsEarned:
		case SaveKeys.totalAchievements:
		case SaveKeys.appUpgradesVersionSeen:
		case SaveKeys.appLatestInvestment:
			return SaveKeyType.Integer;

			// Bools (converted to int by savesettings, because of older iOS version)
		case SaveKeys.firstPlay:
		case SaveKeys.SoundMuted:
		case SaveKeys.MusicMuted:
		case SaveKeys.dailySpin:
		case SaveKeys.randomEventUp:
		case SaveKeys.cardVideoPrompt:
		case SaveKeys.freeStuffFacebook:
		case SaveKeys.freeStuffTwitter:
		case SaveKeys.freeStuffLearnBitcoin:
		case SaveKeys.freeStuffInviteFriends:
		case SaveKeys.freeStuffEnablePush:
		case SaveKeys.freeStuffBannerAds:
		case SaveKeys.settingNotifications:
		case SaveKeys.firstResetWithBonus:
		case SaveKeys.IAPHbDoubler:
		case SaveKeys.IAPCoinDoubler:
		case SaveKeys.settingsEmailRewards:
		case SaveKeys.settingRemoteNotifications:
		case SaveKeys.taskBadgeVisible:
		case SaveKeys.emailPushPrompt:
		case SaveKeys.emailInvitePrompt:
		case SaveKeys.reviewPromptToday:
		case SaveKeys.IAPCat:
		case SaveKeys.firstAchievementClick:
		case SaveKeys.firstCreditsClick:
		case SaveKeys.firstStoreClick:
		case SaveKeys.firstHelpLastPage:
		case SaveKeys.firstRandomEventCard:
		case SaveKeys.IAPAutoMinerEnabled:
		case SaveKeys.DBUpgradeActive:
		case SaveKeys.DBUpgradeUnlocked:
		case SaveKeys.DBUpgradeHidden:
		case SaveKeys.firstTimeTravel:
		case SaveKeys.freeStuffRedditSub:
		case SaveKeys.firstOpenReinvest:
		case SaveKeys.timeTravelUnlocked:
		case SaveKeys.resetLeaderboardSynced:
		case SaveKeys.hintReinvestProgress:
		case SaveKeys.firstHbCheatCheck:
		case SaveKeys.firstReinvestUnlock:
		case SaveKeys.syncAchievementDisabled:
		case SaveKeys.freeStuffCoinbaseWallet:
		case SaveKeys.timeTravelUnlockPrompt:
		case SaveKeys.timeTravelMigrationMultipleEras:
		case SaveKeys.timeTravelPrehistoricUnlocked:
		case SaveKeys.timeTravelFuturetopiaUnlocked:
		case SaveKeys.IAPOfflinePerm1:
		case SaveKeys.IAPOfflinePerm2:
		case SaveKeys.IAPOfflinePerm3:
		case SaveKeys.DBUpgradeActiveEra:
		case SaveKeys.DBUpgradeHiddenEra:
		case SaveKeys.firstEventSnow:
		case SaveKeys.eventNewItems:
		case SaveKeys.DBEventItemAlerted:
		case SaveKeys.freeStuffInstagram:
		case SaveKeys.IAPOfflinePerm4:
		case SaveKeys.timeTravelAllUnlockPrompt:
		case SaveKeys.IAPCoinDoubler2:
		case SaveKeys.IAPCardMaster:
		case SaveKeys.offlineVideoPrompt:
		case SaveKeys.offlineDDAvailable:
		case SaveKeys.GPlayAutoLogin:
		case SaveKeys.hyperbitGiftGiven:
		case SaveKeys.GDPRAccepted:
		case SaveKeys.boostTimeRemaining:
		case SaveKeys.boostTimeActive:
		case SaveKeys.offlineIAPReimbursed:
		case SaveKeys.presentedWelcomeBundle1:
		case SaveKeys.specialEventNewItems:
		case SaveKeys.welcomeBundle1Expired:
		case SaveKeys.wasNotEligibleForWelcomeBundle1:
		case SaveKeys.IAPWelcomeBundle1:
		case SaveKeys.marketingUser:
		case SaveKeys.appSeenInvestment:
			return SaveKeyType.Integer;


			// nontransactional stuff to skip
		case SaveKeys.charName:
		case SaveKeys.ValidateREC:
		case SaveKeys.ValidatePID:
		case SaveKeys.ValidateTID:
		case SaveKeys.ValidateSKU:
		case SaveKeys.cloudLastRestoreUptime:
		case SaveKeys.cloudLastSlotUsed:
		case SaveKeys.cloudLastSlotSwitch:
		case SaveKeys.cloudSaveDate:
		case SaveKeys.cloudSaveError:
		case SaveKeys.cloudSaveLastAttempt:
		case SaveKeys.cloudInstallID:
		case SaveKeys.debugShowOfflineInfo:	// Skip debug settings
			return SaveKeyType.Skip;


		case SaveKeys.currentLevel: 
		case SaveKeys.currentLevelSeconds:
		case SaveKeys.taskTotalStages:
		case SaveKeys.charOtherType:
		case SaveKeys.charFaceType:
		// none and these keys are never backed up or restored.
		case SaveKeys.charFaceColor:
		case SaveKeys.none:
		case SaveKeys.premiumVideoMax:
		case SaveKeys.freeStuffPushPrompt:
		case SaveKeys.freeStuffInvitePrompt:
		case SaveKeys.firstEmailReward:
		case SaveKeys.taskSkipDisabled:
		case SaveKeys.hbLastReboot:
		case SaveKeys.lastRebootDate:
			return SaveKeyType.Skip;

		case SaveKeys.lastPause:	// Skip big ints
		case SaveKeys.lastPauseDate:
		case SaveKeys.hbMidnight:
		case SaveKeys.hbStarted:
		case SaveKeys.hbStartedDate:
		case SaveKeys.lastServerDate:
		case SaveKeys.hbServerDate:
			return SaveKeyType.Skip;


		default:
			D.LogE("GetSaveKeyType unhandled key {0}",sk);
			return SaveKeyType.Unknown;
		}
	}
	/// <summary>
	/// Picks one of three rotating slots, moving to the next once an hour has passed since the last
	/// switch, so older backups survive a bad save. Example: slot 3 after an hour becomes slot 1,
	/// giving names like BBSave1_4521.
	/// </summary>
	public static string CloudGetSaveSlotName(bool bManual)
	{
		int nSlot = Load(SaveKeys.cloudLastSlotUsed, 1);
		long binTime = Load(SaveKeys.cloudLastSlotSwitch, 0L);

		// Fresh install will have no lastSave, so save now and move on
		if (binTime == 0)
		{
			binTime = DateTime.Now.ToBinary();
			Save(SaveKeys.cloudLastSlotSwitch, binTime);
		}

		DateTime last = DateTime.FromBinary(binTime);
		TimeSpan since = DateTime.Now.Subtract(last);

		D.LogD("Time Elapsed since last slot switch {0} Current Slot {1}",since,nSlot);

		// Time for switch
		if (since.TotalHours >= 1)
		{
			nSlot++;
			if (nSlot>3)
			{
				nSlot = 1;
			}
			D.LogD("Switching Slots to {0}",nSlot);
			Save(SaveKeys.cloudLastSlotUsed,nSlot);
			Save(SaveKeys.cloudLastSlotSwitch, DateTime.Now.ToBinary());
		}

		// A random install number from 1 to 9998 (the upper bound is exclusive) keeps backups from
		// different installs on one account under different names; 0 means not yet chosen.
		int nInstall = Load(SaveKeys.cloudInstallID, 0);
		if (nInstall == 0)
		{
			nInstall = UnityEngine.Random.Range(1,9999);
			Save(SaveKeys.cloudInstallID, nInstall);
		}

		return string.Format("{0}{1}_{2}",_CloudSavePrefix, nSlot, nInstall);
	}

	/// <summary>
	/// Writes in-memory DB values to prefs first so the backup reads current values, then packs
	/// every era, row and key into a JSON object of string values, UTF-8 encoded.
	/// </summary>
	public static byte[] CloudCreateSave()
	{
		PanelMain.Instance.SettingsDBSaveAll();

		Dictionary<string,string> dict = new Dictionary<string,string>();
		// Must be reset before the era pass so per-row keys resolve to row -1 rather than
		// whichever row was last used.
		dbID = -1;	// force all non-dynamic keys
		foreach (GameEra era in Enum.GetValues (typeof(GameEra)))
		{
			// skip the start & end game eras
			if (era == GameEra.none || era == GameEra.last)
			{
				continue;
			}		

			
			// each key in savekeys save key type changes, eg datetime, int, etc.
			foreach (SaveKeys key in Enum.GetValues(typeof(SaveKeys)))
			{
				CloudItemAdd(key,dict, era);
			}


		}
		// Investments
		foreach (Google2u.DB_InvestmentsRow r in Google2u.DB_Investments.Instance.Rows)
		{
			dbID = r._ID;
			CloudItemAdd(SaveKeys.DBInvestmentQty,dict,GameEra.Modern);
			CloudItemAdd(SaveKeys.DBInvestmentOfflineLevel,dict,GameEra.Modern);
			CloudItemAdd(SaveKeys.DBInvestmentPrice,dict,GameEra.Modern);
		}

		// Room Upgrades
		foreach (Google2u.DB_RoomUpgradesRow r in Google2u.DB_RoomUpgrades.Instance.Rows)
		{
			dbID = r._ID;
			CloudItemAdd(SaveKeys.DBUpgradeUnlocked,dict,GameEra.Modern);
			// Must match the -500 level test in OnCloudDataLoaded.
			if (r._Level <= -500)
			{
				// Event item can be missing some level 1 keys per era
				CloudItemAdd(SaveKeys.DBEventItemAlerted,dict,GameEra.Modern);
				foreach (GameEra era in Enum.GetValues (typeof(GameEra)))
				{
					// skip the start & end game eras
					if (era == GameEra.none || era == GameEra.last)
					{
						continue;
					}		
					CloudItemAdd(SaveKeys.DBUpgradeActiveEra,dict,era);
					CloudItemAdd(SaveKeys.DBUpgradeHiddenEra,dict,era);
				}
			}
			else
			{
				CloudItemAdd(SaveKeys.DBUpgradeActive,dict,GameEra.Modern);
				CloudItemAdd(SaveKeys.DBUpgradeHidden,dict,GameEra.Modern);
			}
		}

		// Achievements
		foreach (Google2u.DB_AchievementsRow r in Google2u.DB_Achievements.Instance.Rows)
		{
			dbID = r._ID;
			CloudItemAdd(SaveKeys.achvUnlocked,dict,GameEra.Modern);
			CloudItemAdd(SaveKeys.achvTierUnlocked,dict,GameEra.Modern);
			CloudItemAdd(SaveKeys.achvAlertOn,dict,GameEra.Modern);
		}


		CloudItemAdd(SaveKeys.presentedWelcomeBundle1, dict, GameEra.Modern);
		CloudItemAdd(SaveKeys.welcomeBundle1Expired, dict, GameEra.Modern);
		CloudItemAdd(SaveKeys.offeredWelcomeBundle1DateTime, dict, GameEra.Modern);
		CloudItemAdd(SaveKeys.wasNotEligibleForWelcomeBundle1, dict, GameEra.Modern);


		string json = MyMiniJSON.JSON.jsonEncode(dict);
		byte[] data = Encoding.UTF8.GetBytes(json);

		return data;
	}

	private static void CloudItemLoad(Hashtable ht, SaveKeys sk, GameEra eraLoad)
	{
		string key = GetKeyString(sk, eraLoad);

		// Skip loading non-era keys for non-modern eras, otherwise we overwrite the modern values
		if (eraLoad != GameEra.Modern && !IsKeyEraSpecific(sk))
		{
			return;
		}

		SaveKeyType tType = GetSaveKeyType(sk);

		if (tType == SaveKeyType.Skip)
		{
			return;
		}

		// A missing key, or a value that is not a string, leaves the local setting untouched.
		string strVal = ht[key] as string;
		if (strVal == null)
		{
			// Hash doesn't have the key: only offlineIAPReimbursed is removed from prefs
			if (sk == SaveKeys.offlineIAPReimbursed)
				Delete(sk);
			return;
		}
		int n = 0;
		long binTime = 0;
		float f = 0;


		switch (tType)
		{
		case SaveKeyType.Encrypted:
			// Have to handle encrypted/custom types
			switch (sk)
			{
			case SaveKeys.currentHyperbit:
				binTime = 0;
				// The encrypted hyperbit value is parsed as long and stored through PanelMain; a
				// value that fails to parse is ignored, not zeroed.
				if (long.TryParse(strVal, out binTime)) {
					PanelMain.Instance.SettingSavePrefsEnc(SaveKeys.currentHyperbit, binTime);
				}
				break;

			case SaveKeys.premiumSpinOwned:
				n = 0;
				if (int.TryParse(strVal, out n)) {
					PanelMain.Instance.SettingSavePrefsEnc(SaveKeys.premiumSpinOwned,n);
				}
				break;

			default:
				break;
			}
			break;
		case SaveKeyType.String:
			PlayerPrefs.SetString(key, strVal);
			break;
		case SaveKeyType.Float:
			f = 0;
			// float.TryParse uses the current culture, matching the ToString used when the save
			// was built on the same device.
			if (float.TryParse(strVal, out f)) {
				PlayerPrefs.SetFloat(key, f);
			}
			break;
		case SaveKeyType.Integer:
			n = 0;
			if (int.TryParse(strVal, out n)) {
				PlayerPrefs.SetInt(key, n);
			}
			break;

		default:
			// If we get here we're trying to add a key to cloud save that we haven't specified it's type, bad!
			D.LogW("CloudAdd unhandled SaveKeyType {0}, skipping", tType);
			return;
		}
	}


	public static void CloudRestoreTimerReset()
	{
		long uptime = PanelMain.Instance.GetUpTimeSeconds();
		Save(SaveKeys.cloudLastRestoreUptime, uptime); // this resets a timer blocking a restore from going through
	}
	public static bool CloudRestoreTimerCheck()
	{
		long lastUptime = Load(SaveKeys.cloudLastRestoreUptime, 0L);
		long sinceRes = PanelMain.Instance.GetUpTimeSeconds() - lastUptime;
		D.LogD("CloudRestoreTimerCheck Seconds Passed: {0}", sinceRes);

		// Sanity check, if we were offline for a long time, then uptime would have reset
		if (sinceRes < 0)
		{
			CloudRestoreTimerReset();
			sinceRes = 0;
		}

		// For example, with HoursPerCloudRestore of 24 the block is 86400 seconds.
		long restoreTimeBlock = (3600 * GameVars.HoursPerCloudRestore);
		// A stored uptime of 0 means no restore was ever recorded, so the first restore is never
		// blocked.
		if (lastUptime > 0 && sinceRes < restoreTimeBlock)
		{
			string msg;

			// In debug builds the block is reported but the restore goes ahead.
			if (GameVars.Instance.DebugMode || GameVars.Instance.DebugMenu)
			{
				msg = string.Format("Debug mode is skipping restore timer check.\n\n(Seconds Passed: {0} < {1})", sinceRes, restoreTimeBlock);
				PopupWindow.Instance.Show(
					PopupWindowStyle.Phone, string.Empty, 
					msg, string.Empty, string.Empty, 
					"OK!", string.Empty,
					null, string.Empty, string.Empty, string.Empty);
				
				return true;
			}

			TimeSpan s = TimeSpan.FromSeconds(restoreTimeBlock - sinceRes);

			msg = string.Format("It's too soon since your last restore.\n\nPlease try again in:\n{0}", QuameFen.TimeSpanString(s));
			PopupWindow.Instance.Show(
				PopupWindowStyle.Phone, string.Empty, 
				msg, string.Empty, string.Empty, 
				"OK!", string.Empty,
				null, string.Empty, string.Empty, string.Empty);
			
			return false;
		}

		return true;
		
	}
	public static void OnCloudDataLoaded(byte[] data, Action<string> aDone)
	{
		// Any exception from decoding or applying the backup is reported and passed to aDone as
		// its message; keys already written before the failure stay written.
		try {
			D.LogD("OnCloudDataLoaded size {0}", data.Length);
			string jsonSave = Encoding.UTF8.GetString(data);

			Hashtable ht = MyMiniJSON.JSON.jsonDecode(jsonSave) as Hashtable;

			if (ht == null)
			{
				// Crap backup data!!
				aDone.Invoke("Invalid or corrupt data returned from cloud: 1");
				D.LogE("OnCloudDataLoaded : Couldn't cast/load json hashtable:\n{0}", jsonSave);
				return;
			}

			string jsonDebug = "JSON: ";
			foreach(DictionaryEntry pair in ht)
			{
					jsonDebug += String.Format("{0} = {1}, ", pair.Key, pair.Value);
			}

			// dbID of -1 makes per-row keys built during the era pass use row -1, so they cannot
			// collide with real rows; real rows are loaded in the loops below.
			dbID = -1;	// force all non-dynamic keys
			foreach (GameEra era in Enum.GetValues (typeof(GameEra)))
			{
				// skip the start & end game eras
				if (era == GameEra.none || era == GameEra.last)
				{
					continue;
				}		
				
				// each key in savekeys save key type changes, eg datetime, int, etc.
				D.LogD("OnCloudDataLoaded Load Era: {0}", era);
				foreach (SaveKeys key in Enum.GetValues(typeof(SaveKeys)))
				{
					CloudItemLoad(ht,key,era);
				}
			}

			// Investments
			foreach (Google2u.DB_InvestmentsRow r in Google2u.DB_Investments.Instance.Rows)
			{
				dbID = r._ID;
				CloudItemLoad(ht,SaveKeys.DBInvestmentQty,GameEra.Modern);
				CloudItemLoad(ht,SaveKeys.DBInvestmentOfflineLevel,GameEra.Modern);
				CloudItemLoad(ht,SaveKeys.DBInvestmentPrice,GameEra.Modern);
			}

			// Room Upgrades
			foreach (Google2u.DB_RoomUpgradesRow r in Google2u.DB_RoomUpgrades.Instance.Rows)
			{
				dbID = r._ID;
				CloudItemLoad(ht,SaveKeys.DBUpgradeUnlocked,GameEra.Modern);
				// Levels at or below -500 mark event items, whose active and hidden flags are kept
				// per era; this test must match the one in CloudCreateSave or keys are written
				// under names never read.
				if (r._Level <= -500)
				{
					// Migrate one key into many keys for the event item (because it's in multiple eras)
					CloudItemLoad(ht,SaveKeys.DBEventItemAlerted,GameEra.Modern);
					foreach (GameEra era in Enum.GetValues (typeof(GameEra)))
					{
						// skip the start & end game eras
						if (era == GameEra.none || era == GameEra.last)
						{
							continue;
						}		
						CloudItemLoad(ht,SaveKeys.DBUpgradeActiveEra,era);
						CloudItemLoad(ht,SaveKeys.DBUpgradeHiddenEra,era);
					}
				}
				else
				{
					// Regular behaviour, one key for a key. We don't need to worry about eras here.
					CloudItemLoad(ht,SaveKeys.DBUpgradeActive,GameEra.Modern);
					CloudItemLoad(ht,SaveKeys.DBUpgradeHidden,GameEra.Modern);
				}
			}

			// Achievements
			foreach (Google2u.DB_AchievementsRow r in Google2u.DB_Achievements.Instance.Rows)
			{
				dbID = r._ID;
				CloudItemLoad(ht,SaveKeys.achvUnlocked,GameEra.Modern);
				CloudItemLoad(ht,SaveKeys.achvTierUnlocked,GameEra.Modern);
				CloudItemLoad(ht,SaveKeys.achvAlertOn,GameEra.Modern);
			}


			CloudItemLoad(ht, SaveKeys.presentedWelcomeBundle1, GameEra.Modern); // late addition to welcome bundle
			CloudItemLoad(ht, SaveKeys.welcomeBundle1Expired, GameEra.Modern); // late addition to welcome bundle
			CloudItemLoad(ht, SaveKeys.offeredWelcomeBundle1DateTime, GameEra.Modern); // late addition to welcome bundle
			CloudItemLoad(ht, SaveKeys.wasNotEligibleForWelcomeBundle1, GameEra.Modern); // late addition to welcome bundle

			// aDone gets null on success, and is invoked before the timer reset and the reload
			// steps below, so it runs while PlayerPrefs hold restored values that the game has not
			// yet reloaded.
			aDone.Invoke(null); // success

			// Starts the restore block so CloudRestoreTimerCheck refuses another restore for
			// HoursPerCloudRestore hours of uptime.
			CloudRestoreTimerReset();

			PanelMain.Instance.BuffPassiveDone();

			// Play as modern
			EraManager.Instance.ReloadEra(false, true);

			Avatar.Instance.ReloadAvatar();

			PanelMain.Instance.DailyCapInit();

			if (PanelMain.Instance._isFirstSession)
			{
				AppNotifications.Instance.OnFirstSessionRestoredCloud();
			}

			WelcomeBundleManager.Instance.Init();

			PanelMain.Instance.ReimbursePermOfflineIAP();	// Once local data is restored, run this function to sync local data, but only if user doesn't have an offline perm yet

		} catch (Exception e) {
			Bugsnag.Notify(e);

			D.LogD("OnCloudDataLoaded Exception: {0}", e.Message);
			aDone.Invoke(e.Message);

		}
	}

	// Possible Save Key Types Used in Migration
	public enum SaveKeyType
	{
		Integer, BigInteger, Double, Float, String, 
		Encrypted, // no decimal DB stuff
		Skip, Unknown	// Have to ignore this setting copy (custom method to handle), or ignore because we dont need it anymore
	}
}
