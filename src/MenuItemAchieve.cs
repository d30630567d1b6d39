/*
 * Shows one achievement in the achievements list and holds its row data. SetEntry reads the row
 * into the tier, points, requirement and bonus arrays, draws the item as locked, then loads saved
 * progress and redraws it if unlocked. SetInvestEntry fills the same data without touching any UI,
 * for investment tracking. Unlock, DebugLock and TurnOffBadgeAlert each set MySettings.dbID to
 * rowID before saving, so the saves land on this achievement's DB entry.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using Google2u;

public class MenuItemAchieve : MenuItemBase
{
	[System.NonSerialized]
	public DB_AchievementsRow row;
	public UIButton Button;
	public GameObject goBadgeParent;
	public GameObject goBadgeAlert;
	public GameObject goBadgeReward; // +5% coin, etc
	public UILabel LabelBadge;
	public UISprite IconQ;
	public UISprite sprCheck;
	

	// Instance data
	[System.NonSerialized]
	public bool isHidden;
	[System.NonSerialized]
	public bool isUnlocked;
	[System.NonSerialized]
	public int tierUnlocked;
	[System.NonSerialized]
	public int tierTotal;
	[System.NonSerialized]
	public AchievementType type;
	[System.NonSerialized]
	public int pointsTotal;
	[System.NonSerialized]
	public int level;
	[System.NonSerialized]
	public int rowID;
	[System.NonSerialized]
	public string[] RequiredStrings = new string[5];
	[System.NonSerialized]
	public int[] RequiredInts = new int[5];
	[System.NonSerialized]
	public BigInteger biRequired = 0;
	[System.NonSerialized]
	public string[] Names = new string[5];
	[System.NonSerialized]
	public int[] Points = new int[5];
	[System.NonSerialized]
	public List<float> RewardBonuses = new List<float>();
	[System.NonSerialized]
	public bool hasBonus = false;
	[System.NonSerialized]
	public int _debugClicked;

	/// <summary>
	/// Fills the tier, points and requirement data from a row but, unlike SetEntry, touches no UI,
	/// bonuses or saved state. Requirements are always parsed as ints, whatever the type.
	/// </summary>
	public void SetInvestEntry(DB_AchievementsRow _row, int _rowID)
	{
		row = _row;
		rowID = _rowID;

		// Enum.Parse throws if _Type isn't an AchievementType name.
		type = (AchievementType)System.Enum.Parse(typeof(AchievementType), row._Type);

		// Tiered achievement?
		tierTotal = 1;
		// Tiers are counted only through consecutive non-empty names: Name2 "A", Name3 "", Name4
		// "B" gives tierTotal 2.
		if (!string.IsNullOrEmpty(row._Name2))
		{
			tierTotal++;
			if (!string.IsNullOrEmpty(row._Name3))
			{
				tierTotal++;
				if (!string.IsNullOrEmpty(row._Name4))
				{
					tierTotal++;
					if (!string.IsNullOrEmpty(row._Name5))
					{
						tierTotal++;
					}
				}
			}
		}

		level = row._Level;

		Names[0] = row._Name1;
		Names[1] = row._Name2;
		Names[2] = row._Name3;
		Names[3] = row._Name4;
		Names[4] = row._Name5;

		Points[0] = row._Points1;
		Points[1] = row._Points2;
		Points[2] = row._Points3;
		Points[3] = row._Points4;
		Points[4] = row._Points5;
		pointsTotal = 0;
		// All five point slots are summed, even those beyond tierTotal.
		foreach (var i in Points)
		{
			pointsTotal += i;
		}

		RequiredStrings[0] = row._Required1;
		RequiredStrings[1] = row._Required2;
		RequiredStrings[2] = row._Required3;
		RequiredStrings[3] = row._Required4;
		RequiredStrings[4] = row._Required5;

		int.TryParse(row._Required1, out RequiredInts[0]);
		int.TryParse(row._Required2, out RequiredInts[1]);
		int.TryParse(row._Required3, out RequiredInts[2]);
		int.TryParse(row._Required4, out RequiredInts[3]);
		int.TryParse(row._Required5, out RequiredInts[4]);
	}

	/// <summary>
	/// Sets up the list item, shown as locked (black icon, question-mark sprite, no badge), from a
	/// row. The saved state is loaded last so UpdateItem can switch to the unlocked look.
	/// </summary>
	public void SetEntry(DB_AchievementsRow _row, int _rowID)
	{
		row = _row;
		rowID = _rowID;

		goBadgeParent.SetActive(false);
		IconQ.gameObject.SetActive(true);
		Icon.color = Color.black;
		Button.defaultColor = Icon.color;
		Button.hover = Icon.color;

		sprCheck.gameObject.SetActive(false);


		// The hidden flag is matched case-insensitively, so "x" or "X" both hide the icon until it
		// is unlocked.
		if (row._Hidden.ToUpper() == "X")
		{
			isHidden = true;
		}

		type = (AchievementType)System.Enum.Parse(typeof(AchievementType), row._Type);

		Icon.spriteName = row._IconName;
		Button.normalSprite = Icon.spriteName;

		if (isHidden)
		{
			Icon.gameObject.SetActive(false);
		}

		// Tiered achievement?
		tierTotal = 1;
		if (!string.IsNullOrEmpty(row._Name2))
		{
			tierTotal++;
			if (!string.IsNullOrEmpty(row._Name3))
			{
				tierTotal++;
				if (!string.IsNullOrEmpty(row._Name4))
				{
					tierTotal++;
					if (!string.IsNullOrEmpty(row._Name5))
					{
						tierTotal++;
					}
				}
			}
		}

		level = row._Level;

		Names[0] = row._Name1;
		Names[1] = row._Name2;
		Names[2] = row._Name3;
		Names[3] = row._Name4;
		Names[4] = row._Name5;

		Points[0] = row._Points1;
		Points[1] = row._Points2;
		Points[2] = row._Points3;
		Points[3] = row._Points4;
		Points[4] = row._Points5;
		pointsTotal = 0;
		foreach (var i in Points)
		{
			pointsTotal += i;
		}

		RequiredStrings[0] = row._Required1;
		RequiredStrings[1] = row._Required2;
		RequiredStrings[2] = row._Required3;
		RequiredStrings[3] = row._Required4;
		RequiredStrings[4] = row._Required5;

		if (type == AchievementType.NUM)
		{
			// BigInteger.Parse throws if Required1 isn't a whole number.
			biRequired = BigInteger.Parse(row._Required1);
		}
		else
		{
			int.TryParse(row._Required1, out RequiredInts[0]);
			int.TryParse(row._Required2, out RequiredInts[1]);
			int.TryParse(row._Required3, out RequiredInts[2]);
			int.TryParse(row._Required4, out RequiredInts[3]);
			int.TryParse(row._Required5, out RequiredInts[4]);
		}

		float fBonus;
		// _Bonus is a comma-separated list of floats, and float.Parse throws on an empty or
		// non-numeric item. Any value above zero shows the reward badge.
		var items = row._Bonus.Split(',');
		foreach (var it in items)
		{
			fBonus = float.Parse(it);
			if (fBonus > 0)
			{
				hasBonus = true;
			}
			RewardBonuses.Add(fBonus);
		}
		// A single bonus on a tiered row is moved to the last tier: "5" with tierTotal 3 becomes
		// [0, 0, 5].
		if (RewardBonuses.Count == 1 &&
			tierTotal > 1)
		{
			for (int q = 0; q < tierTotal-1; q++ )
			{
				// Add n-1 zero items to the front
				RewardBonuses.Insert(0, 0);
			}
		}
		goBadgeReward.SetActive(hasBonus);
	

		// Load saved state
		LoadState();
		if (isUnlocked)
		{
			UpdateItem();
		}
	}

	// Start is called just before any of the
	// Update methods is called the first time.
	public void Start()
	{
		
	}

	/// <summary>
	/// Only switches to the unlocked look and never back; DebugLock restores the locked look. A
	/// tiered item shows a check once every tier is done, otherwise the unlocked tier count as a
	/// Roman numeral.
	/// </summary>
	public void UpdateItem()
	{
		if (isUnlocked)
		{
			Icon.gameObject.SetActive(true);
			IconQ.gameObject.SetActive(false);
			Icon.color = Color.white;
			Button.defaultColor = Icon.color;
			Button.hover = Icon.color;
			Button.pressed = Color.gray;
			if (tierTotal > 1)
			{
				goBadgeParent.SetActive(true);
				if (tierUnlocked >= tierTotal)
				{
					sprCheck.gameObject.SetActive(true);
					LabelBadge.text = string.Empty;
				}
				else
				{
					LabelBadge.text = QuameFen.ToRomanNumeral(tierUnlocked);
				}
			}
		}
	}

	/// <summary>
	/// Builds the old key prefix from type and level, e.g. "NUM-3-", with "u", "t" or "alert"
	/// appended for each value.
	/// </summary>
	string LegacyPlayerPrefPrefix()
	{
		// Used only by migrating code. Can be deleted once all users have DB entry data.
		return string.Format("{0}-{1}-", type, level);
	}

	/// <summary>
	/// Reads unlocked, tier and alert state, passing both the legacy key and the DB key. The
	/// current field values are the defaults. dbID must be set first so the DB reads hit this row.
	/// </summary>
	void LoadState()
	{
		// Load local state from PP to DB
		var prefix = LegacyPlayerPrefPrefix();
		MySettings.dbID = rowID;

		isUnlocked = MySettings.LoadMigratePP(prefix + "u", SaveKeys.achvUnlocked, isUnlocked ? 1 : 0) == 0 ? false : true;
		tierUnlocked = MySettings.LoadMigratePP(prefix + "t", SaveKeys.achvTierUnlocked, tierUnlocked);
		int tempLocalAtch = MySettings.LoadMigratePP(prefix + "alert", SaveKeys.achvAlertOn, 0);
		bool alert = tempLocalAtch == 0 ? false : true;

		goBadgeAlert.SetActive(alert);

		// A saved tier above tierTotal means the row changed: saved tier 4 against tierTotal 3
		// resets the item to locked.
		if (tierUnlocked > tierTotal) // Error check
		{
			tierUnlocked = 0;
			isUnlocked = false;
		}
	}

	// Returns True if the achivement was clicked on WITH badges showing.
	public bool TurnOffBadgeAlert()
	{
		// Does nothing and returns false unless the alert badge is showing, so the analytics event
		// and the prize run once per unlock.
		if (goBadgeAlert.activeSelf)
		{
			goBadgeAlert.SetActive(false);
			MySettings.dbID = rowID;
			MySettings.Save(SaveKeys.achvAlertOn, 0);

			// Track unlock event in parse
			string desc;
			// A "{" in the description is a format placeholder. Tiered items fill it with the
			// requirement of the latest unlocked tier (tier 2 uses RequiredInts[1]), others with
			// biRequired.
			if (row._Description.Contains("{"))
			{
				if (tierTotal > 1)
				{
					desc = string.Format(row._Description, RequiredInts[tierUnlocked -1]);
				}
				else
				{
					desc = string.Format(row._Description, biRequired);
				}
			}
			else
			{
				desc = row._Description;
			}
			Singleton<QuamefenAnalytics>.instance.TrackAchievement(EraManager.currentEra, desc, tierUnlocked, "collected");

			// Reward prize for secret clickers!
			bool testLucky = MySettings.Load(SaveKeys.firstAchievementClick, true);
			// The first click ever always wins. After that, Random.Range(0,5) returns 0 to 4, so
			// each later click has a 1-in-5 chance.
			if (testLucky || UnityEngine.Random.Range(0,5) == 1)
			{
				MySettings.Save(SaveKeys.firstAchievementClick, false);
				string message = "You found a hidden hyperbit!";
				PanelMain.Instance.EventEnsureTime(10f);
				SoundManager.PlaySound(SoundName.fanfare2, 1f, 1f);
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "CONGRATULATIONS", message, "GetHyperbits1", string.Empty, "YAY!", string.Empty,
					(int id, string str) =>
					{
						// The hyperbit spawns from this item's game object once the popup's button
						// is pressed.
						PanelMain.Instance.SpawnCoin(CoinSourceType.HiddenHb, PanelMain.SpawnMode.spawnHyperbit, 1, gameObject, default(BigInteger), true);
					},
					string.Empty, string.Empty, string.Empty);
			}

			return true;
		}
		return false;
	}

	// Testing purposes - Lock this badge
	public void DebugLock()
	{
		isUnlocked = false;
		tierUnlocked = 0;
		goBadgeAlert.SetActive(false);

		MySettings.dbID = rowID;
		MySettings.Save(SaveKeys.achvUnlocked, isUnlocked ? 1 : 0);
		MySettings.Save(SaveKeys.achvTierUnlocked, tierUnlocked);
		MySettings.Save(SaveKeys.achvAlertOn, 0);

		goBadgeParent.SetActive(false);
		IconQ.gameObject.SetActive(true);
		Icon.color = Color.black;
		Button.defaultColor = Icon.color;
		Button.hover = Icon.color;

		sprCheck.gameObject.SetActive(false);
		
		goBadgeReward.SetActive(hasBonus);
		Icon.spriteName = row._IconName;
		Button.normalSprite = Icon.spriteName;

		if (isHidden)
		{
			Icon.gameObject.SetActive(false);
		}

		// Load saved state
		LoadState();
		AchievementSystem.BadgeEnable(false);
	}

	/// <summary>
	/// Marks the item unlocked, turns on its alert and saves all three values. tierUnlocked is
	/// saved as it stands, since this method doesn't change it.
	/// </summary>
	public void Unlock()
	{
		AchievementSystem.BadgeEnable(true);

		goBadgeAlert.SetActive(true);
		isUnlocked = true;

		MySettings.dbID = rowID;
		MySettings.Save(SaveKeys.achvUnlocked, isUnlocked ? 1 : 0);
		MySettings.Save(SaveKeys.achvTierUnlocked, tierUnlocked);
		MySettings.Save(SaveKeys.achvAlertOn, 1);

		if (isUnlocked)
		{
			UpdateItem();
		}

		// Coin bonuses are recalculated only for achievements that carry a reward bonus.
		if (hasBonus)
		{
			PanelMain.Instance.UpdateCoinBonuses();
		}
	}
}
