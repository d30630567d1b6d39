/*
 * Shows one paid character-store item. SetItem sets the hyperbit cost for the type and fills the
 * price labels; a price label is written only when its amount is positive.
 */
using System.Numerics;
using UnityEngine;

public class MenuItemStoreChar : MenuItemBase
{
	// Prefab
	public UILabel LabelPrice;
	public UILabel LabelPriceHb;
	public GameObject goButtonPrice;
	public GameObject goButtonHb;
    public UILabel LabelName2;

	// Instance
	[System.NonSerialized]
    public StoreCharItem type;
	[System.NonSerialized]
	public int Hyperbits;
	[System.NonSerialized]
	public float Price;
	[System.NonSerialized]
	public bool isOwned;

	public void SetItem(StoreCharItem _type)
	{
		type = _type;
        LabelName2.text = string.Empty;

		switch (type)
		{
            case StoreCharItem.CustomizeChar:
			    {
                    Hyperbits = GameVars.HbCostAvatarChange;
				    break;
			    }
		}
		this.Icon.MakePixelPerfect();

		if (Hyperbits > 0)
		{
			LabelPriceHb.text = Hyperbits.ToString();
		}
		if (Price > 0)
		{
			LabelPrice.text = string.Format("${0}", Price);
		}

		UpdateItem();
	}

	public void UpdateItem()
	{
		switch (type)
		{
			case StoreCharItem.CustomizeChar:
			    {
				    break;
			    }
		}
	}

}
