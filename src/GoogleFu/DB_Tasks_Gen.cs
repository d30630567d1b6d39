/*
 * Holds a fixed table of task rows as an in-memory list of string records and looks rows up by
 * position. The DB_Tasks constructor fills Rows in a set order. The rowIds enum and the rowNames
 * array list the same keys in that same order, so a rowIds value cast to int is that row's index
 * in Rows. Callers reach the table through the lazily created Instance and fetch a row either by
 * rowIds or by a member name. Each DB_TasksRow then gives its eight columns by index, by column
 * name, or as one concatenated string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Google2u {
	//Base Class for Row Structure
	[Serializable]
	public class DB_TasksRow : IGoogle2uRow {
		/// <summary>
		/// Every column is stored as a string, including numeric-looking ones such as _ID and
		/// _Coins. Blank cells hold "", so callers must parse values and test for empty themselves.
		/// </summary>
		public string _ID = null;
		public string _Description = null;
		public string _Coins = null;
		public string _Hb = null;
		public string _Tutorial = null;
		public string _Instructions = null;
		public string _RewardText1 = null;
		public string _RewardText2 = null;
		/// <summary>
		/// Arguments after the key follow the column order used by GetStringDataByIndex, so __id
		/// lands at index 0 and __rewardtext2 at index 7.
		/// </summary>
		public DB_TasksRow(string __Key, string __id, string __description, string __coins, string __hb, string __tutorial, string __instructions, string __rewardtext1, string __rewardtext2) {
			_ID = __id;
			_Description = __description;
			_Coins = __coins;
			_Hb = __hb;
			_Tutorial = __tutorial;
			_Instructions = __instructions;
			_RewardText1 = __rewardtext1;
			_RewardText2 = __rewardtext2;
		}
		/// <summary>
		/// Fixed at 8 to match the cases 0 to 7 below; an index outside that range yields "" rather
		/// than an exception.
		/// </summary>
		public int Length { get { return 8; } }
		/// <summary>
		/// Delegates to GetStringDataByIndex, so row[1] on the ID_0 row returns "Mine 50 Bitcoins".
		/// </summary>
		public string this [int i] { get { return GetStringDataByIndex(i); } }
		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			switch(index)
			{
				case (int)0:
				result = _ID.ToString();
				break;
				case (int)1:
				result = _Description.ToString();
				break;
				case (int)2:
				result = _Coins.ToString();
				break;
				case (int)3:
				result = _Hb.ToString();
				break;
				case (int)4:
				result = _Tutorial.ToString();
				break;
				case (int)5:
				result = _Instructions.ToString();
				break;
				case (int)6:
				result = _RewardText1.ToString();
				break;
				case (int)7:
				result = _RewardText2.ToString();
				break;
			}
			return result;
		}
		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// colID is lowercased first, so "RewardText1" and "rewardtext1" both return
			// _RewardText1. An unknown name returns "", and a null colID throws when ToLower is
			// called.
			switch(colID.ToLower())
			{
				case "id":
				result = _ID.ToString();
				break;
				case "description":
				result = _Description.ToString();
				break;
				case "coins":
				result = _Coins.ToString();
				break;
				case "hb":
				result = _Hb.ToString();
				break;
				case "tutorial":
				result = _Tutorial.ToString();
				break;
				case "instructions":
				result = _Instructions.ToString();
				break;
				case "rewardtext1":
				result = _RewardText1.ToString();
				break;
				case "rewardtext2":
				result = _RewardText2.ToString();
				break;
			}
			return result;
		}
		public override string ToString ()
		{
			string result = string.Empty;
			// Each pair is written as "{name : value} " with a trailing space; for ID_0 the result
			// starts "{id : 0} {description : Mine 50 Bitcoins} {coins : } ".
			result += "{id : " + _ID.ToString() + "} ";
			result += "{description : " + _Description.ToString() + "} ";
			result += "{coins : " + _Coins.ToString() + "} ";
			result += "{hb : " + _Hb.ToString() + "} ";
			result += "{tutorial : " + _Tutorial.ToString() + "} ";
			result += "{instructions : " + _Instructions.ToString() + "} ";
			result += "{rewardtext1 : " + _RewardText1.ToString() + "} ";
			result += "{rewardtext2 : " + _RewardText2.ToString() + "} ";
			return result;
		}
		static Dictionary<string, int> pn;
	}
}

namespace Google2u {
	public sealed class DB_Tasks : IGoogle2uDB {
	private DB_Tasks() { 
		// The order of these Add calls is the lookup contract: the nth call becomes Rows[n] and
		// must match the nth member of rowIds and rowNames. For example, the sixth call (index 5)
		// is ID_25. Inserting or reordering a row here without the same change in both lists makes
		// lookups return a different row.
		Rows.Add(new DB_TasksRow("ID_0", "0", "Mine 50 Bitcoins", "", "1", "X", "Tap quickly to 'mine' bitcoins. You can use multiple fingers to go faster!", "", "")); //ID_0
		Rows.Add(new DB_TasksRow("ID_5", "5", "Buy 1 Investment in Lottery Tickets", "", "1", "X", "Open the Investments app on your smartphone and purchase a Lottery Ticket", "Investments earn you income every second you are playing without having to tap!", "")); //ID_5
		Rows.Add(new DB_TasksRow("ID_10", "10", "Reach 200 Bitcoins", "", "1", "X", "Tap quickly to 'mine' bitcoins. You can use multiple fingers to go faster!", "", "")); //ID_10
		Rows.Add(new DB_TasksRow("ID_15", "15", "Upgrade BitMiner to v.1.3", "", "1", "X", "Open the Upgrades app on your smartphone and upgrade your BitMiner", "Upgrading your BitMiner makes each tap worth more bitcoins and unlocks room upgrades!", "")); //ID_15
		Rows.Add(new DB_TasksRow("ID_20", "20", "Upgrade BitMiner to v.1.3", "", "1", "X", "Open the Upgrades app on your smartphone and upgrade your BitMiner", "Upgrading your BitMiner makes each tap worth more bitcoins and unlocks room upgrades!", "")); //ID_20
		Rows.Add(new DB_TasksRow("ID_25", "25", "Spawn Random Good Event", "", "", "X", "Lucky! Here's 2 hyperbits, try doubling this!", "You can also watch videos to double these!", "")); //ID_25
		Rows.Add(new DB_TasksRow("ID_30", "30", "Own 3 Lottery Tickets", "CoinTier1", "", "", "", "", "")); //ID_30
		Rows.Add(new DB_TasksRow("ID_35", "35", "Spawn Random Bad Event", "", "", "X", "Oh no!  Here's 2 hyperbits so you can skip this!", "You can also watch videos to skip these!", "")); //ID_35
		Rows.Add(new DB_TasksRow("ID_40", "40", "Template:BitMiner", "CoinTier1", "", "", "", "", "")); //ID_40
		Rows.Add(new DB_TasksRow("ID_45", "45", "Use Daily Spin", "CoinTier1", "", "X", "Each day you will get one free spin in the Casino app!", "", "")); //ID_45
		Rows.Add(new DB_TasksRow("ID_50", "50", "Roll 5 Dice", "", "1", "X", "Hold down on dice as they appear for bonuses and hyperbits!", "", "")); //ID_50
		Rows.Add(new DB_TasksRow("ID_55", "55", "Template:Investments", "CoinTier1", "", "", "Comics", "", "")); //ID_55
		Rows.Add(new DB_TasksRow("ID_60", "60", "Template:BitMiner", "CoinTier1", "", "", "", "", "")); //ID_60
		Rows.Add(new DB_TasksRow("ID_65", "65", "Template:RollDice", "CoinTier1", "", "", "", "", "")); //ID_65
		Rows.Add(new DB_TasksRow("ID_70", "70", "Template:Investments", "CoinTier1", "", "", "Toys", "", "")); //ID_70
		Rows.Add(new DB_TasksRow("ID_75", "75", "Template:Move", "", "1", "", "", "", "")); //ID_75
		Rows.Add(new DB_TasksRow("ID_80", "80", "Template:Investments", "CoinTier1", "", "", "Herb Farm", "", "")); //ID_80
		Rows.Add(new DB_TasksRow("ID_85", "85", "Template:BitMiner", "CoinTier1", "", "", "", "", "")); //ID_85
		// Rows whose columns are all "" still take an index slot, which keeps later rows such as
		// ID_110 at index 22.
		Rows.Add(new DB_TasksRow("ID_90", "90", "", "", "", "", "", "", "")); //ID_90
		Rows.Add(new DB_TasksRow("ID_95", "95", "", "", "", "", "", "", "")); //ID_95
		Rows.Add(new DB_TasksRow("ID_100", "100", "", "", "", "", "", "", "")); //ID_100
		Rows.Add(new DB_TasksRow("ID_105", "105", "", "", "", "", "", "", "")); //ID_105
		Rows.Add(new DB_TasksRow("ID_110", "110", "Browse Supercharges", "", "1", "X", "Open the Store app and browse Supercharges", "", "")); //ID_110
		Rows.Add(new DB_TasksRow("ID_115", "115", "", "", "", "", "", "", "")); //ID_115
		Rows.Add(new DB_TasksRow("ID_120", "120", "", "", "", "", "", "", "")); //ID_120
		Rows.Add(new DB_TasksRow("ID_125", "125", "", "", "", "", "", "", "")); //ID_125
		Rows.Add(new DB_TasksRow("ID_130", "130", "", "", "", "", "", "", "")); //ID_130
		Rows.Add(new DB_TasksRow("ID_135", "135", "", "", "", "", "", "", "")); //ID_135
		Rows.Add(new DB_TasksRow("ID_140", "140", "", "", "", "", "", "", "")); //ID_140
		Rows.Add(new DB_TasksRow("ID_145", "145", "", "", "", "", "", "", "")); //ID_145
		}
	//Instanciation of the DB_Tasks Class as a Singleton Accessor
	public static DB_Tasks Instance { get { return NestedDB_Tasks.instance; } }
	/// <summary>
	/// The empty static constructor stops the runtime from initializing instance early. As a
	/// result, the table is built the first time Instance is read, and the type initializer runs it
	/// only once.
	/// </summary>
	private class NestedDB_Tasks { static NestedDB_Tasks() { } internal static readonly DB_Tasks instance = new DB_Tasks();}
		//GetRow via Enum 'rowIds'
		public IGoogle2uRow GetGenRow(string in_RowString) {
			IGoogle2uRow in_RowID = null;
			// Enum.Parse is case-sensitive here, so "id_25" fails; a name not in rowIds throws
			// ArgumentException, which is logged and yields null. Parse also accepts a numeric
			// string: "5" becomes rowIds value 5 and returns the ID_25 row.
			try { in_RowID = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)]; }
			catch (ArgumentException) { Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");}
			return in_RowID;
		}

		public IGoogle2uRow GetGenRow(rowIds in_RowID) {
			IGoogle2uRow result = null;
			// The enum value's int is used directly as the list index, so rowIds.ID_110 becomes 22
			// and returns Rows[22].
			try { result = Rows[(int)in_RowID]; }
			catch (KeyNotFoundException e) { Debug.LogError(in_RowID + " not found: " + e.Message);}
			return result;
		}

		public DB_TasksRow GetRow(rowIds in_RowID) {
			DB_TasksRow result = null;
			// Same index lookup as GetGenRow, but typed as DB_TasksRow so callers can read the
			// fields without casting.
			try { result = Rows[(int)in_RowID]; }
			catch (KeyNotFoundException e) { Debug.LogError(in_RowID + " not found: " + e.Message);}
			return result;
		}

		public DB_TasksRow GetRow(string in_RowString) {
			DB_TasksRow in_RowID = null;
			// String form of GetRow, with the same parsing rules as the string GetGenRow:
			// case-sensitive names, numeric strings accepted, and null on an unknown name.
			try { in_RowID = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)]; }
			catch (ArgumentException) { Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");}
			return in_RowID;
		}

		/// <summary>
		/// Each member's value is its declaration position, not the number in its name; ID_145 is
		/// 29. A new member must therefore be declared at the same position as its row in the
		/// constructor.
		/// </summary>
		public enum rowIds {
		ID_0, //0
		ID_5, //1
		ID_10, //2
		ID_15, //3
		ID_20, //4
		ID_25, //5
		ID_30, //6
		ID_35, //7
		ID_40, //8
		ID_45, //9
		ID_50, //10
		ID_55, //11
		ID_60, //12
		ID_65, //13
		ID_70, //14
		ID_75, //15
		ID_80, //16
		ID_85, //17
		ID_90, //18
		ID_95, //19
		ID_100, //20
		ID_105, //21
		ID_110, //22
		ID_115, //23
		ID_120, //24
		ID_125, //25
		ID_130, //26
		ID_135, //27
		ID_140, //28
		ID_145, //29
		}

		/// <summary>
		/// Mirrors rowIds by position, giving the key text for an index; rowNames[22] is "ID_110".
		/// </summary>
		public string[] rowNames = { "ID_0" ,"ID_5" ,"ID_10" ,"ID_15" ,"ID_20" ,"ID_25" ,"ID_30" ,"ID_35" ,"ID_40" ,"ID_45" ,"ID_50" ,"ID_55" ,"ID_60" ,"ID_65" ,"ID_70" ,"ID_75" ,"ID_80" ,"ID_85" ,"ID_90" ,"ID_95" ,"ID_100" ,"ID_105" ,"ID_110" ,"ID_115" ,"ID_120" ,"ID_125" ,"ID_130" ,"ID_135" ,"ID_140" ,"ID_145" };
		/// <summary>
		/// Filled by the constructor. The lookup methods index it directly, so its order must stay
		/// aligned with rowIds.
		/// </summary>
		public List<DB_TasksRow> Rows = new List<DB_TasksRow>();
	}
}
