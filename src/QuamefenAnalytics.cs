/*
 * Acts as the central analytics hub: game code calls its tracking methods, and each raises a
 * matching static event that analytics adapters subscribe to. OnGDPRDone passes the consent
 * callback to each SDK wrapper in a fixed order. LoadingTimeTracker measures elapsed real time
 * between a loading start and the next reported state. The delegate types at the end set the
 * signatures that subscribers such as FlurryAnalyticsAdapter implement.
 */
using System;

public class QuamefenAnalytics : Singleton<QuamefenAnalytics> {
    /// <summary>
    /// The events are static, so subscribers attach to the type rather than the singleton instance,
    /// and handlers stay attached until removed explicitly.
    /// </summary>
    public static event LoadingEvent OnLoading;
    public static event TutorialEvent OnTutorial;
    public static event InvestmentEvent OnInvestment;
    public static event BitminerEvent OnBitminer;
    public static event AchievementEvent OnAchievement;
    public static event ReinvestEvent OnReinvest;
    public static event TimeTravelEvent OnTimeTravel;
    public static event TaskEvent OnTask;
    public static event DroneEvent OnDrone;
    public static event AdInteractEvent OnAdInteract;
    public static event IapEvent OnIap;
    public static event IapRevenue OnIapRevenue;
    public static event PurchaseItemEvent OnPurchaseItem;

    public QuamefenAnalytics() : base() { }

    /// <summary>
    /// Last measured loading duration in seconds, kept between calls so later non-Start calls
    /// return it unchanged.
    /// </summary>
    public float loadingTime;
    private bool isLoading;
    private float loadingStartTime;

    // Methods

    public float LoadingTimeTracker(QuamefenLoadingState state)
    {
        // Start resets the timer: at realtimeSinceStartup 10.0 it sets loadingStartTime to 10 and
        // returns 0 while staying in the loading state. A later call with any other state at 12.5
        // returns 2.5 and ends loading. Further non-Start calls return 2.5 again until the next
        // Start.
        if (state == QuamefenLoadingState.Start)
        {
            this.isLoading = true;
            this.loadingTime = 0f;
            this.loadingStartTime = UnityEngine.Time.realtimeSinceStartup;
        }

        if (this.isLoading)
        {
            // realtimeSinceStartup is not scaled by Time.timeScale, so this measures real elapsed
            // time even when game time is slowed or stopped.
            this.loadingTime = UnityEngine.Time.realtimeSinceStartup - this.loadingStartTime;
        }

        // Any state other than Start stops the measurement, so the first such call fixes
        // loadingTime.
        if (state != QuamefenLoadingState.Start)
        {
            this.isLoading = false;
        }

        return this.loadingTime;
    }

    public void OnGDPRDone()
    {
        // Each target is reached through its static instance or Instance property, so all must
        // exist before this runs; FlurryAnalyticsAdapter.instance is set only in its Awake. Calls
        // run in this order, and an exception from one stops the rest.
        AmplitudeAnalyticsAdapter.instance.OnGDPRDone();
        MyFlurry.Instance.OnGDPRDone();
        FlurryAnalyticsAdapter.instance.OnGDPRDone();
        MyAnalytics.Instance.OnGDPRDone();
        VideoMediation.Instance.OnGDPRDone();
        EmailRewards.Instance.OnGDPRDone();
        AppNotifications.Instance.OnGDPRDone();
    }

    public void CompleteLoadingStep(QuamefenLoadingState state, float time)
    {
        // Raising a static event with no subscriber calls a null delegate and throws
        // NullReferenceException, so a handler must be attached before this or any tracking method
        // below is used.
        OnLoading(state, time);
    }

    public void CompleteTutorialStep(QuamefenTutorialStep step)
    {
        OnTutorial(step);
    }

    public void BuyInvestment(GameEra era, string name, int count)
    {
        OnInvestment(era, name, count);
    }

    public void BuyBitminer(GameEra era, float version)
    {
        OnBitminer(era, version);
    }

    public void TrackAchievement(GameEra era, string name, int tier, string state)
    {
        OnAchievement(era, name, tier, state);
    }

    public void CompleteReinvest(GameEra era, int count)
    {
        OnReinvest(era, count);
    }

    public void StartTimeTravel(GameEra fromEra, GameEra toEra)
    {
        OnTimeTravel(fromEra, toEra);
    }

    public void TrackTask(GameEra era, TaskGoalType name, string state, QuamefenRewardType rewardType, int rewardAmount)
    {
        OnTask(era, name, state, rewardType, rewardAmount);
    }

    public void TrackDrone(GameEra era, ShippingBox.BoxState state, QuamefenRewardType rewardType, int rewardAmount)
    {
        OnDrone(era, state, rewardType, rewardAmount);
    }

    /// <summary>
    /// rewardAmount and timeOffline default to 0 when a caller omits them.
    /// </summary>
    public void TrackAdInteract(GameEra era, MyAdLocation source, MyAdState state, QuamefenRewardType rewardType, float rewardAmount = 0f, float timeOffline = 0f)
    {
        OnAdInteract(era, source, state, rewardType, rewardAmount, timeOffline);
    }

    public void BuyIap(GameEra era, IAPSource source, IAPsku name, float price)
    {
        OnIap(era, source, name, price);
    }

    public void TrackIapRevenue(string productId, int quantity, float price, string receipt, string receiptSignature)
    {
        // The receipt and signature strings are passed to subscribers unchanged.
        OnIapRevenue(productId, quantity, price, receipt, receiptSignature);
    }

    public void PurchaseItem(GameEra era, string itemName, int itemAmount, QuamefenCurrencyName currencyName, int currencyAmount, string purchaseSource)
    {
        OnPurchaseItem(era, itemName, itemAmount, currencyName, currencyAmount, purchaseSource);
    }

    // Delegate Types
    [Serializable]
    public delegate void LoadingEvent(QuamefenLoadingState state, float time);

    /// <summary>
    /// Each delegate's parameter list matches the AAnalyticsAdapter override of the same event in
    /// FlurryAnalyticsAdapter, so those methods fit as handlers.
    /// </summary>
    [Serializable]
    public delegate void TutorialEvent(QuamefenTutorialStep step);

    [Serializable]
    public delegate void InvestmentEvent(GameEra era, string name, int count);

    [Serializable]
    public delegate void BitminerEvent(GameEra era, float version);

    [Serializable]
    public delegate void AchievementEvent(GameEra era, string name, int tier, string state);

    [Serializable]
    public delegate void ReinvestEvent(GameEra era, int count);

    [Serializable]
    public delegate void TimeTravelEvent(GameEra fromEra, GameEra toEra);

    [Serializable]
    public delegate void TaskEvent(GameEra era, TaskGoalType name, string state, QuamefenRewardType rewardType, int rewardAmount);

    [Serializable]
    public delegate void DroneEvent(GameEra era, ShippingBox.BoxState state, QuamefenRewardType rewardType, int rewardAmount);

    [Serializable]
    public delegate void AdInteractEvent(GameEra era, MyAdLocation source, MyAdState state, QuamefenRewardType rewardType, float rewardAmount, float timeOffline);

    [Serializable]
    public delegate void IapEvent(GameEra era, IAPSource source, IAPsku name, float price);

    /// <summary>
    /// Unlike the other delegate names, this one has no Event suffix, yet it types the OnIapRevenue
    /// event the same way.
    /// </summary>
    [Serializable]
    public delegate void IapRevenue(string productId, int quantity, float price, string receipt, string receiptSignature);

    [Serializable]
    public delegate void PurchaseItemEvent(GameEra era, string itemName, int itemAmount, QuamefenCurrencyName currencyName, int currencyAmount, string purchaseSource);
}
