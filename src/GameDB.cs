/*
 * Builds the game's per-era tables at runtime from spreadsheet-backed row tables: investments
 * whose prices and values grow geometrically, upgrade entries for room slots, and software
 * versions priced from the investments. DBInit runs EraManager.Init first because every builder
 * filters rows by EraManager.currentEra. It then runs CreateInvestments before CreateUpgrades,
 * because SoftwareAddTier reads _dbInvestments by level. OnEraChange destroys the upgrade game
 * objects, clears the three lists and rebuilds them. Entries persist through PanelMain's save
 * methods, and UpgradeEntry flag setters refresh their attached menu items.
 */
using BigNum2;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

//INVESTMENTS
public class InvestmentEntry {
	public int level;
	public int rowID;
	public int qty;
	public BigInteger value;
	public BigInteger price;
	/// <summary>
	/// Copies of price and value as first built by CreateInvestments, taken after rounding.
	/// </summary>
	public BigInteger basePrice;
	public BigInteger baseVal;
	public int offlineLevel;

	public MenuItemInvestments menuItem;
	public int levelMins;
	public float levelPercent;
	public string name = string.Empty;
	public string icon = string.Empty;

	public Google2u.DB_InvestmentsRow row;
	public ushort upgradeCost = 3;

	public void Save() {
		PanelMain.Instance.SettingsDBSaveInvestment(this);
	}

	public override string ToString() {
		return string.Format("id: {0} name: {1} qty: {2} price: {3} value: {4} level: {5}",
			level, name, qty, price, QuameFen.SizeSuffixBigRain(value), offlineLevel);
	}
}

//UPGRADES
public class RoomItemSlot {
	public UpgradeSlot slotType;
	public UpgradeEntry ue;
}

public class UpgradeEntry {
	public class ChildEntry {     //used to clone the original hash table and gameobject to create child objects that set active on each upgrade
		public Hashtable ht;
		public GameObject go;
	}

	public int rowID;
	public int level;
	public int legacyID;

	public string name = string.Empty;
	public string icon = string.Empty;

	public float versionUnlock;
	public float unlockBonus;

	public int era2;

	public bool isEditorMode;
	public string editorModeBaseFileName;

	public List<MenuItemUpgrades> menuItems = new List<MenuItemUpgrades>();

	public bool _isUnlocked;
	public bool _isActive;
	public bool _isHidden;

	public bool isHeaderItem;
	public bool eventItemAlerted;
	public bool isHidable;

	public UpgradeSlot slot;
	public int roomNum;
	public GameObject legacyGameObject;

	public GameObject goPrimary;
	public List<ChildEntry> lChildren = new List<ChildEntry>();
	public GameObject[] slotPeers;

	public Hashtable htOnDisable;
	public Hashtable htGlobalOnEnable;

	public Google2u.DB_RoomUpgradesRow row;

	/// <summary>
	/// The isHidden, isActive and isUnlocked setters refresh every attached menu item only when the
	/// value actually changes; assigning the same value does nothing.
	/// </summary>
	public bool isHidden {
		get { return _isHidden; }
		set {
			if ( _isHidden != value ) {
				_isHidden = value;
				UpdateMenuItems();
			}
		}
	}

	public bool isActive {
		get { return _isActive; }
		set {
			if ( _isActive != value ) {
				_isActive = value;
				UpdateMenuItems();
			}
		}
	}

	public bool isUnlocked {
		get { return _isUnlocked; }
		set {
			if ( _isUnlocked != value ) {
				_isUnlocked = value;
				UpdateMenuItems();
			}
		}
	}

	public void UpdateMenuItems() {
		menuItems.ForEach(mi => mi.UpdateItem());
	}

	/// <summary>
	/// Writes the backing fields directly, so menu items refresh only when bUpdate is true, while
	/// the state is saved either way.
	/// </summary>
	public void Lock( bool bUpdate ) {
		_isHidden = false;
		_isActive = false;
		_isUnlocked = false;

		if ( bUpdate ) {
			UpdateMenuItems();
		}

		Save();
	}

	/// <summary>
	/// Same as Lock, except the entry ends up unlocked, while still not hidden and not active.
	/// </summary>
	public void TestUnlock( bool bUpdate ) {
		D.Log( "GameDB: TestUnlock: {0}", this );

		_isHidden = false;
		_isActive = false;
		_isUnlocked = true;

		if ( bUpdate ) {
			UpdateMenuItems();
		}

		Save();
	}

	public void Save() {
		//headers have no upgrade purchase state
		if ( !isHeaderItem )
			PanelMain.Instance.SettingsDBSaveUpgrade( this );
	}

	public override string ToString() {
		return string.Format( "id: {0} name: {1} versionUnlock: {2:0.0}", level, name, versionUnlock );
	}
}

//SOFTWARE
public class SoftwareEntry {
	public int id;

	public float Version;
	public float fValue;
	public BigInteger biValue;
	public BigInteger price;

	public override string ToString() {
		return string.Format( "id: {0} ver: {1:0.0} fValue: {2:0.##} biValue: {4} price: {3}",
							  id, Version, fValue, QuameFen.SizeSuffixBig( price ), QuameFen.SizeSuffixBig( biValue ) );
	}
}

public class GameDB : MonoBehaviour {
	public enum UpgradeType
	{
		NORMAL = 0,
		SPECIAL = 1
    }

	/// <summary>
	/// Assigned in Awake, so it is null until a GameDB has woken.
	/// </summary>
	public static GameDB Instance;
	/// <summary>
	/// Becomes true only at the end of DBInit, after all three lists are built; OnEraChange does
	/// not touch it.
	/// </summary>
	public static bool isReady = false;
	[System.NonSerialized]
	public Google2u.DB_Investments _gDBInvestments;
	[System.NonSerialized]
	public Google2u.DB_RoomUpgrades _gDBUpgrades;
	/// <summary>
	/// These lists hold the current era only and are rebuilt by DBInit and OnEraChange; _dbVersions
	/// holds up to three entries per version level, in level order.
	/// </summary>
	public List<InvestmentEntry> _dbInvestments = new List<InvestmentEntry>();
	public List<UpgradeEntry> _dbUpgrade = new List<UpgradeEntry>();
	public List<SoftwareEntry> _dbVersions = new List<SoftwareEntry>();

	/// <summary>
	/// When true, each generated software entry is logged.
	/// </summary>
	bool _DebugShowVersions = false;

	void Awake() {
		Instance = this;
    }

	#region DB INIT
	public void DBInit() {
		_gDBInvestments = Google2u.DB_Investments.Instance;
		_gDBUpgrades = Google2u.DB_RoomUpgrades.Instance;

		// Sets EraManager.currentEra, which both builders use to pick rows, so it has to come
		// first.
		EraManager.Init();
		// Investments are built first because SoftwareAddTier, called from CreateUpgrades, indexes
		// _dbInvestments by level.
		CreateInvestments();
		CreateUpgrades();

		if ( Application.isEditor ) {
			DebugTapLevelRatios();
		}

		isReady = true;
	}

	/// <summary>
	/// Linear scan in table order: rows with an empty line are skipped, and the first row of the
	/// given type wins; otherwise the result is null.
	/// </summary>
	public static Google2u.DB_MiscLinesRow Misc_GetRow( string typeName ) {
		foreach ( Google2u.DB_MiscLinesRow row in Google2u.DB_MiscLines.Instance.Rows ) {
			if ( string.IsNullOrEmpty( row._Line ) )
				continue;

			if ( row._Type == typeName ) {
				return row;
			}
		}

		return null;
	}

	/// <summary>
	/// Collects every non-empty line of the given type in table order; an unknown type yields an
	/// empty list, never null.
	/// </summary>
	public static List<string> Misc_GetRows( string typeName ) {
		List<string> lines = new List<string>();

		foreach ( Google2u.DB_MiscLinesRow row in Google2u.DB_MiscLines.Instance.Rows ) {
			if ( string.IsNullOrEmpty( row._Line ) )
				continue;

			if ( row._Type == typeName ) {
				lines.Add( row._Line );
			}
		}

		return lines;
	}

	/// <summary>
	/// Null when no non-empty row of that type exists.
	/// </summary>
	public static string Misc_GetString( string typeName ) {
		Google2u.DB_MiscLinesRow row = Misc_GetRow( typeName );

		if ( row == null )
			return null;

		return row._Line;
	}

	#endregion

	#region ERA
	/// <summary>
	/// Upgrade game objects are destroyed and their references dropped before the lists are
	/// cleared. The rebuild uses whatever currentEra EraManager already holds, again building
	/// investments before upgrades.
	/// </summary>
	public void OnEraChange() {
		_dbInvestments.Clear();

		//destroy upgrade game objects and reset the lists
		foreach ( UpgradeEntry ue in _dbUpgrade ) {
			if ( ue.goPrimary != null ) {
				Destroy( ue.goPrimary );
			}

			ue.goPrimary = null;
			ue.lChildren.Clear();
		}

		_dbUpgrade.Clear();
		_dbVersions.Clear();

		CreateInvestments();
		CreateUpgrades();
	}
	#endregion

	#region LEVEL RATIO TESTING
	/// <summary>
	/// Editor-only balance check: pairs each investment with the next three software versions and
	/// builds CSV rows comparing tap earnings with investment earnings.
	/// </summary>
	void DebugTapLevelRatios() {

		string debugTapLevel2Strings = "Level,Version,InvestmentVal,VersionVal,FastClick,Percent\n";
		int nTapLevelVersion = 0;
		BigInteger biVersionValue = 0;
		double vVersionValue = 0;
		BigNum2.BigFloat debugTapLevelRatios;

		int qty = 3;
		float fastTapTime = 12f;
		int nLevel = 0;
		foreach ( InvestmentEntry ie in _dbInvestments ) {

			// Versions are consumed three per investment, matching SoftwareAddTier's three tiers
			// per level; once the versions run out, the remaining iterations are skipped.
			for ( int i = 0; i < 3; i++ ) {
				if ( nTapLevelVersion >= _dbVersions.Count )
					continue;

				SoftwareEntry version = _dbVersions[nTapLevelVersion];

				// Ratio is (version value × 12 fast-tap seconds) / (investment value × 3 owned) +
				// 1, using fValue when it is set and biValue otherwise. For example, fValue 1
				// against value 4 gives 12 / 12 + 1 = 2.0x.
				if ( version.fValue > 0 ) {
					vVersionValue = version.fValue * fastTapTime;

					debugTapLevelRatios = BF.num( vVersionValue ) / BF.FromBigInt( ie.value * qty );
				} else {
					biVersionValue = version.biValue * (int)fastTapTime;

					debugTapLevelRatios = BF.FromBigInt( biVersionValue ) / BF.FromBigInt( ie.value * qty );
				}

				debugTapLevelRatios += BF.num( 1.0 );

				string strResult = debugTapLevelRatios.ToString();

				decimal ratio = decimal.Parse( strResult );

				if ( version.fValue > 0 ) {
					debugTapLevel2Strings += string.Format( "{4},{5},{0},{1},{2},{3:0.0}x\n",
						QuameFen.SizeSuffixBig( ie.value * qty ),
						QuameFen.SizeSuffixBig( version.biValue ),
						QuameFen.SizeSuffix( (decimal)vVersionValue ),
						ratio, nLevel, version.Version );
				} else {
					debugTapLevel2Strings += string.Format( "{4},{5},{0},{1},{2},{3:0.0}x\n",
						QuameFen.SizeSuffixBig( ie.value * qty ),
						QuameFen.SizeSuffixBig( version.biValue ),
						QuameFen.SizeSuffixBig( biVersionValue ),
						ratio, nLevel, version.Version );
				}

				nTapLevelVersion++;
			}

			nLevel++;
		}
	}
	#endregion

	#region DB CREATION
	/// <summary>
	/// Walks the current era's investment rows in table order, carrying price and value from one
	/// row to the next, so row order decides the progression.
	/// </summary>
	void CreateInvestments() {
		float eraMult = 1f;
		// Eras not listed keep the 1x multiplier; the multiplier applies to the first price and
		// again to every later price.
		switch ( EraManager.currentEra ) {
			case GameEra.Modern:
				eraMult = 1f;
				break;

			case GameEra.Prehistoric:
				eraMult = 1.1f;
				break;

			case GameEra.Futuretopia:
				eraMult = 1.15f;
				break;

			case GameEra.DungeonsBitcoins:
				eraMult = 1.05f;
				break;
		}


		// Row one starts at price 50 × eraMult and value 4, for example 55 in Prehistoric.
		BigNum2.BigFloat price = BigNum2.BF.num( 50.0 * eraMult );
		BigNum2.BigFloat value = BigNum2.BF.num( 4 );

		string levelCostLog = string.Empty;
		float levelMinFloat = 3f;
		float priceMultFloat = 1250f;
		float totalCost = 0f;
		float upgradeCostFloat = 1.3f;
		int nTotalGearCosts = 0;

		foreach ( Google2u.DB_InvestmentsRow r in _gDBInvestments.Rows ) {
			if ( r._Era != (int)EraManager.currentEra )
				continue;

			BigInteger priceInt = BF.ToBigInt( price );

			InvestmentEntry ie = new InvestmentEntry();
			ie.level = r._Level;
			ie.rowID = r._ID;
			ie.name = r._Name;
			ie.icon = r._IconName;
			ie.price = priceInt;
			ie.row = r;
			ie.value = BF.ToBigInt( value ); ;

			//UPGRADE PRICE
			upgradeCostFloat += 0.155f;
			// The counter is raised before use, so rows get 1.455 → 1, then 1.61 → 2, and reach 3
			// from the eighth row (2.54).
			ie.upgradeCost = (ushort)Mathf.RoundToInt( upgradeCostFloat );

			//TIME PER LEVEL
			ie.levelPercent = 10;

			// Level 1 keeps 3 minutes; each higher level multiplies by 1.2 (3.6, 4.32, ...). After
			// 16 steps the value is 55.47, which is above 50, so it snaps to 60 and then stays
			// there.
			if ( ie.level > 1 ) {
				if ( levelMinFloat < 60 ) {
					levelMinFloat *= 1.2f;   //multiplier
				}

				if ( levelMinFloat > 50 ) {
					levelMinFloat = 60;       //the max amount
				}
			}

			ie.levelMins = Mathf.RoundToInt( levelMinFloat );

			nTotalGearCosts += ie.upgradeCost * 5;

			// Rounding happens before basePrice and baseVal are copied, so the base fields hold
			// rounded figures.
			ie.value = QuameFen.RoundTo3DigitValue( ie.value );
			ie.price = QuameFen.RoundTo3DigitValue( ie.price );

			ie.basePrice = ie.price;
			ie.baseVal = ie.value;

			if ( Application.isEditor ) {
				levelCostLog += string.Format( "Item: {0} = {1} Val: {2} Name: {3}\n",
					ie.level,
					QuameFen.SizeSuffixBig( ie.price ),
					QuameFen.SizeSuffixBig( ie.value ),
					ie.name );
			}

			_dbInvestments.Add( ie );

			//NEXT UNLOCK COST
			price = value * BF.num( priceMultFloat ) * BF.num( eraMult );

			// The multiplier goes 1250, 2125, 3612.5, 6141.25, 10440.1, and after that grows by
			// 1100 per row.
			if ( priceMultFloat < 9000 ) {
				priceMultFloat *= 1.7f; //increase by 70%
			} else {
				priceMultFloat += 1100; //too high -> constant raise
			}

			totalCost += priceMultFloat;

			// Value grows sixfold per row: 4, 24, 144, and so on.
			value *= BF.num( 6 );
		}
	}

	void CreateUpgrades() {
		//GET MAX VERSION
		int maxVersion = 0;

		// Counts the current era's rows with a positive level; the row whose level equals this
		// count is treated as the last version, so only its first tier is made.
		foreach ( Google2u.DB_RoomUpgradesRow r in _gDBUpgrades.Rows ) {
			bool bEra = r._Era == (int)EraManager.currentEra;

			if ( bEra && r._Level >= 1 ) {
				maxVersion++;
			}
		}

		int RoomNum = 1;

		//CREATE VERSION ITEMS AND UPGRADE ITEMS
		foreach ( Google2u.DB_RoomUpgradesRow r in _gDBUpgrades.Rows ) {
			UpgradeType type = UpgradeType.NORMAL;

			// Levels of -1000000 or below mark special rows, which bypass the era and empty-data
			// filters below but still produce an upgrade entry.
			if ( r._Level >= -999999 ) {
				type = UpgradeType.NORMAL;
			} else if ( r._Level <= -1000000 ) {
				type = UpgradeType.SPECIAL;
			}

			// Spaces and slashes are removed so that a sheet name like "Desk Chair" parses as
			// UpgradeSlot.DeskChair; Enum.Parse throws if no member matches.
			string slotName = r._SlotName.Replace( " ", string.Empty ).Replace( "/", string.Empty );

			UpgradeSlot upgradeSlot = (UpgradeSlot)( System.Enum.Parse( typeof( UpgradeSlot ), slotName ) );

			if ( type == UpgradeType.NORMAL ) {
				bool bEra = r._Era == (int)EraManager.currentEra;

				//ignore upgrade items from not current era
				//but not if it is a "peer"
				if ( ( upgradeSlot != UpgradeSlot.Pet ) && !GameVars.Instance.DebugEditorMode && ( !bEra ) && r._Era != 0 ) {
					continue;
				}

				//software skip if there is nothing there!
				if ( string.IsNullOrEmpty( r._Data ) )
					continue;

				//VERSION ITEM
				if ( r._Level >= 1 && bEra ) {
					SoftwareEntry se = new SoftwareEntry();
					// The id of the first tier is the list count before SoftwareAddTier appends
					// it.
					se.id = _dbVersions.Count;
					se.Version = r._Level;

					SoftwareAddTier( se, r._Level, r._Level == maxVersion );
				}
			}

			//GENERATE UPGRADE ITEM
			UpgradeEntry ue = new UpgradeEntry();

			ue.rowID = r._ID;
			ue.row = r;
			ue.era2 = r._Era2;
			ue.legacyID = r._OldID;
			ue.level = r._Level;
			ue.name = r._Name;
			ue.icon = r._IconName;

			ue.versionUnlock = r._Version;
			ue.slot = upgradeSlot;

			// Room slots are numbered 1, 2, 3 and so on, in table order across all kept rows.
			if ( ue.slot == UpgradeSlot.Room ) {
				ue.roomNum = RoomNum;
				RoomNum++;
			}

			// Only level -1 rows carry an unlock bonus.
			if ( ue.level == -1 ) {
				ue.unlockBonus = GetItemBonus( ue );
			} else {
				ue.unlockBonus = 0;
			}

			_dbUpgrade.Add( ue );
		}
	}

	/// <summary>
	/// Base bonus is 20. ID2 2 gives 30 and ID2 6 gives 0 whatever the slot; otherwise Computer and
	/// DeskChair give 30, Pet gives 40, the other listed slots give 20, and any unlisted slot gives
	/// 0.
	/// </summary>
	float GetItemBonus( UpgradeEntry ue ) {
		float bonus = 20;

		switch ( ue.row._ID2 ) {
			case 2: //Laptop
				return bonus * 1.5f;

			case 6: //Broken Screen
				return 0f;
		}

		switch ( ue.slot ) {
			case UpgradeSlot.Bookcase:
				return bonus;

			case UpgradeSlot.Computer:
				return bonus * 1.5f;

			case UpgradeSlot.DeskChair:
				return bonus * 1.5f;

			case UpgradeSlot.Lamp:
				return bonus;

			case UpgradeSlot.Pet:
				return bonus * 2f;

			case UpgradeSlot.PetBed:
				return bonus;

			case UpgradeSlot.PictureFrame:
				return bonus;

			case UpgradeSlot.Poster:
				return bonus;

			case UpgradeSlot.SideDesk:
				return bonus;
		}

		return 0f;
	}

	/// <summary>
	/// Builds the next tier from the previous one: version +0.3 and price + biPrice, plus either
	/// fValue + fVal, or biValue + biVal when fVal is not positive.
	/// </summary>
	SoftwareEntry SoftwareNextVersion( SoftwareEntry se, float fVal, BigInteger biVal, BigInteger biPrice ) {
		SoftwareEntry entry = new SoftwareEntry();
		entry.Version = se.Version + 0.3f;
		entry.id = _dbVersions.Count;

		if ( fVal > 0 ) {
			entry.fValue = se.fValue + fVal;

			// Above 2 the value rounds to a whole number; at or below 2 it snaps to the nearest
			// quarter with ties to even, for example 1.3 → 5.2 → 5 → 1.25.
			if ( entry.fValue > 2f ) {
				entry.fValue = Mathf.RoundToInt( entry.fValue );
			} else {
				entry.fValue = (float)System.Math.Round( entry.fValue * 4f, System.MidpointRounding.ToEven ) / 4f;
			}
		} else {
			entry.biValue = se.biValue + biVal;
		}

		entry.price = se.price + biPrice;

		if ( entry.biValue == 666 )
			entry.biValue = new BigInteger( 667 );

		//first version is 1 so we get a smoother progression going from free to level 1
		if ( entry.Version == 1.3f ) {
			entry.price = new BigInteger( 200 );
		}

		//round up the values
		entry.price = QuameFen.RoundTo3DigitValue( entry.price );
		entry.biValue = QuameFen.RoundTo3DigitValue( entry.biValue );

		if ( _DebugShowVersions )
			D.Log( entry );

		return entry;
	}

	/// <summary>
	/// Adds up to three tiers for one version level. Tier one comes from investment level - 1;
	/// then, unless isLast, tiers two and three each step a sixth of the value gap and a fifth of
	/// the price gap toward the next investment.
	/// </summary>
	void SoftwareAddTier( SoftwareEntry se, int level, bool isLast ) {
		float mult1 = 4f / 10f;     //level item 0.4x multiplier on the version value -> version item 1
		float mult2 = 4f / 10f;     //level item 0.4x multiplier on the version value -> version item 2

		//VERSION 1
		InvestmentEntry s1 = _dbInvestments[level - 1];
		BigInteger biLevelValue = s1.value;

		// Tier one's value is 0.4 × the investment value and its price is 3 × the investment
		// price.
		biLevelValue = BF.ToBigInt( BF.FromBigInt( biLevelValue ) * BF.num( mult1 ) );
		se.price = s1.price * 3;

		// Values under 10 are kept as the float fValue and larger ones as biValue; level 1 is
		// forced to fValue 1.
		if ( biLevelValue < 10 ) {
			se.fValue = (float)biLevelValue;
		} else {
			se.biValue = biLevelValue;
		}

		if ( level == 1 ) {
			se.fValue = 1;
		}

		se.price = QuameFen.RoundTo3DigitValue( se.price );
		se.biValue = QuameFen.RoundTo3DigitValue( se.biValue );

		_dbVersions.Add( se );

		if ( _DebugShowVersions )
			D.Log( se );

		// The last level stops here, so _dbInvestments[level] is read only for lower levels.
		if ( isLast )
			return;

		//VERSION 2
		InvestmentEntry s2 = _dbInvestments[level];
		BigInteger biLevel2Value = s2.value;
		BigNum2.BigFloat biLevel2Float = BF.FromBigInt( biLevel2Value ) * BF.num( mult2 );
		biLevel2Value = BF.ToBigInt( biLevel2Float );

		float val1 = 0;
		if ( biLevelValue < 10 ) {
			// val1 stays 0 when tier one used biValue, which sends SoftwareNextVersion down its
			// BigInteger branch.
			val1 = (float)( biLevel2Value - biLevelValue ) / 6f;
		}
		BigInteger biBasis = ( biLevel2Value - biLevelValue ) / 6;

		// For example, with stored prices 50 and 5000, (15000 − 150) / 5 = 2970 is added per tier;
		// integer division truncates.
		BigInteger pricePass = ( s2.price * 3 - s1.price * 3 ) / 5;

		SoftwareEntry poop = SoftwareNextVersion( se, val1, biBasis, pricePass ); //use level change
		_dbVersions.Add( poop );

		//VERSION 3
		poop = SoftwareNextVersion( poop, val1, biBasis, pricePass ); //use level change 
		_dbVersions.Add( poop );
	}

	#endregion
}
