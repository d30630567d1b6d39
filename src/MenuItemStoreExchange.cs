/*
 * Shows one store entry that trades hyperbits for coins. SetItem fixes the bundle size, bonus
 * multiplier and icon for the type. UpdateItem works out the coin value from the current
 * conversion rate, both on OnEnable and on request.
 */
using System.Numerics;
using BigNum2;
using UnityEngine;

// Refactored into editor prefabs
public class MenuItemStoreExchange : MenuItemBase
{
	// Prefab
	public UILabel LabelPriceHb;
    public UILabel LabelValue;

	// Instance
	[System.NonSerialized]
	public StoreExchangeItem type;
	[System.NonSerialized]
	public int Hyperbits;
	[System.NonSerialized]
	public BigInteger biValue;
	/// <summary>
	/// Multiplier on the coin value, from 0.5 for one hyperbit up to 3 for a hundred.
	/// </summary>
	float fPercentBonus = 1;

	public void SetItem(StoreExchangeItem _type)
	{
		type = _type;
		LabelValue.gameObject.SetActive(false);

		switch (type)
		{
			case StoreExchangeItem.Hb1:
				{
					fPercentBonus = 0.5f;
					Hyperbits = 1;
                    Icon.spriteName = "ExchangeCoin1";
					break;
				}
			case StoreExchangeItem.Hb5:
				{
					fPercentBonus = 1f;
					Hyperbits = 5;
					Icon.spriteName = "ExchangeCoin2";

					break;
				}
			case StoreExchangeItem.Hb10:
				{
					fPercentBonus = 1.5f;
					Hyperbits = 10;
					Icon.spriteName = "ExchangeCoin2";

					break;
				}
			case StoreExchangeItem.Hb25:
				{
					fPercentBonus = 2f;
					Hyperbits = 25;
					Icon.spriteName = "ExchangeCoin3";

					break;
				}
			case StoreExchangeItem.Hb50:
				{
					fPercentBonus = 2.5f;
					Hyperbits = 50;
					Icon.spriteName = "ExchangeCoin3";
					break;
				}
			case StoreExchangeItem.Hb100:
				{
					fPercentBonus = 3;
					LabelValue.gameObject.SetActive(true);
					Hyperbits = 100;
					Icon.spriteName = "ExchangeCoin4";
					break;
				}
		}
		this.LabelPriceHb.text = Hyperbits.ToString();
		this.Icon.MakePixelPerfect();
	}

	public void OnEnable()
	{
		// Items whose type is still Null are skipped, so no value is worked out before SetItem.
		if (type != StoreExchangeItem.Null)
		{
			UpdateItem();
		}
	}

	/// <summary>
	/// Value is rate times hyperbits times multiplier, rounded to three digits: a rate of 1000 with
	/// Hb10 and 1.5 gives 15000. It is capped at the game's largest number and labelled MAX.
	/// </summary>
	public void UpdateItem()
	{
		var pricePerHb = PanelMain.Instance.GetHyperbitBTCConversion();
		biValue = pricePerHb * (BigInteger)Hyperbits;
        biValue = BF.ToBigInt(BF.FromBigInt(biValue) * BF.num(fPercentBonus));
		biValue = QuameFen.RoundTo3DigitValue(biValue);

        if (biValue >= PanelMain.Instance._biBiggestNumberInGame)
        {
            biValue = PanelMain.Instance._biBiggestNumberInGame;
            this.Name.text = string.Format("{0}\nMAX", QuameFen.SizeSuffixBig(biValue));
        }
        else
        {
            this.Name.text = string.Format("{0}", QuameFen.SizeSuffixBig(biValue));
        }
	}
}
