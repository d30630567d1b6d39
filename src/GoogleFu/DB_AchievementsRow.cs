/*
 * Holds one row of achievement data built from 25 raw strings, given in the order of the
 * constructor's parameters. The constructor parses the nine numeric columns to int and copies the
 * sixteen text columns as given. Afterwards each column is read back as text, either by position
 * through the indexer or GetStringDataByIndex, or by name through GetStringData. Positions 0 to 24
 * and the lowercase names in those switches follow the constructor's column order, so adding a
 * column means changing the fields, the constructor, both switches, ToString and Length together.
 */
using UnityEngine;

namespace GoogleFu
{
	/// <summary>
	/// Marked Serializable so Unity can serialize the public fields below.
	/// </summary>
	[System.Serializable]
	public class DB_AchievementsRow : IGoogleFuRow
	{
		/// <summary>
		/// An integer column keeps its default of 0 when its input string fails to parse, so a 0
		/// here can mean either a real zero or a bad cell.
		/// </summary>
		public int _id; 
		public int _era; 
		public int _level; 
		public string _type; 
		public string _description; 
		public string _bonus; 
		public string _iconname; 
		public string _hidden; 
		public string _hint; 
		public string _name1; 
		public string _name2; 
		public string _name3; 
		public string _name4; 
		public string _name5; 
		public int _points1; 
		public int _points2; 
		public int _points3; 
		public int _points4; 
		public int _points5; 
		public int _gamecenter; 
		public string _required1; 
		public string _required2; 
		public string _required3; 
		public string _required4; 
		public string _required5; 

		/// <summary>
		/// Every argument arrives as text, and the numeric ones are converted once here so later
		/// reads need no parsing. A parse failure is logged rather than thrown, so the row is still
		/// constructed even with bad numeric cells.
		/// </summary>
		public DB_AchievementsRow( string __id, string __era, string __level, string __type, string __description, string __bonus, string __iconname, string __hidden, string __hint, string __name1, string __name2, string __name3, string __name4, string __name5, string __points1, string __points2, string __points3, string __points4, string __points5, string __gamecenter, string __required1, string __required2, string __required3, string __required4, string __required5)
		{
			// With default settings, int.TryParse accepts an optional sign and surrounding
			// whitespace, so " 12 " gives 12. Input such as "12.5", "" or null fails, logs an
			// error and leaves _id at 0.
			int id;
			if (int.TryParse(__id, out id)) 	
			{
				_id = id; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert id string: " + __id + " to int");
			}
			int era;
			if (int.TryParse(__era, out era)) 	
			{
				_era = era; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert era string: " + __era + " to int");
			}
			int level;
			if (int.TryParse(__level, out level)) 	
			{
				_level = level; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert level string: " + __level + " to int");
			}
			// Text columns are stored exactly as passed, with no trimming and no null check.
			_type = __type; 
			_description = __description; 
			_bonus = __bonus; 
			_iconname = __iconname; 
			_hidden = __hidden; 
			_hint = __hint; 
			_name1 = __name1; 
			_name2 = __name2; 
			_name3 = __name3; 
			_name4 = __name4; 
			_name5 = __name5; 
			int points1;
			if (int.TryParse(__points1, out points1)) 	
			{
				_points1 = points1; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert points1 string: " + __points1 + " to int");
			}
			int points2;
			if (int.TryParse(__points2, out points2)) 	
			{
				_points2 = points2; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert points2 string: " + __points2 + " to int");
			}
			int points3;
			if (int.TryParse(__points3, out points3)) 	
			{
				_points3 = points3; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert points3 string: " + __points3 + " to int");
			}
			int points4;
			if (int.TryParse(__points4, out points4)) 	
			{
				_points4 = points4; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert points4 string: " + __points4 + " to int");
			}
			int points5;
			if (int.TryParse(__points5, out points5)) 	
			{
				_points5 = points5; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert points5 string: " + __points5 + " to int");
			}
			int gamecenter;
			if (int.TryParse(__gamecenter, out gamecenter)) 	
			{
				_gamecenter = gamecenter; 
			} 
			else 
			{
				Debug.LogError("Failed To Convert gamecenter string: " + __gamecenter + " to int");
			}
			_required1 = __required1; 
			_required2 = __required2; 
			_required3 = __required3; 
			_required4 = __required4; 
			_required5 = __required5; 
		}
		/// <summary>
		/// Fixed at 25, the number of columns, so valid positions for the indexer and
		/// GetStringDataByIndex run from 0 to 24.
		/// </summary>
		public int Length
		{
			get
			{
				return 25;
			}
		}

		/// <summary>
		/// Read-only positional access that hands the index straight to GetStringDataByIndex.
		/// </summary>
		public string this[int i]
		{
			get 
			{
				return GetStringDataByIndex( i );
			}
		}

		/// <summary>
		/// Maps a column position to that column's value as a string. Integer fields go through
		/// int.ToString, so a _points1 of 50 read at index 14 returns "50".
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			// Starting from the empty string means an index outside 0 to 24, such as -1 or 25,
			// matches no case and returns "" instead of throwing.
			string strRet = string.Empty; 
			switch( index )
			{
				case 0:
					strRet = _id.ToString();
					break;
				case 1:
					strRet = _era.ToString();
					break;
				case 2:
					strRet = _level.ToString();
					break;
				case 3:
					strRet = _type.ToString();
					break;
				case 4:
					strRet = _description.ToString();
					break;
				case 5:
					strRet = _bonus.ToString();
					break;
				case 6:
					strRet = _iconname.ToString();
					break;
				case 7:
					strRet = _hidden.ToString();
					break;
				case 8:
					strRet = _hint.ToString();
					break;
				case 9:
					strRet = _name1.ToString();
					break;
				case 10:
					strRet = _name2.ToString();
					break;
				case 11:
					strRet = _name3.ToString();
					break;
				case 12:
					strRet = _name4.ToString();
					break;
				case 13:
					strRet = _name5.ToString();
					break;
				case 14:
					strRet = _points1.ToString();
					break;
				case 15:
					strRet = _points2.ToString();
					break;
				case 16:
					strRet = _points3.ToString();
					break;
				case 17:
					strRet = _points4.ToString();
					break;
				case 18:
					strRet = _points5.ToString();
					break;
				case 19:
					strRet = _gamecenter.ToString();
					break;
				case 20:
					strRet = _required1.ToString();
					break;
				case 21:
					strRet = _required2.ToString();
					break;
				case 22:
					strRet = _required3.ToString();
					break;
				case 23:
					strRet = _required4.ToString();
					break;
				case 24:
					strRet = _required5.ToString();
					break;
			}
			return strRet;
		}
		/// <summary>
		/// Performs the same lookup as GetStringDataByIndex but keyed by column name. The names are
		/// the field names without the leading underscore.
		/// </summary>
		public string GetStringData( string colID )
		{
			string strRet = string.Empty; 
			// Lowercasing makes the match case-insensitive, so "Points1" and "POINTS1" both reach
			// the points1 case. colID must not be null, since ToLower is called on it. A name with
			// no matching case falls through and returns the empty string.
			switch( colID.ToLower() )
			{
				case "id":	
					strRet = _id.ToString();
					break;
				case "era":	
					strRet = _era.ToString();
					break;
				case "level":	
					strRet = _level.ToString();
					break;
				case "type":	
					strRet = _type.ToString();
					break;
				case "description":	
					strRet = _description.ToString();
					break;
				case "bonus":	
					strRet = _bonus.ToString();
					break;
				case "iconname":	
					strRet = _iconname.ToString();
					break;
				case "hidden":	
					strRet = _hidden.ToString();
					break;
				case "hint":	
					strRet = _hint.ToString();
					break;
				case "name1":	
					strRet = _name1.ToString();
					break;
				case "name2":	
					strRet = _name2.ToString();
					break;
				case "name3":	
					strRet = _name3.ToString();
					break;
				case "name4":	
					strRet = _name4.ToString();
					break;
				case "name5":	
					strRet = _name5.ToString();
					break;
				case "points1":	
					strRet = _points1.ToString();
					break;
				case "points2":	
					strRet = _points2.ToString();
					break;
				case "points3":	
					strRet = _points3.ToString();
					break;
				case "points4":	
					strRet = _points4.ToString();
					break;
				case "points5":	
					strRet = _points5.ToString();
					break;
				case "gamecenter":	
					strRet = _gamecenter.ToString();
					break;
				case "required1":	
					strRet = _required1.ToString();
					break;
				case "required2":	
					strRet = _required2.ToString();
					break;
				case "required3":	
					strRet = _required3.ToString();
					break;
				case "required4":	
					strRet = _required4.ToString();
					break;
				case "required5":	
					strRet = _required5.ToString();
					break;
			}
			return strRet;
		}
		/// <summary>
		/// Builds one debug line of "{name : value} " pairs for all 25 columns in column order, for
		/// example "{id : 3} {era : 1} ...", with a trailing space after the last pair.
		/// </summary>
		public override string ToString ()
		{
			string strRet = string.Empty;
			strRet += "{id : " + _id.ToString() + "} "; 
			strRet += "{era : " + _era.ToString() + "} "; 
			strRet += "{level : " + _level.ToString() + "} "; 
			strRet += "{type : " + _type.ToString() + "} "; 
			strRet += "{description : " + _description.ToString() + "} "; 
			strRet += "{bonus : " + _bonus.ToString() + "} "; 
			strRet += "{iconname : " + _iconname.ToString() + "} "; 
			strRet += "{hidden : " + _hidden.ToString() + "} "; 
			strRet += "{hint : " + _hint.ToString() + "} "; 
			strRet += "{name1 : " + _name1.ToString() + "} "; 
			strRet += "{name2 : " + _name2.ToString() + "} "; 
			strRet += "{name3 : " + _name3.ToString() + "} "; 
			strRet += "{name4 : " + _name4.ToString() + "} "; 
			strRet += "{name5 : " + _name5.ToString() + "} "; 
			strRet += "{points1 : " + _points1.ToString() + "} "; 
			strRet += "{points2 : " + _points2.ToString() + "} "; 
			strRet += "{points3 : " + _points3.ToString() + "} "; 
			strRet += "{points4 : " + _points4.ToString() + "} "; 
			strRet += "{points5 : " + _points5.ToString() + "} "; 
			strRet += "{gamecenter : " + _gamecenter.ToString() + "} "; 
			strRet += "{required1 : " + _required1.ToString() + "} "; 
			strRet += "{required2 : " + _required2.ToString() + "} "; 
			strRet += "{required3 : " + _required3.ToString() + "} "; 
			strRet += "{required4 : " + _required4.ToString() + "} "; 
			strRet += "{required5 : " + _required5.ToString() + "} "; 
			return strRet;
		}
	}
}
