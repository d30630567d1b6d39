using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Numerics;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Debug = UnityEngine.Debug;
using UnityEngine.Analytics;
using Holoville.HOTween;
using System.Linq;
using BigNum2;


public partial class PanelMain : MonoBehaviour
{
	#region PUBLIC MEMBERS
	// Singleton property, also assigns _instance
	private static PanelMain _instance;
	public static PanelMain Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PanelMain>();
				if (_instance == null && Application.isPlaying)
					Debug.LogError("There is no PanelMain in this Scene. Subsequent method calls will fail.");
			}
			return _instance;
		}
		set
		{
			_instance = null;
		}
	}

	// Property to return total amount of time the game has been alive
	public static float TimeSinceStart
	{
		get;
		private set;
	}

	// These fields are numbers that can become HUGE and must be safeguarded from going overflow
	[NonSerialized]
	public BigInteger _currentBTC = 0;		// can be negative due to red bitcoin conditions
	[NonSerialized]
	public BigInteger _biPassiveBTCAdjusted = 0;	// result of the passive (automatic) BTC calculation after adjustors from IAPChance, etc
	[NonSerialized]
	public BigInteger _biPassiveBTCBase = 0;		// result of main passive (automatic) BTC calculation
	[NonSerialized]
	public BigInteger _biTapValue = 0;
	[NonSerialized]
	public BigInteger _biTapTaskValue = 0;		// used in tasks, to force a minimum value
	[NonSerialized]
	public decimal _manualTaps;
	[NonSerialized]
	public long _currentHyperbit = 1;

	// stores fractional digits of the tap value so no rounding is needed. like BTC.
	[NonSerialized]
	public float _fTapValue;

	// Other convenience references
	[NonSerialized]
	public SoftwareEntry _softwareVersion;

	public UILabel _LabelBTC;
	public UILabel _LabelSpeed;
	public UILabel _LabelHyperbit;

	public Vector3 _CoinSpawnPoint = new Vector3(85, 30, 0);

	public GameObject _pfCoinSpawn;
	public GameObject _pfHyperbit;

	// Convenient parent for all boxes - for easier management
	public GameObject _BoxParent;
	// Our only camera
	public Camera _CameraMain;
	public SmartPhone _ControllerSmartPhone;
	public GameDB _ControllerGameDB;

	public string _bundleID = "com.quamefen.";
	public int _bundleCode = 1;
	public string _appVersionString = "0.0";

	// Cache _sprCoinUI to avoid lookups
	public UISprite _sprCoinUI;
	// Cache hyperbit sprite
	public UISprite _sprHyperbitUI;

	public UILabel _LabelTopStatus;
	public UILabel _LabelInvestStatus;
	public UILabel _LabelTaskStatus;
	public UILabel _LabelTapStatus;
	public UIWidget _WidgetTaskParent;

    public UILabel _SBLabelTime;
    public UILabel _SBLabelBattery;
    public UISprite _SBsprBatteryLevel;

	public UILabel _LabelDebugTimer;

	// keep track of the IAP SKU Purchased level
	[NonSerialized]
	public int _IAPAutoMinerLevel;

	// keep track if we have already done the extra hb after a IPA boost for account transfer
	[NonSerialized]
	public bool _IAPHbDoubler;
	[NonSerialized]
	public bool _IAPCoinDoubler;
	[NonSerialized]
	public bool _IAPCoinDoubler2;
	[NonSerialized]
	public bool _IAPCat;
	[NonSerialized]
	public bool _IAPPermOffline1;
	[NonSerialized]
	public bool _IAPPermOffline2;
	[NonSerialized]
	public bool _IAPPermOffline3;
	[NonSerialized]
	public bool _IAPPermOffline4;
	[NonSerialized]
	public bool _IAPCardMaster;
	[NonSerialized]
	public bool _IAPWelcomeBundle1;

	public UISprite _sprCharacter;
	public UIButton _btnSupercharge;
	public UISprite _sprCharVRGlasses;
	public UISprite _sprLevelBar;
	public UILabel _LabelLevel;

	public GameObject _goPhoneBadgeParent;
	public UILabel _LabelPhoneBadge;


	// Particle Systems
	public ParticleSystem _particleCoinSpray;
	public ParticleSystem _particleHbSpray;
	public ParticleSystem _particleCoinTap;
	public ParticleSystem _particleCoinTap2;
	public ParticleSystem _particleCoinBuy;
	public ParticleSystem _particleHbBuy;
	public ParticleSystem _particleSnow;

	public Material _materialCoinParticle;
	public Material _materialHeartParticle;
	public Material[] _materialEggParticles;
	public Material[] _materialCandyParticles;
	public Material[] _materialXmas2017Particles;
	public Material[] _materialBeachBallParticle;

    public GameObject _AllPopupParent;
    public GameObject _BottomAdBar;
	public GameObject _KochavaConfiguration;
    public GameObject _goTopBar;
    public GameObject _goTopBarPreview;
    public GameObject _goTasksLabel;
    public GameObject _goButtonPhone;
    public GameObject _goBundleIcon;
    public GameObject _goTallBottom;
    public GameObject _goTallTop;
    public GameObject _goRoomParent;
    public GameObject _goBottomBar;
    [SerializeField] private UIGrid bottomBarGrid;
    [SerializeField]
    private float bottomBarSpacingValue = 100f;

	// assign biggestnumber based on how many glyphs you want
	[NonSerialized]
	public BigInteger _biBiggestNumberInGame;
	[NonSerialized]
	public BigInteger _biOneBrontoBit;
	[NonSerialized]
	public BigInteger _biTenBrontoBit;
	[NonSerialized]
	public BigInteger _bi20BrontoBit;

	// track timestamp for until lost is done for the day and can start gambling
	[NonSerialized]
	public long _lHBCap = 25;
	[NonSerialized]
	public long _lHBCurrent = -1;
	long _lSecondsToMidnight = -1;

	List<IconSlotEntry> _iconSlots = new List<IconSlotEntry>();


	public bool tutorialCompleted = false;
	public int highestInvestmentLevel = 0;


	// Contains values on PC, is copied to GC on IOS & rest.
	public ES2Settings _es2SettingsFile;
	public ES2Settings _es2SettingsPrefs;


	// Contains values on PC, is copied to PlayerPrefs on IOS & rest.
	public ES2Settings _es2SettingsEncryptFile;
	public ES2Settings _es2SettingsEncryptPrefs;

	public string _bundleVersion;

	public GameObject _PanelFPS;
	private int previewOriginalHeight;
	private Vector2 previewOriginalLocalPosition;

	// Use this for initialization
	void Awake()
	{
		// static reference always points to this instance, since there is only one PanelMain.
		_instance = this;

        // Set our target framerate to 60 always, until we add a control panel option to switch it
        Application.targetFrameRate = 60;

		// stores settings file in accessible position
		SettingsInit();// must be BEFORE GameSettingsLoad()

		// Calculate the screen resolutiona and inches
		float dpi = 0;
		D.LogD("Screen Resolution: {0} x {1} Inches: {2:F2} DPI: {3}",
			Screen.width, Screen.height, QuameFen.ScreenInches(out dpi), dpi);

        // Check if we are on a tall screen and adjust offsetes and world side if so
        TallScreenCheck();

		// Initalize our LeanTweening
		LeanTween.init();

		// Initalize our HOTweengin
		HOTween.Init(preInit: true, useTimeScale: true, showPathGizmos: true);
		HOTween.EnableOverwriteManager(allowOverwriteOnInit: true);

		// Setup our rounding for the Big Floats
		BigFloat.RoundingDigits = 2;
		BigFloat.RoundingMode = BigFloat.RoundingModeType.TRIM;

		// Clear the looks of our status labels so there is no noticeable pop when they are turned on
		_LabelTopStatus.text 		= string.Empty;
		_LabelTopStatus.gameObject.SetActive(true);
		_LabelInvestStatus.text 	= string.Empty;
		_LabelInvestStatus.gameObject.SetActive(true);
		_LabelTapStatus.text 	= string.Empty;
		_LabelTapStatus.gameObject.SetActive(true);

		_goTopBarPreview.gameObject.SetActive(false);
		_goPhoneBadgeParent.SetActive(false);

		_LabelBTC.text = string.Empty;
		_LabelSpeed.text = string.Empty;
		_LabelSpeed.text = "0 / second";

		_BoxParent.gameObject.SetActive(false);
		_BottomAdBar.SetActive(false);

		_PanelFPS.gameObject.SetActive(false);
	}

	void TallScreenCheck()
	{
		// Height over width; 1.8 or more counts as tall, e.g. 2436 / 1125 ≈ 2.17 qualifies while
		// 1920 / 1080 ≈ 1.78 does not.
		float fRatio = (float)Screen.height / (float)Screen.width;
		if (fRatio >= 1.8f)
		{
			D.LogD("Adjusting orthoSize & Anchors for TALL aspect ratio");
			_isTallScreen = true;
			// Fits the screen inside a 1080 x 1920 box keeping its shape, so a tall screen is
			// limited by height and comes back narrower than 1080.
			Vector2 v2Result = ResizeKeepAspect(new Vector2(Screen.width, Screen.height), 1080, 1920);
			// Grows the ortho size as the fitted width shrinks; a 1125 x 2436 screen fits as 887 x
			// 1920, giving about 1.22.
			_CameraMain.orthographicSize = 1080f / v2Result.x;
			// A quarter of the lost width, e.g. (1080 - 887) / 4 ≈ 48, pushed onto left and right
			// anchors below.
			float fOffset = (1080 - v2Result.x) / 4;
			// FindObjectsOfTypeAll also returns inactive anchors, so hidden widgets are shifted
			// too and stay in place when shown later.
			UIAnchor[] anchors = Resources.FindObjectsOfTypeAll(typeof(UIAnchor)) as UIAnchor[];
			foreach (UIAnchor t in anchors)
			{
				// The top bar is skipped here because it is repositioned separately after the
				// first frame.
				if (t.gameObject.name == "Top Bar")
				{
					continue;
				}
				// Only anchors attached to this panel are shifted; anchors on other containers
				// keep their offsets.
				if (t.container == gameObject)
				{
					if (t.side == UIAnchor.Side.BottomLeft ||
					    t.side == UIAnchor.Side.Left ||
					    t.side == UIAnchor.Side.TopLeft)
					{
						// Left-side anchors move further left by the offset, and right-side ones
						// move right by the same amount.
						t.pixelOffset = new Vector2(t.pixelOffset.x - fOffset, t.pixelOffset.y);
					}
					if (t.side == UIAnchor.Side.BottomRight ||
					    t.side == UIAnchor.Side.Right ||
					    t.side == UIAnchor.Side.TopRight)
					{
						t.pixelOffset = new Vector2(t.pixelOffset.x + fOffset, t.pixelOffset.y);
					}
				}
			}

			// Lowers the whole panel on tall screens; the iPhone X branch of the coroutine resets
			// it to 0.
			transform.SetLocalY(-44, false);
			// Anchor and widget layout only settles after the first frame, so the remaining
			// tall-screen moves are deferred.
			StartCoroutine(TallScreenAfterAwakeCR());

		}

        // Runs on every screen shape, not just tall ones.
        StartCoroutine(BottomBarAdjustCR());
    }

    public IEnumerator BottomBarAdjustCR()
    {
        // Holds the starting Y so the real movement can be worked out once the bar has been
        // placed.
        bottomBarYDelta = _goBottomBar.transform.localPosition.y;
        // Waits for the frame to end so the camera corners and parent transforms reflect this
        // frame's layout.
        yield return new WaitForEndOfFrame();
        // Corner 3 of the camera's world corners is used as the screen edge for the bar, converted
        // into this panel's local space.
        _goBottomBar.transform.SetLocalY(NGUIMath.WorldToLocalPoint(NGUITools.GetWorldCorners(_CameraMain)[3], _CameraMain, _CameraMain, transform).y, false);
        // Cancels out the panel's own Y shift, such as the -44 applied on tall screens.
        _goBottomBar.transform.SetLocalY(-transform.localPosition.y);
        // Keeps the world position from before the platform override so the notification panel can
        // follow the true screen edge.
        Vector3 vBottomBarNonAdjusted = _goBottomBar.transform.position;
        // Android and non-tall screens use a fixed local Y and ignore the computed edge.
        if (Application.platform == RuntimePlatform.Android || !PanelMain.Instance._isTallScreen)
        {
            _goBottomBar.transform.SetLocalY(-35);
        }
        // Visible width in panel space, taken from the X difference between camera corners 3 and
        // 1.
        var width = NGUIMath.WorldToLocalPoint(NGUITools.GetWorldCorners(_CameraMain)[3], _CameraMain, _CameraMain, transform).x - NGUIMath.WorldToLocalPoint(NGUITools.GetWorldCorners (_CameraMain) [1], _CameraMain, _CameraMain, transform).x;
        // Cell width scales with screen width, e.g. a width of 1080 with spacing 100 gives 10.8.
        bottomBarGrid.cellWidth = width / bottomBarSpacingValue;
        // The grid is only enabled after cellWidth is set, so it never lays out with the old
        // spacing.
        bottomBarGrid.enabled = true;
        // Update delta
        bottomBarYDelta -= _goBottomBar.transform.localPosition.y;
        // Move Notif Panel
        Vector3 v3 = AchievementSystem.Instance._goParent.transform.position;
        // The notification panel is moved to the unadjusted bottom edge and then nudged, so it
        // does not pick up the Android or short-screen fixed Y.
        AchievementSystem.Instance._goParent.transform.position = new Vector3(v3.x, vBottomBarNonAdjusted.y, v3.z);
        AchievementSystem.Instance._goParent.transform.SetLocalY(-75);
        AchievementSystem.Instance.UpdateParentPosition();
    }

	/// <summary>
	/// Coroutine so the offsets are applied after this frame's layout; the anchor is turned on last
	/// to lock them in.
	/// </summary>
	public IEnumerator TallscreenAdjustPreviewCR()
	{
		yield return new WaitForEndOfFrame ();

		UIAnchor uia = _goTopBarPreview.GetComponent<UIAnchor>();
		UIWidget[] widget = _goTopBarPreview.GetComponentsInChildren<UIWidget> ();
		// On iPhone X this uses the saved height and position of widget index 3, captured in
		// TallScreenAfterAwakeCR; before that capture they are 0.
		if (_isiPhoneX) {
			uia.pixelOffset = new Vector2 (uia.pixelOffset.x, 78f);
			Vector2 v2 = new Vector2(previewOriginalLocalPosition.x, previewOriginalLocalPosition.y + 7);
			// Moves the fourth child widget down 7 units and makes it 7 units taller so it keeps
			// the same bottom edge under the notch.
			widget [3].gameObject.transform.localPosition = (Vector3)v2;
			int height = previewOriginalHeight + 7;
			widget [3].height = height;
		} else {
			uia.pixelOffset = new Vector2 (uia.pixelOffset.x, 108f);
		}
		uia.enabled = true;

	}

	IEnumerator TallScreenAfterAwakeCR()
	{
		yield return new WaitForEndOfFrame();
        UIAnchor banneruia = _BottomAdBar.GetComponent<UIAnchor>();
        // The banner anchor offset depends on the device and is applied before the anchor is
        // enabled.
        if (_isiPhoneX)
        {
            banneruia.pixelOffset = new Vector2(banneruia.pixelOffset.x, -105f);
        }
        else
        {
            banneruia.pixelOffset = new Vector2(banneruia.pixelOffset.x, 5f);
        }
        banneruia.enabled = true;
        // Default tall-screen placements; the iPhone X and other branches below replace some of
        // them.
        _goTopBar.transform.SetLocalY(52);
        _goTasksLabel.transform.SetLocalY(-30);
		if (_isiPhoneX)
        {
            _goTopBar.transform.SetLocalY(-30);
            // Undoes the -44 panel shift from TallScreenCheck on iPhone X.
            transform.SetLocalY(0, false);
            _goRoomParent.transform.SetLocalY(-24);
            _goTasksLabel.transform.SetLocalXY(5, -66);
            _goBundleIcon.transform.SetLocalXY(-8, -100);
            RandomEvent.Instance.Panel.transform.SetLocalY(5);
            // The in-game status bar is only filled on iPhone X here.
            StatusBarUpdateBattery();
            StatusBarUpdateTime();

            UIWidget[] widget = _goTopBarPreview.GetComponentsInChildren<UIWidget>();
            // Saved once so TallscreenAdjustPreviewCR can add its 7-unit change to the original
            // values instead of stacking it on every call.
            previewOriginalHeight = widget[3].height;
            previewOriginalLocalPosition = widget[3].gameObject.transform.localPosition;

        }
        else
        {
            _goBundleIcon.transform.SetLocalXY(-8, -40);
            RandomEvent.Instance.Panel.transform.SetLocalY(45);
            _goTopBar.transform.SetLocalY(1);
        }
	}

    public void StatusBarUpdateTime()
    {
        SmartPhone.Instance.LabelTime.text = DateTime.Now.ToString(QuameFen.GetTimePattern());
        // Copies the phone label so both clocks show the same string.
        _SBLabelTime.text = SmartPhone.Instance.LabelTime.text;
    }

    public void StatusBarUpdateBattery()
    {
        float batteryLevel = 0;
        batteryLevel = AndroidHelpers.getBatteryLevel();

        // In the editor the battery reading is replaced with a random 0-99 value.
        if (Application.isEditor)
        {
            batteryLevel = UnityEngine.Random.Range(0, 100);
        }

        SmartPhone.Instance.LabelBattery.text = string.Format("{0:0}%", batteryLevel);
        // Fill amount runs from 0 to 1, so the percent is divided by 100.
        SmartPhone.Instance.sprBatteryLevel.fillAmount = batteryLevel / 100f;

        _SBLabelBattery.text = SmartPhone.Instance.LabelBattery.text;
        _SBsprBatteryLevel.fillAmount = SmartPhone.Instance.sprBatteryLevel.fillAmount;
    }
    public static Vector2 ResizeKeepAspect(Vector2 src, int maxWidth, int maxHeight)
    {
        // The smaller ratio makes both dimensions fit, e.g. 1125 x 2436 into 1080 x 1920 gives
        // min(0.96, 0.788) = 0.788, or 887 x 1920. A zero dimension divides by zero.
        float dimensionRatio = Mathf.Min(maxWidth / src.x, maxHeight / src.y);
        return new Vector2(Mathf.Round(src.x * dimensionRatio), Mathf.Round(src.y * dimensionRatio));
    }

	public string _DeviceNameSafe = "unknown";
	public string _DeviceNameSafeFileName = "unknown";
	public string _DeviceModelSafe = "unknown";

	public string _DeviceModelSafeFileName = "unknown";
	public string _DeviceModeliOSSafe = "unknown";
	public string _DeviceModeliOSSafeFileName = "unknown";

	/// <summary>
	/// Fixed default seed, so runs are repeatable unless something assigns a new one.
	/// </summary>
	public int _MainSeed = 42;	// pretty big start seed puts it in the middle

    [NonSerialized]
    public bool _isFirstPlay = false;
    [NonSerialized]
    public bool _isFirstSession = false;
    [NonSerialized]
    public bool _isTallScreen;
    [NonSerialized]
    public bool _isiPhoneX;

    [NonSerialized]
	public bool _SpinDailyEnabled = false;

	int _lastBadgeCount = 0;

	public float bottomBarYDelta;

	// track if something awarded hb while computers is closed. add after BTC pops.
	public static long _OnEraChangeHBAward = 0;
	[NonSerialized]
	public long _lHBTimeLeft = 0;
	bool _bResetHBDailyCaps = false;

	Vector3 _lastMousePos = Vector3.zero;
	[NonSerialized]
	public float _timeIdleTimer = 0f;
	[NonSerialized]
	public bool _isSleepMode = false;//debug tool

	[NonSerialized]
	public float _timeCharIdleTimer = 0f;

	// Stats time values
	[NonSerialized]
	public double _StatTimeOnlinePlayed = 0;
	[NonSerialized]
	public double _StatTimeOnlineThisEra = 0;
	[NonSerialized]
	public double _StatTimeOnlineThisEraReinvest = 0;

	// Stats count values
	[NonSerialized]
	public long _StatBoxesOpen = 0;
	[NonSerialized]
	public long _StatMiningTapsAllTime = 0;
	[NonSerialized]
	public long _StatMiningTapsThisSession = 0;
	[NonSerialized]
	public int _StatLoseInvestment;
	[NonSerialized]
	public int _StatResets = 0;
	[NonSerialized]
	public int _StatReinvests = 0;

	[NonSerialized]
	public long _StatTasksCompleted = 0;
	[NonSerialized]
	public long _StatUnboxedHbAllTime = 0;

	bool _bUptimeDesktopWarning = false;

	int _hbSimulationTotal;
	int _simCount;
	URandom.ShuffleBagCollection<BoxShuffle> _boxShuffleBag;

	// Track winky buff status
	float _timeBuffPassiveFinished = 0;
	[NonSerialized]
	public BuffPassiveType _currentPassiveBuff = BuffPassiveType.none;

	// Track tap buff status
	float _timeBuffTapFinished = 0;
	[NonSerialized]
	public BuffTapType _currentTapBuff = BuffTapType.none;

	// Track android buff stats (sim mining)
	public static float _timeBuffTurboMinerFinished = 0;
	public static int _iBuffTurboMinerMod = 0;

	[NonSerialized]
	public int _BoxClicks = 0;

	int _iPassiveBuffMod = 2;
	float _currentTapBuffModifier = 0;

	System.Numerics.BigInteger _biBuffTapValue = 0;
	System.Numerics.BigInteger _biTapBuffTotal = 0;

	static int iWarningAlerts = 0;

    bool _bBoxUp = false;
    [NonSerialized]
    public float _timeTilNextEvent = 0;
    float _timeTilNextBox = 0;

	[NonSerialized]
	public int _DebugDaysPassed = 1;

	int _DebugBoxClicksForRandom = 0;
	float _DebugTimeSinceLastRandom = 0;
	[NonSerialized]
	public float _DebugTimePassed;
	[NonSerialized]
	public TimeSpan _DebugTimeOffline;

	int _hyperbitSpawned = 0;
	float _timeLastTap = 0f;
	Material _matLastUsedParticleSpray;
	// Used to calculate how many coins we have unspawned. Can be a large number.
	float _perTapLeftover = 0f;
	// Used to make sure each coin has at least 1 BTC.
	float _perTapLeftoverFloor = 0f;

	// When hyperbit bought - track from and to - for testing and tracking
	[NonSerialized]
	public int _hbFrom;
	[NonSerialized]
	public int _hbTo;

	bool _hasOfflineBeenAwarded = false;	// test only. do an offline test and then quickly start it when this flag is true. then set false. can only have one test going on at a time
	public bool _hasOfflineBeenCalledFromStartup = false;	// test only. do an offline test and then quickly start it when this flag is true. then set false. can only have one test going on at a time
	public static long _debug_OfflinePausedSecs = 0;  // save off time spent unfocused so we can reset the offline timer on first focus (hack). Also hack to exit paused too soon during startup tests.
	public static double _debug_OfflineHighestAwardSecs = 0;
	public static double _debug_OfflineHighestSecs = 0;
	public static InvestmentEntry _debug_ieOfflineHighest;

	// Use this for testing OfflineAward
	[NonSerialized]
	public int _DebugAwardOfflineCounter = 0;

	// Fast mode for testing (quick banking)
	[NonSerialized]
	public bool _DebugFastMode = false;

	// track time ellapsed
	float _timeLastSpeedUpdate = 0f;
	float _timeLastPassiveUpdate = 0f;
	float _timePeriodicUpdate = 0f;
	float _timePausedStart = 0f;
	float _timeMinuteUpdate = 0f;
	float _timeSinceLastSave = 0f;
	float _timeSinceLastCoinUpdate = 0f;

	decimal _newPassiveBTC;

	float _fTapTotalSinceLast;
	decimal _passiveLeftover;
	decimal _passiveLeftoverFloor;
	float _realTapsSinceLast;
	float _currentTapsPerSec;

	System.Numerics.BigInteger _biTapTotalSinceLast = 0;
	System.Numerics.BigInteger _biNewPassiveBTC = 0;

	System.Numerics.BigInteger _speedFPS = 20;
	float _speedFPSTime = 0.05f;

	[NonSerialized]
	public float _fTapBonusOnly = 0;
	[NonSerialized]
	public BigFloat _bfTapBonusOnly = BF.num(0);
	public double _lastBonusLogged = 0;

	// write this into the stats file for logging when data messes and tapping is wrong
	List<BigInteger> _biAddValues = new List<BigInteger>();

    /// <summary>
    /// Major number only, e.g. 11.
    /// </summary>
    public static int iOSMajorVersion = 0;// Example: 11
    #endregion


	#region DEBUG ITEMS
	public bool _debugTimeMoney = false;
	#endregion



	#region MONOBEHAVIOUR METHODS

	/// <summary>
	/// Starts this instance.
	/// </summary>
	IEnumerator Start()
	{
		// Runs before the first yield, so the device name is whatever is set at this point, by
		// default "unknown".
		Bugsnag.AddToTab("user", "deviceName", _DeviceNameSafe);

		// init daily cap values
		DailyCapInit();

		// Now time to reset the hyperbit timer which helps control how often the box lightup tap cycle is
		BoxResetTimer();

		EventResetTimer(-1.0f);

		// wait until end of first frame as we depend on _instance below this it would return null if called immediately.
		yield return new WaitForEndOfFrame();

		// after input delay
		yield return new WaitForEndOfFrame();

		// Cancel all local notifications when user logs in after leaving the game
		AppNotifications.Instance.ResetLocalNotifications();

		PersistChecks();
	}

	public void OnGDPRDone()
	{
		MyFlurry.Instance.OnGDPRDone();
		MyAnalytics.Instance.OnGDPRDone();
		VideoMediation.Instance.OnGDPRDone();
		EmailRewards.Instance.OnGDPRDone();
		AppNotifications.Instance.OnGDPRDone();
	}

	public void OnBitcoinWarningDone()
	{

		// New players only get the welcome popup and the customizer; every startup check in the
		// else branch waits for a later session.
		if(_isFirstPlay)
		{
			string strMessage = "Welcome to Bitcoin Billionaire!\n\nStart by customizing your character.";
			PopupWindow.Instance.Show(PopupWindowStyle.Phone, "WELCOME NEW PLAYER", strMessage, "ExchangeCoin4", "", "OK!", "",
				new Action<int, string>((int btnId, string btnStr) =>
				{
					Avatar.Instance.StartCustomizer(true, false);
				}), "", "", "");
		}
		else
		{
			AchievementSystem.Instance.SyncEverything();

            // Check IAP purchases in case we missed sending hb
            ReimbursePermOfflineIAP();

            // Offline awards will update hb (delayed) and also set new computer level if needed
            OfflineAward(true, false, "OnBitcoinWarningDone");

			// check for new and needed nov 2017 verifications
			MyIAPValidation.Instance.OnStartupCheck();

			ShippingBox.OnBitcoinWarningDone();

			// Check new unlocks
			OnStartupCheckUnlocks();
		}

		Singleton<QuamefenAnalytics>.instance.CompleteLoadingStep(QuamefenLoadingState.End, Singleton<QuamefenAnalytics>.instance.LoadingTimeTracker(QuamefenLoadingState.End));
}


	// called from the welcome bundle 1 when it is confirmed paid.
	// the import thing is update shop bundles, update events, give hyperbits, give bitcoins, and update shopspecials
	public void WelcomeBundle1BuyActions()
	{
		if (SmartPhone.Instance.isPhoneOpen)
		{
			// The phone is closed first so the bundle rewards are not shown behind it.
			SmartPhone.Instance.ClosePhone();
		}
		// Clears the offered bundle before the shops refresh, so they stop showing it.
		AppStoreBundle.bundleAvailable = WelcomeBundleManager.SpecialBundles.None;
		AppStoreBundle.Instance.UpdateBundles();
		AppStoreSpecial.SetEventLockState(AppStoreSpecial.SpecialEventID.Arcade, true);
		AppStoreSpecial.Instance.UpdateUpgradeItems();
		AppStoreSpecial.Instance.OnEraChange();
		AppStorePets.Instance.OnEraChange();
		AppStorePets.Instance.UnlockPet(AppStorePets.PetIDs.Winky, true);
		// Bitcoins are credited right away; the coroutine below only shows 20 coins of the same
		// amount for effect.
		BitcoinChange(AppSupercharge.Instance.CalculateWindfallAmountOnHB(45));
		// Hyperbits are credited right away; PerformBundleHbAward only plays the spawn effect.
		HyperbitChange(CoinSourceType.IAPPack, 150);
		// The staggered delays space out the room change at 3.5 s, hyperbits at 2.5 s and the auto
		// miner at 6 s.
		StartCoroutine(PerformRoomChangeCR(3.5f));
		StartCoroutine(PerformWindfallManualCR(AppSupercharge.Instance.CalculateWindfallAmountOnHB(45)));
		StartCoroutine(PerformBundleHbAward(2.5f,150));
		StartCoroutine(BundleAutoMinerAward (6.0f, IAPsku.Sku_AutoMiner1));
	}
	// called from the welcome bundle 1 when it is restored (was bought already on their account.
	// the import thing is update shop bundles, update events, won't spawn popus/give hyperbits, won't give bitcoins, update shopspecials, but no popus/pet unlocks.
	public void WelcomeBundle1RestoreActions()
	{
		if (SmartPhone.Instance.isPhoneOpen)
		{
			SmartPhone.Instance.ClosePhone();
		}
		AppStoreBundle.bundleAvailable = WelcomeBundleManager.SpecialBundles.None;
		// Unlike the buy path, each store is null-checked, since a restore can run before those
		// singletons exist.
		if (AppStoreBundle.Instance != null)
		{
			AppStoreBundle.Instance.UpdateBundles();
		}
		AppStoreSpecial.SetEventLockState(AppStoreSpecial.SpecialEventID.Arcade, true);
		if (AppStoreSpecial.Instance != null)
		{
			AppStoreSpecial.Instance.UpdateUpgradeItems();
			AppStoreSpecial.Instance.OnEraChange();
		}
		if (AppStorePets.Instance != null)
		{
			AppStorePets.Instance.OnEraChange();
			AppStorePets.Instance.UnlockPet(AppStorePets.PetIDs.Winky, true);
		}
	}

	/// <summary>
	/// Steps in 0.1 s ticks and acts only on the tick inside the last 0.1 s. Accumulated float
	/// error can make that fire twice or not at all; a delay under 0.1 fires on the first tick.
	/// </summary>
	public IEnumerator PerformRoomChangeCR(float delayTotal)
	{
		float delay = 0.1f;
		float time = 0;
		while (time <= delayTotal)
		{
			if (time>=(delayTotal-0.1f))
			{
				// The arcade items only spawn in the Modern era; in other eras the delay passes
				// with no effect.
				if (EraManager.currentEra==GameEra.Modern)
				{
					AppStoreSpecial.Instance.SpawnAllOfEventType (AppStoreSpecial.SpecialEventID.Arcade);
					AppStoreSpecial.Instance.SpecialSpeech (AppStoreSpecial.WBSpeechTypes.BundleBought, 1);
				}
			}
			yield return new WaitForSeconds(delay);
			time += delay;
		}
	}
	public IEnumerator PerformWindfallManualCR(BigInteger biValue)
	{
		int spawns = 20;
		// Integer division drops the remainder, so up to 19 units are never spawned, e.g. 1005
		// gives 50 per coin and 1000 in all.
		BigInteger biPerSpawn = biValue / spawns;
		for (int i = 0; i < spawns; i++)
		{
				Instance.SpawnCoin(CoinSourceType.SC_Windfall, SpawnMode.spawnCoinValue, 0, Avatar.Instance._CharIdle.gameObject, biPerSpawn);
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Uses the same last-tick timing as PerformRoomChangeCR.
	/// </summary>
	public IEnumerator PerformBundleHbAward(float delayTotal, int hbAward)
	{
		float delay = 0.1f;
		float time = 0;
		while (time <= delayTotal)
		{
			if (time>=(delayTotal-0.1f))
			{
					PanelMain.Instance.SpawnCoin(CoinSourceType.IAPPack, SpawnMode.spawnHyperbit, hbAward, Avatar.Instance._CharIdle.gameObject);

			}
			yield return new WaitForSeconds(delay);
			time += delay;
		}
	}

	/// <summary>
	/// Uses the same last-tick timing; the auto miner is applied only when the delay ends.
	/// </summary>
	public IEnumerator BundleAutoMinerAward(float delayTotal, IAPsku autoMinerLevel)
	{
		float delay = 0.1f;
		float time = 0;
		while (time <= delayTotal)
		{
			if (time>=(delayTotal-0.1f))
			{
				AppSupercharge.Instance.OnAutoClickerPurchased (autoMinerLevel);
			}
			yield return new WaitForSeconds(delay);
			time += delay;
		}
	}

	public void ReimbursePermOfflineIAP()
	{
		// Nov 21, 2017
		// adjust hb for permanent offline IAP purchases

		// Nov 21, 2017
		// check if we already did this. note... if they have multiple accounts, we will reimburse them on all their accounts, oh well.
		if(MySettings.Load(SaveKeys.offlineIAPReimbursed, false)==false)
		{

			int totalHbReward = 0;

			// First give them the offline they bought
			// Now for each computer
			foreach(InvestmentEntry ie in _ControllerGameDB._dbInvestments)
			{
				// only need to check users who bought offline, since we removed it, just treat as reimbursement
				if(ie.offlineLevel > 0)
				{
					// Now calculate if they used more than max
					if(ie.offlineLevel <= GameVars.OfflineLevelMax)
					{
						// Equal to offlineLevel × upgradeCost, e.g. level 3 at cost 10 refunds 30.
						for(int i=1;i<=ie.offlineLevel;i++)
						{
							totalHbReward += ie.upgradeCost;
						}
					}
					else
					{
						// The base-price count here is the literal 5, not
						// GameVars.OfflineLevelMax.
						for(int i=1;i<=5;i++)
						{
							totalHbReward += ie.upgradeCost;
						}
						for(int i=6;i<=ie.offlineLevel;i++)
						{
							totalHbReward += ie.upgradeCost + GameVars.OfflineCostAddAfter25;
						}
					}
						
				}
			}

			// Now calculate the perm offline items. these were introduced later so no need to check if restore

			// assumed 100hb for each
			if(_IAPPermOffline1 || _IAPPermOffline2 || _IAPPermOffline3 || _IAPPermOffline4)
			{
				int val = 100;
				if(_IAPPermOffline1)
				{
					totalHbReward += val;
				}
				if(_IAPPermOffline2)
				{
					totalHbReward += val;
				}
				if(_IAPPermOffline3)
				{
					totalHbReward += val;
				}
				if(_IAPPermOffline4)
				{
					totalHbReward += val;
				}
			}

			// A total of zero skips the popup and just sets the flag.
			if(totalHbReward>0)
			{
				string str = string.Format("\nGuess what? Offline Earnings are now free! No Hyperbits needed!\n\nDon’t worry though - you get {0} Hyperbits back for the previous purchases you made and hyperbits spent toward investments.\n\nHappy Mining!\n", totalHbReward);

				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "[ffff00]IMPORTANT!", str, "GetHyperbits3", "", "OK!", "",
					new Action<int, string>((int btnId, string btnStr) =>
					{
						// Hyperbits are paid only when the popup button is pressed.
						PanelMain.Instance.SpawnCoin(CoinSourceType.IAPReimbursement, SpawnMode.spawnHyperbit, totalHbReward, null, default(BigInteger), true);

					// set to not do it again, doesnt matter if hadrestore because we only reimburse once.
					MySettings.Save(SaveKeys.offlineIAPReimbursed, true);
					}), "", "", "");
			}
			else
			{
				// set to not do it again, doesnt matter if hadrestore because we only reimburse once.
				MySettings.Save(SaveKeys.offlineIAPReimbursed, true);
			}
		}
	}

	public void OnStartupCheckUnlocks()
	{
		// Check Pet unlock
		if (TaskSystem.Instance.isTutorialComplete())
		{
			// The Android pet is unlocked only after the tutorial, and is checked on every
			// startup.
			AppStorePets.Instance.UnlockPet(AppStorePets.PetIDs.Android, false);
		}
		// Check Event Alert
		AppStoreEvents.Instance.CheckNewItemsAlert();
		AppStoreSpecial.Instance.CheckNewItemsAlert();

		// Special event week for the winter holiday
		StartCoroutine(OnEventSnowCheckCR());

		// Version updates which can deal with Edit Utilities
		OnStartupCheckVersion();
	}

	public void OnShowingHyperbitGiftWindowCR()
	{
		SoundManager.PlaySound(SoundName.casino_bigwin, 1f, 1f);
		ParticleSprayHyperbits(Avatar.Instance.gameObject);
	}

	public void SpawnPopupTest()
	{
		PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "test", "break stuff", null);
	}
	#endregion
}
