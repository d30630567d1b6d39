/*
 * Shows one hyperbit purchase bundle. SetItem maps the type to its SKU, amount, icon and
 * bonus-percent text, and adds a pet note to bundles of 350 or more. The price reads "N/A" until
 * SetPrice supplies the store's price.
 */
using UnityEngine;

public class MenuItemStoreHyperbits : MenuItemBase
{
	public UILabel LabelPrice;
	public UILabel LabelValue;
	public UILabel LabelDesc;
	public UISprite SpriteBBotSpecial;

	[System.NonSerialized]
	public int Hyperbits;
	/// <summary>
	/// Serialized, but each case in SetItem overwrites it.
	/// </summary>
	public int PercentMore;
	[System.NonSerialized]
	public StoreHyberbitItem type;
	[System.NonSerialized]
	public IAPsku sku;

	public void SetItem(StoreHyberbitItem _type)
	{
		type = _type;
		// The highlight banner is shown only for the most-popular and best-value bundles.
		LabelValue.gameObject.SetActive(false);
		switch (type)
		{
			case StoreHyberbitItem.Hb50:
				{
					sku = IAPsku.Sku_Hb50;
					Hyperbits = 50;
					Icon.spriteName = "Icon_BuyHB1";
					PercentMore = 0;
					break;
				}
			case StoreHyberbitItem.Hb150:
				{
					sku = IAPsku.Sku_Hb150;
					Hyperbits = 150;
					Icon.spriteName = "Icon_BuyHB2";
					PercentMore = 19;
					break;
				}
			case StoreHyberbitItem.Hb350:
				{
					LabelValue.gameObject.SetActive(true);
					LabelValue.text = "MOST POPULAR";
					sku = IAPsku.Sku_Hb350;
					Hyperbits = 350;
					Icon.spriteName = "Icon_BuyHB3";
					PercentMore = 39;
					break;
				}
			case StoreHyberbitItem.Hb1000:
				{
					sku = IAPsku.Sku_Hb1000;
					Hyperbits = 1000;
					Icon.spriteName = "Icon_BuyHB4";
					PercentMore = 59;
					break;
				}
			case StoreHyberbitItem.Hb2200:
				{
					sku = IAPsku.Sku_Hb2200;
					Hyperbits = 2200;
					Icon.spriteName = "Icon_BuyHB5";
					PercentMore = 79;
					break;
				}
			case StoreHyberbitItem.Hb5000:
				{
					LabelValue.gameObject.SetActive(true);
					LabelValue.text = "BEST VALUE";
					sku = IAPsku.Sku_Hb5000;
					Hyperbits = 5000;
					Icon.spriteName = "Icon_BuyHB6";
					PercentMore = 99;
					break;
				}
		}
		this.LabelPrice.text = "N/A";
		this.Name.text = string.Format("{0} Hb", Hyperbits);
		// The base bundle has 0 percent, so its description stays blank.
		if (PercentMore > 0)
		{
			this.LabelDesc.text = string.Format("{0}% More Hb", PercentMore);
		}
		else
		{
			this.LabelDesc.text = string.Empty;
		}
		// Showing off pet!
		if (Hyperbits >= 350)
		{
			this.SpriteBBotSpecial.gameObject.SetActive(true);
			this.LabelDesc.text += "\nIncludes Bling Bot Pet!";
		}
		else
		{
			this.SpriteBBotSpecial.gameObject.SetActive(false);
		}

		this.Icon.MakePixelPerfect();
	}

    // Called on ready
    public void SetPrice(string price)
    {
        this.LabelPrice.text = price;
    }
	
}
