// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): accepts the events and sends nothing.
namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType { Source = 1, Sink = 2 }

	/// <summary>
	/// Only Complete here; the SDK's enum also has Undefined, Start and Fail.
	/// </summary>
	public enum GAProgressionStatus { Complete = 2 }

	public static class GameAnalytics
	{
		public static void Initialize() { }

		public static void NewDesignEvent(string eventName) { }

		public static void NewDesignEvent(string eventName, float eventValue) { }

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02) { }

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) { }

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType,
			string receipt, string signature) { }
	}
}
