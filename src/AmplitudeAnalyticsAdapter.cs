/*
 * Sends game analytics to Amplitude through a singleton Unity component that overrides the
 * analytics adapter callbacks. Each callback first refreshes a cached snapshot of player user
 * properties, then logs one lowercase-named event with a dictionary of event properties. The
 * snapshot lives in the public "up" fields. InitUserProperties fills them once from saved
 * settings, the game database and the main panel. UpdateUserProperties calls it lazily, re-reads
 * the fast-changing counters and pushes the whole snapshot to Amplitude. OnGDPRDone picks an API
 * key, initializes the client, sends the first snapshot and only then subscribes to events, while
 * OnDestroy removes that subscription.
 */
using System;
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using System.Linq;
using Purchasing;

public class AmplitudeAnalyticsAdapter : AAnalyticsAdapter {
    /// <summary>
    /// Member names double as Amplitude user-property keys: UpdateUserProperties lowercases each
    /// name it uses, so TOTAL_AD_REVENUE is sent as "total_ad_revenue". Renaming a member therefore
    /// renames the key in the analytics data.
    /// </summary>
    private enum AmpUserProperties {
        INSTALL_DATE,
        INSTALL_TIME,
        INSTALL_VERSION,
        INSTALL_COUNTRY,
        GENDER,
        DEVICE_PLATFORM,
        DEVICE_MODEL,
        DEVICE_OS,
        DEVICE_OS_VERSION,
        NUMBER_OF_PURCHASES,
        TOTAL_IAP_REVENUE,
        HIGHEST_IAP_PRICE_PURCHASE,
        LAST_THREE_PURCHASES,
        TOTAL_ADS_WATCHED,
        TOTAL_ADS_FAILED,
        TOTAL_ADS_INTERRUPTED,
        TOTAL_AD_REVENUE,
        TOTAL_NUMBER_OF_SESSIONS,
        CURRENT_SESSION_LENGTH,
        POINT_IN_LIFETIME,
        HYPERBITS_BALANCE,
        TOTAL_HYPERBITS_EARNED,
        TOTAL_HYPERBITS_SPENT,
        CURRENT_BITMINER_LEVEL_ERA1,
        TOTAL_NUMBER_OF_REINVESTS_ERA1,
        TOTAL_TASKS_COMPLETED_ERA1,
        TOTAL_ACHIEVEMENTS_COMPLETED_ERA1,
        TOTAL_INVESTMENT_COUNT_ERA1,
        CURRENT_BITMINER_LEVEL_ERA2,
        TOTAL_NUMBER_OF_REINVESTS_ERA2,
        TOTAL_TASKS_COMPLETED_ERA2,
        TOTAL_ACHIEVEMENTS_COMPLETED_ERA2,
        TOTAL_INVESTMENT_COUNT_ERA2,
        CURRENT_BITMINER_LEVEL_ERA3,
        TOTAL_NUMBER_OF_REINVESTS_ERA3,
        TOTAL_TASKS_COMPLETED_ERA3,
        TOTAL_ACHIEVEMENTS_COMPLETED_ERA3,
        TOTAL_INVESTMENT_COUNT_ERA3,
        CURRENT_BITMINER_LEVEL_ERA4,
        TOTAL_NUMBER_OF_REINVESTS_ERA4,
        TOTAL_TASKS_COMPLETED_ERA4,
        TOTAL_ACHIEVEMENTS_COMPLETED_ERA4,
        TOTAL_INVESTMENT_COUNT_ERA4, 
        MARKETING_USER,
        MARKETING_PUBLISHER,
        MARKETING_PUBLISHER_SOURCE,
        MARKETING_CAMPAIGN_NAME,
        MARKETING_CREATIVE_NAME,
        DAILY_UNBOXED_HYPERBITS,
    }

    /// <summary>
    /// Client handle taken from Amplitude.Instance in Awake; every logEvent, logRevenue and
    /// setUserProperties call in this class goes through it.
    /// </summary>
    private Amplitude amplitude;
    /// <summary>
    /// Static handle to the first adapter that ran Awake. Later copies destroy their own
    /// GameObject.
    /// </summary>
    public static AmplitudeAnalyticsAdapter instance;
    private bool doNotDestroy = false;

	/// <summary>
	/// The "up" fields cache user-property values between calls. They are public so other code can
	/// read them, and HideInInspector keeps them out of the Unity inspector.
	/// </summary>
	[HideInInspector]
	public DateTime upInstallDate;
	[HideInInspector]
	public DateTime upInstallTime;
	[HideInInspector]
	public string upInstallVersion;
	[HideInInspector]
	public string upInstallCountry;
	[HideInInspector]
	public string upGender;
	[HideInInspector]
	public string upDevicePlatform;
	[HideInInspector]
	public string upDeviceModel;
	[HideInInspector]
	public string upDeviceOS;
	[HideInInspector]
	public string upDeviceOSVersion;
	[HideInInspector]
	public int upNumberOfPurchases;
	[HideInInspector]
	public float upTotalIAPRevenue;
	[HideInInspector]
	public float upHighestIAPPricePurchase;
	/// <summary>
	/// Filled in InitUserProperties with three entries: index 0 is the last purchase, 1 the second
	/// last and 2 the third last, each defaulting to 0 when never saved.
	/// </summary>
	[HideInInspector]
	public float[] upLastThreePurchases;
	[HideInInspector]
	public int upTotalAdsWatched;
	[HideInInspector]
	public int upTotalAdsFailed;
	[HideInInspector]
	public int upTotalAdsInterrupted;
	[HideInInspector]
	public float upTotalAdRevenue;
	[HideInInspector]
	public int upTotalNumberOfSessions;
	[HideInInspector]
	public float upCurrentSessionLength;
	[HideInInspector]
	public int upPointInLifetime;
	[HideInInspector]
	public int upHyperbitsBalance;
	[HideInInspector]
	public int upTotalHyperbitsEarned;
	[HideInInspector]
	public int upTotalHyperbitsSpent;
    /// <summary>
    /// Set once in InitUserProperties from PanelMain's _lHBCurrent. UpdateUserProperties sends a
    /// fresh read of that panel value instead of this field.
    /// </summary>
    [HideInInspector]
    public int upUnboxedHyperbits;
    /// <summary>
    /// Era 1 to 4 fields map to GameEra.Modern, Prehistoric, Futuretopia and DungeonsBitcoins in
    /// that order. The bitminer level is stored as a string because the loaded number is converted
    /// with ToString.
    /// </summary>
    [HideInInspector]
	public string upCurrentBitminerLevelEra1;
	[HideInInspector]
	public int upTotalNumberOfReinvestsEra1;
	[HideInInspector]
	public int upTotalTasksCompletedEra1;
	[HideInInspector]
	public int upTotalAchievementsCompletedEra1;
	[HideInInspector]
	public int upTotalInvestmentCountEra1;
	[HideInInspector]
	public string upCurrentBitminerLevelEra2;
	[HideInInspector]
	public int upTotalNumberOfReinvestsEra2;
	[HideInInspector]
	public int upTotalTasksCompletedEra2;
	[HideInInspector]
	public int upTotalAchievementsCompletedEra2;
	[HideInInspector]
	public int upTotalInvestmentCountEra2;
	[HideInInspector]
	public string upCurrentBitminerLevelEra3;
	[HideInInspector]
	public int upTotalNumberOfReinvestsEra3;
	[HideInInspector]
	public int upTotalTasksCompletedEra3;
	[HideInInspector]
	public int upTotalAchievementsCompletedEra3;
	[HideInInspector]
	public int upTotalInvestmentCountEra3;
	[HideInInspector]
	public string upCurrentBitminerLevelEra4;
	[HideInInspector]
	public int upTotalNumberOfReinvestsEra4;
	[HideInInspector]
	public int upTotalTasksCompletedEra4;
	[HideInInspector]
	public int upTotalAchievementsCompletedEra4;
	[HideInInspector]
	public int upTotalInvestmentCountEra4;
    /// <summary>
    /// Marketing attribution values are read once at init. Missing keys fall back to false or
    /// "Unknown".
    /// </summary>
    [HideInInspector]
    public bool upMarketingUser;
    [HideInInspector]
    public string upMarketingPublisher;
    [HideInInspector]
    public string upMarketingPublisherSource;
    [HideInInspector]
    public string upMarketingCampaignName;
    [HideInInspector]
    public string upMarketingCreativeName;

    /// <summary>
    /// Keeps the first instance as the static singleton and destroys the GameObject of any later
    /// duplicate. The client handle is assigned in both branches.
    /// </summary>
    protected virtual void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
		amplitude = Amplitude.Instance;
		
    }

	/// <summary>
	/// Runs the start-up sequence in a fixed order: the client is initialized before the first
	/// property snapshot is pushed, and event subscription comes last, so handlers only start
	/// running after the client has a key.
	/// </summary>
	public override void OnGDPRDone()
	{
		D.Log("Amplitude Initializing");
		// Turns off the Amplitude client's own logging before init. The "Amplitude Initializing"
		// line above goes through the game's D logger instead.
		amplitude.logging = false;
		// When GameVars has the debug menu enabled, the client is initialized with the debug key
		// instead of the release key, keeping test traffic apart.
		if (!GameVars.Instance.DebugMenu)
		{
			amplitude.init("YOUR_AMPLITUDE_API_KEY");
		}
		else
		{
			amplitude.init("YOUR_AMPLITUDE_DEBUG_API_KEY");
        }

		UpdateUserProperties();

		SubscribeToEvents();
	}

    /// <summary>
    /// Mirrors the SubscribeToEvents call made in OnGDPRDone, so a destroyed adapter stops
    /// receiving analytics callbacks.
    /// </summary>
    void OnDestroy() {
        UnsubscribeToEvents();
    }

    #region Events
    /// <summary>
    /// Each handler below follows the same pattern: refresh and push user properties, then log the
    /// event, so the event is recorded against up-to-date user state. Enum arguments are turned
    /// into their names with ToString before being sent.
    /// </summary>
    public override void OnLoading(QuamefenLoadingState state, float time) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Time), time}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Loading), eventProperties);
    }

    /// <summary>
    /// Logs the tutorial step by its enum name under the lowercase step property.
    /// </summary>
    public override void OnTutorial(QuamefenTutorialStep step)  {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Step), step.ToString()}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Tutorial), eventProperties);
    }

    /// <summary>
    /// Records an investment purchase with its era name, investment name and count.
    /// </summary>
    public override void OnInvestment(GameEra era, string name, int count)  {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Name), name},
            {GetLowercasePropertyName(QuamefenPropertyName.Count), count}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Investment), eventProperties);
    }

    /// <summary>
    /// The version is sent as a raw float, unlike the era, which is sent as its enum name.
    /// </summary>
    public override void OnBitminer(GameEra era, float version) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Version), version}
        };
        
        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Bitminer), eventProperties);
    }

    /// <summary>
    /// The tier is sent as a number and the state as the caller's string unchanged.
    /// </summary>
    public override void OnAchievement(GameEra era, string name, int tier, string state) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Name), name},
            {GetLowercasePropertyName(QuamefenPropertyName.Tier), tier},
            {GetLowercasePropertyName(QuamefenPropertyName.State), state}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Achievement), eventProperties);
    }

    /// <summary>
    /// The count comes from the caller. The per-era reinvest totals in the user properties are
    /// re-read from settings in UpdateUserProperties, not taken from this value.
    /// </summary>
    public override void OnReinvest(GameEra era, int count)  {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Count), count}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Reinvest), eventProperties);
    }

    /// <summary>
    /// Both the source and the destination era are sent, under the from_era and to_era property
    /// names.
    /// </summary>
    public override void OnTimeTravel(GameEra fromEra, GameEra toEra)    {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.From_Era), fromEra.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.To_Era), toEra.ToString()}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Time_Travel), eventProperties);
    }

    /// <summary>
    /// The task goal type is logged under the generic name property as its enum name, alongside the
    /// reward type name and the amount.
    /// </summary>
    public override void OnTask(GameEra era, TaskGoalType name, string state, QuamefenRewardType rewardType, int rewardAmount) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Name), name.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.State), state},
            {GetLowercasePropertyName(QuamefenPropertyName.Reward_Type), rewardType.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Reward_Amount), rewardAmount}
        };
        
        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Task), eventProperties);
    }

    /// <summary>
    /// The box state enum is sent by name. The reward type enum is placed into the dictionary as an
    /// object without calling ToString.
    /// </summary>
    public override void OnDrone(GameEra era, ShippingBox.BoxState state, QuamefenRewardType rewardType, int rewardAmount) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Reward_Type), rewardType},
            {GetLowercasePropertyName(QuamefenPropertyName.Reward_Amount), rewardAmount}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Drone), eventProperties);
    }

    /// <summary>
    /// The timeOffline argument is logged under the shared time property, next to the ad location,
    /// the ad state and the reward.
    /// </summary>
    public override void OnAdInteract(GameEra era, MyAdLocation source, MyAdState state, QuamefenRewardType rewardType, float rewardAmount, float timeOffline) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Source), source.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Reward_Type), rewardType},
            {GetLowercasePropertyName(QuamefenPropertyName.Reward_Amount), rewardAmount},
            {GetLowercasePropertyName(QuamefenPropertyName.Time), timeOffline}
        };

        amplitude.logEvent(GetLowercaseEventName(QuamefenEventType.Ad_Interact), eventProperties);
    }

    /// <summary>
    /// The price is rounded to two decimals with Math.Round, which widens the float to double, so
    /// 4.994 is sent as 4.99. The event name is built by lowercasing the enum name directly.
    /// </summary>
    public override void OnIap(GameEra era, IAPSource source, IAPsku name, float price) {
        UpdateUserProperties();

        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Source), source.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Name), name.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Price), Math.Round(price, 2)}
        };

        amplitude.logEvent(QuamefenEventType.Iap.ToString().ToLower(), eventProperties);
    }

    /// <summary>
    /// Records revenue through logRevenue instead of logEvent. The receipt and signature are passed
    /// through untouched, and the price is rounded to two decimals as in OnIap.
    /// </summary>
    public override void OnIapRevenue(string productId, int quantity, float price, string receipt, string receiptSignature) {
        UpdateUserProperties();

        amplitude.logRevenue(productId, quantity, Math.Round(price, 2), receipt, receiptSignature);
    }

    /// <summary>
    /// Sends the item, the currency and the purchase source under the lowercase property names. The
    /// currency name enum is placed into the dictionary without calling ToString.
    /// </summary>
    public override void OnPurchaseItem(GameEra era, string itemName, int itemAmount, QuamefenCurrencyName currencyName, int currencyAmount, String purchaseSource) {
        UpdateUserProperties();
        var eventProperties = new Dictionary<string, object> {
            {GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString()},
            {GetLowercasePropertyName(QuamefenPropertyName.Name), itemName},
            {GetLowercasePropertyName(QuamefenPropertyName.Item_Amount), itemAmount},
            {GetLowercasePropertyName(QuamefenPropertyName.Currency_Name), currencyName} ,
            {GetLowercasePropertyName(QuamefenPropertyName.Currency_Amount), currencyAmount},
            {GetLowercasePropertyName(QuamefenPropertyName.Purchase_Source), purchaseSource}
        };
            amplitude.logEvent(QuamefenEventType.Purchase_Item.ToString().ToLower(), eventProperties);
    }
    #endregion

    #region User Properties
    /// <summary>
    /// Static, so it is shared by every adapter instance. It becomes true only at the end of a
    /// successful InitUserProperties, so an early return leaves it false and the next
    /// UpdateUserProperties tries again.
    /// </summary>
    private static bool hasBeenInit = false;
    public void InitUserProperties() {
        // All three singletons must exist before any property is read, because PanelMain and
        // GameDB are read directly below. If one is missing, the method logs a warning and leaves
        // the fields and hasBeenInit untouched.
        if (GameDB.Instance == null || PanelMain.Instance == null || AchievementSystem.Instance == null) {
            D.LogW("Could not set user properties for amplitude! An instance of a class is not ready yet!");
            return;
        }

		// On the first run, the current local time is saved as Unix time and then read back, so
		// the first session reports the value that later sessions will also load. The date field
		// keeps only the calendar part of that time.
		if (!MySettings.HasKey(SaveKeys.installDate))
		{
			MySettings.Save(SaveKeys.installDate, UnixTimeCalculator.ToUnixTime(DateTime.Now));
			upInstallTime = UnixTimeCalculator.FromUnixTime(MySettings.Load(SaveKeys.installDate, 0));
            upInstallDate = upInstallTime.Date;
		}
		else
		{
			upInstallTime = UnixTimeCalculator.FromUnixTime(MySettings.Load(SaveKeys.installDate, 0));
            upInstallDate = upInstallTime.Date;
		}

		// The install version is written once from PanelMain's bundle version and then always read
		// from settings. Later updates keep reporting the version the player first installed.
		if (!MySettings.HasKey(SaveKeys.installVersion)) {
			MySettings.Save(SaveKeys.installVersion, PanelMain.Instance._bundleVersion);
			upInstallVersion = MySettings.Load(SaveKeys.installVersion, "Unknown");
		} else {
			upInstallVersion = MySettings.Load(SaveKeys.installVersion, "Unknown");
		}
		upInstallCountry = MySettings.Load(SaveKeys.installCountry, "Unknown");

		upGender = MySettings.Load(SaveKeys.gender, "Unknown");

		upNumberOfPurchases = MySettings.Load(SaveKeys.numberOfPurchases, 0);
		upTotalIAPRevenue = MySettings.Load(SaveKeys.totalIAPRevenue, 0f);
		upHighestIAPPricePurchase = MySettings.Load(SaveKeys.highestIAPPricePurchase, 0f);
		// A new three-slot array is created on every init, so anything holding the previous array
		// keeps the old values.
		upLastThreePurchases = new float[3];
        upLastThreePurchases[0] = MySettings.Load(SaveKeys.purchaseLast, 0f);
        upLastThreePurchases[1] = MySettings.Load(SaveKeys.purchaseSecondLast, 0f);
        upLastThreePurchases[2] = MySettings.Load(SaveKeys.purchaseThirdLast, 0f);

		upTotalAdsWatched = MySettings.Load(SaveKeys.totalAdsWatched, 0);
		upTotalAdsFailed = MySettings.Load(SaveKeys.totalAdsFailed, 0);
		upTotalAdsInterrupted = MySettings.Load(SaveKeys.totalAdsInterrupted, 0);
		upTotalAdRevenue = MySettings.Load(SaveKeys.totalAdRevenue, 0f);
		upTotalHyperbitsEarned = MySettings.Load(SaveKeys.totalHyperbitsEarned, 0);
		upTotalHyperbitsSpent = MySettings.Load(SaveKeys.totalHyperbitsSpent, 0);
        upUnboxedHyperbits = (int) PanelMain.Instance._lHBCurrent;

		// Era loads use the era-scoped settings helper. Completed tasks are stored as long and
		// narrowed with an int cast, and the bitminer level is turned into a string.
		upCurrentBitminerLevelEra1 = MySettings.LoadEra(SaveKeys.softwareVersion, 0, GameEra.Modern).ToString();
		upTotalNumberOfReinvestsEra1 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.Modern);
		upTotalTasksCompletedEra1 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.Modern);
		upTotalAchievementsCompletedEra1 = MySettings.LoadEra(SaveKeys.totalAchievements, 0, GameEra.Modern);

		upCurrentBitminerLevelEra2 = MySettings.LoadEra(SaveKeys.softwareVersion, 0, GameEra.Prehistoric).ToString();
		upTotalNumberOfReinvestsEra2 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.Prehistoric);
		upTotalTasksCompletedEra2 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.Prehistoric);
		upTotalAchievementsCompletedEra2 = MySettings.LoadEra(SaveKeys.totalAchievements, 0, GameEra.Prehistoric);

		upCurrentBitminerLevelEra3 = MySettings.LoadEra(SaveKeys.softwareVersion, 0, GameEra.Futuretopia).ToString();
		upTotalNumberOfReinvestsEra3 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.Futuretopia);
		upTotalTasksCompletedEra3 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.Futuretopia);
		upTotalAchievementsCompletedEra3 = MySettings.LoadEra(SaveKeys.totalAchievements, 0, GameEra.Futuretopia);

		upCurrentBitminerLevelEra4 = MySettings.LoadEra(SaveKeys.softwareVersion, 0, GameEra.DungeonsBitcoins).ToString();
		upTotalNumberOfReinvestsEra4 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.DungeonsBitcoins);
		upTotalTasksCompletedEra4 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.DungeonsBitcoins);
		upTotalAchievementsCompletedEra4 = MySettings.LoadEra(SaveKeys.totalAchievements, 0, GameEra.DungeonsBitcoins);

        upMarketingUser = MySettings.Load(SaveKeys.marketingUser, false);
        upMarketingPublisher = MySettings.Load(SaveKeys.marketingPublisher, "Unknown");
        upMarketingPublisherSource = MySettings.Load(SaveKeys.marketingPublisherSource, "Unknown");
        upMarketingCampaignName = MySettings.Load(SaveKeys.marketingCampaignName, "Unknown");
        upMarketingCreativeName = MySettings.Load(SaveKeys.marketingCreativeName, "Unknown");

		// Splits the investment table rows into one list per era by the row's _Era value. Rows
		// whose era is not 1 to 4 match no case and are skipped. Each entry keeps only the row ID
		// needed for the quantity lookup.
		var investmentEntriesEra1 = new List<InvestmentEntry>();
        var investmentEntriesEra2 = new List<InvestmentEntry>();
        var investmentEntriesEra3 = new List<InvestmentEntry>();
        var investmentEntriesEra4 = new List<InvestmentEntry>();
        foreach (var row in GameDB.Instance._gDBInvestments.Rows) {
            switch (row._Era)
            {
                case 1:
                    {
                        var newEntry = new InvestmentEntry();
                        newEntry.rowID = row._ID;
                        investmentEntriesEra1.Add(newEntry);
                        break;
                    }
                case 2:
                    {
                        var newEntry = new InvestmentEntry();
                        newEntry.rowID = row._ID;
                        investmentEntriesEra2.Add(newEntry);
                        break;
                    }
                case 3:
                    {
                        var newEntry = new InvestmentEntry();
                        newEntry.rowID = row._ID;
                        investmentEntriesEra3.Add(newEntry);
                        break;
                    }
                case 4:
                    {
                        var newEntry = new InvestmentEntry();
                        newEntry.rowID = row._ID;
                        investmentEntriesEra4.Add(newEntry);
                        break;
                    }
            }
        }

        // The totals are reset before summing so that a repeated init does not add onto the
        // previous counts.
        upTotalInvestmentCountEra1 = 0;
        upTotalInvestmentCountEra2 = 0;
        upTotalInvestmentCountEra3 = 0;
        upTotalInvestmentCountEra4 = 0;

		// For each row, dbID is set before the load so that the quantity key is read for that row;
		// swapping the two lines would read the previous row's quantity. The entry's qty is the
		// fallback when nothing is saved. For example, era 1 rows with saved quantities 3 and 5
		// give a total of 8.
		foreach (var item in investmentEntriesEra1) {
			MySettings.dbID = item.rowID;
			upTotalInvestmentCountEra1 += MySettings.Load(SaveKeys.DBInvestmentQty, item.qty);
		}
		
		foreach (var item in investmentEntriesEra2) {
			MySettings.dbID = item.rowID;
			upTotalInvestmentCountEra2 += MySettings.Load(SaveKeys.DBInvestmentQty, item.qty);
		}

        foreach (var item in investmentEntriesEra3) {
			MySettings.dbID = item.rowID;
			upTotalInvestmentCountEra3 += MySettings.Load(SaveKeys.DBInvestmentQty, item.qty);
		}

        foreach (var item in investmentEntriesEra4) {
			MySettings.dbID = item.rowID;
			upTotalInvestmentCountEra4 += MySettings.Load(SaveKeys.DBInvestmentQty, item.qty);
		}

		// Only reached when every property above has been filled, which stops later
		// UpdateUserProperties calls from re-running the full load.
		hasBeenInit = true;
    }

    /// <summary>
    /// Called before every logged event. It loads the full snapshot on first use, then re-reads
    /// only the per-era reinvest and task counts and the hyperbits balance. Other fields keep their
    /// values from init until InitUserProperties runs again.
    /// </summary>
    public void UpdateUserProperties() {
        if (!hasBeenInit) {
            InitUserProperties();
        }

        // Checked again after the init attempt, because init returns silently when a singleton is
        // missing. Without this check, the PanelMain reads below would run against a missing
        // instance.
        if (GameDB.Instance == null || PanelMain.Instance == null || AchievementSystem.Instance == null) {
            D.LogW("Could not set user properties for amplitude! An instance of a class is not ready yet!");
            return;
        }

		upTotalNumberOfReinvestsEra1 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.Modern);
		upTotalNumberOfReinvestsEra2 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.Prehistoric);
		upTotalNumberOfReinvestsEra3 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.Futuretopia);
		upTotalNumberOfReinvestsEra4 = MySettings.LoadEra(SaveKeys.statResets, 0, GameEra.DungeonsBitcoins);
		upTotalTasksCompletedEra1 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.Modern);
		upTotalTasksCompletedEra2 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.Prehistoric);
		upTotalTasksCompletedEra3 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.Futuretopia);
		upTotalTasksCompletedEra4 = (int)MySettings.LoadEra(SaveKeys.statTasksCompleted, 0L, GameEra.DungeonsBitcoins);
		// The current hyperbits value is narrowed to int with a cast before being sent.
		upHyperbitsBalance = (int)PanelMain.Instance._currentHyperbit;

		// Builds the property map with lowercase enum names as keys. Daily unboxed hyperbits is
		// read from PanelMain at this moment rather than from the field cached at init.
		var userProperties = new Dictionary<string, object> {
				{AmpUserProperties.INSTALL_DATE.ToString().ToLower(), upInstallDate},
				{AmpUserProperties.INSTALL_TIME.ToString().ToLower(), upInstallTime},
				{AmpUserProperties.INSTALL_VERSION.ToString().ToLower(), upInstallVersion},
				{AmpUserProperties.GENDER.ToString().ToLower(), upGender},
				{AmpUserProperties.NUMBER_OF_PURCHASES.ToString().ToLower(), upNumberOfPurchases},
				{AmpUserProperties.TOTAL_IAP_REVENUE.ToString().ToLower(), upTotalIAPRevenue},
				{AmpUserProperties.HIGHEST_IAP_PRICE_PURCHASE.ToString().ToLower(), upHighestIAPPricePurchase},
				{AmpUserProperties.LAST_THREE_PURCHASES.ToString().ToLower(), upLastThreePurchases},
				{AmpUserProperties.TOTAL_ADS_WATCHED.ToString().ToLower(), upTotalAdsWatched},
				{AmpUserProperties.TOTAL_ADS_FAILED.ToString().ToLower(), upTotalAdsFailed},
				{AmpUserProperties.TOTAL_ADS_INTERRUPTED.ToString().ToLower(), upTotalAdsInterrupted},
				{AmpUserProperties.TOTAL_AD_REVENUE.ToString().ToLower(), upTotalAdRevenue},
				{AmpUserProperties.HYPERBITS_BALANCE.ToString().ToLower(), upHyperbitsBalance},
				{AmpUserProperties.TOTAL_HYPERBITS_EARNED.ToString().ToLower(), upTotalHyperbitsEarned},
				{AmpUserProperties.TOTAL_HYPERBITS_SPENT.ToString().ToLower(), upTotalHyperbitsSpent},
                {AmpUserProperties.DAILY_UNBOXED_HYPERBITS.ToString().ToLower(), (int)PanelMain.Instance._lHBCurrent },

				{AmpUserProperties.CURRENT_BITMINER_LEVEL_ERA1.ToString().ToLower(), upCurrentBitminerLevelEra1},
				{AmpUserProperties.TOTAL_NUMBER_OF_REINVESTS_ERA1.ToString().ToLower(), upTotalNumberOfReinvestsEra1},
				{AmpUserProperties.TOTAL_TASKS_COMPLETED_ERA1.ToString().ToLower(), upTotalTasksCompletedEra1},
				{AmpUserProperties.TOTAL_ACHIEVEMENTS_COMPLETED_ERA1.ToString().ToLower(), upTotalAchievementsCompletedEra1},
				{AmpUserProperties.TOTAL_INVESTMENT_COUNT_ERA1.ToString().ToLower(), upTotalInvestmentCountEra1},

				{AmpUserProperties.CURRENT_BITMINER_LEVEL_ERA2.ToString().ToLower(), upCurrentBitminerLevelEra2},
				{AmpUserProperties.TOTAL_NUMBER_OF_REINVESTS_ERA2.ToString().ToLower(), upTotalNumberOfReinvestsEra2},
				{AmpUserProperties.TOTAL_TASKS_COMPLETED_ERA2.ToString().ToLower(), upTotalTasksCompletedEra2},
				{AmpUserProperties.TOTAL_ACHIEVEMENTS_COMPLETED_ERA2.ToString().ToLower(), upTotalAchievementsCompletedEra2},
				{AmpUserProperties.TOTAL_INVESTMENT_COUNT_ERA2.ToString().ToLower(), upTotalInvestmentCountEra2},

				{AmpUserProperties.CURRENT_BITMINER_LEVEL_ERA3.ToString().ToLower(), upCurrentBitminerLevelEra3},
				{AmpUserProperties.TOTAL_NUMBER_OF_REINVESTS_ERA3.ToString().ToLower(), upTotalNumberOfReinvestsEra3},
				{AmpUserProperties.TOTAL_TASKS_COMPLETED_ERA3.ToString().ToLower(), upTotalTasksCompletedEra3},
				{AmpUserProperties.TOTAL_ACHIEVEMENTS_COMPLETED_ERA3.ToString().ToLower(), upTotalAchievementsCompletedEra3},
				{AmpUserProperties.TOTAL_INVESTMENT_COUNT_ERA3.ToString().ToLower(), upTotalInvestmentCountEra3},

				{AmpUserProperties.CURRENT_BITMINER_LEVEL_ERA4.ToString().ToLower(), upCurrentBitminerLevelEra4},
				{AmpUserProperties.TOTAL_NUMBER_OF_REINVESTS_ERA4.ToString().ToLower(), upTotalNumberOfReinvestsEra4},
				{AmpUserProperties.TOTAL_TASKS_COMPLETED_ERA4.ToString().ToLower(), upTotalTasksCompletedEra4},
				{AmpUserProperties.TOTAL_ACHIEVEMENTS_COMPLETED_ERA4.ToString().ToLower(), upTotalAchievementsCompletedEra4},
				{AmpUserProperties.TOTAL_INVESTMENT_COUNT_ERA4.ToString().ToLower(), upTotalInvestmentCountEra4},                               

                {AmpUserProperties.MARKETING_USER.ToString().ToLower(), upMarketingUser},
                {AmpUserProperties.MARKETING_PUBLISHER.ToString().ToLower(), upMarketingPublisher},
                {AmpUserProperties.MARKETING_PUBLISHER_SOURCE.ToString().ToLower(), upMarketingPublisherSource},
                {AmpUserProperties.MARKETING_CAMPAIGN_NAME.ToString().ToLower(), upMarketingCampaignName},
                {AmpUserProperties.MARKETING_CREATIVE_NAME.ToString().ToLower(), upMarketingCreativeName}
		};
		// Pushes the whole map in one call, so each event refresh sends every listed property, not
		// only those that changed.
		amplitude.setUserProperties(userProperties);
    }
    #endregion
}
