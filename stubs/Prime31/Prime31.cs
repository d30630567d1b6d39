// Stand-in for Prime31's Etcetera (Android) and Flurry plug-ins: a local notification gets an
// increasing id and is never shown; sharing, review page, prompts and Flurry events are accepted and
// show nothing; the prompt events are never raised.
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
		static int _lastId;

		/// <summary>Returns the notification's id (1, 2, 3 ...); nothing is ever shown.</summary>
		public static int scheduleNotification(AndroidNotificationConfiguration config) => ++_lastId;

		public static void cancelNotification(int notificationId) { }

		public static void cancelAllNotifications() { }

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
