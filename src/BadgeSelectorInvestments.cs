using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the "new" badges of the investments: the phone's investments badge and any row badges it
/// is given. A new era or a reset starts the investments over, so both clear every badge it keeps.
/// </summary>
public class BadgeSelectorInvestments : Singleton<BadgeSelectorInvestments>
{
	/// <summary>
	/// Row badges kept besides the phone's investments badge.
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
		if (phone != null && phone.goBadgeInvest != null)
			phone.goBadgeInvest.SetActive(false);
	}
}
