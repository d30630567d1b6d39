/*
 * Holds one parsed row of an investments table. The constructor turns the id, era and level cells
 * from text into ints and keeps the four text cells as given. After that, the row answers reads by
 * column position (the indexer or GetStringDataByIndex, 0 to 6) or by column name (GetStringData),
 * always returning strings. ToString joins all seven columns into "{name : value} " pairs for
 * logging.
 */
using System;
using UnityEngine;

namespace Google2u
{
	[System.Serializable]
	public class DB_InvestmentsRow : IGoogle2uRow
	{
	public int _ID;
	public int _Era;
	public int _Level;
	public string _Name;
	public string _IconName;
	public string _FlavorLine;
	public string _NewsLine;


	/// <summary>
	/// Each numeric cell is parsed on its own. A failed parse logs an error, leaves that field at 0
	/// and lets construction continue, so one bad cell never stops the row being built. For
	/// example, __level "x" gives _Level 0 and one log entry.
	/// </summary>
	public DB_InvestmentsRow(string __Key, string __id, string __era, string __level, string __name, string __iconname, string __flavorline, string __newsline)
	{
		int id_parsed = 0;
		if(int.TryParse(__id, out id_parsed))
		{
			_ID = id_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert id string: " + __id + " to int");
		}
		int era_parsed = 0;
		if(int.TryParse(__era, out era_parsed))
		{
			_Era = era_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert era string: " + __era + " to int");
		}
		int level_parsed = 0;
		if(int.TryParse(__level, out level_parsed))
		{
			_Level = level_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert level string: " + __level + " to int");
		}
		_Name = __name;
		_IconName = __iconname;
		_FlavorLine = __flavorline;
		_NewsLine = __newsline;
	}
	
	/// <summary>
	/// Keep this equal to the number of cases in GetStringDataByIndex, which covers positions 0 to
	/// 6.
	/// </summary>
	public int Length
	{
		get
		{
			return 7;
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
		
		// An index outside 0 to 6 falls through the switch and returns this empty string. A null
		// text field throws when ToString is called on it.
		string data = string.Empty;
		switch(index)
		{
			case 0:
				data = _ID.ToString();
				break;
			case 1:
				data = _Era.ToString();
				break;
			case 2:
				data = _Level.ToString();
				break;
			case 3:
				data = _Name.ToString();
				break;
			case 4:
				data = _IconName.ToString();
				break;
			case 5:
				data = _FlavorLine.ToString();
				break;
			case 6:
				data = _NewsLine.ToString();
				break;
		}
		
		return data;
	}
	
	public string GetStringData(string colID)
	{
		string data = string.Empty;
		// The key is lowered first, so the lookup ignores case: "IconName" finds _IconName. An
		// unknown name returns an empty string, and a null colID throws before the switch runs.
		switch(colID.ToLower())
		{
			case "id":
				data = _ID.ToString();
				break;
			case "era":
				data = _Era.ToString();
				break;
			case "level":
				data = _Level.ToString();
				break;
			case "name":
				data = _Name.ToString();
				break;
			case "iconname":
				data = _IconName.ToString();
				break;
			case "flavorline":
				data = _FlavorLine.ToString();
				break;
			case "newsline":
				data = _NewsLine.ToString();
				break;
		}
		
		return data;
	}
	public override string ToString()
   {
      string ret = string.Empty;
      ret += "{" + "id : " + _ID.ToString() + "} ";
      ret += "{" + "era : " + _Era.ToString() + "} ";
      ret += "{" + "level : " + _Level.ToString() + "} ";
      ret += "{" + "name : " + _Name.ToString() + "} ";
      ret += "{" + "iconname : " + _IconName.ToString() + "} ";
      ret += "{" + "flavorline : " + _FlavorLine.ToString() + "} ";
      ret += "{" + "newsline : " + _NewsLine.ToString() + "} ";
      return ret;
   }
	}
}
