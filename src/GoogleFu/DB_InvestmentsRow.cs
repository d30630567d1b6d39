using System;
using UnityEngine;

namespace GoogleFu
{
	/// <summary>
	/// One investment's text for a given era and level. The id, era and level columns are parsed to
	/// int, and the rest stay as text.
	/// </summary>
	[System.Serializable]
	public class DB_InvestmentsRow : IGoogleFuRow
	{
	public int _id;
	public int _era;
	public int _level;
	public string _name;
	public string _iconname;
	public string _flavorline;
	public string _newsline;


	/// <summary>
	/// If a numeric cell fails int.TryParse, the failure is logged and the field is left at 0. A
	/// blank level therefore reads as level 0 rather than as missing.
	/// </summary>
	public DB_InvestmentsRow(string __id, string __era, string __level, string __name, string __iconname, string __flavorline, string __newsline)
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
		int level_parsed = 0;
		if(int.TryParse(__level, out level_parsed))
		{
			_level = level_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert level string: " + __level + " to int");
		}
		_name = __name;
		_iconname = __iconname;
		_flavorline = __flavorline;
		_newsline = __newsline;
	}
	
	/// <summary>
	/// Matches the seven columns, so the indexer accepts 0 to 6.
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
	
	/// <summary>
	/// An out-of-range index returns string.Empty. A null string column makes ToString throw.
	/// </summary>
	public string GetStringDataByIndex(int index)
	{
		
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
				data = _level.ToString();
				break;
			case 3:
				data = _name.ToString();
				break;
			case 4:
				data = _iconname.ToString();
				break;
			case 5:
				data = _flavorline.ToString();
				break;
			case 6:
				data = _newsline.ToString();
				break;
		}
		
		return data;
	}
	
	public string GetStringData(string colID)
	{
		string data = string.Empty;
		// Column names are matched in lower case, so "IconName" finds iconname. An unknown name
		// returns string.Empty.
		switch(colID.ToLower())
		{
			case "id":
				data = _id.ToString();
				break;
			case "era":
				data = _era.ToString();
				break;
			case "level":
				data = _level.ToString();
				break;
			case "name":
				data = _name.ToString();
				break;
			case "iconname":
				data = _iconname.ToString();
				break;
			case "flavorline":
				data = _flavorline.ToString();
				break;
			case "newsline":
				data = _newsline.ToString();
				break;
		}
		
		return data;
	}
	public override string ToString()
   {
      string ret = string.Empty;
      ret += "{" + "id : " + _id.ToString() + "} ";
      ret += "{" + "era : " + _era.ToString() + "} ";
      ret += "{" + "level : " + _level.ToString() + "} ";
      ret += "{" + "name : " + _name.ToString() + "} ";
      ret += "{" + "iconname : " + _iconname.ToString() + "} ";
      ret += "{" + "flavorline : " + _flavorline.ToString() + "} ";
      ret += "{" + "newsline : " + _newsline.ToString() + "} ";
      return ret;
   }
	}
}
