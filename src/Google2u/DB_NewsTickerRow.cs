// Google2u Version : v2.36
// Unity C# source for google sheet : NewsTicker

namespace Google2u
{
  using System;
  using System.Globalization;
  using UnityEngine;
  #region Data Structures
  /// <summary>
  /// Holds one row of the NewsTicker sheet: the constructor turns the sheet's text cells into three
  /// integer columns and one trimmed text line, and the accessors read those values back as
  /// strings, either by column position or by column name.
  /// </summary>
  [Serializable]
  public class DB_NewsTickerRow : IGoogle2uRow
  {
    // Column : Num
    public int _Num;

    // Column : Era
    public int _Era;

    // Column : Room
    public int _Room;

    // Column : Line
    public string _Line;

    public DB_NewsTickerRow(string __ID, string __Num, string __Era, string __Room, string __Line)
    {
      // One variable is reused by all three parses. If a parse fails, an error is logged and the
      // field keeps its default of 0. NumberStyles.Any with the invariant culture allows
      // surrounding spaces and thousands separators, so " 1,000 " gives 1000.
      int parsedInt;
      if (int.TryParse(__Num, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedInt))
      {
        this._Num = parsedInt;
      }
      else
      {
        Debug.LogError("Failed To Convert _Num string: " + __Num + " to int");
      }
      if (int.TryParse(__Era, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedInt))
      {
        this._Era = parsedInt;
      }
      else
      {
        Debug.LogError("Failed To Convert _Era string: " + __Era + " to int");
      }
      if (int.TryParse(__Room, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedInt))
      {
        this._Room = parsedInt;
      }
      else
      {
        Debug.LogError("Failed To Convert _Room string: " + __Room + " to int");
      }
      // Trim strips surrounding whitespace from the text. `__Line` must be non-null here.
      this._Line = __Line.Trim();
    }

    /// <summary>
    /// Counts the four stored columns (Num, Era, Room and Line), matching indexes 0–3. `__ID` is
    /// not stored.
    /// </summary>
    public int Length { get { return 4; } }

    public string this[int i]
    {
      get
      {
        return this.GetStringDataByIndex(i);
      }
    }

    /// <summary>
    /// Any index outside 0–3 falls through the switch and returns an empty string.
    /// </summary>
    public string GetStringDataByIndex(int index)
    {
      string value = string.Empty; 
      switch(index)
      {
      case 0:
          value = this._Num.ToString();
          break;
      case 1:
          value = this._Era.ToString();
          break;
      case 2:
          value = this._Room.ToString();
          break;
      case 3:
          value = this._Line.ToString();
          break;
      }
      return value;
    }

    /// <summary>
    /// Column names are matched case-sensitively. An unknown name, such as "num", returns an empty
    /// string.
    /// </summary>
    public string GetStringData(string colID)
    {
      string value = string.Empty;
      switch(colID)
      {
      case "Num":
          value = this._Num.ToString();
          break;
      case "Era":
          value = this._Era.ToString();
          break;
      case "Room":
          value = this._Room.ToString();
          break;
      case "Line":
          value = this._Line.ToString();
          break;
      }
      return value;
    }
    /// <summary>
    /// Builds, for example, "{Num : 3} {Era : 1} {Room : 2} {Line : Hi} ", ending with a trailing
    /// space.
    /// </summary>
    public override string ToString()
    {
      string value = string.Empty;
      value += "{Num : " + this._Num.ToString() + "} "; 
      value += "{Era : " + this._Era.ToString() + "} "; 
      value += "{Room : " + this._Room.ToString() + "} "; 
      value += "{Line : " + this._Line.ToString() + "} "; 

      return value;
    }
  }
  #endregion // Data Structures
}
