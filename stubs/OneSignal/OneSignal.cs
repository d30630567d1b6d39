// Stand-in for the OneSignal push SDK: there is no push service here. Init and tags are accepted
// (tags are kept in memory for GetTags), the player gets an id but no push token, and no
// notification ever arrives, so the notification handlers are never called.
using System;
using System.Collections.Generic;

public class OSNotificationPayload
{
	public string body;
}

public class OSNotification
{
	public OSNotificationPayload payload;
}

public class OSNotificationOpenedResult
{
	public OSNotification notification;
}

public static class OneSignal
{
	static readonly Dictionary<string, object> _tags = new Dictionary<string, object>();
	static readonly string _playerId = Guid.NewGuid().ToString();

	/// <summary>The fluent start: StartInit(appId).Handle...(handler).EndInit(); no notification
	/// comes, so the handlers are not kept.</summary>
	public class UnityBuilder
	{
		public UnityBuilder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler) => this;
		public UnityBuilder HandleNotificationReceived(Action<OSNotification> handler) => this;
		public void EndInit() { }
	}

	public static UnityBuilder StartInit(string appId) => new UnityBuilder();

	public static void SendTag(string key, string value)
	{
		if (!string.IsNullOrEmpty(key))
			_tags[key] = value;
	}

	public static void DeleteTag(string key)
	{
		if (key != null)
			_tags.Remove(key);
	}

	public static void GetTags(Action<Dictionary<string, object>> callback)
	{
		callback?.Invoke(new Dictionary<string, object>(_tags));
	}

	/// <summary>Reports this install's player id; with no push service the push token is null.</summary>
	public static void IdsAvailable(Action<string, string> callback)
	{
		callback?.Invoke(_playerId, null);
	}
}
