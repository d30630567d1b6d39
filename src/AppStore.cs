using UnityEngine;

/// <summary>
/// The phone's Store folder, which holds the store pages (Hyperbits, Supercharge, Pets...). The
/// pages light its badge when they have something new (AppStoreEvents, AppStoreSpecial) and the
/// server's sale campaign lights it too (ServerSettings). It is a group parent, so the phone badge
/// counts the pages rather than the folder, and the home screen's store badge follows its own.
/// </summary>
public class AppStore : AppBase
{
	public static AppStore Instance = null;

	public override void Init()
	{
		isGroupParent = true;

		base.Init();
		Instance = this;
	}

	public override void BadgeEnable(bool enable)
	{
		base.BadgeEnable(enable);

		if (SmartPhone.Instance != null && SmartPhone.Instance.goBadgeStore != null)
		{
			SmartPhone.Instance.goBadgeStore.SetActive(isBadgeVisible);
		}
	}
}
