using UnityEngine;

/// <summary>
/// Keeps the phone's "new" badge of the investments: a new era or a reset starts the investments
/// over, so both clear it.
/// </summary>
public class BadgeSelectorInvestments : Singleton<BadgeSelectorInvestments>
{
	public void OnEraChange()
	{
		OnReset();
	}

	public void OnReset()
	{
		SmartPhone.Instance.goBadgeInvest.SetActive(false);
	}
}
