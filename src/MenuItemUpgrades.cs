/*
 * Drives one row of the room-upgrade, pet and event store lists, each row bound to an
 * UpgradeEntry. SetEntry links the row to its entry, picks the icon, marks decor and pet slots as
 * hideable, maps the slot to a display category and then calls UpdateItem. UpdateItem gives the
 * row one of three looks: a section header, a locked item, or an unlocked item whose button reads
 * SWITCH, SHOW, HIDE or ACTIVE. For unlock-reward rows it also overwrites the description with the
 * coin bonus. Both methods read storeType and isUnlockItem, so these must be set before SetEntry.
 */
using UnityEngine;

public class MenuItemUpgrades : MenuItemBase
{
	/// <summary>
	/// RoomItemType names the category shown in an unlocked item's description; other stands for a
	/// generic "Room Item".
	/// </summary>
	public enum RoomItemType { other, Room, Desk, Computer, Pet, PetBed }
	/// <summary>
	/// StoreType decides how locked items are described, whether they can be bought, and how header
	/// rows are labelled.
	/// </summary>
	public enum StoreType { other, Pet, Event, SpecialEvent }
	
	[System.NonSerialized]
	public UpgradeEntry  ue;
	public UILabel       Version;
	
	public UIButton      ButtonSwitch;
	public UILabel       LabelButton;

	public GameObject    ButtonHBParent;
	public UILabel       LabelHB;
	public UIButton      ButtonHB;

	public UILabel       LabelUnlockNow;
	
	public GameObject    ButtonParent;

	/// <summary>
	/// For header entries, HeaderParent is shown and ButtonParent, Name, Icon and Version are
	/// hidden.
	/// </summary>
	public GameObject    HeaderParent;
	public UILabel       LabelHeader;
	public UILabel       LabelHeaderInfo;

	[System.NonSerialized]
	public bool isUnlockItem;
	[System.NonSerialized]
	public RoomItemType riType = RoomItemType.other;
	[System.NonSerialized]
	public StoreType storeType = StoreType.other;

	/// <summary>
	/// Binds the row to an entry and then runs UpdateItem, so storeType must already be set for the
	/// pet icon scaling and the store-specific text.
	/// </summary>
	public void SetEntry(UpgradeEntry _ue)
	{
		ue = _ue;
		// The Contains check keeps a repeated SetEntry from adding this row to the entry twice.
		if (!ue.menuItems.Contains(this)) 
			 ue.menuItems.Add(this);

		if (ue.slot == UpgradeSlot.ResetStart)
		{
			if (EraManager.currentEra == GameEra.Modern)
			{
				Icon.spriteName = "Achiev-FirstRoom";
			}
			else 
			{
				// Non-Modern eras build the starting-room sprite from the era's number: an era
				// value of 2 gives "IU_Era2_StartingRoom".
				Icon.spriteName = string.Format("IU_Era{0}_StartingRoom", (int)(EraManager.currentEra));
			}
		}
		else
		{
			Icon.spriteName = ue.icon;
		}

		if (storeType == StoreType.Pet)
		{
			// Pet store icons are set to native pixel size first and then doubled.
			Icon.MakePixelPerfect();
			Icon.transform.localScale = new Vector3(2f, 2f, 2f);
		}

		// Slots in neither list leave isHidable as it was.
		switch (ue.slot)
		{
			case UpgradeSlot.Poster          :
			case UpgradeSlot.PictureFrame    :
			case UpgradeSlot.Bookcase        :
			case UpgradeSlot.Lamp            :
			case UpgradeSlot.SideDesk        :
			case UpgradeSlot.Pet             : 
			case UpgradeSlot.PetBed          :
				ue.isHidable = true;
				break;

			case UpgradeSlot.DeskChair       :
			case UpgradeSlot.Computer        :
			case UpgradeSlot.Room            :
			case UpgradeSlot.ResetStart      :
				ue.isHidable = false;
				break;
		}
		
		// Only these five slots set riType; other slots keep its current value, which is other on
		// a fresh row.
		switch (ue.slot)
		{
			case UpgradeSlot.Pet        : riType = RoomItemType.Pet;       break;
			case UpgradeSlot.Computer   : riType = RoomItemType.Computer;  break;
			case UpgradeSlot.DeskChair  : riType = RoomItemType.Desk;      break;
			case UpgradeSlot.Room       : riType = RoomItemType.Room;      break;
			case UpgradeSlot.PetBed     : riType = RoomItemType.PetBed;    break;
		}

		UpdateItem();   
	}

	public void UpdateItem()
	{
		// Name is written first, since the pet store branch later prefixes it with a grey colour
		// tag.
		Name.text = string.Format("{0}", ue.name);

		// Header rows return early, so the isUnlockItem block below never runs for them.
		if (ue.isHeaderItem)
		{
			Version.gameObject.SetActive(false);
			Name.gameObject.SetActive(false);
			Icon.gameObject.SetActive(false);
			ButtonParent.gameObject.SetActive(false);
			HeaderParent.gameObject.SetActive(true);
			LabelHeader.text = ue.name;
			if (storeType == StoreType.SpecialEvent)
			{
				LabelHeaderInfo.text = "Exclusive Bundle Items";
			}
			else
			{
				// A header whose level matches the current event id is labelled Current Event; any
				// other is labelled Prior Event.
				if (ue.level == (int) AppStoreEvents._CurrentEventID)
				{
					LabelHeaderInfo.text = "Current Event";
				}
				else
				{
					LabelHeaderInfo.text = "Prior Event";
				}
			}
			return;
		}
		else if (!ue.isUnlocked)
		{
			// Locked rows start with a disabled grey button; HandlePurchasableEventItem,
			// HandlePetStore or the unlocked branch can re-enable it.
			LabelButton.text              = "LOCKED";
			ButtonSwitch.normalSprite     = "Button-Gray";
			ButtonSwitch.disabledColor    = Color.white;
			ButtonSwitch.isEnabled        = false;
			Icon.color                    = Color.gray;
			
			switch (storeType)
			{
				case StoreType.SpecialEvent : 
					break;
					
				case StoreType.Event :
					// Items from past events become buyable for the flat GameVars.HbEventItemCost;
					// a locked item from the current event shows its row text instead.
					if (ue.level != (int) AppStoreEvents._CurrentEventID)
					{
						HandlePurchasableEventItem();
					}
					else
					{
						Version.text = string.Format("[AAAAAA]{0}", ue.row._Text1);
					}
					break;

				case StoreType.Pet :
				case StoreType.other:
					// The colour tag is NGUI markup; a versionUnlock of 2 reads "Unlocks
					// at\nBitMiner v.2.0".
					Version.text              = string.Format("[034665FF]Unlocks at\nBitMiner v.{0:0.0}", ue.versionUnlock);
					break;
			}
			if (storeType == StoreType.SpecialEvent)
			{
				Version.text = string.Format("[AAAAAA]{0}", ue.row._Text1);
			}
		}
		else
		{
			Icon.color = Color.white;
			ButtonSwitch.normalSprite = "Button-Green";
			ButtonSwitch.isEnabled = true;

			// LabelHB is checked for null here, whereas the pet and event helpers use it directly.
			if (LabelHB != null) LabelHB.gameObject.SetActive(false);
			LabelButton.gameObject.SetActive(true);
			string roomItemType = "Room Item";
			
			if (riType != RoomItemType.other)
			{
				// Turns the enum name into the display text, so PetBed reads "Pet Bed".
				roomItemType = riType.ToString().Replace("PetBed", "Pet Bed");
			}
			
			if (ue.slot == UpgradeSlot.ResetStart) roomItemType = string.Empty;

			string color = "[595959FF]";
			if (storeType == StoreType.Event || storeType == StoreType.SpecialEvent)
				color = "[AAAAAA]";
			
			Version.text = string.Format("{0}{1}\n", color, roomItemType);

			// An inactive item offers SHOW if it is hidden or a pet bed, otherwise SWITCH. An
			// active hideable item offers HIDE. An active item that cannot be hidden shows a
			// greyed ACTIVE.
			if (!ue.isActive)
			{
				ButtonSwitch.defaultColor = Color.white;
				if (ue.isHidden || ue.slot == UpgradeSlot.PetBed)  LabelButton.text = "SHOW";
				else                                               LabelButton.text = "SWITCH";
			}
			else if (ue.isHidable)
			{
				ButtonSwitch.defaultColor = Color.white;
				LabelButton.text = "HIDE";
			}
			else
			{
				ButtonSwitch.defaultColor = new Color32(210, 210, 210, 255); // gray
				LabelButton.text = "ACTIVE";
			}
		}

		if (isUnlockItem)
		{
			string unlockItemType = "Room Item";
			if (riType != RoomItemType.other)
			{
				unlockItemType = riType.ToString();
			}
			
			// Pet store rows get their own layout; other unlock-reward rows show the category and
			// bonus while locked and "Received" once unlocked.
			if (storeType == StoreType.Pet)
			{
				HandlePetStore();
			}
			else if (!ue.isUnlocked)
			{
				Name.gameObject.SetActive(false);
				Version.text  = string.Format("[cccccc]{0}\n\n[ffff00]+{1}% Coin Bonus", unlockItemType, ue.unlockBonus);
			}
			else
			{
				Name.gameObject.SetActive(true);
				Version.text  = string.Format("[cccccc]Received:\n+{0}% Coin Bonus", ue.unlockBonus);
			}
		}
	}

	/// <summary>
	/// Lays out a pet store row. Unlocked pets with a nonzero bonus show it as received. Locked
	/// pets with a hyperbit cost above zero, other than 5000, get an enabled green button showing
	/// that cost; any other locked pet is greyed out and shows its row text.
	/// </summary>
	void HandlePetStore()
	{
		Name.gameObject.SetActive(true);
		Version.text = string.Empty;
		LabelHB.gameObject.SetActive(false);
		LabelButton.gameObject.SetActive(true);

		if (ue.unlockBonus != 0 && ue.isUnlocked)
		{
			Version.text = string.Format("[cccccc]Received:\n+{0}% Coin Bonus", ue.unlockBonus);
		}
		if (!ue.isUnlocked)
		{
			if (ue.row._HbCost > 0 && ue.row._HbCost != 5000)
			{
				Icon.color = Color.white;
				LabelHB.gameObject.SetActive(true);
				LabelButton.gameObject.SetActive(false);
				LabelHB.text = string.Format("{0}", ue.row._HbCost);
				
				ButtonSwitch.normalSprite = "Button-Green";
				ButtonSwitch.isEnabled = true;
				
				Version.text = string.Format("[ffff00]+{0}% Coin Bonus", ue.unlockBonus);
			}
			else
			{
				Name.text = "[cccccc]" + Name.text;
				Version.text = string.Format("[cccccc]{0}", ue.row._Text1);
			}
		}
	}

	/// <summary>
	/// Makes a locked past-event item buyable: it shows the flat event hyperbit cost and enables
	/// the green button.
	/// </summary>
	void HandlePurchasableEventItem()
	{
		Name.gameObject.SetActive(true);
		Version.text = string.Empty;
		
		Icon.color = Color.white;
		LabelHB.gameObject.SetActive(true);
		LabelButton.gameObject.SetActive(false);
		LabelHB.text = string.Format("{0}", GameVars.HbEventItemCost);
		
		ButtonSwitch.normalSprite = "Button-Green";
		ButtonSwitch.isEnabled = true;
	}

	/// <summary>
	/// Same layout as HandlePurchasableEventItem, but the cost shown is the entry row's own _HbCost
	/// instead of the flat event cost.
	/// </summary>
	void HandlePurchasableSpecialEventItem()
	{
		Name.gameObject.SetActive(true);
		Version.text = string.Empty;
		
		Icon.color = Color.white;
		LabelHB.gameObject.SetActive(true);
		LabelButton.gameObject.SetActive(false);
		LabelHB.text = string.Format("{0}", ue.row._HbCost);
		
		ButtonSwitch.normalSprite = "Button-Green";
		ButtonSwitch.isEnabled = true;
	}

	public void Click_BuyHB()
	{
		PopupWindow.Instance.ShowDebugNotImplemented();
	}
}
