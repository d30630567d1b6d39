/*
 * Holds one row of five columns, two integers and three strings, built from string cells. Any
 * column can be read back as a string, either by position 0 to 4 or by case-insensitive column
 * name. The constructor parses the integer cells once. The indexer, both lookups and ToString all
 * share the same column order.
 */
using System;
using UnityEngine;

namespace GoogleFu {
  [Serializable]
  public class DB_MiscLinesRow : IGoogleFuRow {
    public int _num;
    public int _era;
    public string _type;
    public string _line;
    public string _line2;
    /// <summary>
    /// Integer cells that fail to parse are logged and left at 0, so a num of "12a" yields _num 0;
    /// the three text cells are kept as given.
    /// </summary>
    public DB_MiscLinesRow(string __num, string __era, string __type, string __line, string __line2) {
                int num;
            if (int.TryParse(__num, out num)) {
        _num = num;
      }
      else {
        Debug.LogError("Failed To Convert " + "num" + " string: " + __num + " to " + "int");
      }
            int era;
            if (int.TryParse(__era, out era)) {
        _era = era;
      }
      else {
        Debug.LogError("Failed To Convert " + "era" + " string: " + __era + " to " + "int");
      }
      _type = __type;
      _line = __line;
      _line2 = __line2;
    }
    
    /// <summary>
    /// Column count, matching the five indices GetStringDataByIndex handles.
    /// </summary>
    public int Length { get { return 5; }}
    public string this[int i] { 
      get { 
        return this.GetStringDataByIndex(i); 
      } 
    }
  
    /// <summary>
    /// Indices outside 0 to 4 match no case and return an empty string.
    /// </summary>
    public string GetStringDataByIndex(int index){
      string res = string.Empty;
      switch(index) {
        case 0:
          res = this._num.ToString();
          break;
        case 1:
          res = this._era.ToString();
          break;
        case 2:
          res = this._type.ToString();
          break;
        case 3:
          res = this._line.ToString();
          break;
        case 4:
          res = this._line2.ToString();
          break;
      }
      return res;
    }
    
    public string GetStringData(string colID){
      string res = string.Empty;
      // Lowercasing colID lets "Line2" or "LINE2" match; unknown names return an empty string.
      switch(colID.ToLower()){
        case "num":
          res = this._num.ToString();
          break;
        case "era":
          res = this._era.ToString();
          break;
        case "type":
          res = this._type.ToString();
          break;
        case "line":
          res = this._line.ToString();
          break;
        case "line2":
          res = this._line2.ToString();
          break;
      }
      return res;
    }
    
    public override string ToString(){
      string res = string.Empty;
      res += "{num : " + this._num.ToString() + "} ";
      res += "{era : " + this._era.ToString() + "} ";
      res += "{type : " + this._type.ToString() + "} ";
      res += "{line : " + this._line.ToString() + "} ";
      res += "{line2 : " + this._line2.ToString() + "} ";
      return res;
    }
  }
}
