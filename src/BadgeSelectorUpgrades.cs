using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the "new" badges of the upgrades: the phone's upgrades badge and any row badges it is
/// given. A new era or a reset changes what is new, so both clear every badge it keeps.
/// </summary>
public class BadgeSelectorUpgrades : Singleton<BadgeSelectorUpgrades>
{
	/// <summary>
	/// Row badges kept besides the phone's upgrades badge.
	/// </summary>
	public List<GameObject> badges = new List<GameObject>();

	public void OnEraChange()
	{
		ClearBadges();
	}

	public void OnReset()
	{
		ClearBadges();
	}

	void ClearBadges()
	{
		foreach (GameObject go in badges)
		{
			if (go != null)
				go.SetActive(false);
		}

		SmartPhone phone = SmartPhone.Instance;
		if (phone != null && phone.goBadgeUpgrades != null)
			phone.goBadgeUpgrades.SetActive(false);
	}
}
