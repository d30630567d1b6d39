/*
 * Defines an abstract Unity component that receives game analytics events and leaves each handler
 * to a subclass. SubscribeToEvents attaches thirteen of the fourteen handlers to the static events
 * of the same name on QuamefenAnalytics, and UnsubscribeToEvents detaches the same thirteen.
 * OnGDPRDone is wired by neither. Nothing in this class calls the two methods, so a subclass has
 * to call them, pairing each subscribe with an unsubscribe. The two helper methods turn enum
 * values into lowercase text for use as event or property names.
 */
using UnityEngine;
using JetBrains.Annotations;

/// <summary>
/// Base class for analytics backends that receive QuamefenAnalytics events; subclasses implement
/// each handler.
/// </summary>
public abstract class AAnalyticsAdapter : MonoBehaviour, IAnalyticsAdapter {
    /// <summary>
    /// UsedImplicitly tells JetBrains code inspection that these members are used from elsewhere,
    /// so they are not reported as unused.
    /// </summary>
    [UsedImplicitly]
    public abstract void OnGDPRDone();
    [UsedImplicitly]
    public abstract void OnLoading(QuamefenLoadingState state, float time);
    [UsedImplicitly]
    public abstract void OnTutorial(QuamefenTutorialStep step);
    [UsedImplicitly]
    public abstract void OnInvestment(GameEra era, string name, int count);
    [UsedImplicitly]
    public abstract void OnBitminer(GameEra era, float version);
    [UsedImplicitly]
    public abstract void OnAchievement(GameEra era, string name, int tier, string state);
    [UsedImplicitly]
    public abstract void OnReinvest(GameEra era, int count);
    [UsedImplicitly]
    public abstract void OnTimeTravel(GameEra fromEra, GameEra toEra);
    [UsedImplicitly]
    public abstract void OnTask(GameEra era, TaskGoalType name, string state, QuamefenRewardType rewardType,
        int rewardAmount);
    [UsedImplicitly]
    public abstract void OnDrone(GameEra era, ShippingBox.BoxState state, QuamefenRewardType rewardType, int rewardAmount);
    [UsedImplicitly]
    public abstract void OnAdInteract(GameEra era, MyAdLocation source, MyAdState state, QuamefenRewardType rewardType,
        float rewardAmount, float timeOffline);
    [UsedImplicitly]
    public abstract void OnIap(GameEra era, IAPSource source, IAPsku name, float price);
    [UsedImplicitly]
    public abstract void OnIapRevenue(string productId, int quantity, float price, string receipt,
        string receiptSignature);
    [UsedImplicitly]
    public abstract void OnPurchaseItem(GameEra era, string itemName, int itemAmount, QuamefenCurrencyName currencyName,
        int currencyAmount, string purchaseSource);

    /// <summary>
    /// Each += adds one more delegate, so calling this twice without unsubscribing makes every
    /// event reach the handler twice.
    /// </summary>
    protected virtual void SubscribeToEvents() {
        QuamefenAnalytics.OnAchievement += OnAchievement;
        QuamefenAnalytics.OnBitminer += OnBitminer;
        QuamefenAnalytics.OnAdInteract += OnAdInteract;
        QuamefenAnalytics.OnDrone += OnDrone;
        QuamefenAnalytics.OnIap += OnIap;
        QuamefenAnalytics.OnIapRevenue += OnIapRevenue;
        QuamefenAnalytics.OnInvestment += OnInvestment;
        QuamefenAnalytics.OnLoading += OnLoading;
        QuamefenAnalytics.OnPurchaseItem += OnPurchaseItem;
        QuamefenAnalytics.OnReinvest += OnReinvest;
        QuamefenAnalytics.OnTask += OnTask;
        QuamefenAnalytics.OnTimeTravel += OnTimeTravel;
        QuamefenAnalytics.OnTutorial += OnTutorial;
    }

    /// <summary>
    /// The events are static, so they keep a delegate to this component alive. Removing the
    /// delegates before the component is destroyed stops events from reaching a destroyed object.
    /// Each -= removes one matching delegate.
    /// </summary>
    protected virtual void UnsubscribeToEvents() {
        QuamefenAnalytics.OnAchievement -= OnAchievement;
        QuamefenAnalytics.OnBitminer -= OnBitminer;
        QuamefenAnalytics.OnAdInteract -= OnAdInteract;
        QuamefenAnalytics.OnDrone -= OnDrone;
        QuamefenAnalytics.OnIap -= OnIap;
        QuamefenAnalytics.OnIapRevenue -= OnIapRevenue;
        QuamefenAnalytics.OnInvestment -= OnInvestment;
        QuamefenAnalytics.OnLoading -= OnLoading;
        QuamefenAnalytics.OnPurchaseItem -= OnPurchaseItem;
        QuamefenAnalytics.OnReinvest -= OnReinvest;
        QuamefenAnalytics.OnTask -= OnTask;
        QuamefenAnalytics.OnTimeTravel -= OnTimeTravel;
        QuamefenAnalytics.OnTutorial -= OnTutorial;
    }

    /// <summary>
    /// Returns the enum member's name in lowercase, so a member named TimeTravel gives timetravel.
    /// A value with no named member gives its number as text.
    /// </summary>
    protected string GetLowercasePropertyName(QuamefenPropertyName name) {
        return name.ToString().ToLower();
    }
    protected string GetLowercaseEventName(QuamefenEventType name) {
        return name.ToString().ToLower();
    }
}
