/*
 * Forwards game analytics callbacks to Flurry through the Prime31 plugin. Awake keeps the first
 * adapter as the shared static instance. OnGDPRDone then starts the Flurry session, but only on
 * Android builds with the debug menu off, and subscribes to events; OnDestroy unsubscribes. Each
 * On… override turns its arguments into a string-to-string dictionary keyed by
 * GetLowercasePropertyName. It passes that dictionary and an event type to LogFlurryEvent, which
 * builds the final event name and sends the event untimed.
 */
using System;
using System.Collections.Generic;

public class FlurryAnalyticsAdapter : AAnalyticsAdapter {
    public static FlurryAnalyticsAdapter instance;
    private bool doNotDestroy;
    /// <summary>
    /// Prepended to every event name sent with parameters; QuamefenEventType.Time_Travel, for
    /// example, is sent as "V2_time_travel" because LogFlurryEvent lowercases the enum name before
    /// adding this.
    /// </summary>
    private static string prefix = "V2_";

    // MonoBehaviour Lifecycle Methods
    protected virtual void Awake()
    {
        // The first adapter to wake becomes instance; any later one destroys its whole GameObject,
        // not just this component, so anything else on that object is removed too.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    // Methods (from AAnalyticsAdapter override)
    public override void OnGDPRDone()
    {
        D.Log("Flurry Initializing");
        // The session starts only when both conditions hold: the debug menu is off and the app
        // runs on Android. On other platforms, or with the debug menu on, no session is started
        // here.
        if (!GameVars.Instance.DebugMenu && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            Prime31.FlurryAnalytics.startSession("FLURRY_API_KEY", false);
        }
        // Subscription follows the session attempt and runs on every platform, so handlers are
        // hooked whether or not a session was opened.
        SubscribeToEvents();
    }

    private void OnDestroy()
    {
        // Pairs with the SubscribeToEvents call in OnGDPRDone.
        UnsubscribeToEvents();
    }

    public override void OnLoading(QuamefenLoadingState state, float time)
    {
        // time is formatted with float.ToString(), which follows the current culture, so 2.5 may
        // be sent as "2,5" on some device locales.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Time), time.ToString() }
        };
        // Every override passes timed as false, so these are logged as plain, untimed events.
        LogFlurryEvent(QuamefenEventType.Loading, valuePairs, false);
    }

    public override void OnTutorial(QuamefenTutorialStep step)
    {
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Step), step.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Tutorial, valuePairs, false);
    }

    public override void OnInvestment(GameEra era, string name, int count)
    {
        // name.ToString() throws NullReferenceException when name is null, so callers must pass a
        // non-null name; the same holds for the string arguments of OnAchievement and
        // OnPurchaseItem.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Name), name.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Count), count.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Investment, valuePairs, false);
    }

    public override void OnBitminer(GameEra era, float version)
    {
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Name), version.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Bitminer, valuePairs, false);
    }

    public override void OnAchievement(GameEra era, string name, int tier, string state)
    {
        // Each initializer uses distinct property enum values; adding a second entry with an equal
        // key would make the Dictionary initializer throw ArgumentException at runtime.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Name), name.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Tier), tier.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Achievement, valuePairs, false);
    }

    public override void OnReinvest(GameEra era, int count)
    {
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Count), count.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Reinvest, valuePairs, false);
    }

    public override void OnTimeTravel(GameEra fromEra, GameEra toEra)
    {
        // The source and target eras go under separate From_Era and To_Era keys, so both are kept
        // in one event.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.From_Era), fromEra.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.To_Era), toEra.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Time_Travel, valuePairs, false);
    }

    public override void OnTask(GameEra era, TaskGoalType name, string state, QuamefenRewardType rewardType, int rewardAmount)
    {
        // Unlike the other string arguments, state is stored as is without ToString(), so a null
        // state becomes a null value instead of throwing.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Name), name.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.State), state },
            { GetLowercasePropertyName(QuamefenPropertyName.Reward_Type), rewardType.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Reward_Amount), rewardAmount.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Task, valuePairs, false);
    }

    public override void OnDrone(GameEra era, ShippingBox.BoxState state, QuamefenRewardType rewardType, int rewardAmount)
    {
        // state is the ShippingBox.BoxState enum and is sent as its member name through
        // ToString().
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Reward_Type), rewardType.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Reward_Amount), rewardAmount.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Drone, valuePairs, false);
    }

    public override void OnAdInteract(GameEra era, MyAdLocation source, MyAdState state, QuamefenRewardType rewardType, float rewardAmount, float timeOffline)
    {
        // timeOffline goes under the Time key, the same key OnLoading uses for elapsed loading
        // time; rewardAmount is a float here, unlike the int amounts of OnTask and OnDrone.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Source), source.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.State), state.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Reward_Type), rewardType.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Reward_Amount), rewardAmount.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Time), timeOffline.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Ad_Interact, valuePairs, false);
    }

    public override void OnIap(GameEra era, IAPSource source, IAPsku name, float price)
    {
        // price is formatted with culture-dependent float.ToString(), like the other float values.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Source), source.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Name), name.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Price), price.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Iap, valuePairs, false);
    }

    public override void OnIapRevenue(string productId, int quantity, float price, string receipt, string receiptSignature)
    {
    }

    public override void OnPurchaseItem(GameEra era, string itemName, int itemAmount, QuamefenCurrencyName currencyName, int currencyAmount, string purchaseSource)
    {
        // The item name shares the Name key used by the investment, achievement, task and IAP
        // events, with six entries in total.
        Dictionary<string, string> valuePairs = new Dictionary<string, string>
        {
            { GetLowercasePropertyName(QuamefenPropertyName.Era), era.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Name), itemName.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Item_Amount), itemAmount.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Currency_Name), currencyName.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Currency_Amount), currencyAmount.ToString() },
            { GetLowercasePropertyName(QuamefenPropertyName.Purchase_Source), purchaseSource.ToString() }
        };
        LogFlurryEvent(QuamefenEventType.Purchase_Item, valuePairs, false);
    }

    private void LogFlurryEvent(QuamefenEventType eventType, bool timed)
    {
        // Sends the raw enum name, without the prefix or lowercasing, and with no parameters.
        Prime31.FlurryAnalytics.logEvent(eventType.ToString(), timed);
    }

    private void LogFlurryEvent(QuamefenEventType eventType, Dictionary<string, string> valuePairs, bool timed)
    {
        // Builds the name as prefix plus the lowercased enum name, so Ad_Interact becomes
        // "V2_ad_interact", and sends the dictionary with the given timed flag.
        Prime31.FlurryAnalytics.logEvent(FlurryAnalyticsAdapter.prefix + eventType.ToString().ToLower(), valuePairs, timed);
    }
}
