/*
 * Runs the room-upgrade phone app. It lists the unlockable room items for the current era, decides
 * which upgrade entry fills each room slot, and builds, tweens and destroys the room GameObjects
 * described by each entry's JSON. InitRoom picks at most one entry per slot and passes it to
 * SwitchItem in init mode. Later clicks also go through SwitchItem, which builds the view and
 * reads its trigger tables, then hands off to SwitchSlot to mark the entry active, save it and
 * animate the swap. Slot state lives in _lUpgradeSlots and on the UpgradeEntry objects shared with
 * the game database. The app also shows the software-version upgrade panel, sells auto-miner
 * levels and announces items that a new version unlocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using BigNum2;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using UnityEngine.Purchasing;
using Holoville.HOTween;
using MyMiniJSON;

public class AppUpgrades : AppBase
{
	#region Variables
	/// <summary>
	/// Template row that is cloned for every menu entry; it is only switched on while
	/// CreateItemList is cloning.
	/// </summary>
	public GameObject goMenuItem;
	public UIGrid gridMenu;
	public GameObject goBMPriceParent;
	public UILabel labelBMName, labelBMPrice, labelBMValue, labelBMEarning;
	public UILabel labelBMUpgradeButton;
	public UILabel labelAutoMiner;
	public GameObject goUpgradeButton, goAutoMinerButton;
	public UIButton upgradeButton;
	public UIPanel FullView;
	public UISprite FullViewBG;
	public UILabel labelFVTitle;
	public UILabel labelFVLevel;
	public UILabel labelFVLevelCost;
	public UILabel labelFVButtonUpgrade;
	public UILabel labelColumn1, labelUnlockedUpgrade;
	public UISprite sprFVIcon;
	public GameObject goFVButtonUpgrade;
	public UISprite sprButtonHelp;
	public UISprite sprCoinPrice;
	public GameObject RoomItemsParent;
	public GameObject PrefabRoomItem;
	public GameObject PrefabRoomEditorItem;
	public GameObject PrefabBackdrop;
	public GameObject PrefabRoomEditorGroup;

	/// <summary>
	/// Not serialized, so the scene never stores it; FullView_Show and FullView_Close set it, and
	/// the back-button handler reads it.
	/// </summary>
	[NonSerialized]
	public bool isFullViewVisible;
	/// <summary>
	/// Rows built by CreateItemList, with the synthetic reset row at index 0; OnEraChange destroys
	/// and rebuilds them, and CheckNewUnlocks walks them in this order.
	/// </summary>
	public List<MenuItemUpgrades> menuItems = new List<MenuItemUpgrades>();

	/// <summary>
	/// One RoomItemSlot for every UpgradeSlot except None and ResetStart, rebuilt by InitRoom; each
	/// ris.ue is the entry that currently owns that slot, or null when the slot is empty.
	/// </summary>
	List<RoomItemSlot> _lUpgradeSlots = new List<RoomItemSlot>();

	/// <summary>
	/// Accumulates frame time so the affordability check in Update runs about every 0.1 seconds
	/// instead of every frame.
	/// </summary>
	float updateTimer;
	/// <summary>
	/// Incremented after each successful software purchase in Click_Bitminer_Upgrade.
	/// </summary>
	public int latestVersion;

	/// <summary>
	/// LookupMenuItem maps each value to a database rowID.
	/// </summary>
	public enum ExternalItemType
	{
		none,
		cat,
	}

	public bool isOpen;
	/// <summary>
	/// Set in both Awake and Init; the static back-button handler reaches the app through it.
	/// </summary>
	public static AppUpgrades Instance;
	#endregion


	/// <summary>
	/// Row of the latest unlock, kept when the unlock popup is suppressed so that
	/// Click_UpgradeUnlocked can scroll to it.
	/// </summary>
	MenuItemUpgrades miLastUnlock;

	#region init
	void Awake()
	{
		Instance = this;
	}
	#endregion

	void Update()
	{
		// id + 1 is the index of the next version in _dbVersions, so at the last version (id + 1
		// == Count) this check is skipped and the button keeps its last state.
		if (PanelMain.Instance._softwareVersion.id + 1 < PanelMain.Instance._ControllerGameDB._dbVersions.Count)
		{
			updateTimer += UnityEngine.Time.deltaTime;
			if (updateTimer > 0.1f)
			{
				updateTimer = 0f;

				SoftwareEntry nextversion = PanelMain.Instance._ControllerGameDB._dbVersions[PanelMain.Instance._softwareVersion.id + 1];
				// The button is enabled when the player can afford the next version's price, or
				// when the debug all-free flag is set.
				if (PanelMain.Instance.BitcoinCheck(nextversion.price, true) || GameVars.Instance.DebugAllFree)
					upgradeButton.isEnabled = true;
				else
					upgradeButton.isEnabled = false;
			}
		}
	}

	#region Events
	public override void OnEnable()
	{
		base.OnEnable();
		isOpen = true;
		// Opening the app always starts with the full view hidden and the version labels
		// refreshed.
		FullView.gameObject.SetActive(false);
		UpdateSoftwareDisplay();
		labelUnlockedUpgrade.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		isOpen = false;
	}

	public void Click_HelpMain()
	{
		string msg = "View Upgrades in the Help App?";
		PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, msg, string.Empty, "NAH", string.Empty, "YES!", delegate (int btnId, string btnStr)
		{
			// Only button id 3 opens the help app; any other id does nothing here.
			if (btnId == 3)
			{
				SmartPhone.Instance.OpenExternalApp(BBAppSelection.MoreHelp, 3);
			}
		});
	}

	/// <summary>
	/// Returns true only when it used the back press to close the full view, so the caller can
	/// handle the press itself in every other case (no instance, app inactive, full view not
	/// showing).
	/// </summary>
	public static bool OnDeviceBackButtonPressed()
	{
		if (AppUpgrades.Instance == null)
			return false;
		if (!AppUpgrades.Instance.gameObject.activeSelf)
			return false;

		if (AppUpgrades.Instance.isFullViewVisible)
		{
			AppUpgrades.Instance.Click_FullView_Back();
			return true;
		}
		return false;
	}
	#endregion

	#region Item Functions
	public void ExternalSwitchEditor(UpgradeEntry ueNew)
	{
		// Editor-only path: it switches in init mode, so nothing is saved, the pop animation is
		// skipped and the old view is destroyed; it then shows a bubble describing the item.
		if (!GameVars.Instance.DebugEditorMode)
			return;

		RoomItemSlot ris = SlotGetCurrent(ueNew.slot);
		if (ris.ue == ueNew)
		{
			D.Log("Ignoring same item switch: {0}", ueNew.name);
			return;
		}

		SwitchItem(ueNew, true);

		string eraName;
		// A level of -1 is labelled as an era reinvest item, a level of -500 or lower is cast to
		// an event ID (for example -500 is formatted as EventID -500), and every other level is
		// labelled by its era.
		if (ueNew.row._Level == -1)
			eraName = string.Format("{0} Era Reinvest", (GameEra)ueNew.row._Era);
		else if (ueNew.row._Level <= -500)
			eraName = string.Format("{0} Event", (AppStoreEvents.EventID)ueNew.row._Level);
		else
			eraName = string.Format("{0} Era", (GameEra)ueNew.row._Era);

		string comment = PanelMain.Instance.ProcessGameText(ueNew.row._CharacterComment);
		if (ueNew.row._Level == 0)
			comment += "(Starting Room Item)";

		string msg = string.Format("{0}:\n{1}\n\nComment:\n{2}", eraName, ueNew.row._Name, comment);
		// Because level-0 items get the suffix, starting items always produce a bubble even when
		// they have no character comment.
		if (!string.IsNullOrEmpty(comment))
			SpeechBubble.Show(msg);
	}

	/// <summary>
	/// Switches the looked-up entry through the normal saved and animated path, and does nothing
	/// when the lookup fails.
	/// </summary>
	public void ExternalSwitchOld(ExternalItemType type)
	{
		UpgradeEntry ue = LookupMenuItem(type);
		if (ue == null)
			return;

		SwitchItem(ue);
	}

	public UpgradeEntry LookupMenuItem(ExternalItemType type)
	{
		// With type none, levelNum stays -1, so only an entry whose rowID is -1 could match; the
		// cat type searches for rowID 62.
		int levelNum = -1;
		switch(type)
		{
			case ExternalItemType.cat: levelNum = 62; break;
		}

		var lUpgradeDB = PanelMain.Instance._ControllerGameDB._dbUpgrade;
		foreach (var ueDB in lUpgradeDB)
		{
			if (ueDB.rowID == levelNum)
				return ueDB;
		}
		UnityEngine.Debug.LogError("AppUpgrades: LookupMenuItem: Could not find type: " + type);

		return null;
	}

	/// <summary>
	/// Linear search; returns null for None and ResetStart, which InitRoom never adds, and for any
	/// slot before InitRoom has run.
	/// </summary>
	public RoomItemSlot SlotGetCurrent(UpgradeSlot slot)
	{
		foreach (var ris in _lUpgradeSlots)
		{
			if (ris.slotType == slot)
				return ris;
		}
		return null;
	}

	/// <summary>
	/// Assumes a RoomItemSlot exists for ueNew.slot. It deactivates the slot's previous owner,
	/// turns off any other entry still flagged in that slot, marks ueNew active and notifies
	/// PanelMain. In init mode the view is simply shown. Otherwise it saves, then pops the new view
	/// in directly or pops the old one out first.
	/// </summary>
	void SwitchSlot(UpgradeEntry ueNew, bool bInitMode, bool showSpeech)
	{
		UpgradeEntry ueOld = null;
		var ris = SlotGetCurrent(ueNew.slot);
		if (ris.ue != null && ris.ue != ueNew)
		{
			ueOld = ris.ue;
			ueOld.isActive = false;
			ueOld.isHidden = false;
			// Init mode rebuilds state that was already loaded from saves, so saving here is
			// skipped.
			if (!bInitMode)
				ueOld.Save();
		}

		// Turn off other items in this slot that are on
		var lDB = PanelMain.Instance._ControllerGameDB._dbUpgrade;
		foreach (var ueDB in lDB)
		{
			// ueNew and ueOld are handled on their own, so the sweep only catches stray entries
			// and keeps at most one entry per slot active or hidden.
			if (ueDB == ueNew || ueDB == ueOld)
				continue;

			if (ueDB.slot == ueNew.slot)
			{
				if (ueDB.isActive || ueDB.isHidden)
				{
					D.LogW("Turning off item that should have been off already: {0}", ueDB.name);
					ueDB.isActive = false;
					ueDB.isHidden = false;
					ueDB.Save();
				}
			}
		}

		// mark this as the active item for the slot
		ris.ue = ueNew;
		ueNew.isActive = true;
		// Clearing isHidden means that switching to a hidden entry makes it visible again.
		ueNew.isHidden = false;
		PanelMain.Instance.OnSlotSwitched(ueNew);

		// Only Room-slot entries update the ticker's current room number.
		if (ueNew.slot == UpgradeSlot.Room)
			NewsTicker.CurrentRoom = ueNew.roomNum;

		if (bInitMode)
		{
			// In init mode the view appears at once at full scale, with no tween and no sound.
			ueNew.goPrimary.SetActive(true);

			// Always destroy old for val/gem find
			if (GameVars.Instance.DebugEditorMode && ueOld != null)
			{
				UnityEngine.Object.Destroy(ueOld.goPrimary);
				ueOld.goPrimary = null;
				ueOld.lChildren.Clear();
			}
		}
		else
		{
			if (ueNew.slot == UpgradeSlot.Room)
			{
				SoundManager.Instance.OnRoomChange();
			}
			ueNew.Save();

			// When there is no old view to animate, the new item pops in directly. Otherwise the
			// old entry's OnDisable triggers run first, which may switch other slots on, and then
			// PopOutInItem shrinks the old view and pops the new one in when that finishes.
			if (ueOld == null || ueOld.goPrimary == null)
			{
				PopInItem(ueNew, false, showSpeech);
			}
			else
			{
				if (ueOld != null && ueOld.htOnDisable != null)
				{
					foreach (DictionaryEntry de in ueOld.htOnDisable)
						HandleOnDisable(de);
				}
				PopOutInItem(ueOld, ueNew, showSpeech);
			}
		}
	}

	/// <summary>
	/// Walks the whole database and keeps overwriting the pick, so among unlocked entries in this
	/// slot with level above 0 (ueSkip excluded) the last one in database order wins. For example,
	/// with A, B and C in that order, C is chosen even if B has the highest level. If nothing
	/// matches, the slot is left as it is.
	/// </summary>
	void TurnOnBestUnlockedSlot(UpgradeSlot slot, UpgradeEntry ueSkip)
	{
		D.Log("TurnOnBestUnlockedSlot {0} Skip {1}", slot, ueSkip);
		UpgradeEntry uetoTurnOn = null;

		// Find the best unlocked item
		foreach (var ueDB in GameDB.Instance._dbUpgrade)
		{
			if (ueDB == ueSkip)
				continue;
			if (ueDB.slot != slot)
				continue;
			if (ueDB.isUnlocked && ueDB.level > 0)
				uetoTurnOn = ueDB;
		}

		if (uetoTurnOn != null)
			SwitchItem(uetoTurnOn);
	}

	/// <summary>
	/// Keys are UpgradeSlot names parsed with Enum.Parse, which throws on an unknown name. Only the
	/// value "bestOtherDesk" is acted on, and only when its key names the slot being enabled: the
	/// DeskChair slot then switches to the best other unlocked entry.
	/// </summary>
	void HandleGlobalOnEnable(UpgradeSlot slotEnabled, RoomItemSlot ris)
	{
		foreach (DictionaryEntry de in ris.ue.htGlobalOnEnable)
		{
			UpgradeSlot slot = (UpgradeSlot)Enum.Parse(typeof(UpgradeSlot), (string)de.Key);
			if (slot != slotEnabled)
				continue;
			if ((string)de.Value == "bestOtherDesk")
			{
				D.Log("Slot {0} Triggered GlobalOnEnable for {1}", slot, ris.ue.name);
				ris.ue.htOnDisable = null; // Prevent backfire
				TurnOnBestUnlockedSlot(UpgradeSlot.DeskChair, ris.ue);
			}
		}
	}

	/// <summary>
	/// Only the value "off" is acted on. It empties the named slot, saves the former owner, resets
	/// the coin spawn point to its default when that slot is Computer, and shrinks the old view
	/// with no replacement.
	/// </summary>
	void HandleOnEnable(DictionaryEntry de)
	{
		UpgradeSlot slot = (UpgradeSlot)Enum.Parse(typeof(UpgradeSlot), (string)de.Key);
		if ((string)de.Value == "off")
		{
			var ris = SlotGetCurrent(slot);
			if (ris != null && ris.ue != null)
			{
				D.Log("HandleOnEnable Current {0}", ris.ue.name);
				var ue = ris.ue;
				ue.isActive = false;
				ue.isHidden = false;
				// The slot is cleared before the view animates out, so later "on" rules in
				// HandleOnDisable see it as empty.
				ris.ue = null;
				ue.Save();

				// Reset Custom Properties?
				if (slot == UpgradeSlot.Computer)
					CheckCoinSpawnPos(null);

				if (ue.goPrimary != null)
					PopOutInItem(ue, null, true);
			}
		}
	}

	/// <summary>
	/// The value "on" fills the named slot with its best unlocked entry, unless an active entry
	/// already owns it.
	/// </summary>
	void HandleOnDisable(DictionaryEntry de)
	{
		UpgradeSlot slot = (UpgradeSlot)Enum.Parse(typeof(UpgradeSlot), (string)de.Key);
		D.Log("HandleOnDisable Slot {0} ({1} = {2})", slot, de.Key, de.Value);
		if ((string)de.Value == "on")
		{
			// Only execute if nothing is currently on
			var ris = SlotGetCurrent(slot);
			if (ris != null && ris.ue != null && ris.ue.isActive)
				return;

			TurnOnBestUnlockedSlot(slot, null);
		}
	}

	/// <summary>
	/// Reads the optional "OnEnable", "OnDisable" and "GlobalOnEnable" tables from the parent JSON.
	/// OnEnable rules run at once. The other two are stored on the entry: SwitchSlot reads
	/// OnDisable when the entry is replaced, and SwitchItem's slot loop reads GlobalOnEnable. A
	/// missing key leaves the entry's previous table in place.
	/// </summary>
	void CheckTriggers(Hashtable htParent, UpgradeEntry ueThis)
	{
		if (htParent["OnEnable"] != null)
		{
			// Deactivate links
			Hashtable htEnable = (Hashtable)htParent["OnEnable"];
			foreach (DictionaryEntry de in htEnable)
			{
				HandleOnEnable(de);
			}
		}
		if (htParent["OnDisable"] != null)
		{
			ueThis.htOnDisable = (Hashtable)htParent["OnDisable"];
		}

		if (htParent["GlobalOnEnable"] != null)
		{
			ueThis.htGlobalOnEnable = (Hashtable)htParent["GlobalOnEnable"];
		}
	}

	void CheckCoinSpawnPos(Hashtable htParent)
	{
		// The defaults of 85 and 30 apply when htParent is null or either coordinate is missing,
		// and this is how HandleOnEnable resets the spawn point.
		float x = 85f, y = 30f;
		if (htParent != null && htParent["coinSpawnX"] != null && htParent["coinSpawnY"] != null)
		{
			// MiniJSON decodes numbers as boxed doubles, so each one is unboxed as double before
			// it is narrowed to float.
			x = (float)(double)htParent["coinSpawnX"];
			y = (float)(double)htParent["coinSpawnY"];
		}
		PanelMain.Instance._CoinSpawnPoint = new Vector3(x, y, 0);
	}

	/// <summary>
	/// A second click on an active entry that can be hidden hides it. Otherwise the method decodes
	/// the entry's JSON, builds the view inactive, reads its triggers, builds its children, lets
	/// other slots react, and finally hands off to SwitchSlot. Init mode is used when restoring
	/// saved state.
	/// </summary>
	public void SwitchItem(UpgradeEntry ue, bool bInitMode = false, bool showSpeech = true)
	{
		// Toggle
		if (!bInitMode && ue.isActive && ue.isHidable)
		{
			// The slot's ris.ue keeps pointing at the hidden entry, so InitActiveSlot still
			// reserves the slot for it after a reload.
			ue.isActive = false;
			ue.isHidden = true;
			ue.Save();

			PopOutInItem(ue, null, showSpeech);

			return;
		}

		// The expected shape is an object with a "parent" table and a "children" array.
		Hashtable htJSON = JSON.jsonDecode(ue.row._Data) as Hashtable;
		if (htJSON == null)
		{
			D.LogW("Could not decode json for item: {0}", ue.name);
			return;
		}

		Hashtable htParent = htJSON["parent"] as Hashtable;
		if (htParent == null)
		{
			D.LogE("Could not decode json['parent'] for item: {0}", ue.name);
			return;
		}
		ArrayList aChildren = htJSON["children"] as ArrayList;
		if (htJSON == null)
		{
			D.LogE("Could not decode json['children'] for item: {0}", ue.name);
			return;
		}

		// Create view

		bool bSimpleMode = false;
		GameObject go = null;
		// A "prefab" key in parent means the whole item is one Resources prefab under RoomItems/,
		// and its children are ignored (simple mode). Otherwise an empty object, or an editor
		// group, is placed at the parent's xPos and yPos and filled from children.
		if (htParent["prefab"] != null)
		{
			var key = "RoomItems/" + (string)htParent["prefab"];

			GameObject goPrefab = UnityEngine.Resources.Load(key) as GameObject;
			if (goPrefab == null)
			{
				D.LogW("SwitchItem: Not able to load resource: {0}", key);
				return;
			}

			go = QuameFen.ProperClone(goPrefab, RoomItemsParent.transform);
			bSimpleMode = true;
			// Pet prefabs must carry a PetWalk component; their pet type comes from the "petType"
			// string.
			if (ue.slot == UpgradeSlot.Pet)
			{
				PetWalk pw = go.GetComponent<PetWalk>();
				pw.petType = (PetWalk.PetType)Enum.Parse(typeof(PetWalk.PetType), (string)htParent["petType"]);
				pw.Init();
			}

		}
		else
		{
			if (ue.isEditorMode)
				go = PrefabRoomEditorGroup.ProperClone(RoomItemsParent.transform);
			else
			{
				go = new GameObject();
				go.transform.parent = RoomItemsParent.transform;
			}

			go.transform.localPosition = new Vector3((float)(double)htParent["xPos"], (float)(double)htParent["yPos"], 0);
			go.transform.localScale = Vector3.one;
		}
		go.name = string.Format("RI_{0}", ue.name);
		// Kept inactive until SwitchSlot (init mode) or PopInItem shows it.
		go.gameObject.SetActive(false);

		// Pre-process
		CheckTriggers(htParent, ue);

		ue.goPrimary = go;
		// Cleared so that the list only holds children built in this call; EnsureProperPositions
		// relies on it.
		ue.lChildren.Clear();

		// Pre-process 101
		if (ue.slot == UpgradeSlot.Computer)
			CheckCoinSpawnPos(htParent);

		if (!bSimpleMode)
		{
			foreach (Hashtable ht in aChildren)
			{
				// Room-slot children default to the backdrop prefab. A child with its own "prefab"
				// skips all sprite, animation and script setup and is never added to lChildren, so
				// adjust rules do not move it.
				var goPrefab = PrefabRoomItem;
				if (ue.slot == UpgradeSlot.Room) goPrefab = PrefabBackdrop;

				bool bIsPrefab = false;
				if (ht["prefab"] != null)
				{
					goPrefab = UnityEngine.Resources.Load("RoomItems/" + (string)ht["prefab"]) as GameObject;
					bIsPrefab = true;
				}

				GameObject goChild = goPrefab.ProperClone(go.transform);
				goChild.name = (string)ht["name"];

				if (bIsPrefab)
					continue;

				goChild.transform.localPosition = new Vector3((float)(double)ht["xPos"], (float)(double)ht["yPos"], 0);

				UISprite sprChild = goChild.GetComponent<UISprite>();
				sprChild.depth = (int)(double)ht["depth"];
				sprChild.spriteName = (string)ht["spritename"];
				sprChild.MakePixelPerfect();

				// Clean up prefab mismatch
				if (ue.slot == UpgradeSlot.Computer && goChild.name.ToLower() == "computer" && sprChild.depth < -1)
					sprChild.depth = -1;
				if (ue.slot == UpgradeSlot.Lamp && sprChild.depth < 0)
					sprChild.depth = 0;

				if (ht["flipH"] != null && (bool)(ht["flipH"]))
					sprChild.flip = UIBasicSprite.Flip.Horizontally;
				// flipV is applied after flipH, so when both are true the sprite ends up flipped
				// vertically only.
				if (ht["flipV"] != null && (bool)(ht["flipV"]))
					sprChild.flip = UIBasicSprite.Flip.Vertically;

				// A blank sprite name keeps the child but disables its sprite; the child is still
				// registered below, so it can be animated and positioned.
				if (string.IsNullOrEmpty((string)(ht["spritename"])))
					sprChild.enabled = false;

				var childe = new UpgradeEntry.ChildEntry();
				childe.go = goChild;
				childe.ht = ht;
				ue.lChildren.Add(childe);

				// Animations
				var aAnimations = ht["animations"] as ArrayList;
				if (aAnimations != null)
				{
					foreach (Hashtable htAnim in aAnimations)
					{
						// When "simple" is missing or false, a CustomFrameAnimation is built with
						// an explicit frame list; otherwise a CustomSpriteAnimation runs from a
						// name prefix at a set frames per second. loop, loopDelay, idleFrame and
						// makePixelPerfect are read with no null check in both branches.
						if (htAnim["simple"] == null || !(bool)(htAnim["simple"]))
						{
							CustomFrameAnimation cfa = goChild.AddComponent<CustomFrameAnimation>();

							if (htAnim["AnimName"] != null) cfa.AnimName = (string)htAnim["AnimName"];
							cfa.loop = (bool)(htAnim["loop"]);
							cfa.loopDelay = (float)(double)htAnim["loopDelay"];
							cfa.idleFrame = (int)(double)htAnim["idleFrame"];

							cfa.startFrame = (int)(double)htAnim["startFrame"];

							cfa.makePixelPerfect = (bool)(htAnim["makePixelPerfect"]);
							if (htAnim["speedModifier"] != null) cfa.speedModifier = (float)(double)htAnim["speedModifier"];

							// Frames
							var aFrames = htAnim["frames"] as ArrayList;
							if (aFrames != null)
							{
								foreach (Hashtable htFrame in aFrames)
								{
									CustomFrameAttributes cfc = new CustomFrameAttributes();
									cfc.spriteName = (string)(htFrame["name"]);
									cfc.frameTime = (float)(double)htFrame["time"];
									cfa.Frames.Add(cfc);
								}
							}
						}
						else
						{
							CustomSpriteAnimation csa = goChild.AddComponent<CustomSpriteAnimation>();

							csa.loop = (bool)(htAnim["loop"]);
							csa.loopDelay = (float)(double)htAnim["loopDelay"];
							csa.idleFrame = (int)(double)htAnim["idleFrame"];

							csa.makePixelPerfect = (bool)(htAnim["makePixelPerfect"]);

							csa.namePrefix = (string)htAnim["namePrefix"];
							csa.framesPerSecond = (int)(double)htAnim["framesPerSecond"];
						}
					}
				}

				// Attach Scripts
				var aScripts = ht["scripts"] as ArrayList;
				if (aScripts != null)
				{
					foreach (Hashtable htScript in aScripts)
					{
						// Each script is resolved by its type name; CustomBGScroller also receives
						// paramX.
						Component comp = goChild.AddComponent(Type.GetType((string)htScript["name"]));

						if (comp is CustomBGScroller)
							(comp as CustomBGScroller).paramX = (float)(double)htScript["paramX"];
					}
				}
			}
		}

		// Check if we have a new slot on, that other items are dependent on
		foreach (RoomItemSlot ris in _lUpgradeSlots)
		{
			// This runs before SwitchSlot, so every slot still shows its old owner; any owner with
			// a GlobalOnEnable rule keyed to this item's slot reacts to the incoming item.
			if (ris.ue != null && ris.ue.htGlobalOnEnable != null)
				HandleGlobalOnEnable(ue.slot, ris);
		}

		SwitchSlot(ue, bInitMode, showSpeech);

		// Init-mode callers skip this step; ReloadRoom (when asked) and CreateItemList run it
		// after the whole room is built.
		if (!bInitMode)
			EnsureProperPositions();
	}

	void SwitchItemOld(MenuItemUpgrades mi, bool bInitMode = false)
	{
	}

	/// <summary>
	/// For each child with an "adjust" list, the position starts from its base xPos and yPos, and
	/// every rule whose triggerID equals the rowID of any current slot owner overwrites it, so the
	/// last matching rule wins. Example: base (10,20) with rules for row 5 to (30,20) and row 8 to
	/// (40,25): both present gives (40,25), only row 5 gives (30,20), and neither resets to
	/// (10,20).
	/// </summary>
	void EnsureProperPositions()
	{
		foreach (var ris in _lUpgradeSlots)
		{
			if (ris.ue == null)
				continue;

			foreach (var childe in ris.ue.lChildren)
			{
				var alAdjust = childe.ht["adjust"] as ArrayList;

				if (alAdjust != null)
				{
					float x = (float)(double)childe.ht["xPos"];
					float y = (float)(double)childe.ht["yPos"];

					foreach (Hashtable htAdjust in alAdjust)
					{
						int iTriggerRowID = (int)(double)htAdjust["triggerID"];

						foreach (var risTrigger in _lUpgradeSlots)
						{
							if (risTrigger.ue == null)
								continue;
							if (risTrigger.ue.rowID == iTriggerRowID)
							{
								x = (float)(double)htAdjust["xPos"];
								y = (float)(double)htAdjust["yPos"];
								D.Log("AdjustItem {0} TriggerID: {1} hit on {2} Moving To {3}, {4}", ris.ue.name, iTriggerRowID, risTrigger.ue.name, x, y);
								// break only ends the search for this rule; the remaining rules
								// are still checked.
								break;
							}
						}
					}

					D.Log("AdjustItem {0} Setting To {1}, {2}", ris.ue.name, x, y);
					childe.go.transform.localPosition = new Vector3(x, y, 0f);
				}
			}
		}
	}
	#endregion

	#region Click
	/// <summary>
	/// Active entries that cannot be hidden are ignored, while active hidable ones go on to
	/// SwitchItem, which toggles them hidden. The reset row asks for confirmation first; every
	/// other row enters preview mode, switches the item and reports it for achievements.
	/// </summary>
	public override void Clicked(object item)
	{
		base.Clicked(item);

		labelUnlockedUpgrade.gameObject.SetActive(false);

		MenuItemUpgrades mi = (MenuItemUpgrades)item;

		// Fail quietly
		if (mi.ue.isActive && !mi.ue.isHidable)
			return;

		if (mi.ue.slot == UpgradeSlot.ResetStart)
		{
			string msg = "Are you sure you want to change everything back to it's starting look?" +
				"\n\nNote: You will not lose anything you have unlocked.";
			PopupWindow.Instance.Show(PopupWindowStyle.Phone, "REVERT TO STARTING", msg, mi.Icon.spriteName, "NOPE", string.Empty, "YES!", delegate (int btnID, string btnStr)
			{
				if (btnID == 3)
				{
					// With every active and hidden flag cleared, InitActiveSlot finds no owner
					// during ReloadRoom and falls back to each slot's starting entry for the
					// current era.
					foreach (var ueDB in GameDB.Instance._dbUpgrade)
					{
						ueDB._isActive = false;
						ueDB._isHidden = false;
						ueDB.UpdateMenuItems();
						ueDB.Save();
					}
					ReloadRoom(true, true);
					SoundManager.Instance.OnRoomChange();
				}
			}, string.Empty, string.Empty, string.Empty);
		}
		else
		{
			// Turn Preview Mode ON
			SmartPhone.Instance.PreviewMode();
			SwitchItem(mi.ue);

			AchievementSystem.Instance.OnSwitchRoomItem(mi.ue);
		}
	}

	/// <summary>
	/// ueNew may be null when an item is only being hidden or turned off. The old view shrinks to
	/// zero over one second with an elastic ease, and the completion callback destroys it, clears
	/// its children and then pops the new view in.
	/// </summary>
	void PopOutInItem(UpgradeEntry ueOld, UpgradeEntry ueNew, bool showSpeech = true)
	{
		if (ueOld.goPrimary == null)
		{
			D.LogW("PopOutInItem ueOld == null");
			return;
		}

		// The location sound plays only when one room replaces another; a plain removal of a
		// non-room item plays the pop sound when the shrink finishes.
		if (ueOld.slot == UpgradeSlot.Room && ueNew != null)
		{
			SoundManager.PlaySound(SoundName.switchLocations);
		}

		HOTween.To(ueOld.goPrimary.transform, 1f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Ease(EaseType.EaseInElastic)
			.OnComplete(delegate()
		{
			UnityEngine.Object.Destroy(ueOld.goPrimary);
			ueOld.goPrimary = null;
			ueOld.lChildren.Clear();
			if (ueNew != null)
			{
				PopInItem(ueNew, true, showSpeech);
			}
			else
			{
				if (ueOld.slot != UpgradeSlot.Room)
					SoundManager.PlaySound(SoundName.POPMouth2);
			}

		}));
	}

	/// <summary>
	/// Needs goPrimary already built by SwitchItem. The view starts at zero scale, is activated,
	/// and grows to full size over one second.
	/// </summary>
	void PopInItem(UpgradeEntry ueNew, bool bChained = false, bool showSpeech = true)
	{
		GameObject goNew = ueNew.goPrimary;
		goNew.transform.localScale = new Vector3(0, 0, 0);
		goNew.SetActive(true);

		if (ueNew.slot != UpgradeSlot.Room)
		{
			SoundManager.PlaySound(SoundName.POPMouth1);
		}

		EmailRewards.Instance.SpawnQueueShare(3f);

		if (showSpeech)
		{
			SpeechBubble.Show(ueNew.row._CharacterComment);
		}

		HOTween.To(goNew.transform, 1f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutElastic).OnComplete(delegate()
		{
			
		}));
	}

	/// <summary>
	/// Destroys every entry's view and clears its children, then rebuilds all slots through
	/// InitRoom in init mode, so nothing is saved or animated during the rebuild.
	/// </summary>
	public void ReloadRoom(bool bEnsurePos, bool bPlaySound)
	{
		foreach (var ueDB in GameDB.Instance._dbUpgrade)
		{
			if (ueDB.goPrimary != null)
				UnityEngine.Object.Destroy(ueDB.goPrimary);
			ueDB.goPrimary = null;
			ueDB.lChildren.Clear();
		}
		InitRoom();
		if (bEnsurePos)
			EnsureProperPositions();
		if (bPlaySound)
			SoundManager.PlaySound(SoundName.switchLocations);
	}

	/// <summary>
	/// InitRoom must run before CreateItemList, because the EnsureProperPositions call at the end
	/// of CreateItemList applies adjust rules to the room that was just built.
	/// </summary>
	public override void Init()
	{
		base.Init();
		Instance = this;

		InitRoom();

		CreateItemList();
	}
	#endregion

	#region Initial Setup
	/// <summary>
	/// Works in two passes. All slots are registered first, because SwitchItem's global-trigger
	/// loop and SwitchSlot's SlotGetCurrent both read _lUpgradeSlots. Hidden owners reserve their
	/// slot but are not built.
	/// </summary>
	void InitRoom()
	{
		_lUpgradeSlots.Clear();

		foreach (UpgradeSlot slot in Enum.GetValues(typeof(UpgradeSlot)))
		{
			// Skip the None control item
			if (slot == UpgradeSlot.None || slot == UpgradeSlot.ResetStart)
				continue;

			var ris = new RoomItemSlot();
			ris.slotType = slot;
			ris.ue = InitActiveSlot(slot, true);
			_lUpgradeSlots.Add(ris);
		}

		foreach (var ris in _lUpgradeSlots)
		{
			if (ris.ue != null && !ris.ue.isHidden)
				SwitchItem(ris.ue, true, true);
		}
	}

	/// <summary>
	/// The first entry in database order that is flagged active or hidden wins. Failing that, the
	/// first entry of the current era with versionUnlock 0 and level 0 or above is used. Failing
	/// both, the method returns null and the slot stays empty.
	/// </summary>
	UpgradeEntry InitActiveSlot(UpgradeSlot slotType, bool bInitMode)
	{
		// Look for an item already turned on - OR hidden
		foreach (var ueDB in GameDB.Instance._dbUpgrade)
		{
			if (ueDB.slot != slotType)
				continue;

			if (ueDB.isActive || ueDB.isHidden)
			{
				return ueDB;
			}
		}

		// Nothing found. Create start item
		foreach (var ueDB in GameDB.Instance._dbUpgrade)
		{
			if (ueDB.slot != slotType)
				continue;

			// Attempt 1: Find one that matches level 0
			if (ueDB.row._Era == (int)EraManager.currentEra && ueDB.versionUnlock == 0 && ueDB.level >= 0)
			{
				return ueDB;
			}
		}

		return null;
	}

	#endregion

	/// <summary>
	/// Only logs entries. An entry passes if it is in the current era, or at any era if its level
	/// is -500 or below; for example, a level -500 entry from another era is still listed.
	/// </summary>
	public void CreateSlotItemList(UpgradeSlot slot)
	{
		var lUpgradeDB = PanelMain.Instance._ControllerGameDB._dbUpgrade;

		foreach (var ueDB in lUpgradeDB)
		{
			if (ueDB.row._Era != (int)EraManager.currentEra && ueDB.level > -500)
				continue;

			if (ueDB.slot != slot)
				continue;

			D.Log("CreateSlotItemList: {0}={1}", ueDB.level, ueDB.name);
		}

		D.Log("Done!");
	}

	void CreateItemList()
	{
		// Row 0 is a synthetic reset entry that is not in the database. Each further row is a
		// current-era entry with a nonzero versionUnlock, so starting entries get no row. Counter
		// 7 names its row "Upgrade_Item 007".
		int iCounter = 0;
		GameObject goItem;
		MenuItemUpgrades mi;

		var lUpgradeDB = PanelMain.Instance._ControllerGameDB._dbUpgrade;

		goMenuItem.SetActive(true);

		var ueReset = new UpgradeEntry();
		ueReset.name = "Revert to Starting Decor";
		ueReset.slot = UpgradeSlot.ResetStart;
		ueReset.isUnlocked = true;

		goItem = goMenuItem.ProperClone(gridMenu.transform);
		goItem.name = string.Format("Upgrade_Item {0:d3}", iCounter);
		mi = goItem.GetComponent<MenuItemUpgrades>();
		mi.SetEntry(ueReset);
		menuItems.Add(mi);
		ueReset.legacyGameObject = null;

		iCounter++;

		foreach (var ueDB in lUpgradeDB)
		{
			if (ueDB.row._Era != (int)EraManager.currentEra)
				continue;

			if (ueDB.versionUnlock == 0)
				continue;

			goItem = goMenuItem.ProperClone(gridMenu.transform);
			goItem.name = string.Format("Upgrade_Item {0:d3}", iCounter);
			mi = goItem.GetComponent<MenuItemUpgrades>();
			menuItems.Add(mi);

			SetEntry(mi, ueDB);

			iCounter++;
		}

		EnsureProperPositions();

		// The template is switched off again once all clones exist, and the grid is asked to lay
		// them out.
		goMenuItem.SetActive(false);
		gridMenu.repositionNow = true;
	}

	#region Converters
	void SetEntry(MenuItemUpgrades mi, UpgradeEntry ue)
	{
		mi.SetEntry(ue);
	}
	#endregion

	#region Post-Buy Functions
	/// <summary>
	/// Reloads the room with positions applied but without sound, destroys every row and
	/// unregisters it from its entry's menuItems, then rebuilds the list for the new era.
	/// </summary>
	public void OnEraChange()
	{
		ReloadRoom(true, false);

		// Destroy old menu items
		foreach (var mi in menuItems)
		{
			UnityEngine.Object.Destroy(mi.gameObject);
			mi.ue.menuItems.Remove(mi);
		}
		menuItems.Clear();
		uiScrollView.ResetPosition();

		CreateItemList();
		uiScrollView.ResetPosition();
	}

	public void UpdateSoftwareDisplay()
	{
		var PC = PanelMain.Instance;

		// Returns early during loading, before GameDB is ready.
		if (!GameDB.isReady)
			return; // too early in loading process

		labelColumn1.text = "GET MORE BITCOINS PER TAP";

		double newBonus = PC.GetBonusModifier();

		string bonusString = string.Empty;

		// do NOT attach the bonus to this, because it will be added in the Game calculations - otherwise you get a MASSIVE tapvalue bonus
		string sTapValue;

		// A positive float tap value is formatted from the decimal; otherwise the big-integer
		// value is used.
		if (PC._fTapValue > 0)
			sTapValue = QuameFen.SizeSuffix((decimal)PC._fTapValue, "{0:0.##}");
		else
			sTapValue = QuameFen.SizeSuffixBig(PC._biTapValue, "{0:0.##}");

		bool bEnableMiner = PC._IAPAutoMinerLevel < GameVars.IAP_MaxAutoMiner;

		labelAutoMiner.text = string.Format("AUTO\nMINER {0}.0", PC._IAPAutoMinerLevel+1);
		goAutoMinerButton.transform.localPosition = new Vector3(7f, 35f, 0);
		// Early versions hide the auto-miner until the first reinvest; for example, version id 2
		// with 0 reinvests hides it even below the maximum level.
		if (PC._softwareVersion.id < 4 && PC._StatReinvests < 1)
		{
			bEnableMiner = false;
		}

		if (bEnableMiner)
		{
			goAutoMinerButton.SetActive(true);
			goUpgradeButton.transform.localPosition = new Vector3(7f, -30f, 0f);
		}
		else
		{
			goAutoMinerButton.SetActive(false);
			goUpgradeButton.transform.localPosition = new Vector3(7f, -21f, 0f);
		}

		// No next entry exists: with 10 versions, id 9 takes this max branch, hides the purchase
		// controls and returns.
		if (PC._softwareVersion.id + 1 >= PC._ControllerGameDB._dbVersions.Count)
		{
			// Max level
			labelBMName.text = string.Format("BitMiner v.{0:0.0}\n(MAX)", PC._softwareVersion.Version);
			labelBMPrice.text = "n/a";
			labelBMValue.text = string.Empty;
			goAutoMinerButton.transform.localPosition = new Vector3(7f, 23f, 0f);
			goUpgradeButton.SetActive(false);

			labelBMEarning.text = string.Format("Earns {0}/tap", sTapValue);
			labelFVLevel.text = string.Format("\n\n\nCURRENT VERSION: [00FF00]{0:0.0}[FFFFFF]" +
				"\n\nEarning: [00FF00]{1}/tap{2}[FFFFFF]\n\nFULLY UPGRADED!",
				PC._softwareVersion.Version, sTapValue, bonusString);
			goFVButtonUpgrade.gameObject.SetActive(false);
			labelFVLevelCost.gameObject.SetActive(false);
			labelFVButtonUpgrade.gameObject.SetActive(false);
			goBMPriceParent.gameObject.SetActive(false);
			sprButtonHelp.gameObject.SetActive(false);
			return;
		}

		goUpgradeButton.SetActive(true);
		goFVButtonUpgrade.gameObject.SetActive(true);
		labelFVLevelCost.gameObject.SetActive(true);
		labelFVButtonUpgrade.gameObject.SetActive(true);
		sprButtonHelp.gameObject.SetActive(true);

		SoftwareEntry nextversion = PC._ControllerGameDB._dbVersions[PC._softwareVersion.id+1];

		labelBMName.text = string.Format("BitMiner v.{0:0.0}", PC._softwareVersion.Version);
		labelBMPrice.text = QuameFen.SizeSuffixBig(nextversion.price, "{0:0.##}");
		// Placeholders: {0} current version, {1} current tap value, {2} next tap value, {3} next
		// version, and {4} bonusString after both per-tap values.
		string sUpgradeText = "CURRENT VERSION: [00FF00]{0:0.0}[FFFFFF]" +
			"\nEarning: [00FF00]{1}/tap{4}[FFFFFF]" +
			"\n\nNext Version: {3:0.0}\n{2}/tap{4}";

		string sNextTapValue = string.Empty;
		// The next tap value is the next version's value scaled by the bonus modifier; for
		// example, fValue 2.5 with a bonus of 1.2 shows "3 b".
		if (nextversion.fValue > 0)
		{
			sNextTapValue = string.Format("{0:0.##} b", (nextversion.fValue * newBonus));
		}
		else
		{
			var biTemp = BF.FromBigInt(nextversion.biValue);
			var biTemp2 = BF.ToBigInt(biTemp * BF.num(newBonus));
			sNextTapValue = QuameFen.SizeSuffixBig(biTemp2, "{0:0.##}");
		}

		labelBMEarning.text = string.Format("Earns {0}/tap\nNext: {1}/tap", sTapValue, sNextTapValue);

		labelFVLevel.text = string.Format(sUpgradeText, PC._softwareVersion.Version, sTapValue, sNextTapValue, nextversion.Version, bonusString);
		labelFVLevelCost.text = string.Format("Price: {0}", QuameFen.SizeSuffixBig(nextversion.price, "{0:0.##}"));
	}
	#endregion

	#region FullView
	/// <summary>
	/// Sizes the overlay to the main background, places it one background width to the right and
	/// slides it to the origin over 0.5 seconds. Killing tweens with the shared id first stops a
	/// running close slide from fighting this one.
	/// </summary>
	public void FullView_Show()
	{
		var goFBG = FullViewBG.gameObject;
		FullView.gameObject.SetActive(true);
		isFullViewVisible = true;

		var bgPos = Background.transform.localPosition;
		FullViewBG.SetDimensions((int)Background.localSize.x, (int)Background.localSize.y);
		goFBG.transform.localPosition = new Vector3(bgPos.x + Background.localSize.x, 0, 0);
		HOTween.Kill("FullViewAnimation");
		HOTween.To(goFBG.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutQuint).Id("FullViewAnimation"));
	}
	/// <summary>
	/// With animation, the panel is deactivated only after the slide-out finishes. Without it, the
	/// overlay snaps off to the right and the panel stays active.
	/// </summary>
	public void FullView_Close(bool animate)
	{
		var goFBG = FullViewBG.gameObject;

		isFullViewVisible = false;

		var bgPos = Background.transform.localPosition;
		if (animate)
		{
			HOTween.Kill("FullViewAnimation");

			HOTween.To(goFBG.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(bgPos.x + Background.localSize.x, 0, 0))
				.Ease(EaseType.EaseOutQuint).Id("FullViewAnimation")
				.OnComplete( delegate ()
				{
					FullView.gameObject.SetActive(false);
				}));
		}
		else
		{
			goFBG.transform.localPosition = new Vector3(bgPos.x + Background.localSize.x, 0, 0);
		}
	}
	public void Click_FullView_Back()
	{
		FullView_Close(true);
	}
	#endregion

	#region Buy Functions
	public void Click_JumpToTop()
	{
		uiScrollView.ResetPosition();
	}

	/// <summary>
	/// The next level is the current level plus one. The store's localized price is shown when
	/// available, and "$0.00" in the editor. On confirmation, disabled IAP shows a notice, free IAP
	/// grants the level after a second confirmation, and otherwise a real purchase starts.
	/// </summary>
	public void Click_AutoMiner()
	{
		if (PanelMain.Instance._IAPAutoMinerLevel >= GameVars.IAP_MaxAutoMiner)
			return;

		int localSpeed;
		IAPsku skuBuy = AppSupercharge.GetAutoMinerSkuSpeed(PanelMain.Instance._IAPAutoMinerLevel + 1, out localSpeed);

		string priceString = string.Empty;
		var p = MyUnityIAP.GetItemDetails(skuBuy);
		if (p != null && !string.IsNullOrEmpty(p.metadata.localizedPriceString))
			priceString = p.metadata.localizedPriceString;

		if (Application.isEditor)
			priceString = "$0.00";

		string msg = string.Format("Hold Finger to Tap ({1}/sec) Forever for {0}?", priceString, localSpeed);
		string icon = "IconSC_AutoMinerBig";
		string title = string.Format("BUY AUTO MINER {0}.0", PanelMain.Instance._IAPAutoMinerLevel + 1);
		PopupWindow.Instance.Show(PopupWindowStyle.Main, title, msg, icon, "NAH", string.Empty, "SURE!", delegate (int btnID, string btnStr)
		{
			if (btnID == 3)
			{
				if (GameVars.Instance.DebugIAPDisabled)
				{
					PopupWindow.Instance.ShowIAPDisabled();
					return;
				}

				if (GameVars.Instance.DebugIAPFree)
				{
					// Reassigns the captured msg, so the debug popup shows its own text.
					msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", title);
					PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!", delegate (int btnID2, string btnStr2)
					{
						if (btnID2 == 3)
						{
							AppSupercharge.Instance.OnAutoClickerPurchased(skuBuy);
						}
					});
					return;
				}
				MyUnityIAP.PurchaseSku(skuBuy, IAPSource.BitMinerUI);
			}
		});
	}

	/// <summary>
	/// Shows an error sound at the maximum version. On a successful purchase it records analytics,
	/// spawns coin particles from the price sprite, refreshes the labels and checks for unlocks.
	/// The welcome-bundle check runs whether or not the purchase succeeded, once the version is
	/// above 1.3.
	/// </summary>
	public void Click_Bitminer_Upgrade()
	{
		var PC = PanelMain.Instance;
		if (PC._softwareVersion.id + 1 >= PC._ControllerGameDB._dbVersions.Count)
		{
			SoundManager.PlaySound(SoundName.UIError);
			return;
		}

		SoftwareEntry nextversion = PC._ControllerGameDB._dbVersions[PC._softwareVersion.id+1];

		if (PanelMain.Instance.Software_Buy(nextversion))
		{
			Singleton<QuamefenAnalytics>.instance.BuyBitminer(EraManager.currentEra, nextversion.Version);
			PanelMain.Instance.ParticleCoinBuy(sprCoinPrice.gameObject);
			UpdateSoftwareDisplay();
			CheckNewUnlocks();
			latestVersion++;
		}

		if (PanelMain.Instance._softwareVersion.Version > 1.3f)
		{
			WelcomeBundleManager.Instance.ActivateBundle();
		}
	}

	public void ScrollToItem(MenuItemUpgrades mi)
	{
		if (mi == null)
			return;

		// The panel moves by delta and its clip offset moves the opposite way, keeping the content
		// aligned; an item at y -300 gives delta 528, panel y 1202 and clip offset (0, -528).
		float delta = 228f - mi.transform.localPosition.y;
		ScrollView.transform.localPosition = new Vector3(0f, 674f + delta, 0f);
		ScrollView.clipOffset = new Vector2(0f, -delta);
	}
	public void Click_UpgradeUnlocked()
	{
		ScrollToItem(miLastUnlock);
		labelUnlockedUpgrade.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each row with versionUnlock of 1 or more becomes unlocked once the current version reaches
	/// it, and is then saved with a fanfare. After a reinvest only a label appears, and
	/// miLastUnlock ends up as the last row unlocked in list order. Otherwise each unlock gets its
	/// own popup, whose GO button scrolls to that row.
	/// </summary>
	public void CheckNewUnlocks()
	{
		var PC = PanelMain.Instance;
		foreach (var mi in menuItems)
		{
			UpgradeEntry ueUpgradeMenu = mi.ue;
			if (ueUpgradeMenu.versionUnlock < 1)
				continue;
			if (PC._softwareVersion.Version >= ueUpgradeMenu.versionUnlock && !ueUpgradeMenu.isUnlocked)
			{
				ueUpgradeMenu.isUnlocked = true;
				ueUpgradeMenu.Save();
				SoundManager.PlaySound(SoundName.fanfare2);

				// Debug
				if (GameVars.Instance.DebugFastUpgrade)
					continue;

				// Don't show after reset
				if (PanelMain.Instance._StatReinvests > 0)
				{
					miLastUnlock = mi;
					labelUnlockedUpgrade.gameObject.SetActive(true);
				}
				else
				{
					// Copied into a local so that each popup callback scrolls to its own row.
					var miUnlock = mi;
					PopupWindow.Instance.Show(PopupWindowStyle.RoomUpgrade, "UNLOCKED UPGRADE", "Congratulations!!! You have unlocked a new room upgrade:\n[00FF00]" +
						ueUpgradeMenu.name + "[FFFFFF]\n\nYou can now SWITCH to it from the Upgrades list!",
						ueUpgradeMenu.icon, "BACK", string.Empty, "GO!", delegate (int btnID, string result)
					{
						if (btnID == 3)
						{
							FullView_Close(false);
							ScrollToItem(miUnlock);
						}
					});
				}
			}
		}
	}
	#endregion
}
