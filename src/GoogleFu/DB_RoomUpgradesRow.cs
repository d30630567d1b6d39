using System;
using UnityEngine;
namespace GoogleFu
{
/// <summary>
/// A single spreadsheet row. Column order 0 to 14 must stay the same in the constructor parameters,
/// GetStringDataByIndex and Length, or index lookups return the wrong column.
/// </summary>
[Serializable]public class DB_RoomUpgradesRow : IGoogleFuRow 
{
#region Variables
 public int _id;
public int _era;
public int _level;
public string  _name;
public string  _slotname;
public string  _iconname;
public float _version;
public string  _data;
public int _oldid;
public int _id2;
public int _hbcost;
public string  _text1;
public string  _charactercomment;
public string  _newslineitem;
public string  _newslineprogress;

#endregion
	//Convert String Constructor
	public DB_RoomUpgradesRow(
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
			string __text1,
			string __charactercomment,
			string __newslineitem,
			string __newslineprogress)
	{
#region ----------------------------do the actual conversions----------------------------------
// A cell that fails to parse logs an error and leaves the field at its default (0 or 0.0). The
// constructor never throws on bad numeric text, so a row with a typo still loads.
int tempid; 
if(int.TryParse(__id,out tempid)){
	 _id = tempid;
}else{
    Debug.LogError("Failed To Convert id string: " + __id +" to int");
}
int tempera; 
if(int.TryParse(__era,out tempera)){
	 _era = tempera;
}else{
    Debug.LogError("Failed To Convert era string: " + __era +" to int");
}
int templevel; 
if(int.TryParse(__level,out templevel)){
	 _level = templevel;
}else{
    Debug.LogError("Failed To Convert level string: " + __level +" to int");
}
 // Text columns are stored as given. A null here makes the later ToString calls on this field
 // throw.
 _name =  __name;
 _slotname =  __slotname;
 _iconname =  __iconname;
// float.TryParse uses the current culture, so on a machine whose decimal separator is a comma,
// "1.5" fails or parses differently than "1,5".
float tempversion; 
if(float.TryParse(__version,out tempversion)){
	 _version = tempversion;
}else{
    Debug.LogError("Failed To Convert version string: " + __version +" to float");
}
 _data =  __data;
int tempoldid; 
if(int.TryParse(__oldid,out tempoldid)){
	 _oldid = tempoldid;
}else{
    Debug.LogError("Failed To Convert oldid string: " + __oldid +" to int");
}
int tempid2; 
if(int.TryParse(__id2,out tempid2)){
	 _id2 = tempid2;
}else{
    Debug.LogError("Failed To Convert id2 string: " + __id2 +" to int");
}
int temphbcost; 
if(int.TryParse(__hbcost,out temphbcost)){
	 _hbcost = temphbcost;
}else{
    Debug.LogError("Failed To Convert hbcost string: " + __hbcost +" to int");
}
 _text1 =  __text1;
 _charactercomment =  __charactercomment;
 _newslineitem =  __newslineitem;
 _newslineprogress =  __newslineprogress;
#endregion----------------------------do the actual conversions----------------------------------
	}

	/// <summary>
	/// Fixed at 15, the number of columns. Update it together with the index switch when a column
	/// is added or removed.
	/// </summary>
	public int Length
	{
		get
		{
			return 15;
		}
	}

	/// <summary>
	/// Read-only indexer. Valid indices are 0 to Length - 1.
	/// </summary>
	public string this[int i]
	{
		get{
			return GetStringDataByIndex(i);
		}
	}

	/// <summary>
	/// An index outside 0 to 14 matches no case and returns an empty string rather than throwing.
	/// </summary>
	public  string GetStringDataByIndex(int index)
        {
            string retStr = String.Empty;
            
            switch (index)
            {
                case 0:
                    retStr = _id.ToString();
                    break;
                case 1:
                    retStr = _era.ToString();
                    break;
                case 2:
                    retStr = _level.ToString();
                    break;
                case 3:
                    // String.ToString returns the same string but throws when the field is null.
                    retStr = _name.ToString();
                    break;
                case 4:
                    retStr = _slotname.ToString();
                    break;
                case 5:
                    retStr = _iconname.ToString();
                    break;
                case 6:
                    // Formatted with the current culture, so 1.5 may come out as "1,5".
                    retStr = _version.ToString();
                    break;
                case 7:
                    retStr = _data.ToString();
                    break;
                case 8:
                    retStr = _oldid.ToString();
                    break;
                case 9:
                    retStr = _id2.ToString();
                    break;
                case 10:
                    retStr = _hbcost.ToString();
                    break;
                case 11:
                    retStr = _text1.ToString();
                    break;
                case 12:
                    retStr = _charactercomment.ToString();
                    break;
                case 13:
                    retStr = _newslineitem.ToString();
                    break;
                case 14:
                    retStr = _newslineprogress.ToString();
                    break;
            }
            return retStr;
        }
	/// <summary>
	/// Column names are matched case-insensitively by lowering the input first, so "HBCost" finds
	/// hbcost. An unknown name returns an empty string, and a null colID throws on ToLower.
	/// </summary>
	public  string GetStringData(string colID)
		{
			string retStr = String.Empty;
			// ToLower is culture-sensitive. Under a Turkish culture "ID" becomes a dotless-i form
			// that matches no case.
			colID = colID.ToLower ();
            switch (colID)
            {
                case "id":
                    retStr = _id.ToString();
                    break;
                case "era":
                    retStr = _era.ToString();
                    break;
                case "level":
                    retStr = _level.ToString();
                    break;
                case "name":
                    retStr = _name.ToString();
                    break;
                case "slotname":
                    retStr = _slotname.ToString();
                    break;
                case "iconname":
                    retStr = _iconname.ToString();
                    break;
                case "version":
                    retStr = _version.ToString();
                    break;
                case "data":
                    retStr = _data.ToString();
                    break;
                case "oldid":
                    retStr = _oldid.ToString();
                    break;
                case "id2":
                    retStr = _id2.ToString();
                    break;
                case "hbcost":
                    retStr = _hbcost.ToString();
                    break;
                case "text1":
                    retStr = _text1.ToString();
                    break;
                case "charactercomment":
                    retStr = _charactercomment.ToString();
                    break;
                case "newslineitem":
                    retStr = _newslineitem.ToString();
                    break;
                case "newslineprogress":
                    retStr = _newslineprogress.ToString();
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// Produces "{name : value} " pairs in column order, each followed by a space, for logging.
        /// Any null text field makes this throw.
        /// </summary>
        public override string ToString()
        {
			string retStr = string.Empty;
            retStr += "{id : " + _id.ToString()+ "} ";
            retStr += "{era : " + _era.ToString()+ "} ";
            retStr += "{level : " + _level.ToString()+ "} ";
            retStr += "{name : " + _name.ToString()+ "} ";
            retStr += "{slotname : " + _slotname.ToString()+ "} ";
            retStr += "{iconname : " + _iconname.ToString()+ "} ";
            retStr += "{version : " + _version.ToString()+ "} ";
            retStr += "{data : " + _data.ToString()+ "} ";
            retStr += "{oldid : " + _oldid.ToString()+ "} ";
            retStr += "{id2 : " + _id2.ToString()+ "} ";
            retStr += "{hbcost : " + _hbcost.ToString()+ "} ";
            retStr += "{text1 : " + _text1.ToString()+ "} ";
            retStr += "{charactercomment : " + _charactercomment.ToString()+ "} ";
            retStr += "{newslineitem : " + _newslineitem.ToString()+ "} ";
            retStr += "{newslineprogress : " + _newslineprogress.ToString()+ "} ";
       		return retStr;
		}
	}

}//end of namespace GoogleFu
