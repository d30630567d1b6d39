/// <summary>
/// An analytics backend: it receives the game's analytics events that QuamefenAnalytics raises
/// (AAnalyticsAdapter subscribes them), and OnGDPRDone, which is called directly once the player
/// has accepted the privacy terms.
/// </summary>
public interface IAnalyticsAdapter
{
	void OnGDPRDone();
	void OnLoading(QuamefenLoadingState state, float time);
	void OnTutorial(QuamefenTutorialStep step);
	void OnInvestment(GameEra era, string name, int count);
	void OnBitminer(GameEra era, float version);
	void OnAchievement(GameEra era, string name, int tier, string state);
	void OnReinvest(GameEra era, int count);
	void OnTimeTravel(GameEra fromEra, GameEra toEra);
	void OnTask(GameEra era, TaskGoalType name, string state, QuamefenRewardType rewardType, int rewardAmount);
	void OnDrone(GameEra era, ShippingBox.BoxState state, QuamefenRewardType rewardType, int rewardAmount);
	void OnAdInteract(GameEra era, MyAdLocation source, MyAdState state, QuamefenRewardType rewardType, float rewardAmount, float timeOffline);
	void OnIap(GameEra era, IAPSource source, IAPsku name, float price);
	void OnIapRevenue(string productId, int quantity, float price, string receipt, string receiptSignature);
	void OnPurchaseItem(GameEra era, string itemName, int itemAmount, QuamefenCurrencyName currencyName, int currencyAmount, string purchaseSource);
}
