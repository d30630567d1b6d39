/*
 * A fixed table of 45 random events, each with a number, an era, an event type, an event text and
 * a character response, is built in memory from string literals. DB_RandomEvents creates all rows
 * once in its private constructor and exposes them through a lazily created single instance.
 * Callers fetch a row by a rowIds value or its name, both mapped to a position in Rows. They then
 * read its fields directly, by column index or by column name, which always returns the value as a
 * string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using GoogleFu;

namespace GoogleFu
{
	/// <summary>
	/// One record of the event table. It is built from five strings, with the two numeric columns
	/// parsed to int.
	/// </summary>
	[System.Serializable]
	public class DB_RandomEventsRow : IGoogleFuRow
	{
		/// <summary>
		/// Event number as parsed from the first column. It stays 0 if parsing failed.
		/// </summary>
		public int _num;
		public int _era;
		public string _type;
		public string _eventtext;
		public string _charresponse;
		
		static private Dictionary<string, int>pl;
	
		/// <summary>
		/// Takes every column as text, the shape the table rows are written in. Number and era are
		/// parsed and the three text columns are stored as given.
		/// </summary>
		public DB_RandomEventsRow( string __num , string __era , string __type , string __eventtext , string __charresponse )
		{
			{
				// Each parse sits in its own block so that both can declare a local named result.
				int result;
				if (int.TryParse(__num, out result)) 
				{
					_num = result;
				}
				else
				{
					// On bad input only an error is logged. The field keeps its default 0 and
					// construction carries on, so a row with an unparsable number still exists.
					Debug.LogError("Failed To Convert num string: " + __num  + " to int" );
				}
			}
			{
				int result;
				if (int.TryParse(__era, out result)) 
				{
					_era = result;
				}
				else
				{
					Debug.LogError("Failed To Convert era string: " + __era  + " to int" );
				}
			}
			// Text columns are copied unchanged, including string.Empty for rows without a
			// response.
			_type = __type;
			_eventtext = __eventtext;
			_charresponse = __charresponse;
		}
		/// <summary>
		/// Number of columns, matching the five cases in GetStringDataByIndex and GetStringData.
		/// </summary>
		public int Length
		{
			get
			{
				return 5;
			}
		}
		/// <summary>
		/// Read-only column access by position, for example row[1] gives the era as text.
		/// </summary>
		public string this [int i]
		{
			get
			{
				return GetStringDataByIndex(i);
			}
		}
		/// <summary>
		/// Column order is num, era, type, eventtext, charresponse. Any index outside 0 to 4 falls
		/// through the switch and yields string.Empty rather than throwing.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string result = string.Empty;
			switch(index)
			{
				case 0:
					result = _num.ToString();
					break;
				case 1:
					result = _era.ToString();
					break;
				case 2:
					result = _type.ToString();
					break;
				case 3:
					result = _eventtext.ToString();
					break;
				case 4:
					result = _charresponse.ToString();
					break;
			}
			return result;
		}
		/// <summary>
		/// The column name is lower-cased first, so "EventText" and "eventtext" both match. An
		/// unknown name yields string.Empty, and a null name throws on ToLower.
		/// </summary>
		public string GetStringData( string colID )
		{
			string result = string.Empty;
			switch(colID.ToLower())
			{
				case "num":
					result = _num.ToString();
					break;
				case "era":
					result = _era.ToString();
					break;
				case "type":
					result = _type.ToString();
					break;
				case "eventtext":
					result = _eventtext.ToString();
					break;
				case "charresponse":
					result = _charresponse.ToString();
					break;
			}
			return result;
		}
		/// <summary>
		/// Builds a debug string with one brace group per column, for example "{num : 7} {era : 1}
		/// {type : LoseInvestment} ..." followed by the two text columns.
		/// </summary>
		public override string ToString()
		{
			string str = string.Empty;
			str += "{" + "num" + " : " + _num.ToString() + "} ";
			str += "{" + "era" + " : " + _era.ToString() + "} ";
			str += "{" + "type" + " : " + _type.ToString() + "} ";
			str += "{" + "eventtext" + " : " + _eventtext.ToString() + "} ";
			str += "{" + "charresponse" + " : " + _charresponse.ToString() + "} ";
			return str;
		}
	}
	/// <summary>
	/// Holds the whole event table. The only constructor is private, so Instance is the single way
	/// to reach it.
	/// </summary>
	public sealed class DB_RandomEvents : IGoogleFuDB
	{
		/// <summary>
		/// Each member's value is its zero-based position in Rows. ID_1 is 0 and selects the row
		/// whose _num is 1, while ID_45 is 44.
		/// </summary>
		public enum rowIds
		{
			 ID_1 = 0,
			 ID_2 = 1,
			 ID_3 = 2,
			 ID_4 = 3,
			 ID_5 = 4,
			 ID_6 = 5,
			 ID_7 = 6,
			 ID_8 = 7,
			 ID_9 = 8,
			 ID_10 = 9,
			 ID_11 = 10,
			 ID_12 = 11,
			 ID_13 = 12,
			 ID_14 = 13,
			 ID_15 = 14,
			 ID_16 = 15,
			 ID_17 = 16,
			 ID_18 = 17,
			 ID_19 = 18,
			 ID_20 = 19,
			 ID_21 = 20,
			 ID_22 = 21,
			 ID_23 = 22,
			 ID_24 = 23,
			 ID_25 = 24,
			 ID_26 = 25,
			 ID_27 = 26,
			 ID_28 = 27,
			 ID_29 = 28,
			 ID_30 = 29,
			 ID_31 = 30,
			 ID_32 = 31,
			 ID_33 = 32,
			 ID_34 = 33,
			 ID_35 = 34,
			 ID_36 = 35,
			 ID_37 = 36,
			 ID_38 = 37,
			 ID_39 = 38,
			 ID_40 = 39,
			 ID_41 = 40,
			 ID_42 = 41,
			 ID_43 = 42,
			 ID_44 = 43,
			 ID_45 = 44,
		}
		/// <summary>
		/// Names in the same order as rowIds, one per row.
		/// </summary>
		public string[] rowNames = new string[]
		{
			"ID_1" , 
			"ID_2" , 
			"ID_3" , 
			"ID_4" , 
			"ID_5" , 
			"ID_6" , 
			"ID_7" , 
			"ID_8" , 
			"ID_9" , 
			"ID_10" , 
			"ID_11" , 
			"ID_12" , 
			"ID_13" , 
			"ID_14" , 
			"ID_15" , 
			"ID_16" , 
			"ID_17" , 
			"ID_18" , 
			"ID_19" , 
			"ID_20" , 
			"ID_21" , 
			"ID_22" , 
			"ID_23" , 
			"ID_24" , 
			"ID_25" , 
			"ID_26" , 
			"ID_27" , 
			"ID_28" , 
			"ID_29" , 
			"ID_30" , 
			"ID_31" , 
			"ID_32" , 
			"ID_33" , 
			"ID_34" , 
			"ID_35" , 
			"ID_36" , 
			"ID_37" , 
			"ID_38" , 
			"ID_39" , 
			"ID_40" ,
			"ID_41" , 
			"ID_42" , 
			"ID_43" , 
			"ID_44" , 
			"ID_45"
		};
		/// <summary>
		/// Rows in insertion order. Lookups index this list by rowIds value, so the order of the
		/// Add calls below must stay aligned with rowIds.
		/// </summary>
		public List< DB_RandomEventsRow > Rows = new List< DB_RandomEventsRow >();
		/// <summary>
		/// Fills Rows once, when the single instance is created.
		/// </summary>
		private DB_RandomEvents()
		{
			// Rows 1 to 24 belong to era 1, eight event types with three rows each. The first row
			// of each type carries the response text and the other two have string.Empty.
			Rows.Add(new DB_RandomEventsRow( "1" , "1" , "LoseLevel" , "A very tiny black hole opens in your computer." , "not used" ));
			Rows.Add(new DB_RandomEventsRow( "2" , "1" , "LoseLevel" , "Aliens did it." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "3" , "1" , "LoseLevel" , "Mercury is retrograde and Saturn is aspecting Uranus." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "4" , "1" , "LoseMoney" , "Numbers temporarily gain sentience and run amok." , "Wow, apparently bitcoins CAN disappear between the couch cushions." ));
			Rows.Add(new DB_RandomEventsRow( "5" , "1" , "LoseMoney" , "Someone divided by zero." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "6" , "1" , "LoseMoney" , "Cryptocurrencies declared illegal for 0.04 seconds." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "7" , "1" , "LoseInvestment" , "A doge ate something it shouldn't have." , "Yeah, well, maybe I didn't wanna invest in that, anyway." ));
			Rows.Add(new DB_RandomEventsRow( "8" , "1" , "LoseInvestment" , "Unicorn banking union calls for a worldwide strike." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "9" , "1" , "LoseInvestment" , "Pirates have landed on a nearby virtual shore." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "10" , "1" , "LosePassive" , "Y2K bug comes back." , "%%Oh man, my investment advisor would be so bummed. If I had an investment advisor." ));
			Rows.Add(new DB_RandomEventsRow( "11" , "1" , "LosePassive" , "Tachyon particles flood the alpha quadrant." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "12" , "1" , "LosePassive" , "AI revolution causes computers to revolt!" , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "13" , "1" , "GainTap" , "A strange force surrounds you, binds the galaxy together." , "Fingers, Ludicrous Speed, GO!" ));
			Rows.Add(new DB_RandomEventsRow( "14" , "1" , "GainTap" , "Truck carrying energy drinks crashes into the water supply." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "15" , "1" , "GainTap" , "Almighty being from Universe Z walks by. Quick, look busy!" , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "16" , "1" , "GainMoney" , "Mathematics just gave you a high five." , "Knew that'd pay off! Well, I didn't, but it looks like I knew, right?" ));
			Rows.Add(new DB_RandomEventsRow( "17" , "1" , "GainMoney" , "You divided by zero. And succeeded!" , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "18" , "1" , "GainMoney" , "Two bitcoins fell in love." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "19" , "1" , "GainPassive" , "Confused computer virus reads its programming backwards." , "Due diligence wins again! Cha-ching!" ));
			Rows.Add(new DB_RandomEventsRow( "20" , "1" , "GainPassive" , "Brief ice age causes electronics to run at peak efficiency." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "21" , "1" , "GainPassive" , "A herd of leprechauns passed by your window." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "22" , "1" , "GainHyperbits" , "Someone at QuameFen fell asleep on the keyboard." , "Time to spend all of these in one place!" ));
			Rows.Add(new DB_RandomEventsRow( "23" , "1" , "GainHyperbits" , "Higgs bosons have a party and create something cool." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "24" , "1" , "GainHyperbits" , "It's a secret to everybody." , string.Empty ));
			// Era 2 starts here with rows 25 to 45. It repeats the same grouping of three rows per
			// type, without a LoseLevel group.
			Rows.Add(new DB_RandomEventsRow( "25" , "2" , "LoseMoney" , "A mammoth stepped on your piggy bank." , "Note to self: do not put money where my mouth is." ));
			Rows.Add(new DB_RandomEventsRow( "26" , "2" , "LoseMoney" , "Stone age ends. Stones become worthless." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "27" , "2" , "LoseMoney" , "Magma ate your life savings." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "28" , "2" , "LoseInvestment" , "A volcano did a thing." , "No worries, it'll grow back. I think." ));
			Rows.Add(new DB_RandomEventsRow( "29" , "2" , "LoseInvestment" , "Time travelers mess everything up." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "30" , "2" , "LoseInvestment" , "Reverse causation turns out to be real." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "31" , "2" , "LosePassive" , "Everybody suddenly realizes they don't know what numbers are." , "Gotta lose money to make money. That's the old saying, isn't it?" ));
			Rows.Add(new DB_RandomEventsRow( "32" , "2" , "LosePassive" , "Cavemen try to do math." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "33" , "2" , "LosePassive" , "Worldwide abacus strike." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "34" , "2" , "GainTap" , "Coffee beans discovered." , "One, two, three, PRESS ALL THE THINGS!" ));
			Rows.Add(new DB_RandomEventsRow( "35" , "2" , "GainTap" , "A beam of light teaches you a thing or two." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "36" , "2" , "GainTap" , "The opposite of meditation is invented." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "37" , "2" , "GainMoney" , "Multiplication sign discovered." , "And just like that, I'm one rock richer." ));
			Rows.Add(new DB_RandomEventsRow( "38" , "2" , "GainMoney" , "Stones rain from the sky. In a good way." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "39" , "2" , "GainMoney" , "Huge vein of granite discovered outside of your house." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "40" , "2" , "GainPassive" , "Caveman translators read bank statements wrong." , "A watched pot never boils. The opposite is true for money." ));
			Rows.Add(new DB_RandomEventsRow( "41" , "2" , "GainPassive" , "Alchemists figure out how to turn things into gold." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "42" , "2" , "GainPassive" , "Moss figures out a way to grow on a rolling stone." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "43" , "2" , "GainHyperbits" , "The old gods are pleased with your sacrifice." , "Getting these makes me all hyper." ));
			Rows.Add(new DB_RandomEventsRow( "44" , "2" , "GainHyperbits" , "Someone accidentally did science." , string.Empty ));
			Rows.Add(new DB_RandomEventsRow( "45" , "2" , "GainHyperbits" , "The primordial ooze sends its regards." , string.Empty ));
		}
		
		/// <summary>
		/// Every caller receives the same object, created on first access.
		/// </summary>
		public static DB_RandomEvents Instance
		{
			get
			{
			    return NestedDB_RandomEvents.instance;
			}
		}
		
		/// <summary>
		/// The holder class delays building the table until Instance is first read.
		/// </summary>
		private class NestedDB_RandomEvents
		{
			/// <summary>
			/// The explicit static constructor keeps the runtime from initializing the field
			/// earlier than the first use of this nested class.
			/// </summary>
			static NestedDB_RandomEvents() {}
            internal static readonly DB_RandomEvents instance = new DB_RandomEvents();
		} 
		
		/// <summary>
		/// Looks a row up by its enum name. Enum.Parse is case-sensitive here, so "ID_3" parses to
		/// 2 and returns Rows[2], the row with _num 3. A name that matches no member throws
		/// ArgumentException, which is logged, and null is returned.
		/// </summary>
		public IGoogleFuRow GetGenRow( string in_RowString )
		{
			IGoogleFuRow outRow = null;
			try
			{
				outRow = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
	        catch (ArgumentException)
	        {
            	Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
	        }
			return outRow;
		}
		
		/// <summary>
		/// Casts the enum value straight to a list position, for example rowIds.ID_10 gives
		/// Rows[9].
		/// </summary>
		public IGoogleFuRow GetGenRow( rowIds in_RowID )
		{
			IGoogleFuRow outRow = null;
			try
			{
				outRow = Rows[(int)in_RowID];
            }
	        catch (KeyNotFoundException e)
			{
	            Debug.LogError(in_RowID + " not found: " + e.Message);
			}
	        return outRow;
		}
		/// <summary>
		/// Same lookup as the enum overload of GetGenRow, but returns the concrete row type so
		/// callers can read its fields without a cast.
		/// </summary>
		public DB_RandomEventsRow GetRow( rowIds in_RowID )
		{
			DB_RandomEventsRow outRow = null;
			try
			{
				outRow = Rows[(int)in_RowID];
            }
	        catch (KeyNotFoundException e)
			{
	            Debug.LogError(in_RowID + " not found: " + e.Message);
			}
	        return outRow;
		}
		
		/// <summary>
		/// Same name lookup as the string overload of GetGenRow, returning the concrete row type.
		/// It also returns null after logging when the name is not a rowIds member.
		/// </summary>
		public DB_RandomEventsRow GetRow( string in_RowString )
		{
			DB_RandomEventsRow outRow = null;
			try
			{
				outRow = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
	        catch (ArgumentException)
	        {
            	Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
	        }
			return outRow;
		}
	}
}
