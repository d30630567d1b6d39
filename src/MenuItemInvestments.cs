/*
 * Shows one investment in the investments table: its name and earnings, price, quantity toward the
 * next achievement tier, a progress bar, and the per-unit value with the current bonus applied.
 * SetEntry links the item and its InvestmentEntry both ways. UpdateItem redraws after purchases,
 * and UpdateBonus refreshes the figures every second. SetAvailable gates clicks.
 */
using UnityEngine;
using System.Numerics;
using BigNum2;

public class MenuItemInvestments : MenuItemBase
{
	[System.NonSerialized]
	public InvestmentEntry ie;
	public UILabel Qty;
	public UILabel Price;
	public UILabel Value;
	public UISprite FgFill;
	public UISprite priceTagIcon;
	public Color[] priceTagColors = new Color[2];
	/// <summary>
	/// Written on each bonus update but never read back here.
	/// </summary>
	double lastBonusRun = 0;
	bool canClick = false;
	/// <summary>
	/// Suppresses the purchase particle on the first UpdateItem, which comes from SetEntry rather
	/// than from a purchase.
	/// </summary>
	bool firstRun = true;

	// Called from the table
	public void SetEntry(InvestmentEntry _ie)
	{
		ie = _ie;
		ie.menuItem = this;
		Icon.spriteName = ie.icon;
		UpdateItem();
	}

	// Called when buying more etc
	public void UpdateItem()
	{
		if (ie.qty > 0)
		{
			Name.text = string.Format("{0}\n[sup][00FF00]{1}/sec", ie.name, QuameFen.SizeSuffixBig(ie.value * ie.qty));
		}
		else
		{
			Name.text = string.Format("{0}\n", ie.name);
		}
		if (!firstRun)
		{
			// The purchase particle is placed at the pointer, converted through the first camera.
			var screenPos = Camera.allCameras[0].ScreenToWorldPoint(Input.mousePosition);
			PanelMain.Instance.ParticleCoinBuy(screenPos);
		}
		else
		{
			firstRun = false;
		}

		if (ie.qty >= GameVars.MaxInvestmentQty)
		{
			Price.text = "MAX";
		}
		else
		{
			
			Price.text = QuameFen.SizeSuffixBig(ie.price);
		}
		// UpdateBonus then rewrites the name line with the bonus-adjusted total when qty is above
		// zero.
		UpdateBonus();

		// Crop item visually
		if (ie.qty == 0)
		{
			Icon.color = Color.grey;
		}
		else
		{
			Icon.color = Color.white;
		}
	}

	// Called every second when visible
	public void UpdateBonus()
	{
		if (AchievementSystem.Instance != null)
		{
			// Checks for a new unlock first so the tier numbers below include any tier just
			// reached.
			AchievementSystem.Instance.CheckUnlockInvestAchievement(ie);
		}
		// Tier progress needs the achievement system; without it only the quantity is shown.
		if (AchievementSystem.Instance == null)
		{
			Qty.text = string.Format("{0}", ie.qty);
		}
		else if (AchievementSystem.Instance.IsInvestAtMax(ie))
		{
			Qty.text = string.Format("{0}", ie.qty);
			FgFill.fillAmount = 1;
		}
		else
		{
			Qty.text = string.Format("{0}/{1}", ie.qty, AchievementSystem.Instance.GetInvestNumberForNextTier(ie));

			// Livebar effect
			if (ie.qty == 0)
			{
				FgFill.fillAmount = 0;
			}
			else
			{
				var lastTier = AchievementSystem.Instance.GetInvestNumberForLastTier(ie);
				// Fill shows progress from the last tier to the next: last 10, next 25, qty 16
				// gives 6/15 = 0.4.
				FgFill.fillAmount = (float)(ie.qty - lastTier) / (float)(AchievementSystem.Instance.GetInvestNumberForNextTier(ie) - lastTier);
			}
		}

		// Asset value
		var _tempExtraBonus = PanelMain.Instance._lastBonusLogged;
		lastBonusRun = _tempExtraBonus;
		var bHpS = ie.value;
		var bCoin = (ie.value * ie.qty);
		// A logged bonus of 1 or below leaves the raw values. Above 1 both are scaled through BF
		// and rounded to three significant digits.
		if (_tempExtraBonus > 1)
		{
			var pnSeconds = BF.FromBigInt(ie.value);
			bHpS = BF.ToBigInt(pnSeconds * BF.num(_tempExtraBonus));
			bHpS = QuameFen.RoundTo3DigitValue(bHpS);

			var pnSecondsQ = BF.FromBigInt(ie.value * ie.qty);
			bCoin = BF.ToBigInt(pnSecondsQ * BF.num(_tempExtraBonus));
			bCoin = QuameFen.RoundTo3DigitValue(bCoin);
		}
		if (ie.qty > 0)
		{
			Name.text = string.Format("{0}\n[sup][00FF00]{1}/sec", ie.name, QuameFen.SizeSuffixBig(bCoin));
		}
		Value.text = string.Format("+{0}/sec", QuameFen.SizeSuffixBig(bHpS));
    }
	/// <summary>
	/// Clicks pass through only after SetAvailable(true).
	/// </summary>
	public override void Clicked()
	{
		if (canClick)
		{
			base.Clicked();
		}
	}

	public void SetAvailable(bool state)
	{
		canClick = state;
		if (state)
		{
			priceTagIcon.color = priceTagColors[0];
		}
		else
		{
			priceTagIcon.color = priceTagColors[1];
		}
	}
}
