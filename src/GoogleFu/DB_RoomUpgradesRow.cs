/*
 * Turns one spreadsheet row of text cells into typed fields and reads those fields back as
 * strings. The constructor parses the numeric columns. When a cell won't parse it logs an error,
 * leaves that field at its default and carries on. Text columns are stored exactly as given.
 * Values can be read back by position through the indexer and GetStringDataByIndex, or by
 * lowercase column name through GetStringData. ToString joins all sixteen columns into one string,
 * using the same column order as the index switch.
 */
using System;
using UnityEngine;
namespace Google2u
{
/// <summary>
/// A single spreadsheet row. Column order 0 to 15 must stay the same in the constructor parameters,
/// GetStringDataByIndex and Length, or index lookups return the wrong column.
/// </summary>
[Serializable]public class DB_RoomUpgradesRow : IGoogle2uRow 
{
#region Variables
 /// <summary>
 /// Typed column values. Numeric fields stay 0 when their cell fails to parse in the constructor.
 /// </summary>
 public int _ID;
public int _Era;
public int _Level;
/// <summary>
/// String fields hold the cell text unchanged, so a null argument gives a null field.
/// </summary>
public string  _Name;
public string  _SlotName;
public string  _IconName;
/// <summary>
/// The only floating-point column, parsed differently from the int columns.
/// </summary>
public float _Version;
public string  _Data;
public int _OldID;
public int _ID2;
public int _HbCost;
public int _Era2;
public string  _Text1;
public string  _CharacterComment;
public string  _NewsLineItem;
public string  _NewsLineProgress;

#endregion
	//Convert String Constructor
	public DB_RoomUpgradesRow(
			string __Key,
			string __id,
			string __era,
			string __level,
			string __name,
			string __slotname,
			string __iconname,
			string __version,
			string __data,
			string __oldid,
			string __id2,
			string __hbcost,
			string __era2,
			string __text1,
			string __charactercomment,
			string __newslineitem,
			string __newslineprogress)
	{
#region ----------------------------do the actual conversions----------------------------------
// Every numeric column follows this pattern: parse into a local, and assign only on success. For
// example, "12" sets _ID to 12, while "abc" or "" logs an error and leaves _ID at 0.
int tempid; 
// Default int parsing accepts surrounding whitespace and a leading sign, so " -3" gives -3. It
// rejects thousands separators and decimals, so "1,000" and "2.5" fail.
if(int.TryParse(__id,out tempid)){
	 _ID = tempid;
}else{
    Debug.LogError("Failed To Convert id string: " + __id +" to int");
}
int tempera; 
if(int.TryParse(__era,out tempera)){
	 _Era = tempera;
}else{
    Debug.LogError("Failed To Convert era string: " + __era +" to int");
}
int templevel; 
if(int.TryParse(__level,out templevel)){
	 _Level = templevel;
}else{
    Debug.LogError("Failed To Convert level string: " + __level +" to int");
}
 // Assigned with no check. If this is null, reading column 3 by index or by name, or calling
 // ToString, throws NullReferenceException.
 _Name =  __name;
 _SlotName =  __slotname;
 _IconName =  __iconname;
// Parsed with the invariant culture, so "1.5" reads the same on every machine.
float tempversion; 
// NumberStyles.Float allows a decimal point, an exponent and a sign, so "2e1" gives 20. It rejects
// group separators, so "1,5" fails and leaves _Version at 0.
if(float.TryParse(__version,System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out tempversion)){
	 _Version = tempversion;
}else{
    Debug.LogError("Failed To Convert version string: " + __version +" to float");
}
 _Data =  __data;
// A failed column doesn't stop the columns after it, so a row can end up with some fields parsed
// and others left at 0.
int tempoldid; 
if(int.TryParse(__oldid,out tempoldid)){
	 _OldID = tempoldid;
}else{
    Debug.LogError("Failed To Convert oldid string: " + __oldid +" to int");
}
int tempid2; 
if(int.TryParse(__id2,out tempid2)){
	 _ID2 = tempid2;
}else{
    Debug.LogError("Failed To Convert id2 string: " + __id2 +" to int");
}
int temphbcost; 
if(int.TryParse(__hbcost,out temphbcost)){
	 _HbCost = temphbcost;
}else{
    Debug.LogError("Failed To Convert hbcost string: " + __hbcost +" to int");
}
int tempera2; 
if(int.TryParse(__era2,out tempera2)){
	 _Era2 = tempera2;
}else{
    Debug.LogError("Failed To Convert era2 string: " + __era2 +" to int");
}
 _Text1 =  __text1;
 _CharacterComment =  __charactercomment;
 _NewsLineItem =  __newslineitem;
 _NewsLineProgress =  __newslineprogress;
#endregion----------------------------do the actual conversions----------------------------------
	}

	/// <summary>
	/// Fixed at 16, the number of columns. Update it together with the index switch when a column
	/// is added or removed.
	/// </summary>
	public int Length
	{
		get
		{
			return 16;
		}
	}

	/// <summary>
	/// row[6] returns the same as GetStringDataByIndex(6), including the empty string for indexes
	/// out of range.
	/// </summary>
	public string this[int i]
	{
		get{
			return GetStringDataByIndex(i);
		}
	}

	/// <summary>
	/// An index outside 0 to 15 matches no case and returns an empty string rather than throwing.
	/// </summary>
	public  string GetStringDataByIndex(int index)
        {
            // Left as the result when no case matches, for example for -1 or 16.
            string retStr = String.Empty;
            
            switch (index)
            {
                case 0:
                    retStr = _ID.ToString();
                    break;
                case 1:
                    retStr = _Era.ToString();
                    break;
                case 2:
                    retStr = _Level.ToString();
                    break;
                case 3:
                    retStr = _Name.ToString();
                    break;
                case 4:
                    retStr = _SlotName.ToString();
                    break;
                case 5:
                    retStr = _IconName.ToString();
                    break;
                case 6:
                    // Formatted with the current culture, unlike the invariant parse in the
                    // constructor. Under a culture that uses a comma for decimals, 1.5 comes back
                    // as "1,5".
                    retStr = _Version.ToString();
                    break;
                case 7:
                    retStr = _Data.ToString();
                    break;
                case 8:
                    retStr = _OldID.ToString();
                    break;
                case 9:
                    retStr = _ID2.ToString();
                    break;
                case 10:
                    retStr = _HbCost.ToString();
                    break;
                case 11:
                    retStr = _Era2.ToString();
                    break;
                case 12:
                    retStr = _Text1.ToString();
                    break;
                case 13:
                    retStr = _CharacterComment.ToString();
                    break;
                case 14:
                    retStr = _NewsLineItem.ToString();
                    break;
                case 15:
                    retStr = _NewsLineProgress.ToString();
                    break;
            }
            return retStr;
        }
	/// <summary>
	/// The name is lowercased before matching, so "SlotName" and "slotname" both reach the same
	/// case. Unknown names return an empty string. A null colID throws at ToLower. Names are the
	/// column names without spaces or underscores, for example "hbcost" or "newslineprogress".
	/// </summary>
	public  string GetStringData(string colID)
		{
			string retStr = String.Empty;
			colID = colID.ToLower ();
            switch (colID)
            {
                case "id":
                    retStr = _ID.ToString();
                    break;
                case "era":
                    retStr = _Era.ToString();
                    break;
                case "level":
                    retStr = _Level.ToString();
                    break;
                case "name":
                    retStr = _Name.ToString();
                    break;
                case "slotname":
                    retStr = _SlotName.ToString();
                    break;
                case "iconname":
                    retStr = _IconName.ToString();
                    break;
                case "version":
                    retStr = _Version.ToString();
                    break;
                case "data":
                    retStr = _Data.ToString();
                    break;
                case "oldid":
                    retStr = _OldID.ToString();
                    break;
                case "id2":
                    retStr = _ID2.ToString();
                    break;
                case "hbcost":
                    retStr = _HbCost.ToString();
                    break;
                case "era2":
                    retStr = _Era2.ToString();
                    break;
                case "text1":
                    retStr = _Text1.ToString();
                    break;
                case "charactercomment":
                    retStr = _CharacterComment.ToString();
                    break;
                case "newslineitem":
                    retStr = _NewsLineItem.ToString();
                    break;
                case "newslineprogress":
                    retStr = _NewsLineProgress.ToString();
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// Builds one "{column : value} " pair per column in index order, with a trailing space. A
        /// row might start "{id : 12} {era : 1} ". A null string field makes this throw.
        /// </summary>
        public override string ToString()
        {
			string retStr = string.Empty;
            retStr += "{id : " + _ID.ToString()+ "} ";
            retStr += "{era : " + _Era.ToString()+ "} ";
            retStr += "{level : " + _Level.ToString()+ "} ";
            retStr += "{name : " + _Name.ToString()+ "} ";
            retStr += "{slotname : " + _SlotName.ToString()+ "} ";
            retStr += "{iconname : " + _IconName.ToString()+ "} ";
            retStr += "{version : " + _Version.ToString()+ "} ";
            retStr += "{data : " + _Data.ToString()+ "} ";
            retStr += "{oldid : " + _OldID.ToString()+ "} ";
            retStr += "{id2 : " + _ID2.ToString()+ "} ";
            retStr += "{hbcost : " + _HbCost.ToString()+ "} ";
            retStr += "{era2 : " + _Era2.ToString()+ "} ";
            retStr += "{text1 : " + _Text1.ToString()+ "} ";
            retStr += "{charactercomment : " + _CharacterComment.ToString()+ "} ";
            retStr += "{newslineitem : " + _NewsLineItem.ToString()+ "} ";
            retStr += "{newslineprogress : " + _NewsLineProgress.ToString()+ "} ";
       		return retStr;
		}
	}

}//end of namespace Google2u
