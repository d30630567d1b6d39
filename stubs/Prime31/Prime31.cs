// Stand-in for Prime31's Etcetera (Android) and Flurry plug-ins: local notifications are kept in a
// list (scheduleNotification returns an increasing id, cancel removes them); sharing, review page,
// prompts and Flurry events are accepted and show nothing; the prompt events are never raised.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string title;
		public string subtitle;
		public string tickerText;
		public string extraData;
		public bool sound;
		public bool vibrate;
		public string smallIcon;
		public string largeIcon;

		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
		{
			this.secondsFromNow = secondsFromNow;
			this.title = title;
			this.subtitle = subtitle;
			this.tickerText = tickerText;
		}
	}

	public static class EtceteraAndroid
	{
		static readonly Dictionary<int, AndroidNotificationConfiguration> _scheduled = new Dictionary<int, AndroidNotificationConfiguration>();
		static int _lastId;

		/// <summary>Keeps the notification and returns its id (1, 2, 3 ...); nothing is ever shown.</summary>
		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			_lastId++;
			_scheduled[_lastId] = config;
			return _lastId;
		}

		public static void cancelNotification(int notificationId) => _scheduled.Remove(notificationId);

		public static void cancelAllNotifications() => _scheduled.Clear();

		public static void openReviewPageInPlayStore(bool openInBrowser) { }

		public static void shareImageWithNativeShareIntent(string pathToImage, string chooserText) { }

		public static void showAlertPrompt(string title, string message, string promptHint, string promptText,
			string positiveButton, string negativeButton) { }
	}

	public static class EtceteraAndroidManager
	{
		public static event Action promptCancelledEvent;
		public static event Action<string> promptFinishedWithTextEvent;
	}

	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting) { }

		public static void logEvent(string eventName, bool isTimed) { }

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) { }
	}
}
