/*
 * Builds and runs an achievements menu. Init clones a template row into a grid for each described
 * achievement row of the current era, and then for each described era-0 row. Choosing an item
 * fills the info panel with its name, tier progress, points and reward text. When the item has a
 * bonus, the scroll view's clip region and the info panel are tweened to make room for a reward
 * box. Point totals are recomputed on enable, after the list is built, and when OnUnlock fires
 * while the menu is active. OnEraChange destroys and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using Google2u;
using Holoville.HOTween;
using UnityEngine;

public class AppAchievements : AppBase
{
	/// <summary>
	/// Sum of Points over every tier of every listed item, filled by SetTotals.
	/// </summary>
	[NonSerialized]
	private int _PointsTotal;

	/// <summary>
	/// Sum of Points over unlocked tiers only, also filled by SetTotals.
	/// </summary>
	private int _PointsCurrent;

	public GameObject _goItemTemplate;

	public UIGrid _gridMenu;

	public UILabel _LabelName;

	public UILabel _LabelDesc;

	public UILabel _LabelPoints;

	public UIPanel _PanelInfo;

	public UILabel _LabelReward;

	public GameObject _goRewardBox;

	public UILabel _LabelProgressTotal;

	public UILabel _LabelProgressCurrent;

	public UILabel _LabelProgressPoints;

	public UISprite _sprProgressTotal;

	public UISprite _sprProgressCurrent;

	public UISprite _sprProgressPoints;

	public GameObject _goProgressCurrent;

	public GameObject _goProgressPoints;

	/// <summary>
	/// Grid entries in creation order, which is the source for totals, badge counts and
	/// scroll-to-badge.
	/// </summary>
	[NonSerialized]
	public List<MenuItemAchieve> lItems = new List<MenuItemAchieve>();

	/// <summary>
	/// "INV" rows are built with new rather than cloned, so they have no GameObject. The same rows
	/// also get a grid entry in lItems.
	/// </summary>
	[NonSerialized]
	public List<MenuItemAchieve> lInvestItems = new List<MenuItemAchieve>();

	/// <summary>
	/// Set in both Awake and Init so that static OnUnlock can reach the live menu.
	/// </summary>
	public static AppAchievements Instance;

	private void Awake()
	{
		Instance = this;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		_LabelName.text = string.Empty;
		_LabelDesc.text = "Select Achievement";
		_goProgressCurrent.SetActive(false);
		_goProgressPoints.SetActive(false);
		_LabelPoints.text = string.Empty;
		_goRewardBox.gameObject.SetActive(false);
		SetTotals();
		UpdateBadgeStatus();
	}

	/// <summary>
	/// Kills running tweens and snaps the clip region and info panel straight to the no-bonus
	/// layout that SetRewardInfo otherwise tweens to.
	/// </summary>
	private void ResetToDefaults()
	{
		HOTween.Kill(ScrollView);
		HOTween.Kill(_PanelInfo.transform);
		_PanelInfo.transform.localPosition = Vector3.zero;
		ScrollView.baseClipRegion = new Vector4(0f, -250f, 720f, 416f);
		_goRewardBox.gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		UpdateBadgeStatus();
	}

	public override void OnScrollViewReady()
	{
		base.OnScrollViewReady();
		// Only the first item in list order with an active alert is scrolled to.
		foreach (MenuItemAchieve lItem in lItems)
		{
			if (lItem.goBadgeAlert.activeSelf)
			{
				ScrollToAchievementBadge(lItem);
				break;
			}
		}
	}

	/// <summary>
	/// The base offset is 300, or 275 when the clip region is not at the default y of -250, such as
	/// the bonus layout at -235. An item at y -500 in the default layout gives -200, so the
	/// transform moves to 839 and clipOffset to -200. The two shift in opposite directions, keeping
	/// the visible window in place.
	/// </summary>
	private void ScrollToAchievementBadge(MenuItemAchieve mi)
	{
		float num = 300f;
		int num2 = Mathf.RoundToInt(ScrollView.baseClipRegion.y);
		if (num2 != -250)
		{
			num -= 25f;
		}
		float num3 = mi.transform.localPosition.y + num;
		// Clamped so that items near the top never scroll above the start of the list.
		if (num3 > 0f)
		{
			num3 = 0f;
		}
		ScrollView.GetComponent<UIScrollView>().ResetPosition();
		ScrollView.transform.localPosition = new Vector3(0f, 639f - num3, 0f);
		ScrollView.clipOffset = new Vector2(0f, num3);
	}

	public override void Init()
	{
		base.Init();
		Instance = this;
		CreateItemList();
	}

	public static void OnUnlock(MenuItemAchieve mi)
	{
		// The argument is ignored; totals are refreshed only while the menu is visible.
		if (Instance != null && Instance.gameObject.activeInHierarchy)
		{
			Instance.SetTotals();
		}
	}

	public override void Clicked(object item)
	{
		base.Clicked(item);
		MenuItemAchieve menuItemAchieve = (MenuItemAchieve)item;
		menuItemAchieve.TurnOffBadgeAlert();
		SetItemInfo(menuItemAchieve);
	}

	private void AddItem(DB_AchievementsRow row, int item)
	{
		// The template is active during CreateItemList, so clones start active.
		GameObject gameObject = QuameFen.ProperClone(_goItemTemplate, _gridMenu.transform);
		gameObject.name = $"Achv_Item {item:d3}";
		MenuItemAchieve component = gameObject.GetComponent<MenuItemAchieve>();
		component.SetEntry(row, row._ID);
		// LOSE5 items are kept only if already unlocked. The index counter was still advanced, so
		// item names can skip numbers.
		if (component.type == AchievementType.LOSE5 && !component.isUnlocked)
		{
			D.Log("AchievementType.LOSE5 Deprecated - Removing Because Not Already Unlocked");
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			lItems.Add(component);
		}
	}

	private void AddInvestItem(DB_AchievementsRow row)
	{
		MenuItemAchieve item = new MenuItemAchieve();
		item.SetInvestEntry(row, row._ID);
		lInvestItems.Add(item);
	}

	private void CreateItemList()
	{
		int num = 0;
		_goItemTemplate.gameObject.SetActive(value: true);
		foreach (DB_AchievementsRow row in DB_Achievements.Instance.Rows)
		{
			if (row._Era == (int)EraManager.currentEra && !string.IsNullOrEmpty(row._Description))
			{
				// An "INV" row gets both an invest entry and a grid item.
				if (row._Type == "INV")
				{
					AddInvestItem(row);
				}
				AddItem(row, num++);
			}
		}
		// This second pass appends era-0 rows after the era-specific ones.
		foreach (DB_AchievementsRow row2 in DB_Achievements.Instance.Rows)
		{
			if (row2._Era == 0 && !string.IsNullOrEmpty(row2._Description))
			{
				AddItem(row2, num++);
			}
		}
		_goItemTemplate.gameObject.SetActive(value: false);
		// Makes UIGrid lay out the newly added children.
		_gridMenu.repositionNow = true;
		SetTotals();
	}

	public void OnEraChange()
	{
		// Destroys GameObjects before clearing the list; the invest list holds no objects, so it
		// is only cleared.
		foreach (MenuItemAchieve lItem in lItems)
		{
			UnityEngine.Object.Destroy(lItem.gameObject);
		}
		lItems.Clear();
		lInvestItems.Clear();
		uiScrollView.ResetPosition();
		CreateItemList();
		uiScrollView.ResetPosition();
		UpdateBadgeStatus();
	}

	private void SetItemInfo(MenuItemAchieve mi)
	{
		_LabelPoints.text = "0";
		// A locked hidden item shows only its hint, or "????", plus any reward info.
		if (mi.isHidden && !mi.isUnlocked)
		{
			_LabelDesc.text = "Secret Achievement";
			if (mi.type == AchievementType.LOSE5)
			{
				_LabelDesc.text = $"Secret Achievement\n[ffff00]Progress: {PanelMain.Instance._StatLoseInvestment}/{mi.RequiredInts[0]}";
			}
			_LabelName.text = (string.IsNullOrEmpty(mi.row._Hint) ? "????" : $"HINT: {mi.row._Hint}");
			_goProgressCurrent.SetActive(value: false);
			_goProgressPoints.SetActive(value: false);
			SetRewardInfo(mi);
			return;
		}
		// Names is indexed by tierUnlocked - 1, which is only reached for unlocked items.
		_LabelName.text = (mi.isUnlocked ? mi.Names[mi.tierUnlocked - 1] : "????");
		if (mi.tierTotal > 1)
		{
			_goProgressCurrent.SetActive(value: true);
			_goProgressPoints.SetActive(value: true);
			_LabelProgressCurrent.text = $"Tier {mi.tierUnlocked}/{mi.tierTotal}";
			_sprProgressCurrent.fillAmount = (float)mi.tierUnlocked / (float)mi.tierTotal;
			// Sums points of unlocked tiers. With Points {10,20,50} and two tiers unlocked, this
			// gives 30, shown as "Points 30/80" if pointsTotal is 80. Totals of 100 or more switch
			// to "Pts".
			int num = 0;
			for (int i = 0; i < mi.tierUnlocked; i++)
			{
				num += mi.Points[i];
			}
			string text = "Points";
			if (num >= 100)
			{
				text = "Pts";
			}
			_LabelProgressPoints.text = $"{text} {num}/{mi.pointsTotal}";
			_sprProgressPoints.fillAmount = (float)num / (float)mi.pointsTotal;
			_LabelPoints.text = num.ToString();
			if (mi.tierUnlocked < mi.tierTotal)
			{
				// The description is a format string. Its placeholder gets the requirement of the
				// next tier (zero-based index tierUnlocked) or of the last tier.
				_LabelDesc.text = string.Format("Next Tier: " + mi.row._Description, mi.RequiredInts[mi.tierUnlocked]);
			}
			else
			{
				_LabelDesc.text = string.Format("COMPLETED: " + mi.row._Description, mi.RequiredInts[mi.tierUnlocked - 1]);
			}
		}
		else
		{
			_goProgressCurrent.SetActive(value: false);
			_goProgressPoints.SetActive(value: false);
			_LabelDesc.text = mi.row._Description;
			_LabelPoints.text = mi.row._Points1.ToString();
		}
		SetRewardInfo(mi);
		// For NUM items, the description is overwritten with biRequired after either branch.
		switch (mi.type)
		{
		case AchievementType.NUM:
			_LabelDesc.text = string.Format(mi.row._Description, mi.biRequired);
			break;
		default:
			break;
		}
	}

	private void SetRewardInfo(MenuItemAchieve mi)
	{
		// With a bonus, the clip region shrinks to height 386 centred at -235 and the panel rises
		// 30 over 0.3s. Without one, both return to the defaults over 0.5s.
		if (mi.hasBonus)
		{
			HOTween.Kill(ScrollView);
			HOTween.To(ScrollView, 0.3f, new TweenParms().Ease(EaseType.EaseOutQuint).Prop("baseClipRegion", new Vector4(0f, -235f, 720f, 386f)));
			HOTween.Kill(_PanelInfo.transform);
			HOTween.To(_PanelInfo.transform, 0.3f, new TweenParms().Ease(EaseType.EaseOutQuint).Prop("localPosition", new Vector3(0f, 30f, 0f)).OnComplete(delegate
			{
			}));
			_goRewardBox.gameObject.SetActive(value: true);
			// num is the target tier (1-based), num2 the current bonus and num3 the upcoming one.
			int num = Mathf.Min(mi.tierUnlocked + 1, mi.tierTotal);
			float num2 = 0f;
			if (mi.tierUnlocked > 0)
			{
				num2 = mi.RewardBonuses[mi.tierUnlocked - 1];
			}
			float num3 = mi.RewardBonuses[num - 1];
			if (mi.tierTotal > 1)
			{
				// Finds the first non-zero bonus at or after the current tier. Example:
				// RewardBonuses {0,0,5} with one tier unlocked gives num2 0 and num 3, shown as
				// "+5% Era Bonus @ Tier 3".
				for (int i = mi.tierUnlocked; i < mi.tierTotal; i++)
				{
					if (mi.RewardBonuses[i] != 0f)
					{
						num3 = mi.RewardBonuses[i];
						num = i + 1;
						break;
					}
				}
			}
			string text = "Era Bonus";
			// Era-0 achievements are labelled simply "Bonus".
			if (mi.row._Era == 0)
			{
				text = "Bonus";
			}
			if (mi.tierUnlocked < mi.tierTotal)
			{
				if (mi.tierTotal == 1)
				{
					_LabelReward.text = $"[AAAAAA]+{num3}% {text} When Complete";
				}
				else if (num2 == 0f)
				{
					_LabelReward.text = $"[AAAAAA]+{num3}% {text} @ Tier {num}";
				}
				else
				{
					_LabelReward.text = $"[00FF00]+{num2}% Current (+{num3}% @ Tier {num})";
				}
			}
			else
			{
				_LabelReward.text = $"[00FF00]+{num2}% {text}";
			}
		}
		else
		{
			HOTween.Kill(ScrollView);
			HOTween.To(ScrollView, 0.5f, new TweenParms().Ease(EaseType.EaseOutQuint).Prop("baseClipRegion", new Vector4(0f, -250f, 720f, 416f)));
			HOTween.Kill(_PanelInfo.transform);
			HOTween.To(_PanelInfo.transform, 0.5f, new TweenParms().Ease(EaseType.EaseOutQuint).Prop("localPosition", new Vector3(0f, 0f, 0f)));
			_goRewardBox.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Counts items whose alert is active, skipping entries or alerts that Unity reports as null,
	/// sets the global badge, and returns the count.
	/// </summary>
	public int UpdateBadgeStatus()
	{
		bool flag = false;
		int num = 0;
		if (lItems == null)
		{
			return 0;
		}
		foreach (MenuItemAchieve lItem in lItems)
		{
			if (!(lItem == null) && !(lItem.goBadgeAlert == null) && lItem.goBadgeAlert.activeSelf)
			{
				flag = true;
				num++;
			}
		}
		AchievementSystem.BadgeEnable(flag);
		return num;
	}

	public void SetTotals()
	{
		_PointsTotal = 0;
		_PointsCurrent = 0;
		foreach (MenuItemAchieve lItem in lItems)
		{
			// Tiers run 1..tierTotal, so Points is read at index i - 1.
			for (int i = 1; i <= lItem.tierTotal; i++)
			{
				_PointsTotal += lItem.Points[i - 1];
				if (i <= lItem.tierUnlocked)
				{
					_PointsCurrent += lItem.Points[i - 1];
				}
			}
		}
		_sprProgressTotal.fillAmount = (float)_PointsCurrent / (float)_PointsTotal;
		// For example, 30 of 120 points gives a fill of 0.25 and the label "Points 30/120 (25%)".
		_LabelProgressTotal.text = $"Points {_PointsCurrent}/{_PointsTotal} ({_sprProgressTotal.fillAmount * 100f:N0}%)";
	}
}
