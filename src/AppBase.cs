using System.Collections;
using UnityEngine;

#region AppBase

/// <summary>
/// Base for phone apps: hides the scroll view until crShowScrollView reveals it, and keeps a badge
/// whose visible state feeds the phone-wide badge rollup.
/// </summary>
public class AppBase : MonoBehaviour
{
	public UISprite Background;
	public UIPanel ScrollView;
	public bool ResetPosition;

	[System.NonSerialized]
	public UIScrollView uiScrollView;

	[System.NonSerialized]
	public bool isBadgeVisible;

	public bool isPartOfPhoneBadgeRollup = true;

	public bool isGroupParent;

	public GameObject goBadge;

	public virtual void OnEnable()
	{
		// Start hidden so crShowScrollView can show it after the open animation delay.
		if (ScrollView != null)
			ScrollView.gameObject.SetActive(false);

		// need to turn off badge on enable so re-init will work		
		this.BadgeEnable(false);
	}

	public virtual void Clicked(object item)
	{
	}

	public virtual void Init()
	{
		this.BadgeEnable(false);

		if (ScrollView != null && uiScrollView == null)
		{
			uiScrollView = ScrollView.GetComponent<UIScrollView>();
		}
	}

	/// <summary>
	/// Waits 0.1s (fast) or 0.25s, shows the scroll view, waits one frame so layout settles, then
	/// calls OnScrollViewReady. Needs Init to have set uiScrollView when ResetPosition is on.
	/// </summary>
	public IEnumerator crShowScrollView(bool bFastAnim)
	{
		if (ScrollView == null)
		{
			yield break;
		}

		if (bFastAnim)
		{
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			yield return new WaitForSeconds(0.25f);
		}

		ScrollView.gameObject.SetActive(true);

		if (ResetPosition)
		{
			uiScrollView.ResetPosition();
		}
		yield return new WaitForEndOfFrame();

		OnScrollViewReady();
	}

	public virtual void OnScrollViewReady()
	{

	}

	/// <summary>
	/// Before the tutorial is complete this does nothing, not even hiding. An enable while the app
	/// is active is refused, so the badge only turns on while the app is closed.
	/// </summary>
	public virtual void BadgeEnable(bool enable)
	{
		// check to prevent null reference if app has no badge
		if (goBadge == null) return;

		//	Do not display badges until tutorial is complete
		if (!TaskSystem.Instance.isTutorialComplete())
		{
			return;
		}

		// always ok to disable
		if (!enable) goBadge.SetActive(false);

		// if changing
		if (enable != isBadgeVisible)
		{
			// need to blink from off to on, so this locks it off until turn off again
			if (this.gameObject.activeInHierarchy && enable == true) return;

			// set and check the phone badge
			isBadgeVisible = enable;
			// Must run after isBadgeVisible changes so the phone rollup sees the new state.
			PanelMain.Instance.BadgeSetStatus();

			goBadge.SetActive(isBadgeVisible);
		}
	}
}

#endregion
