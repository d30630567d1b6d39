using UnityEngine;

/// <summary>
/// Keeps the phone's "new" badge of the upgrades: a new era or a reset changes what is new, so both
/// clear it.
/// </summary>
public class BadgeSelectorUpgrades : Singleton<BadgeSelectorUpgrades>
{
	public void OnEraChange()
	{
		OnReset();
	}

	public void OnReset()
	{
		SmartPhone.Instance.goBadgeUpgrades.SetActive(false);
	}
}
