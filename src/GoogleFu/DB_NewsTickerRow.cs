/*
 * Holds one news-ticker row built from four strings, three parsed to ints and one kept as text;
 * all four read back as strings by column position 0 to 3 or by column name, in the order num,
 * era, room, line.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GoogleFu;
namespace GoogleFu{
[Serializable]
public class DB_NewsTickerRow : IGoogleFuRow  
{
	public int _num;
	public int _era;
	public int _room;
	public string _line;
	private static Dictionary<string, int> pk;
	/// <summary>
	/// A value that fails int parsing is logged as an error, and its field keeps the default 0, so
	/// bad numbers do not stop construction.
	/// </summary>
	public DB_NewsTickerRow(string __num,string __era,string __room,string __line)
	{
		int num = 0;
		if(int.TryParse(__num, out num))
		{
			_num = num;
		}
		else
		{
			Debug.LogError("Failed To Convert num string: " + __num + " to int");
		}
		int era = 0;
		if(int.TryParse(__era, out era))
		{
			_era = era;
		}
		else
		{
			Debug.LogError("Failed To Convert era string: " + __era + " to int");
		}
		int room = 0;
		if(int.TryParse(__room, out room))
		{
			_room = room;
		}
		else
		{
			Debug.LogError("Failed To Convert room string: " + __room + " to int");
		}
	_line = __line;
	}
	public int Length{ get{ return 4; }}
	public string this[int i]{ get { return GetStringDataByIndex(i); }}
	/// <summary>
	/// Indexes outside 0 to 3 match no case and return an empty string.
	/// </summary>
	public string GetStringDataByIndex(int index)
	{
		string result = string.Empty;
		switch(index){
			case 0:
			result = _num.ToString();
			break;
			case 1:
			result = _era.ToString();
			break;
			case 2:
			result = _room.ToString();
			break;
			case 3:
			result = _line.ToString();
			break;
		}
		return result;
	}
	public string GetStringData(string colID)
	{
		string result = string.Empty;
		// Lowercasing lets "Era" and "ERA" both match; an unknown name returns an empty string.
		switch(colID.ToLower()){
			case "num":
			result = _num.ToString();
			break;
			case "era":
			result = _era.ToString();
			break;
			case "room":
			result = _room.ToString();
			break;
			case "line":
			result = _line.ToString();
			break;
		}
		return result;
	}
	public override string ToString()
	{
		string ToStringResult = string.Empty;
		// Each field becomes "{name : value} ", so num 3 then era 1 gives "{num : 3} {era : 1} ".
		ToStringResult = ToStringResult + "{num : " + _num.ToString()+ "} ";
		ToStringResult = ToStringResult + "{era : " + _era.ToString()+ "} ";
		ToStringResult = ToStringResult + "{room : " + _room.ToString()+ "} ";
		ToStringResult = ToStringResult + "{line : " + _line.ToString()+ "} ";
		return ToStringResult;
	}
} // End of DB_NewsTicker DB_NewsTickerRow
} // End of GoogleFu namespace
