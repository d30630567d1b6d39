/*
 * Stores one parsed row of the leaderboard and achievement table. The constructor turns text
 * columns into typed public fields, and the other members read them back as strings by column
 * position, by column name, or all at once. GetStringDataByIndex, the indexer and Length share one
 * fixed column order: ID, Era, TYPEID, Type, Name, Description, LBSuffix, LBFormat, Points,
 * AppleID, GoogleID, AmazonID.
 */
using System;
using UnityEngine;
using System.Globalization;

namespace Google2u
{
	/// <summary>
	/// Serializable so that Unity can serialize the public fields.
	/// </summary>
	[System.Serializable]
	public class DB_GameCenterRow : IGoogle2uRow
	{
		public int _ID; //ID
		public int _Era; //Era
		public string _TYPEID; //TYPEID
		public string _Type; //Type
		public string _Name; //Name
		public string _Description; //Description
		public string _LBSuffix; //LBSuffix
		public string _LBFormat; //LBFormat
		public int _Points; //Points
		public string _AppleID; //AppleID
		public string _GoogleID; //GoogleID
		public string _AmazonID; //AmazonID
		/// <summary>
		/// Column count, matching the indices 0 to 11 that GetStringDataByIndex answers.
		/// </summary>
		public int Length
		{
			get
			{
				return 12;
			}
		}

		/// <summary>
		/// Positional string access: row[8] returns the points value as text, and an out-of-range
		/// index returns an empty string rather than throwing.
		/// </summary>
		public string this[int i]
		{
			get
			{
				return this.GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// __Key is accepted but not stored. Integer columns are parsed with NumberStyles.Any and
		/// the invariant culture, so " 20 " gives 20. A value that fails to parse is logged, and
		/// its field keeps the default 0. String columns are trimmed, so a null argument for any of
		/// them throws NullReferenceException.
		/// </summary>
		public DB_GameCenterRow(string __Key, string __ID, string __Era, string __TYPEID, string __Type, string __Name, string __Description, string __LBSuffix, string __LBFormat, string __Points, string __AppleID, string __GoogleID, string __AmazonID)
		{
			int _ID_Parsed;
			if(int.TryParse(__ID, NumberStyles.Any, CultureInfo.InvariantCulture, out _ID_Parsed))
			{
				_ID = _ID_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _ID string: " + __ID + " to int");
			}
			int _Era_Parsed;
			if(int.TryParse(__Era, NumberStyles.Any, CultureInfo.InvariantCulture, out _Era_Parsed))
			{
				_Era = _Era_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _Era string: " + __Era + " to int");
			}
			_TYPEID = __TYPEID.Trim();
			_Type = __Type.Trim();
			_Name = __Name.Trim();
			_Description = __Description.Trim();
			_LBSuffix = __LBSuffix.Trim();
			_LBFormat = __LBFormat.Trim();
			int _Points_Parsed;
			if(int.TryParse(__Points, NumberStyles.Any, CultureInfo.InvariantCulture, out _Points_Parsed))
			{
				_Points = _Points_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _Points string: " + __Points + " to int");
			}
			_AppleID = __AppleID.Trim();
			_GoogleID = __GoogleID.Trim();
			_AmazonID = __AmazonID.Trim();
		}

		/// <summary>
		/// Any index other than 0 to 11 falls through the switch and returns an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string retval = string.Empty;
			switch(index)
			{
				case 0:
					retval = _ID.ToString();
					break;
				case 1:
					retval = _Era.ToString();
					break;
				case 2:
					retval = _TYPEID.ToString();
					break;
				case 3:
					retval = _Type.ToString();
					break;
				case 4:
					retval = _Name.ToString();
					break;
				case 5:
					retval = _Description.ToString();
					break;
				case 6:
					retval = _LBSuffix.ToString();
					break;
				case 7:
					retval = _LBFormat.ToString();
					break;
				case 8:
					retval = _Points.ToString();
					break;
				case 9:
					retval = _AppleID.ToString();
					break;
				case 10:
					retval = _GoogleID.ToString();
					break;
				case 11:
					retval = _AmazonID.ToString();
					break;
			}
			return retval;
		}

		/// <summary>
		/// Matches exact, case-sensitive column names, so "points" or any unknown name returns an
		/// empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string retval = string.Empty;
			switch(colID)
			{
				case "ID":
					retval = _ID.ToString();
					break;
				case "Era":
					retval = _Era.ToString();
					break;
				case "TYPEID":
					retval = _TYPEID.ToString();
					break;
				case "Type":
					retval = _Type.ToString();
					break;
				case "Name":
					retval = _Name.ToString();
					break;
				case "Description":
					retval = _Description.ToString();
					break;
				case "LBSuffix":
					retval = _LBSuffix.ToString();
					break;
				case "LBFormat":
					retval = _LBFormat.ToString();
					break;
				case "Points":
					retval = _Points.ToString();
					break;
				case "AppleID":
					retval = _AppleID.ToString();
					break;
				case "GoogleID":
					retval = _GoogleID.ToString();
					break;
				case "AmazonID":
					retval = _AmazonID.ToString();
					break;
			}
			return retval;
		}

		/// <summary>
		/// Produces "{ID : 1} {Era : 1} ..." with every field in column order and a trailing space
		/// after the last brace.
		/// </summary>
		public override string ToString()
		{
			string retval = string.Empty;
			retval += "{ID : " + _ID.ToString() + "} ";
			retval += "{Era : " + _Era.ToString() + "} ";
			retval += "{TYPEID : " + _TYPEID.ToString() + "} ";
			retval += "{Type : " + _Type.ToString() + "} ";
			retval += "{Name : " + _Name.ToString() + "} ";
			retval += "{Description : " + _Description.ToString() + "} ";
			retval += "{LBSuffix : " + _LBSuffix.ToString() + "} ";
			retval += "{LBFormat : " + _LBFormat.ToString() + "} ";
			retval += "{Points : " + _Points.ToString() + "} ";
			retval += "{AppleID : " + _AppleID.ToString() + "} ";
			retval += "{GoogleID : " + _GoogleID.ToString() + "} ";
			retval += "{AmazonID : " + _AmazonID.ToString() + "} ";
			return retval;
		}
	}
}
