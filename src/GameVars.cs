using UnityEngine;

/// <summary>
/// The game's tuning values and debug switches. The debug switches are per-instance fields on the
/// scene's GameVars and are all off in a release build. The tuning values are static; the ones the
/// server can change (ServerSettings) are plain fields, so a downloaded value replaces the default
/// here until the next start.
/// </summary>
public class GameVars : MonoBehaviour
{
	private static GameVars _instance;
	/// <summary>
	/// The scene's GameVars; a caller that runs before GameVars' own Awake finds it in the scene.
	/// </summary>
	public static GameVars Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<GameVars>();
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	#region Debug switches (all off in release)
	public bool DebugMode = false;
	public bool DebugMenu = false;
	public bool DebugMenuEditor = false;
	public bool DebugEditorMode = false;
	public bool DebugStats = false;
	public bool DebugAllFree = false;
	public bool DebugIAPFree = false;
	public bool DebugIAPDisabled = false;
	public bool DebugIAPSkipValidation = false;
	public bool DebugFastTasks = false;
	public bool DebugFastUpgrade = false;
	public bool DebugFastSwitch = false;
	public bool DebugFingerDown = false;
	public bool DebugNoSpawns = false;
	public bool DebugPetNoMove = false;
	#endregion

	#region Taps and idle
	/// <summary>
	/// Seconds since the last tap below which a press on a popup, mail, box or pet is ignored, so
	/// fast mining taps don't open things by accident.
	/// </summary>
	public static float MinTimeIgnoreFastTaps = 0.5f;
	/// <summary>
	/// Taps per second that count as fast: the tap label turns green and the TAPFAST achievement
	/// counts it.
	/// </summary>
	public static float TapFastPerSec = 10f;
	/// <summary>
	/// Taps per second from which the character types fast.
	/// </summary>
	public static float TypingFastPerSec = 6f;
	/// <summary>
	/// Seconds without a tap before the character makes an idle comment.
	/// </summary>
	public static float IdleCharComment = 30f;
	/// <summary>
	/// Seconds without a tap before the phone and the customizer close by themselves.
	/// </summary>
	public static int IdlePhoneTimeMax = 180;
	#endregion

	#region Investments and reinvest
	/// <summary>
	/// Per purchase the price is multiplied by InvestmentMultiplierHigh less InvestmentMultiplierStep
	/// for each unit already owned, never by less than InvestmentMultiplierLow.
	/// </summary>
	public static float InvestmentMultiplierHigh = 1.15f;
	public static float InvestmentMultiplierLow = 1.08f;
	public static float InvestmentMultiplierStep = 0.001f;
	/// <summary>
	/// From this quantity the investment's price shows "MAX".
	/// </summary>
	public static int MaxInvestmentQty = 999;
	/// <summary>
	/// Offline levels up to OfflineLevelMax cost the investment's own upgrade price; each level
	/// after it costs OfflineCostAddAfter25 Hb more, up to the hard cap CurrentOfflineLevelMax.
	/// </summary>
	public static int OfflineLevelMax = 5;
	public const int OfflineCostAddAfter25 = 5;
	public static int CurrentOfflineLevelMax = 10;
	/// <summary>
	/// Offline time (seconds) from which the welcome-back earnings panel is shown.
	/// </summary>
	public static int OfflineMinimumSecondsShow = 60;
	/// <summary>
	/// Coin bonus in percent per reinvest.
	/// </summary>
	public static int ResetBonus = 20;
	/// <summary>
	/// Extra coin bonus in percent typed into the debug app.
	/// </summary>
	public static float ResetBonusDebug = 0f;
	#endregion

	#region Hyperbits
	/// <summary>
	/// Hyperbits that boxes may give per day, without and with the Hyperbit Doubler.
	/// </summary>
	public static int HyperbitCapNormal = 25;
	public static int HyperbitCapIAP = 50;
	/// <summary>
	/// One Hyperbit is worth this many minutes of base investment income.
	/// </summary>
	public static float HbMinuteWorth = 10f;
	public static int HbCostAvatarChange = 10;
	public static int HbEventItemCost = 100;
	#endregion

	#region Boxes
	/// <summary>
	/// Coin blasts pay this many seconds of base investment income.
	/// </summary>
	public static int BoxBlastXLow = 60;
	public static int BoxBlastXHigh = 300;
	public static int BoxTapX = 10;
	public static int BoxTapSeconds = 20;
	#endregion

	#region Mail rewards
	public static int EmailHbReward1 = 2;
	public static int EmailHbReward2 = 5;
	public static int EmailTapX = 10;
	public static int EmailTapSeconds = 30;
	#endregion

	#region Casino and supercharges
	public static int SpinStandardCost = 5;
	/// <summary>
	/// The standard spin's coin blasts, in Hyperbits' worth of coins.
	/// </summary>
	public static int SpinBlastHb1 = 2;
	public static int SpinBlastHb2 = 5;
	public static int SpinBlastHb3 = 25;
	public static int SpinHb = 35;
	public static int SpinPassiveX = 2;
	public static int SpinPassiveMins = 30;
	public static int SpinTapX = 20;
	public static int SpinTapSeconds = 30;
	/// <summary>
	/// Turbo Miner: extra automatic taps per second while the finger is held, for this many minutes.
	/// </summary>
	public static int BUFF_AutoTapSpeed = 10;
	public static int BUFF_AutoTapMinutes = 30;
	/// <summary>
	/// Auto-Miner 1.0 to 6.0: extra automatic taps per second while the finger is held.
	/// </summary>
	public static int IAP_AutoTapSpeed1 = 15;
	public static int IAP_AutoTapSpeed2 = 30;
	public static int IAP_AutoTapSpeed3 = 50;
	public static int IAP_AutoTapSpeed4 = 75;
	public static int IAP_AutoTapSpeed5 = 100;
	public static int IAP_AutoTapSpeed6 = 150;
	public static int IAP_MaxAutoMiner = 6;
	#endregion

	#region Tasks
	public static int TaskCoinBlast1 = 120;
	public static int TaskCoinBlast2 = 600;
	public static int TaskTapXLow = 5;
	public static int TaskTapXHigh = 10;
	public static int TaskTapSeconds = 30;
	/// <summary>
	/// Minutes of play between two time travel tasks.
	/// </summary>
	public static int TaskTimeTravelFrequencyMins = 15;
	#endregion

	#region Ads
	/// <summary>
	/// Seconds a banner ad stays up (the managers add 5 seconds of slack).
	/// </summary>
	public static int BannerAdSeconds = 30;
	/// <summary>
	/// Coin bonus in percent while banner ads are enabled.
	/// </summary>
	public static int BannerAdBonusPercent = 10;
	/// <summary>
	/// Ad offers in mail: below 0 disables the kind, 0 means no cap, above 0 caps the views.
	/// </summary>
	public static int EmailBannerViewsMax = 5;
	public static int EmailVideoViewsMax = 10;
	public static int AdViewsMax = 5;
	public static int EventVideoViewsMax = 10;
	public static int VungleTimerSeconds = 60;
	/// <summary>
	/// Shuffle-bag weights of the video networks; 0 leaves a network out.
	/// </summary>
	public static int WeightVungle = 25;
	public static int WeightChartboost = 25;
	public static int WeightAdColony = 25;
	public static int WeightAppLovin = 25;
	/// <summary>
	/// Network tried first for the first video of a session.
	/// </summary>
	public static MyVideoProviders MVPFirstVideoView = MyVideoProviders.all;
	#endregion

	#region Server settings
	public static int ServerSettingIntervalMinutes = 60;
	/// <summary>
	/// 0 hides the Coinbase wallet offer in Free Stuff.
	/// </summary>
	public static int SS_CoinbaseEnabled = 1;
	/// <summary>
	/// Newest app version on the store; a higher one than the app's own version prompts an update.
	/// </summary>
	public static string SS_LatestVersion = "0.0";
	/// <summary>
	/// Campaign JSON for the news popup and the store sale; empty means none.
	/// </summary>
	public static string SS_QuameFenNews = string.Empty;
	public static string SS_StoreBadgeSale = string.Empty;
	#endregion

	#region Cloud save
	public static int HoursPerCloudRestore = 24;
	#endregion
}
