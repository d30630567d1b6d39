/*
 * Shows one room-store item that can be bought with hyperbits or a real-money SKU. SetItem fills
 * name, cost, SKU and icon for the type. SetPrice stores the store price and redraws. UpdateItem
 * switches the item to its owned look once the purchase flag is set.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using System.Numerics;

// Refactored into editor prefabs
public class MenuItemStoreRoom : MenuItemBase
{
	// Prefab
	public UILabel LabelPrice;
	public UILabel LabelPriceHb;
	public GameObject goButtonPrice;
	public GameObject goButtonHb;
    public UILabel LabelName2;

	// Instance
	[System.NonSerialized]
	public StoreRoomItem type;
	[System.NonSerialized]
	public int Hyperbits;
	[System.NonSerialized]
	public float Price;
	[System.NonSerialized]
    public bool isOwned;
    [System.NonSerialized]
    public IAPsku sku;
    /// <summary>
    /// Price shown until SetPrice supplies the store's formatted price.
    /// </summary>
    string PriceString = "N/A";


	public void SetItem(StoreRoomItem _type)
	{
		type = _type;
        LabelName2.text = string.Empty;

		switch (type)
		{
			case StoreRoomItem.Cat:
				{
					this.Name.text = "Adopt a Cat";
					Hyperbits = 50;
                    sku = IAPsku.Sku_Cat;
					Icon.spriteName = "IconStore_Cat";
                    LabelName2.text = "+5% Permanent Bonus";
					break;
				}
		}
		this.Icon.MakePixelPerfect();

		if (Hyperbits > 0)
		{
            LabelPriceHb.text = Hyperbits.ToString();
        }
        LabelPrice.text = PriceString;

        UpdateItem();
	}

    // Called on ready
    public void SetPrice(string price)
    {
        PriceString = price;
        UpdateItem();
    }

    public void UpdateItem()
    {
        switch (type)
        {
            case StoreRoomItem.Cat:
                {
                    var buyupgrade = AppUpgrades.Instance.LookupMenuItem(AppUpgrades.ExternalItemType.cat);

                    // Once owned, the hyperbit button is hidden, the price button moves into its
                    // place and the matching upgrade is unlocked. The price label shows that
                    // upgrade's isActive flag as "True" or "False".
                    if (PanelMain.Instance._IAPCat)
                    {
                        goButtonHb.SetActive(false);
                        isOwned = true;
                        goButtonPrice.transform.localPosition = new Vector3(0, -23, 0);
                        if (buyupgrade != null)
                        {
                            buyupgrade.isUnlocked = true;
                            LabelPrice.text = string.Format("{0}", buyupgrade.isActive);
                        }
                    }
                    else
                    {
                        LabelPrice.text = this.PriceString;
                    }
                    break;
                }
        }
    }
}
