/*
 * Defines a fixed table of 16 purchasable items, served through one shared instance. DB_IAPRow
 * parses _num and _amount from text and keeps the other seven cells as strings, including the
 * price with its currency sign. Every column can be read as a string by position or by lowercase
 * name. DB_IAP's private constructor adds the rows in table order, and Instance returns the single
 * object created through the nested class. Lookups turn a rowIds value, or its parsed name, into
 * the number used as an index into Rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace GoogleFu
{
	[System.Serializable]
	public class DB_IAPRow : IGoogleFuRow
	{
	public int _num;
	public string _consumable;
	public string _name;
	public string _description;
	public string _price;
	public int _amount;
	public string _appleproductid;
	public string _googleproductid;
	public string _amazonproductid;


	/// <summary>
	/// Cells arrive in column order: num, consumable, name, description, price, amount, then three
	/// store product IDs. Only num and amount are parsed; a bad value logs an error and leaves the
	/// field at 0. _price stays display text such as "$1.99", so no arithmetic is done on it.
	/// </summary>
	public DB_IAPRow(string __num, string __consumable, string __name, string __description, string __price, string __amount, string __appleproductid, string __googleproductid, string __amazonproductid)
	{
		int num_parsed = 0;
		if(int.TryParse(__num, out num_parsed))
		{
			_num = num_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert num string: " + __num + " to int");
		}
		_consumable = __consumable;
		_name = __name;
		_description = __description;
		_price = __price;
		int amount_parsed = 0;
		if(int.TryParse(__amount, out amount_parsed))
		{
			_amount = amount_parsed;
		}
		else
		{
			Debug.LogError("Failed To Convert amount string: " + __amount + " to int");
		}
		_appleproductid = __appleproductid;
		_googleproductid = __googleproductid;
		_amazonproductid = __amazonproductid;
	}
	
	/// <summary>
	/// Nine columns, matching cases 0 to 8 in GetStringDataByIndex.
	/// </summary>
	public int Length
	{
		get
		{
			return 9;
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
		
		// An index outside 0 to 8 returns this empty string.
		string data = string.Empty;
		switch(index)
		{
			case 0:
				data = _num.ToString();
				break;
			case 1:
				data = _consumable.ToString();
				break;
			case 2:
				data = _name.ToString();
				break;
			case 3:
				data = _description.ToString();
				break;
			case 4:
				data = _price.ToString();
				break;
			case 5:
				data = _amount.ToString();
				break;
			case 6:
				data = _appleproductid.ToString();
				break;
			case 7:
				data = _googleproductid.ToString();
				break;
			case 8:
				data = _amazonproductid.ToString();
				break;
		}
		
		return data;
	}
	
	public string GetStringData(string colID)
	{
		string data = string.Empty;
		// The key is lowered first, so "AMOUNT" finds _amount. An unknown name gives an empty
		// string, and a null colID throws here.
		switch(colID.ToLower())
		{
			case "num":
				data = _num.ToString();
				break;
			case "consumable":
				data = _consumable.ToString();
				break;
			case "name":
				data = _name.ToString();
				break;
			case "description":
				data = _description.ToString();
				break;
			case "price":
				data = _price.ToString();
				break;
			case "amount":
				data = _amount.ToString();
				break;
			case "appleproductid":
				data = _appleproductid.ToString();
				break;
			case "googleproductid":
				data = _googleproductid.ToString();
				break;
			case "amazonproductid":
				data = _amazonproductid.ToString();
				break;
		}
		
		return data;
	}
	/// <summary>
	/// Each column appears as "{name : value} " in index order, ending with a trailing space.
	/// </summary>
	public override string ToString()
   {
      string ret = string.Empty;
      ret += "{" + "num : " + _num.ToString() + "} ";
      ret += "{" + "consumable : " + _consumable.ToString() + "} ";
      ret += "{" + "name : " + _name.ToString() + "} ";
      ret += "{" + "description : " + _description.ToString() + "} ";
      ret += "{" + "price : " + _price.ToString() + "} ";
      ret += "{" + "amount : " + _amount.ToString() + "} ";
      ret += "{" + "appleproductid : " + _appleproductid.ToString() + "} ";
      ret += "{" + "googleproductid : " + _googleproductid.ToString() + "} ";
      ret += "{" + "amazonproductid : " + _amazonproductid.ToString() + "} ";
      return ret;
   }
	}
	
	public sealed class DB_IAP : IGoogleFuDB
	{

		/// <summary>
		/// Lists the same 16 names in the order of rowIds and of the Add calls.
		/// </summary>
		public string[] rowNames = new string[] {
		 "ID_1" , "ID_2" , "ID_3" , "ID_4" , "ID_5" , "ID_6" , "ID_7" , "ID_8" , "ID_9" , "ID_10" , "ID_11" , "ID_12" , "ID_13" , "ID_14" , "ID_15" , "ID_16"
		};

		public List<DB_IAPRow> Rows = new List<DB_IAPRow>();
		
		private DB_IAP()
	{
		// _consumable holds "X" or an empty string and is never parsed. _amount is 0 on rows 4 to
		// 10 and 13. Rows follow num order, not price or amount order: num 11 (150) comes after
		// num 3 (1000), so position k always means num k+1.
		Rows.Add(new DB_IAPRow("1", "X", "50 Hyperbits", "50 Hyperbits", "$1.99", "50", "com.zalmevel.bitcoin.hyperbits1", "", ""));
		Rows.Add(new DB_IAPRow("2", "X", "250 Hyperbits", "250 Hyperbits", "$7.99", "250", "com.zalmevel.bitcoin.hyperbits2", "", ""));
		Rows.Add(new DB_IAPRow("3", "X", "1000 Hyperbits", "1000 Hyperbits", "$24.99", "1000", "com.zalmevel.bitcoin.hyperbits3", "", ""));
		Rows.Add(new DB_IAPRow("4", "X", "Premium Spin", "Premium Spin at Casino", "$0.99", "0", "com.zalmevel.bitcoin.spin", "", ""));
		Rows.Add(new DB_IAPRow("5", "", "Auto-Miner 1.0", "Hold Finger to Auto-Tap (15/sec)", "$1.99", "0", "com.zalmevel.bitcoin.miner1", "", ""));
		Rows.Add(new DB_IAPRow("6", "", "Auto-Miner 2.0", "Hold Finger to Auto-Tap (30/sec)", "$3.99", "0", "com.zalmevel.bitcoin.miner2", "", ""));
		Rows.Add(new DB_IAPRow("7", "", "Auto-Miner 3.0", "Hold Finger to Auto-Tap (50/sec)", "$3.99", "0", "com.zalmevel.bitcoin.miner3", "", ""));
		Rows.Add(new DB_IAPRow("8", "", "Coin Doubler", "Double Coin Earning Forever", "$9.99", "0", "com.zalmevel.bitcoin.doubler1", "", ""));
		Rows.Add(new DB_IAPRow("9", "", "Hyperbit Doubler", "Double Box Hyperbits to 50/day Forever", "$9.99", "0", "com.zalmevel.bitcoin.doubler2", "", ""));
		Rows.Add(new DB_IAPRow("10", "", "Cat", "Adopt a Cat", "$0.99", "0", "com.zalmevel.bitcoin.cat", "", ""));
		Rows.Add(new DB_IAPRow("11", "X", "150 Hyperbits", "150 Hyperbits", "$4.99", "150", "com.zalmevel.bitcoin.hyperbits4", "", ""));
		Rows.Add(new DB_IAPRow("12", "X", "500 Hyperbits", "500 Hyperbits", "$13.99", "500", "com.zalmevel.bitcoin.hyperbits5", "", ""));
		Rows.Add(new DB_IAPRow("13", "", "Auto-Miner 4.0", "Hold Finger to Auto-Tap (75/sec)", "$4.99", "0", "com.zalmevel.bitcoin.miner4", "", ""));
		Rows.Add(new DB_IAPRow("14", "X", "2200 Hyperbits", "2200 Hyperbits", "$49.99", "2250", "com.zalmevel.bitcoin.hyperbits6", "", ""));
		Rows.Add(new DB_IAPRow("15", "X", "5000 Hyperbits", "5000 Hyperbits", "$99.99", "5000", "com.zalmevel.bitcoin.hyperbits7", "", ""));
		Rows.Add(new DB_IAPRow("16", "X", "350 Hyperbits", "350 Hyperbits", "$9.99", "350", "com.zalmevel.bitcoin.hyperbits8", "", ""));
	}
	
	/// <summary>
	/// ID_k has value k-1, which is the index of the row with num k, so ID_16 maps to Rows[15].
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
		ID_16
	}

	/// <summary>
	/// The private constructor makes this property the only way to get the table. The runtime
	/// builds the nested class's static field once, so every caller sees the same Rows.
	/// </summary>
	public static DB_IAP Instance {
		get{ return NestedDB_IAP.instance; }
	}

	private class NestedDB_IAP 
	{
		internal static readonly DB_IAP instance = new DB_IAP();
	}

	 
	/// <summary>
	/// Case-sensitive name lookup: "ID_11" parses to 10 and returns the row with num 11. A
	/// misspelled or null name is logged and returns null.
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
	/// Casts the enum value directly to a list index and returns the row as the interface type.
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
	/// Same index lookup as the rowIds overload of GetGenRow, but typed as DB_IAPRow so fields such
	/// as _amount can be read directly.
	/// </summary>
	public DB_IAPRow GetRow(rowIds in_RowID)
	{
		DB_IAPRow targetRow = null;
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
	/// Parses the name as GetGenRow(string) does and returns the concrete row, or null after
	/// logging when the name is not a rowIds member.
	/// </summary>
	public DB_IAPRow GetRow(string in_RowString)
	{
		DB_IAPRow targetRow = null;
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
