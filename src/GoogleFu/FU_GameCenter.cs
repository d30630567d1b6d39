/*
 * Defines a fixed table of 19 leaderboard and achievement entries, served through one shared
 * instance. DB_GameCenterRow parses one row's text cells, storing _id, _era and _points as ints,
 * and exposes every column as a string by position or by lowercase name. DB_GameCenter's private
 * constructor fills Rows in table order, and Instance hands out the single object built through
 * the nested class. Lookups turn a rowIds value, or its name given as text, into that value's
 * number and use it as a position in Rows. For that reason, the enum, rowNames and the order of
 * the Add calls must stay aligned.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace GoogleFu
{
	[System.Serializable]
	public class DB_GameCenterRow : IGoogleFuRow
	{
	public int _id;
	public int _era;
	public string _typeid;
	public string _type;
	public string _name;
	public string _description;
	public string _lbsuffix;
	public string _lbformat;
	public int _points;
	public string _appleid;
	public string _googleid;
	public string _amazonid;


	/// <summary>
	/// Cells are taken in column order: id, era, typeid, type, name, description, lbsuffix,
	/// lbformat, points, then three store IDs. Only id, era and points are parsed. A failed parse
	/// logs an error and leaves that field at 0. Text cells are stored as given, including empty
	/// strings such as the blank description on leaderboard rows.
	/// </summary>
	public DB_GameCenterRow(string __id, string __era, string __typeid, string __type, string __name, string __description, string __lbsuffix, string __lbformat, string __points, string __appleid, string __googleid, string __amazonid)
	{
		int id_parsed = 0;
		if(int.TryParse(__id, out id_parsed))
		{
			_id = id_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert id string: " + __id + " to int");
		}
		int era_parsed = 0;
		if(int.TryParse(__era, out era_parsed))
		{
			_era = era_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert era string: " + __era + " to int");
		}
		_typeid = __typeid;
		_type = __type;
		_name = __name;
		_description = __description;
		_lbsuffix = __lbsuffix;
		_lbformat = __lbformat;
		int points_parsed = 0;
		if(int.TryParse(__points, out points_parsed))
		{
			_points = points_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert points string: " + __points + " to int");
		}
		_appleid = __appleid;
		_googleid = __googleid;
		_amazonid = __amazonid;
	}
	
	/// <summary>
	/// Keep this equal to the twelve cases in GetStringDataByIndex.
	/// </summary>
	public int Length
	{
		get
		{
			return 12;
		}
	}
	
	public string this[int i]
	{
		get
		{
			return GetStringDataByIndex(i);
		}
	}
	
	public string GetStringDataByIndex(int index)
	{
		
		// An index below 0 or above 11 returns this empty string.
		string data = string.Empty;
		switch(index)
		{
			case 0:
				data = _id.ToString();
				break;
			case 1:
				data = _era.ToString();
				break;
			case 2:
				data = _typeid.ToString();
				break;
			case 3:
				data = _type.ToString();
				break;
			case 4:
				data = _name.ToString();
				break;
			case 5:
				data = _description.ToString();
				break;
			case 6:
				data = _lbsuffix.ToString();
				break;
			case 7:
				data = _lbformat.ToString();
				break;
			case 8:
				data = _points.ToString();
				break;
			case 9:
				data = _appleid.ToString();
				break;
			case 10:
				data = _googleid.ToString();
				break;
			case 11:
				data = _amazonid.ToString();
				break;
		}
		
		return data;
	}
	
	public string GetStringData(string colID)
	{
		string data = string.Empty;
		// Lowering the key makes the lookup ignore case, so "LbFormat" and "lbformat" both reach
		// _lbformat. An unknown name returns an empty string, and a null colID throws here.
		switch(colID.ToLower())
		{
			case "id":
				data = _id.ToString();
				break;
			case "era":
				data = _era.ToString();
				break;
			case "typeid":
				data = _typeid.ToString();
				break;
			case "type":
				data = _type.ToString();
				break;
			case "name":
				data = _name.ToString();
				break;
			case "description":
				data = _description.ToString();
				break;
			case "lbsuffix":
				data = _lbsuffix.ToString();
				break;
			case "lbformat":
				data = _lbformat.ToString();
				break;
			case "points":
				data = _points.ToString();
				break;
			case "appleid":
				data = _appleid.ToString();
				break;
			case "googleid":
				data = _googleid.ToString();
				break;
			case "amazonid":
				data = _amazonid.ToString();
				break;
		}
		
		return data;
	}
	public override string ToString()
   {
      // Each column appears as "{name : value} " in index order, so the result ends with a
      // trailing space.
      string ret = string.Empty;
      ret += "{" + "id : " + _id.ToString() + "} ";
      ret += "{" + "era : " + _era.ToString() + "} ";
      ret += "{" + "typeid : " + _typeid.ToString() + "} ";
      ret += "{" + "type : " + _type.ToString() + "} ";
      ret += "{" + "name : " + _name.ToString() + "} ";
      ret += "{" + "description : " + _description.ToString() + "} ";
      ret += "{" + "lbsuffix : " + _lbsuffix.ToString() + "} ";
      ret += "{" + "lbformat : " + _lbformat.ToString() + "} ";
      ret += "{" + "points : " + _points.ToString() + "} ";
      ret += "{" + "appleid : " + _appleid.ToString() + "} ";
      ret += "{" + "googleid : " + _googleid.ToString() + "} ";
      ret += "{" + "amazonid : " + _amazonid.ToString() + "} ";
      return ret;
   }
	}
	
	public sealed class DB_GameCenter : IGoogleFuDB
	{

		/// <summary>
		/// Lists the same 19 names in the same order as rowIds, so entry k names Rows[k].
		/// </summary>
		public string[] rowNames = new string[] {
		 "ID_1" , "ID_2" , "ID_3" , "ID_4" , "ID_5" , "ID_6" , "ID_7" , "ID_8" , "ID_9" , "ID_10" , "ID_11" , "ID_12" , "ID_13" , "ID_14" , "ID_15" , "ID_16" , "ID_17" , "ID_18" , "ID_19"
		};

		/// <summary>
		/// The private constructor fills this list once. Position k holds the row with id k+1,
		/// which is what the enum-to-index lookups depend on.
		/// </summary>
		public List<DB_GameCenterRow> Rows = new List<DB_GameCenterRow>();
		
		private DB_GameCenter()
	{
		// Era 1 and era 2 rows repeat the same typeid values (BoxesAllTime at ids 1 and 11, for
		// example), so rows are told apart by position, not by typeid. Leaderboard rows carry
		// points "0", a suffix and an "Integer" format. Achievement rows instead carry a
		// description and points of 5, 10 or 20.
		Rows.Add(new DB_GameCenterRow("1", "1", "BoxesAllTime", "Leaderboard", "Boxes Opened All-time", "", "Boxes", "Integer", "0", "com.zalmevel.bitcoin.l.boxes", "CgkIyrGjxP0OEAIQBw", ""));
		Rows.Add(new DB_GameCenterRow("2", "1", "Resets25", "Leaderboard", "Reinvests (Modern)", "", "Resets", "Integer", "0", "com.zalmevel.bitcoin.l.resets", "CgkIyrGjxP0OEAIQCA", ""));
		Rows.Add(new DB_GameCenterRow("3", "1", "MiningAllTime", "Leaderboard", "Mining Taps All-time", "", "Taps", "Integer", "0", "com.zalmevel.bitcoin.l.mining", "CgkIyrGjxP0OEAIQCQ", ""));
		Rows.Add(new DB_GameCenterRow("4", "0", "TAPFAST", "Achievement", "Twitchy McSpeedtapper", "Tap Really Fast!", "", "", "5", "com.zalmevel.bitcoin.a.tapfast", "CgkIyrGjxP0OEAIQAQ", ""));
		Rows.Add(new DB_GameCenterRow("5", "1", "MAXUPGR", "Achievement", "Impeccable Portfolio", "Upgrade All Investments to Offline Level 5", "", "", "10", "com.zalmevel.bitcoin.a.maxupgr", "CgkIyrGjxP0OEAIQAg", ""));
		Rows.Add(new DB_GameCenterRow("6", "1", "MAXBAL", "Achievement", "Broke the Game", "Reach a Bitcoin Balance of 1 Bb", "", "", "10", "com.zalmevel.bitcoin.a.maxbal", "CgkIyrGjxP0OEAIQAw", ""));
		Rows.Add(new DB_GameCenterRow("7", "1", "MOVEDT", "Achievement", "You'd Tap That", "Move Downtown with No Investments", "", "", "20", "com.zalmevel.bitcoin.a.movedt", "CgkIyrGjxP0OEAIQBA", ""));
		Rows.Add(new DB_GameCenterRow("8", "1", "ULESS50", "Achievement", "Bitcoin Bourgeoisie", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps", "", "", "20", "com.zalmevel.bitcoin.a.uless50", "CgkIyrGjxP0OEAIQBQ", ""));
		Rows.Add(new DB_GameCenterRow("9", "1", "STARTER", "Achievement", "Keepin' It Real", "Reach BitMiner v.25.0 While Never Leaving Your Starter House", "", "", "20", "com.zalmevel.bitcoin.a.starter", "CgkIyrGjxP0OEAIQBg", ""));
		Rows.Add(new DB_GameCenterRow("10", "1", "TasksCompleted", "Leaderboard", "Tasks Completed (Modern)", "", "Tasks", "Integer", "0", "com.zalmevel.bitcoin.l.tasks", "CgkIyrGjxP0OEAIQCg", ""));
		Rows.Add(new DB_GameCenterRow("11", "2", "BoxesAllTime", "Leaderboard", "Boxes Opened All-time", "", "Boxes", "Integer", "0", "com.zalmevel.bitcoin.l.boxes", "CgkIyrGjxP0OEAIQBw", ""));
		Rows.Add(new DB_GameCenterRow("12", "2", "Resets25", "Leaderboard", "Reinvests (Prehistoric)", "", "Reinvests", "Integer", "0", "com.zalmevel.bitcoin.l.resets2", "CgkIyrGjxP0OEAIQDA", ""));
		Rows.Add(new DB_GameCenterRow("13", "2", "MiningAllTime", "Leaderboard", "Mining Taps All-time", "", "Taps", "Integer", "0", "com.zalmevel.bitcoin.l.mining", "CgkIyrGjxP0OEAIQCQ", ""));
		Rows.Add(new DB_GameCenterRow("14", "2", "TasksCompleted", "Leaderboard", "Tasks Completed (Prehistoric)", "", "Tasks", "Integer", "0", "com.zalmevel.bitcoin.l.tasks2", "CgkIyrGjxP0OEAIQDQ", ""));
		Rows.Add(new DB_GameCenterRow("15", "2", "MAXUPGR", "Achievement", "Miocene Moneybags", "Upgrade All Investments to Offline Level 5 (Prehistoric)", "", "", "10", "com.zalmevel.bitcoin.a.maxupgr2", "CgkIyrGjxP0OEAIQDg", ""));
		Rows.Add(new DB_GameCenterRow("16", "2", "MAXBAL", "Achievement", "It's the Vault's Fault", "Reach the Max Bitcoin Balance of 10 Bb (Prehistoric)", "", "", "10", "com.zalmevel.bitcoin.a.maxbal2", "CgkIyrGjxP0OEAIQDw", ""));
		Rows.Add(new DB_GameCenterRow("17", "2", "MOVEDT", "Achievement", "Branch Hopper", "Move to Treetop Estates with No Investments", "", "", "20", "com.zalmevel.bitcoin.a.movedt2", "CgkIyrGjxP0OEAIQEA", ""));
		Rows.Add(new DB_GameCenterRow("18", "2", "ULESS50", "Achievement", "Clever Capitalist", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps (Prehistoric)", "", "", "20", "com.zalmevel.bitcoin.a.uless2", "CgkIyrGjxP0OEAIQEQ", ""));
		Rows.Add(new DB_GameCenterRow("19", "2", "STARTER", "Achievement", "Humble Conquerings", "Reach BitMiner v.25.0 While Never Leaving Your Starting Cave", "", "", "20", "com.zalmevel.bitcoin.a.starter2", "CgkIyrGjxP0OEAIQEg", ""));
	}
	
	/// <summary>
	/// Each member's underlying value is its position in Rows: ID_1 is 0 and ID_19 is 18. A new row
	/// therefore needs a matching enum member and rowNames entry at the same position as its Add
	/// call.
	/// </summary>
	public enum rowIds
	{
		ID_1,
		ID_2,
		ID_3,
		ID_4,
		ID_5,
		ID_6,
		ID_7,
		ID_8,
		ID_9,
		ID_10,
		ID_11,
		ID_12,
		ID_13,
		ID_14,
		ID_15,
		ID_16,
		ID_17,
		ID_18,
		ID_19
	}

	/// <summary>
	/// The private constructor makes this property the only way to get the table. The runtime runs
	/// the nested class's type initializer once, so every caller shares one Rows list.
	/// </summary>
	public static DB_GameCenter Instance {
		get{ return NestedDB_GameCenter.instance; }
	}

	private class NestedDB_GameCenter 
	{
		internal static readonly DB_GameCenter instance = new DB_GameCenter();
	}

	 
	/// <summary>
	/// Enum.Parse is case-sensitive here, so "ID_5" maps to value 4 and returns Rows[4], the row
	/// with id 5. By contrast, "id_5" is logged and returns null. A null argument also reaches the
	/// catch, because ArgumentNullException derives from ArgumentException.
	/// </summary>
	public IGoogleFuRow GetGenRow(string in_RowString)
	{
		IGoogleFuRow targetRow = null;
		try
		{
			targetRow = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch (ArgumentException)
		{
			Debug.LogError( in_RowString + " is not a member of the rowIds enumeration.");
		}
			return targetRow;
	}
	
	/// <summary>
	/// Casts the enum directly to a list position: rowIds.ID_3 becomes 2 and returns the row with
	/// id 3 as the interface type.
	/// </summary>
	public IGoogleFuRow GetGenRow(rowIds in_RowID)
	{
		IGoogleFuRow targetRow = null;
		try
		{
			targetRow = Rows[(int)in_RowID];
		}
		catch (KeyNotFoundException ex)
		{
			Debug.LogError( in_RowID + " not found: " + ex.Message );
		}
		return targetRow;
	}
	
	 
	/// <summary>
	/// Uses the same lookup as the rowIds overload of GetGenRow but returns the concrete row type,
	/// so callers can read fields such as _points without casting.
	/// </summary>
	public DB_GameCenterRow GetRow(rowIds in_RowID)
	{
		DB_GameCenterRow targetRow = null;
		try
		{
			targetRow = Rows[(int)in_RowID];
		}
		catch (KeyNotFoundException ex)
		{
			Debug.LogError( in_RowID + " not found: " + ex.Message );
		}
		return targetRow;
	}
	
	/// <summary>
	/// String form of GetRow, with the same parsing and logging as GetGenRow(string); a name
	/// outside rowIds returns null.
	/// </summary>
	public DB_GameCenterRow GetRow(string in_RowString)
	{
		DB_GameCenterRow targetRow = null;
		try
		{
			targetRow = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch (ArgumentException)
		{
			Debug.LogError( in_RowString + " is not a member of the rowIds enumeration.");
		}
		return targetRow;
	}
	}
}
