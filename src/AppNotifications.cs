/*
 * Manages OneSignal push notifications and schedules Android local reminders about offline
 * earnings. OnGDPRDone initializes OneSignal and, when remote notifications are enabled, asks for
 * ids. A non-empty push token then reaches OnTokenAvailable, which also finishes a pending reward
 * check started by EnableRemoteAward. SetEnable and ResetLocalNotifications both end in
 * LocalNotification_ScheduleAll, which cancels earlier reminders and, if notifications are on,
 * schedules new ones whose text estimates offline earnings. Scheduled notification ids persist in
 * PlayerPrefs keyed by enum name, so a later run can cancel them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class AppNotifications : MonoBehaviour {
	public static AppNotifications Instance;

	/// <summary>
	/// Member names serve as PlayerPrefs keys and as notification extra data, so renaming a member
	/// loses the stored id needed for cancelling.
	/// </summary>
	public enum LocalNotifType
	{
		OfflineTimeUp,
		OfflineFirstReminder,
		OfflineReminder1Day,
		OfflineReminder3Day,
		Week1,
		Month1,
		Test1,
		Test2
	}

	/// <summary>
	/// These are static, so their values are shared through the class rather than held per
	/// component; Start resets isRemoteNotificationEnabled to true.
	/// </summary>
	public static bool isRemoteNotificationEnabled = true;
	public static bool isNotificationEnabled = true;

	public static string AndroidAppName = "Bitcoin Billionaire";	
	public static bool isDeviceTokenAvailable = false;
	List<string> lNotifLines = new List<string>();

    /// <summary>
    /// EnableRemoteAward sets this and the next token clears it, so the push-enable reward
    /// completes at most once per request.
    /// </summary>
    bool isCheckingReward = false;

	void Awake() {
		Instance = this;
	}
	
	void Start ()
	{
		isRemoteNotificationEnabled = true;

        isCheckingReward = false;

        // Each row is a format template: {0} receives the estimated offline amount and {1} the
        // hours, both filled in LocalNotification_ScheduleAll.
        lNotifLines = GameDB.Misc_GetRows("LocalNotification");
	}

    public void OnGDPRDone() {
		D.Log ("AppNotification Initializing...");

        {           
            // Handlers are attached before EndInit so that received and opened pushes are routed
            // to the delayed popup coroutines below.
            OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
            .HandleNotificationOpened(OnOneSignalNotificationOpened)
            .HandleNotificationReceived(OnOneSignalNotificationReceived)
            .EndInit();
        }


		if (isRemoteNotificationEnabled) {
			StartRemoteNotifications ();
		}
	}

	void OnEnable() {
	}
	void OnDisable() {
	}

    void OnOneSignalTagsReceived(Dictionary<string, object> tags) {
        foreach(KeyValuePair<string,object> entry in tags) {
            D.LogD("AppNotifications: OnOneSignalTagsReceived {0} = {1}",entry.Key,entry.Value);
        }
    }

    /// <summary>
    /// An empty token is not passed on, so isDeviceTokenAvailable stays unchanged until a later
    /// callback brings a token.
    /// </summary>
    void OnOneSignalIdsAvailable(string playerID, string pushToken) {
        D.LogD("AppNotifications: OnOneSignalIdsAvailable PlayerID {0} Token {1}",playerID,pushToken);

        if (!string.IsNullOrEmpty(pushToken)) {
            OnTokenAvailable(pushToken);
        }
        OneSignal.GetTags(OnOneSignalTagsReceived);


    }

    void remoteRegistrationSucceeded(string deviceToken) {
        isDeviceTokenAvailable = true;
		Debug.Log( "AppNotifications: remoteRegistrationSucceeded with deviceToken: " + deviceToken );
		OnTokenAvailable (deviceToken);
	}
	
	
	void remoteRegistrationFailed(string error) {
        Debug.Log( "AppNotifications: remoteRegistrationFailed : " + error);
	}

	/// <summary>
	/// A known token ends the method here. Otherwise, with notifications enabled, registration
	/// restarts after half a second. With them off on iOS, remote is disabled and the AppFreeStuff
	/// push-enable flow starts with a null argument.
	/// </summary>
	public void OnFirstSessionRestoredCloud() {
        D.LogD("OnFirstSessionRestoredCloud isDeviceTokenAvailable={0} isRemoteNotificationEnabled={1} isNotificationEnabled={2}",isDeviceTokenAvailable, isRemoteNotificationEnabled, isNotificationEnabled);

        if (isDeviceTokenAvailable) {
            return;
        }

        if (isNotificationEnabled && !isDeviceTokenAvailable) { 
			StartCoroutine(StartRemoteNotificationsDelayCR());
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
            isRemoteNotificationEnabled = false;
            AppFreeStuff.Instance.StartPushEnable(null);
		}
	}	

	IEnumerator StartRemoteNotificationsDelayCR() {
		yield return new WaitForSeconds (0.5f);

		StartRemoteNotifications();
	}

    /// <summary>
    /// The remote setting is saved before registering, so the choice persists even if no token ever
    /// arrives.
    /// </summary>
    public void EnableRemoteAward() {
        isCheckingReward = true;
        isRemoteNotificationEnabled = true;

        MySettings.Save(SaveKeys.settingRemoteNotifications, isRemoteNotificationEnabled);

        StartCoroutine(StartRemoteNotificationsDelayCR());
    }

	public void StartRemoteNotifications ()
	{
        if (GameVars.Instance.DebugMenu) {
            OneSignal.SendTag("tester","true");
        }

        // The editor gets a fixed token so that the reward and toggle path in OnTokenAvailable can
        // run without a device.
        if (Application.isEditor) {
            OnTokenAvailable("editor token");
        }
        else {
            OneSignal.IdsAvailable(OnOneSignalIdsAvailable);
        }        
    }

    /// <summary>
    /// Static handlers have no instance to run coroutines, so they use PanelMain's instead. A
    /// received push shows after 0.1 s and an opened one after 3 s.
    /// </summary>
    static void OnOneSignalNotificationReceived(OSNotification notification) {
        OSNotificationPayload payload = notification.payload;
        string body = payload.body;
        PanelMain.Instance.StartCoroutine(ShowMessageDelayedCR(0.1f, body));
    }

    static void OnOneSignalNotificationOpened(OSNotificationOpenedResult result) {
        OSNotificationPayload payload = result.notification.payload;
        string body = payload.body;
        PanelMain.Instance.StartCoroutine(ShowMessageDelayedCR(3f, body));
    }

    static IEnumerator ShowMessageDelayedCR(float delay, string message) {
        yield return new WaitForSeconds(delay);

        PopupWindow.Instance.Show(PopupWindowStyle.PushMsg, "FROM QUAMEFEN", message,
            "Email-Notification", string.Empty, "OK!");
    }

	void OnTokenAvailable(string token) {
		isDeviceTokenAvailable = true;

		// Only the first token after EnableRemoteAward grants the reward, enables notifications
		// and ticks the settings toggle, if that screen exists.
		if (isCheckingReward) {
			isCheckingReward = false;

            AppFreeStuff.Instance.OnPushEnabled();

			SetEnable(true);
			if (AppSettings.Instance != null) {
				AppSettings.Instance._ToggleNotifications.value = true;
			}
		}

		D.LogD("AppNotifications: OnTokenAvailable={0}",token);
	}
	
	void Update ()
	{
	}

	bool _debugLocal = false;
	/// <summary>
	/// Flips the debug flag, reports the new state in a popup and reschedules local notifications.
	/// </summary>
	public void Debug_LocalNotificationTestToggle()
	{
		_debugLocal = !_debugLocal;
		string msg = string.Empty;
		if (_debugLocal)
		{
			msg = "Local Notification Debug Mode Enabled. Will start in 10 Seconds.\n\nGo to Home Screen or Lock Device to see.";
		}
		else
		{
			msg = "Local Notification Debug Mode Disabled.";
		}
		PopupWindow.Instance.Show(PopupWindowStyle.Main, "DEBUG", msg, string.Empty, string.Empty, "OK!", string.Empty, (int btnID2, string result2) => {});

		ResetLocalNotifications();

	}

	/// <summary>
	/// The delay lTime and the message go into the config. The returned id is stored under the enum
	/// name so LocalNotification_Cancel can find it later.
	/// </summary>
	void LocalNotification_Schedule(LocalNotifType ntType, long lTime, string msg)
	{
		var config = new Prime31.AndroidNotificationConfiguration( lTime, AndroidAppName, msg, msg );
		string sIndex = ntType.ToString();
		config.extraData = sIndex;
		config.sound = true;
		config.vibrate = true;

		config.smallIcon = "ic_stat_onesignal_default";
		config.largeIcon = "ic_onesignal_large_icon_default";

        int id = EtceteraAndroid.scheduleNotification( config );
		PlayerPrefs.SetInt(sIndex,id);

		PlayerPrefs.GetInt(sIndex,0);
	}

	void LocalNotification_Cancel(LocalNotifType ntType)
	{
		string sIndex = ntType.ToString();
		int id = PlayerPrefs.GetInt(sIndex, 0);
		// A stored 0, which is also the default for a missing key, means there is nothing to
		// cancel.
		if (id != 0) {
			EtceteraAndroid.cancelNotification( id );
		}
	}

	public void SetEnable(bool enable)
	{
		D.LogD ("AppNotifications: SetEnable {0} isRemoteNotificationEnabled {1}",enable,isRemoteNotificationEnabled);

        // Subscription is tracked as a OneSignal tag: disabling sets subscribed=false and enabling
        // removes the tag. The tag is left alone when remote notifications are off.
        if (isRemoteNotificationEnabled) {
            if (!enable) {

                OneSignal.SendTag("subscribed", "false");
            }
            else {
                OneSignal.DeleteTag("subscribed");
            }
        }

        isNotificationEnabled = enable;
        MySettings.Save(SaveKeys.settingNotifications, isNotificationEnabled);

        ResetLocalNotifications();
	}

	public void ResetLocalNotifications()
	{
		LocalNotification_ScheduleAll();
	}

	void LocalNotification_ScheduleAll()
	{
		// Six types are cancelled, but only OfflineTimeUp, OfflineReminder3Day, Week1 and Month1
		// are rescheduled below.
		LocalNotification_Cancel (LocalNotifType.OfflineTimeUp);
		LocalNotification_Cancel (LocalNotifType.OfflineFirstReminder);
		LocalNotification_Cancel (LocalNotifType.OfflineReminder1Day);
		LocalNotification_Cancel (LocalNotifType.OfflineReminder3Day);
		LocalNotification_Cancel (LocalNotifType.Week1);
		LocalNotification_Cancel (LocalNotifType.Month1);

		// After the per-type cancels, every pending notification is cleared as well, so the early
		// return below leaves none scheduled.
		EtceteraAndroid.cancelAllNotifications ();

        if (!isNotificationEnabled) {
			return;
		}

		// Values are in seconds: lSecondsDay is 60*60*23 = 82800, the week is 579600 and the
		// month, 31 of those, is 2566800.
		long mult = 60;
		long lSecondsMinute = 1 * mult;
		long lSecondsHour = lSecondsMinute * 60;
		long lSecondsDay = lSecondsHour * 23;
		long lSecondsWeek = lSecondsDay * 7;
		long lSecondsMonth = lSecondsDay * 31;

		// local notification

		long lTime = lSecondsDay;
        // Estimates what accrues offline over lTime seconds; the result is formatted with a size
        // suffix to one decimal for the message.
        System.Numerics.BigInteger bi = PanelMain.Instance.OfflineCalculateTotal (lTime, false);
      
        string sCollected = string.Format ("{0:0.0}", QuameFen.SizeSuffixBig(bi));
		// Hours are seconds divided by 3600: 82800 gives 23, and the later blocks give 69, 161 and
		// 713.
		int hours = (int)(lTime / 60)/60;
		string msg = string.Format(lNotifLines.PickRandom(), sCollected, hours);
        LocalNotification_Schedule(LocalNotifType.OfflineTimeUp, lTime, msg);

		lTime = lSecondsDay * 3;
		bi = PanelMain.Instance.OfflineCalculateTotal(lTime, false);
		sCollected = string.Format ("{0:0.0}", QuameFen.SizeSuffixBig(bi));
		hours = (int)(lTime / 60) / 60;
		msg = string.Format(lNotifLines.PickRandom(), sCollected, hours);

        LocalNotification_Schedule(LocalNotifType.OfflineReminder3Day, lTime, msg);

		lTime = lSecondsWeek;
		bi = PanelMain.Instance.OfflineCalculateTotal(lTime, false);
		sCollected = string.Format ("{0:0.0}", QuameFen.SizeSuffixBig(bi));
		hours = (int)(lTime / 60) / 60;
		msg = string.Format(lNotifLines.PickRandom(), sCollected, hours);
        LocalNotification_Schedule(LocalNotifType.Week1, lTime, msg);

		lTime = lSecondsMonth;
		bi = PanelMain.Instance.OfflineCalculateTotal(lTime, false);
		sCollected = string.Format ("{0:0.0}", QuameFen.SizeSuffixBig(bi));
		hours = (int)(lTime / 60) / 60;
		msg = string.Format(lNotifLines.PickRandom(), sCollected, hours);
        LocalNotification_Schedule(LocalNotifType.Month1, lTime, msg);
    }
}
