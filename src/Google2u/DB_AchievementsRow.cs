/*
 * Holds one row of an achievements table and turns the row's cells, which all arrive as strings,
 * into typed fields. Integer columns are parsed with invariant culture, and text columns are
 * trimmed. A cell that fails to parse is reported through Unity's Debug.LogError and leaves its
 * field at 0 instead of throwing. After construction, the row is read back as text in three ways:
 * by zero-based position through the indexer and GetStringDataByIndex, by column name through
 * GetStringData, or all at once through ToString. All three follow the same 31-column order as the
 * field declarations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
namespace Google2u {
	/// <summary>
	/// Serializable lets Unity's serializer store these public fields. The fields are declared in
	/// column order, and the index switch further down repeats that order.
	/// </summary>
	[Serializable]
	public class DB_AchievementsRow : IGoogle2uRow {
		/// <summary>
		/// The fields are public and mutable, and every lookup method reads them on each call, so
		/// changing one after construction changes what those methods return.
		/// </summary>
		public int _ID; 
		public int _Era; 
		public int _Level; 
		public string _Type; 
		public string _Description; 
		public string _Bonus; 
		public string _IconName; 
		public string _Hidden; 
		public string _Hint; 
		public string _Name1; 
		public string _Name2; 
		public string _Name3; 
		public string _Name4; 
		public string _Name5; 
		public string _Name6; 
		public string _Name7; 
		public int _Points1; 
		public int _Points2; 
		public int _Points3; 
		public int _Points4; 
		public int _Points5; 
		public int _Points6; 
		public int _Points7; 
		public int _GameCenter; 
		public string _Required1; 
		public string _Required2; 
		public string _Required3; 
		public string _Required4; 
		public string _Required5; 
		public string _Required6; 
		public string _Required7; 

		/// <summary>
		/// Each argument is one cell as text, given in field order. A null string cell makes Trim
		/// throw a NullReferenceException, which aborts construction of the whole row.
		/// </summary>
		public DB_AchievementsRow (string __Key,string __ID,string __Era,string __Level,string __Type,string __Description,string __Bonus,string __IconName,string __Hidden,string __Hint,string __Name1,string __Name2,string __Name3,string __Name4,string __Name5,string __Name6,string __Name7,string __Points1,string __Points2,string __Points3,string __Points4,string __Points5,string __Points6,string __Points7,string __GameCenter,string __Required1,string __Required2,string __Required3,string __Required4,string __Required5,string __Required6,string __Required7) {
			// TryParse writes 0 on failure, but the field is assigned only on success, so either
			// way a bad cell leaves _ID at its default of 0.
			int ivID = 0;
			// NumberStyles.Any with invariant info accepts surrounding whitespace, a sign, ','
			// group separators and an all-zero fraction, whatever the device locale is. For
			// example, "1,200" gives 1200 and "7.0" gives 7, while "7.5" and out-of-range text
			// such as "3000000000" fail.
			if(int.TryParse(__ID,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivID)){
				_ID = ivID;
			}else{
				// The log includes the raw text, and construction goes on to the remaining
				// columns, so one bad cell does not stop the rest of the row from loading.
				Debug.LogError("Failed To Convert _ID string: " + __ID + " to int" );
			}
			int ivEra = 0;
			if(int.TryParse(__Era,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivEra)){
				_Era = ivEra;
			}else{
				Debug.LogError("Failed To Convert _Era string: " + __Era + " to int" );
			}
			int ivLevel = 0;
			if(int.TryParse(__Level,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivLevel)){
				_Level = ivLevel;
			}else{
				Debug.LogError("Failed To Convert _Level string: " + __Level + " to int" );
			}
			// Trim removes only leading and trailing whitespace: " Gold  Medal " becomes "Gold
			// Medal", with the inner spaces kept.
			_Type = __Type.Trim();
			_Description = __Description.Trim();
			_Bonus = __Bonus.Trim();
			_IconName = __IconName.Trim();
			_Hidden = __Hidden.Trim();
			_Hint = __Hint.Trim();
			_Name1 = __Name1.Trim();
			_Name2 = __Name2.Trim();
			_Name3 = __Name3.Trim();
			_Name4 = __Name4.Trim();
			_Name5 = __Name5.Trim();
			_Name6 = __Name6.Trim();
			_Name7 = __Name7.Trim();
			// The seven Points columns use the same parse-or-log pattern, so each failed one stays
			// 0 independently of the others.
			int ivPoints1 = 0;
			if(int.TryParse(__Points1,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints1)){
				_Points1 = ivPoints1;
			}else{
				Debug.LogError("Failed To Convert _Points1 string: " + __Points1 + " to int" );
			}
			int ivPoints2 = 0;
			if(int.TryParse(__Points2,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints2)){
				_Points2 = ivPoints2;
			}else{
				Debug.LogError("Failed To Convert _Points2 string: " + __Points2 + " to int" );
			}
			int ivPoints3 = 0;
			if(int.TryParse(__Points3,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints3)){
				_Points3 = ivPoints3;
			}else{
				Debug.LogError("Failed To Convert _Points3 string: " + __Points3 + " to int" );
			}
			int ivPoints4 = 0;
			if(int.TryParse(__Points4,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints4)){
				_Points4 = ivPoints4;
			}else{
				Debug.LogError("Failed To Convert _Points4 string: " + __Points4 + " to int" );
			}
			int ivPoints5 = 0;
			if(int.TryParse(__Points5,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints5)){
				_Points5 = ivPoints5;
			}else{
				Debug.LogError("Failed To Convert _Points5 string: " + __Points5 + " to int" );
			}
			int ivPoints6 = 0;
			if(int.TryParse(__Points6,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints6)){
				_Points6 = ivPoints6;
			}else{
				Debug.LogError("Failed To Convert _Points6 string: " + __Points6 + " to int" );
			}
			int ivPoints7 = 0;
			if(int.TryParse(__Points7,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivPoints7)){
				_Points7 = ivPoints7;
			}else{
				Debug.LogError("Failed To Convert _Points7 string: " + __Points7 + " to int" );
			}
			// GameCenter is parsed under the same rules; a blank cell fails TryParse, is logged,
			// and stays 0.
			int ivGameCenter = 0;
			if(int.TryParse(__GameCenter,NumberStyles.Any,NumberFormatInfo.InvariantInfo,out ivGameCenter)){
				_GameCenter = ivGameCenter;
			}else{
				Debug.LogError("Failed To Convert _GameCenter string: " + __GameCenter + " to int" );
			}
			// The Required columns are stored as trimmed text only, with no further parsing or
			// checking.
			_Required1 = __Required1.Trim();
			_Required2 = __Required2.Trim();
			_Required3 = __Required3.Trim();
			_Required4 = __Required4.Trim();
			_Required5 = __Required5.Trim();
			_Required6 = __Required6.Trim();
			_Required7 = __Required7.Trim();
		}

		/// <summary>
		/// The fixed count of 31 matches the number of fields and the cases 0 through 30 below.
		/// Adding or removing a column means changing this number, the index switch, the name
		/// switch and ToString together.
		/// </summary>
		public int Length { get { return 31; } }

		/// <summary>
		/// This read-only indexer forwards to GetStringDataByIndex, so row[3] returns the Type
		/// text.
		/// </summary>
		public string this[int i] { 
		get { 
				return GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// Any index outside 0 to 30 matches no case and returns an empty string instead of
		/// throwing. Integer columns come back as their parsed value, not the original cell, so a
		/// cell of "1,200" reads back as "1200".
		/// </summary>
		public string GetStringDataByIndex(int index) { 
			string rv = string.Empty;
			switch(index) {
			case 0: rv = _ID.ToString();break; 
			case 1: rv = _Era.ToString();break; 
			case 2: rv = _Level.ToString();break; 
			case 3: rv = _Type.ToString();break; 
			case 4: rv = _Description.ToString();break; 
			case 5: rv = _Bonus.ToString();break; 
			case 6: rv = _IconName.ToString();break; 
			case 7: rv = _Hidden.ToString();break; 
			case 8: rv = _Hint.ToString();break; 
			case 9: rv = _Name1.ToString();break; 
			case 10: rv = _Name2.ToString();break; 
			case 11: rv = _Name3.ToString();break; 
			case 12: rv = _Name4.ToString();break; 
			case 13: rv = _Name5.ToString();break; 
			case 14: rv = _Name6.ToString();break; 
			case 15: rv = _Name7.ToString();break; 
			case 16: rv = _Points1.ToString();break; 
			case 17: rv = _Points2.ToString();break; 
			case 18: rv = _Points3.ToString();break; 
			case 19: rv = _Points4.ToString();break; 
			case 20: rv = _Points5.ToString();break; 
			case 21: rv = _Points6.ToString();break; 
			case 22: rv = _Points7.ToString();break; 
			case 23: rv = _GameCenter.ToString();break; 
			case 24: rv = _Required1.ToString();break; 
			case 25: rv = _Required2.ToString();break; 
			case 26: rv = _Required3.ToString();break; 
			case 27: rv = _Required4.ToString();break; 
			case 28: rv = _Required5.ToString();break; 
			case 29: rv = _Required6.ToString();break; 
			case 30: rv = _Required7.ToString();break; 
			}
			return rv;
		}
		
		/// <summary>
		/// Names are the column names without the leading underscore, and they must match case
		/// exactly. "id" or an unknown name returns an empty string, which looks the same as a text
		/// cell that was empty after trimming.
		/// </summary>
		public string GetStringData(string colID) {
			string rv = string.Empty;
			switch(colID) {
			case "ID": rv = _ID.ToString();break; 
			case "Era": rv = _Era.ToString();break; 
			case "Level": rv = _Level.ToString();break; 
			case "Type": rv = _Type.ToString();break; 
			case "Description": rv = _Description.ToString();break; 
			case "Bonus": rv = _Bonus.ToString();break; 
			case "IconName": rv = _IconName.ToString();break; 
			case "Hidden": rv = _Hidden.ToString();break; 
			case "Hint": rv = _Hint.ToString();break; 
			case "Name1": rv = _Name1.ToString();break; 
			case "Name2": rv = _Name2.ToString();break; 
			case "Name3": rv = _Name3.ToString();break; 
			case "Name4": rv = _Name4.ToString();break; 
			case "Name5": rv = _Name5.ToString();break; 
			case "Name6": rv = _Name6.ToString();break; 
			case "Name7": rv = _Name7.ToString();break; 
			case "Points1": rv = _Points1.ToString();break; 
			case "Points2": rv = _Points2.ToString();break; 
			case "Points3": rv = _Points3.ToString();break; 
			case "Points4": rv = _Points4.ToString();break; 
			case "Points5": rv = _Points5.ToString();break; 
			case "Points6": rv = _Points6.ToString();break; 
			case "Points7": rv = _Points7.ToString();break; 
			case "GameCenter": rv = _GameCenter.ToString();break; 
			case "Required1": rv = _Required1.ToString();break; 
			case "Required2": rv = _Required2.ToString();break; 
			case "Required3": rv = _Required3.ToString();break; 
			case "Required4": rv = _Required4.ToString();break; 
			case "Required5": rv = _Required5.ToString();break; 
			case "Required6": rv = _Required6.ToString();break; 
			case "Required7": rv = _Required7.ToString();break; 
			}
			return rv;
		}

		static Dictionary<string, int> agm;

		/// <summary>
		/// Builds one line of the form "{ID : 5} {Era : 1} ..." in column order. Every entry,
		/// including the last, is followed by a space.
		/// </summary>
		public override string ToString() {
			string rv = string.Empty;
			rv += "{ID : " + _ID.ToString() + "} ";
			rv += "{Era : " + _Era.ToString() + "} ";
			rv += "{Level : " + _Level.ToString() + "} ";
			rv += "{Type : " + _Type.ToString() + "} ";
			rv += "{Description : " + _Description.ToString() + "} ";
			rv += "{Bonus : " + _Bonus.ToString() + "} ";
			rv += "{IconName : " + _IconName.ToString() + "} ";
			rv += "{Hidden : " + _Hidden.ToString() + "} ";
			rv += "{Hint : " + _Hint.ToString() + "} ";
			rv += "{Name1 : " + _Name1.ToString() + "} ";
			rv += "{Name2 : " + _Name2.ToString() + "} ";
			rv += "{Name3 : " + _Name3.ToString() + "} ";
			rv += "{Name4 : " + _Name4.ToString() + "} ";
			rv += "{Name5 : " + _Name5.ToString() + "} ";
			rv += "{Name6 : " + _Name6.ToString() + "} ";
			rv += "{Name7 : " + _Name7.ToString() + "} ";
			rv += "{Points1 : " + _Points1.ToString() + "} ";
			rv += "{Points2 : " + _Points2.ToString() + "} ";
			rv += "{Points3 : " + _Points3.ToString() + "} ";
			rv += "{Points4 : " + _Points4.ToString() + "} ";
			rv += "{Points5 : " + _Points5.ToString() + "} ";
			rv += "{Points6 : " + _Points6.ToString() + "} ";
			rv += "{Points7 : " + _Points7.ToString() + "} ";
			rv += "{GameCenter : " + _GameCenter.ToString() + "} ";
			rv += "{Required1 : " + _Required1.ToString() + "} ";
			rv += "{Required2 : " + _Required2.ToString() + "} ";
			rv += "{Required3 : " + _Required3.ToString() + "} ";
			rv += "{Required4 : " + _Required4.ToString() + "} ";
			rv += "{Required5 : " + _Required5.ToString() + "} ";
			rv += "{Required6 : " + _Required6.ToString() + "} ";
			rv += "{Required7 : " + _Required7.ToString() + "} ";
			// The result ends with a trailing space from the final Required7 entry.
			return rv;
		}
	}
}
