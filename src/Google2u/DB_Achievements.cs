using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Achievements: per era (1 to 4) one INV row per investment level and one row for each other type
	/// AchievementSystem unlocks; Era 0 rows show in every era. A tiered row has one name per tier and
	/// "{0}" in its description for the tier's requirement; _Bonus is one number, or one per tier.
	/// </summary>
	public sealed class DB_Achievements : IGoogle2uDB
	{
		public enum rowIds
		{
			ID_130,
			ID_131,
			ID_132,
			ID_133,
			ID_134,
			ID_135,
			ID_136,
			ID_137,
			ID_138,
			ID_139,
			ID_101,
			ID_102,
			ID_103,
			ID_104,
			ID_105,
			ID_106,
			ID_107,
			ID_108,
			ID_109,
			ID_110,
			ID_111,
			ID_112,
			ID_113,
			ID_114,
			ID_115,
			ID_116,
			ID_117,
			ID_118,
			ID_119,
			ID_120,
			ID_121,
			ID_122,
			ID_123,
			ID_124,
			ID_125,
			ID_230,
			ID_231,
			ID_232,
			ID_233,
			ID_234,
			ID_235,
			ID_236,
			ID_237,
			ID_238,
			ID_239,
			ID_201,
			ID_202,
			ID_203,
			ID_204,
			ID_205,
			ID_206,
			ID_207,
			ID_208,
			ID_209,
			ID_210,
			ID_211,
			ID_212,
			ID_213,
			ID_214,
			ID_215,
			ID_216,
			ID_217,
			ID_218,
			ID_219,
			ID_220,
			ID_221,
			ID_222,
			ID_223,
			ID_224,
			ID_225,
			ID_330,
			ID_331,
			ID_332,
			ID_333,
			ID_334,
			ID_335,
			ID_336,
			ID_337,
			ID_338,
			ID_339,
			ID_301,
			ID_302,
			ID_303,
			ID_304,
			ID_305,
			ID_306,
			ID_307,
			ID_308,
			ID_309,
			ID_310,
			ID_311,
			ID_312,
			ID_313,
			ID_314,
			ID_315,
			ID_316,
			ID_317,
			ID_318,
			ID_319,
			ID_320,
			ID_321,
			ID_322,
			ID_323,
			ID_324,
			ID_325,
			ID_430,
			ID_431,
			ID_432,
			ID_433,
			ID_434,
			ID_435,
			ID_436,
			ID_437,
			ID_438,
			ID_439,
			ID_401,
			ID_402,
			ID_403,
			ID_404,
			ID_405,
			ID_406,
			ID_407,
			ID_408,
			ID_409,
			ID_410,
			ID_411,
			ID_412,
			ID_413,
			ID_414,
			ID_415,
			ID_416,
			ID_417,
			ID_418,
			ID_419,
			ID_420,
			ID_421,
			ID_422,
			ID_423,
			ID_424,
			ID_425,
			ID_1,
			ID_2,
			ID_3,
			ID_4,
			ID_5
		}

		public static DB_Achievements Instance 
		{ 
			get 
			{ 
				return NestedDB_Achievements.instance; 
			} 
		}

		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow retval = null;
			try
			{
				retval = Rows[(int)(rowIds)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return retval;
		}

		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow retval = null;
			try
			{
				retval = Rows[(int)in_RowID];
			}
			catch(System.Collections.Generic.KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return retval;
		}

		public DB_AchievementsRow GetRow(rowIds in_RowID)
		{
			DB_AchievementsRow retval = null;
			try
			{
				retval = Rows[(int)in_RowID];
			}
			catch(System.Collections.Generic.KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return retval;
		}

		public DB_AchievementsRow GetRow(string in_RowString)
		{
			DB_AchievementsRow retval = null;
			try
			{
				retval = Rows[(int)(rowIds)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return retval;
		}

		private DB_Achievements()
		{
			Rows.Add(new DB_AchievementsRow("ID_130", "130", "1", "0", "MINEVER", "Reach BitMiner v.{0}", "5", "Achiev-Version", "", "", "Script Kiddie", "Code Monkey", "Hash Slinger", "Block Boss", "Mining Legend", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "5", "10", "15", "20", "25", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_131", "131", "1", "0", "MAXUPGR", "Upgrade All Investments to Offline Level 5", "5", "Achiev-Upgrade", "", "", "Impeccable Portfolio", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "5", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_132", "132", "1", "0", "MAXBAL", "Reach a Bitcoin Balance of 1 Bb", "5", "Achiev-Balance", "", "", "Broke the Game", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_133", "133", "1", "0", "BUYX", "Own at Least {0} of Every Investment", "1,2,3,4,5", "Achiev-BuyX", "", "", "Diversified", "Balanced", "Well Rounded", "Portfolio Pro", "Own Everything", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "10", "25", "50", "100", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_134", "134", "1", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Millionaire", "", "", "", "", "", "", "5", "0", "0", "0", "0", "0", "0", "0", "1000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_135", "135", "1", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Billionaire", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "0", "1000000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_136", "136", "1", "0", "MOVEDT", "Move Downtown with No Investments", "5", "Achiev-MoveDT", "", "", "You'd Tap That", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_137", "137", "1", "0", "ULESS50", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps", "5", "Achiev-ULess", "", "", "Bitcoin Bourgeoisie", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_138", "138", "1", "0", "STARTER", "Reach BitMiner v.25.0 While Never Leaving Your Starter House", "5", "Achiev-Starter", "", "", "Keepin' It Real", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_139", "139", "1", "0", "RESETX", "Reinvest {0} Times", "1,2,3,4,5", "Achiev-Reset", "", "", "Fresh Start", "Back Again", "Serial Reinvestor", "Reinvest Pro", "Eternal Reinvestor", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "5", "10", "25", "50", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_101", "101", "1", "1", "INV", "Own {0} Lottery Tickets", "0", "Achiev-Invest", "", "", "Lottery Tickets Dabbler", "Lottery Tickets Regular", "Lottery Tickets Enthusiast", "Lottery Tickets Tycoon", "Lottery Tickets Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_102", "102", "1", "2", "INV", "Own {0} Comics", "0", "Achiev-Invest", "", "", "Comics Dabbler", "Comics Regular", "Comics Enthusiast", "Comics Tycoon", "Comics Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_103", "103", "1", "3", "INV", "Own {0} Toys", "0", "Achiev-Invest", "", "", "Toys Dabbler", "Toys Regular", "Toys Enthusiast", "Toys Tycoon", "Toys Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_104", "104", "1", "4", "INV", "Own {0} Herb Farm", "0", "Achiev-Invest", "", "", "Herb Farm Dabbler", "Herb Farm Regular", "Herb Farm Enthusiast", "Herb Farm Tycoon", "Herb Farm Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_105", "105", "1", "5", "INV", "Own {0} Food Truck", "0", "Achiev-Invest", "", "", "Food Truck Dabbler", "Food Truck Regular", "Food Truck Enthusiast", "Food Truck Tycoon", "Food Truck Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_106", "106", "1", "6", "INV", "Own {0} Car Wash", "0", "Achiev-Invest", "", "", "Car Wash Dabbler", "Car Wash Regular", "Car Wash Enthusiast", "Car Wash Tycoon", "Car Wash Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_107", "107", "1", "7", "INV", "Own {0} Coffee Shop", "0", "Achiev-Invest", "", "", "Coffee Shop Dabbler", "Coffee Shop Regular", "Coffee Shop Enthusiast", "Coffee Shop Tycoon", "Coffee Shop Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_108", "108", "1", "8", "INV", "Own {0} Gym", "0", "Achiev-Invest", "", "", "Gym Dabbler", "Gym Regular", "Gym Enthusiast", "Gym Tycoon", "Gym Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_109", "109", "1", "9", "INV", "Own {0} Bowling Alley", "0", "Achiev-Invest", "", "", "Bowling Alley Dabbler", "Bowling Alley Regular", "Bowling Alley Enthusiast", "Bowling Alley Tycoon", "Bowling Alley Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_110", "110", "1", "10", "INV", "Own {0} Pizza Chain", "0", "Achiev-Invest", "", "", "Pizza Chain Dabbler", "Pizza Chain Regular", "Pizza Chain Enthusiast", "Pizza Chain Tycoon", "Pizza Chain Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_111", "111", "1", "11", "INV", "Own {0} Movie Theater", "0", "Achiev-Invest", "", "", "Movie Theater Dabbler", "Movie Theater Regular", "Movie Theater Enthusiast", "Movie Theater Tycoon", "Movie Theater Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_112", "112", "1", "12", "INV", "Own {0} Record Label", "0", "Achiev-Invest", "", "", "Record Label Dabbler", "Record Label Regular", "Record Label Enthusiast", "Record Label Tycoon", "Record Label Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_113", "113", "1", "13", "INV", "Own {0} Sports Team", "0", "Achiev-Invest", "", "", "Sports Team Dabbler", "Sports Team Regular", "Sports Team Enthusiast", "Sports Team Tycoon", "Sports Team Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_114", "114", "1", "14", "INV", "Own {0} Hotel", "0", "Achiev-Invest", "", "", "Hotel Dabbler", "Hotel Regular", "Hotel Enthusiast", "Hotel Tycoon", "Hotel Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_115", "115", "1", "15", "INV", "Own {0} Theme Park", "0", "Achiev-Invest", "", "", "Theme Park Dabbler", "Theme Park Regular", "Theme Park Enthusiast", "Theme Park Tycoon", "Theme Park Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_116", "116", "1", "16", "INV", "Own {0} Airline", "0", "Achiev-Invest", "", "", "Airline Dabbler", "Airline Regular", "Airline Enthusiast", "Airline Tycoon", "Airline Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_117", "117", "1", "17", "INV", "Own {0} Oil Rig", "0", "Achiev-Invest", "", "", "Oil Rig Dabbler", "Oil Rig Regular", "Oil Rig Enthusiast", "Oil Rig Tycoon", "Oil Rig Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_118", "118", "1", "18", "INV", "Own {0} Tech Startup", "0", "Achiev-Invest", "", "", "Tech Startup Dabbler", "Tech Startup Regular", "Tech Startup Enthusiast", "Tech Startup Tycoon", "Tech Startup Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_119", "119", "1", "19", "INV", "Own {0} Bank", "0", "Achiev-Invest", "", "", "Bank Dabbler", "Bank Regular", "Bank Enthusiast", "Bank Tycoon", "Bank Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_120", "120", "1", "20", "INV", "Own {0} Private Island", "0", "Achiev-Invest", "", "", "Private Island Dabbler", "Private Island Regular", "Private Island Enthusiast", "Private Island Tycoon", "Private Island Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_121", "121", "1", "21", "INV", "Own {0} Space Agency", "0", "Achiev-Invest", "", "", "Space Agency Dabbler", "Space Agency Regular", "Space Agency Enthusiast", "Space Agency Tycoon", "Space Agency Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_122", "122", "1", "22", "INV", "Own {0} Moon Base", "0", "Achiev-Invest", "", "", "Moon Base Dabbler", "Moon Base Regular", "Moon Base Enthusiast", "Moon Base Tycoon", "Moon Base Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_123", "123", "1", "23", "INV", "Own {0} Asteroid Mine", "0", "Achiev-Invest", "", "", "Asteroid Mine Dabbler", "Asteroid Mine Regular", "Asteroid Mine Enthusiast", "Asteroid Mine Tycoon", "Asteroid Mine Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_124", "124", "1", "24", "INV", "Own {0} Mars Colony", "0", "Achiev-Invest", "", "", "Mars Colony Dabbler", "Mars Colony Regular", "Mars Colony Enthusiast", "Mars Colony Tycoon", "Mars Colony Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_125", "125", "1", "25", "INV", "Own {0} Time Machine", "0", "Achiev-Invest", "", "", "Time Machine Dabbler", "Time Machine Regular", "Time Machine Enthusiast", "Time Machine Tycoon", "Time Machine Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_230", "230", "2", "0", "MINEVER", "Reach BitMiner v.{0}", "5", "Achiev-Version", "", "", "Rock Tapper", "Pebble Pusher", "Flint Flicker", "Boulder Boss", "Stone Age Legend", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "5", "10", "15", "20", "25", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_231", "231", "2", "0", "MAXUPGR", "Upgrade All Investments to Offline Level 5", "5", "Achiev-Upgrade", "", "", "Miocene Moneybags", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "5", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_232", "232", "2", "0", "MAXBAL", "Reach a Bitcoin Balance of 10 Bb", "5", "Achiev-Balance", "", "", "It's the Vault's Fault", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_233", "233", "2", "0", "BUYX", "Own at Least {0} of Every Investment", "1,2,3,4,5", "Achiev-BuyX", "", "", "Diversified", "Balanced", "Well Rounded", "Portfolio Pro", "Own Everything", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "10", "25", "50", "100", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_234", "234", "2", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Cave Millionaire", "", "", "", "", "", "", "5", "0", "0", "0", "0", "0", "0", "0", "1000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_235", "235", "2", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Cave Billionaire", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "0", "1000000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_236", "236", "2", "0", "MOVEDT", "Move to Treetop Estates with No Investments", "5", "Achiev-MoveDT", "", "", "Branch Hopper", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_237", "237", "2", "0", "ULESS50", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps", "5", "Achiev-ULess", "", "", "Clever Capitalist", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_238", "238", "2", "0", "STARTER", "Reach BitMiner v.25.0 While Never Leaving Your Starting Cave", "5", "Achiev-Starter", "", "", "Humble Conquerings", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_239", "239", "2", "0", "RESETX", "Reinvest {0} Times", "1,2,3,4,5", "Achiev-Reset", "", "", "Fresh Start", "Back Again", "Serial Reinvestor", "Reinvest Pro", "Eternal Reinvestor", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "5", "10", "25", "50", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_201", "201", "2", "1", "INV", "Own {0} Shiny Rocks", "0", "Achiev-Invest", "", "", "Shiny Rocks Dabbler", "Shiny Rocks Regular", "Shiny Rocks Enthusiast", "Shiny Rocks Tycoon", "Shiny Rocks Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_202", "202", "2", "2", "INV", "Own {0} Cave Paintings", "0", "Achiev-Invest", "", "", "Cave Paintings Dabbler", "Cave Paintings Regular", "Cave Paintings Enthusiast", "Cave Paintings Tycoon", "Cave Paintings Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_203", "203", "2", "3", "INV", "Own {0} Fire Starters", "0", "Achiev-Invest", "", "", "Fire Starters Dabbler", "Fire Starters Regular", "Fire Starters Enthusiast", "Fire Starters Tycoon", "Fire Starters Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_204", "204", "2", "4", "INV", "Own {0} Stone Wheels", "0", "Achiev-Invest", "", "", "Stone Wheels Dabbler", "Stone Wheels Regular", "Stone Wheels Enthusiast", "Stone Wheels Tycoon", "Stone Wheels Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_205", "205", "2", "5", "INV", "Own {0} Berry Farm", "0", "Achiev-Invest", "", "", "Berry Farm Dabbler", "Berry Farm Regular", "Berry Farm Enthusiast", "Berry Farm Tycoon", "Berry Farm Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_206", "206", "2", "6", "INV", "Own {0} Spear Shop", "0", "Achiev-Invest", "", "", "Spear Shop Dabbler", "Spear Shop Regular", "Spear Shop Enthusiast", "Spear Shop Tycoon", "Spear Shop Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_207", "207", "2", "7", "INV", "Own {0} Mammoth Rides", "0", "Achiev-Invest", "", "", "Mammoth Rides Dabbler", "Mammoth Rides Regular", "Mammoth Rides Enthusiast", "Mammoth Rides Tycoon", "Mammoth Rides Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_208", "208", "2", "8", "INV", "Own {0} Clay Pots", "0", "Achiev-Invest", "", "", "Clay Pots Dabbler", "Clay Pots Regular", "Clay Pots Enthusiast", "Clay Pots Tycoon", "Clay Pots Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_209", "209", "2", "9", "INV", "Own {0} Bone Flutes", "0", "Achiev-Invest", "", "", "Bone Flutes Dabbler", "Bone Flutes Regular", "Bone Flutes Enthusiast", "Bone Flutes Tycoon", "Bone Flutes Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_210", "210", "2", "10", "INV", "Own {0} Fur Tailor", "0", "Achiev-Invest", "", "", "Fur Tailor Dabbler", "Fur Tailor Regular", "Fur Tailor Enthusiast", "Fur Tailor Tycoon", "Fur Tailor Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_211", "211", "2", "11", "INV", "Own {0} Raptor Racing", "0", "Achiev-Invest", "", "", "Raptor Racing Dabbler", "Raptor Racing Regular", "Raptor Racing Enthusiast", "Raptor Racing Tycoon", "Raptor Racing Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_212", "212", "2", "12", "INV", "Own {0} Volcano Spa", "0", "Achiev-Invest", "", "", "Volcano Spa Dabbler", "Volcano Spa Regular", "Volcano Spa Enthusiast", "Volcano Spa Tycoon", "Volcano Spa Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_213", "213", "2", "13", "INV", "Own {0} Pebble Bank", "0", "Achiev-Invest", "", "", "Pebble Bank Dabbler", "Pebble Bank Regular", "Pebble Bank Enthusiast", "Pebble Bank Tycoon", "Pebble Bank Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_214", "214", "2", "14", "INV", "Own {0} Tar Pit Tours", "0", "Achiev-Invest", "", "", "Tar Pit Tours Dabbler", "Tar Pit Tours Regular", "Tar Pit Tours Enthusiast", "Tar Pit Tours Tycoon", "Tar Pit Tours Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_215", "215", "2", "15", "INV", "Own {0} Flint Forge", "0", "Achiev-Invest", "", "", "Flint Forge Dabbler", "Flint Forge Regular", "Flint Forge Enthusiast", "Flint Forge Tycoon", "Flint Forge Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_216", "216", "2", "16", "INV", "Own {0} Dino Egg Farm", "0", "Achiev-Invest", "", "", "Dino Egg Farm Dabbler", "Dino Egg Farm Regular", "Dino Egg Farm Enthusiast", "Dino Egg Farm Tycoon", "Dino Egg Farm Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_217", "217", "2", "17", "INV", "Own {0} Sabertooth Security", "0", "Achiev-Invest", "", "", "Sabertooth Security Dabbler", "Sabertooth Security Regular", "Sabertooth Security Enthusiast", "Sabertooth Security Tycoon", "Sabertooth Security Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_218", "218", "2", "18", "INV", "Own {0} Stone Circle Timeshare", "0", "Achiev-Invest", "", "", "Stone Circle Timeshare Dabbler", "Stone Circle Timeshare Regular", "Stone Circle Timeshare Enthusiast", "Stone Circle Timeshare Tycoon", "Stone Circle Timeshare Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_219", "219", "2", "19", "INV", "Own {0} Pterodactyl Air", "0", "Achiev-Invest", "", "", "Pterodactyl Air Dabbler", "Pterodactyl Air Regular", "Pterodactyl Air Enthusiast", "Pterodactyl Air Tycoon", "Pterodactyl Air Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_220", "220", "2", "20", "INV", "Own {0} Glacier Ice Co.", "0", "Achiev-Invest", "", "", "Glacier Ice Co. Dabbler", "Glacier Ice Co. Regular", "Glacier Ice Co. Enthusiast", "Glacier Ice Co. Tycoon", "Glacier Ice Co. Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_221", "221", "2", "21", "INV", "Own {0} Meteor Watch", "0", "Achiev-Invest", "", "", "Meteor Watch Dabbler", "Meteor Watch Regular", "Meteor Watch Enthusiast", "Meteor Watch Tycoon", "Meteor Watch Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_222", "222", "2", "22", "INV", "Own {0} Tribal Council", "0", "Achiev-Invest", "", "", "Tribal Council Dabbler", "Tribal Council Regular", "Tribal Council Enthusiast", "Tribal Council Tycoon", "Tribal Council Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_223", "223", "2", "23", "INV", "Own {0} Mammoth Ranch", "0", "Achiev-Invest", "", "", "Mammoth Ranch Dabbler", "Mammoth Ranch Regular", "Mammoth Ranch Enthusiast", "Mammoth Ranch Tycoon", "Mammoth Ranch Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_224", "224", "2", "24", "INV", "Own {0} Amber Mine", "0", "Achiev-Invest", "", "", "Amber Mine Dabbler", "Amber Mine Regular", "Amber Mine Enthusiast", "Amber Mine Tycoon", "Amber Mine Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_225", "225", "2", "25", "INV", "Own {0} Continent Realty", "0", "Achiev-Invest", "", "", "Continent Realty Dabbler", "Continent Realty Regular", "Continent Realty Enthusiast", "Continent Realty Tycoon", "Continent Realty Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_330", "330", "3", "0", "MINEVER", "Reach BitMiner v.{0}", "5", "Achiev-Version", "", "", "Bit Cadet", "Byte Pilot", "Hash Commander", "Block Admiral", "Future Legend", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "5", "10", "15", "20", "25", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_331", "331", "3", "0", "MAXUPGR", "Upgrade All Investments to Offline Level 5", "5", "Achiev-Upgrade", "", "", "Futuristic Financier", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "5", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_332", "332", "3", "0", "MAXBAL", "Reach a Bitcoin Balance of 10 Bb", "5", "Achiev-Balance", "", "", "Y3K Attacks", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_333", "333", "3", "0", "BUYX", "Own at Least {0} of Every Investment", "1,2,3,4,5", "Achiev-BuyX", "", "", "Diversified", "Balanced", "Well Rounded", "Portfolio Pro", "Own Everything", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "10", "25", "50", "100", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_334", "334", "3", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Orbital Millionaire", "", "", "", "", "", "", "5", "0", "0", "0", "0", "0", "0", "0", "1000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_335", "335", "3", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Orbital Billionaire", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "0", "1000000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_336", "336", "3", "0", "MOVEDT", "Move to Asteroid Estate with No Investments", "5", "Achiev-MoveDT", "", "", "The Hard Way", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_337", "337", "3", "0", "ULESS50", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps", "5", "Achiev-ULess", "", "", "Automated Riches", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_338", "338", "3", "0", "STARTER", "Reach BitMiner v.25.0 While Never Leaving Your Starting Shelter", "5", "Achiev-Starter", "", "", "Home $weet Home", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_339", "339", "3", "0", "RESETX", "Reinvest {0} Times", "1,2,3,4,5", "Achiev-Reset", "", "", "Fresh Start", "Back Again", "Serial Reinvestor", "Reinvest Pro", "Eternal Reinvestor", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "5", "10", "25", "50", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_301", "301", "3", "1", "INV", "Own {0} Holo Stickers", "0", "Achiev-Invest", "", "", "Holo Stickers Dabbler", "Holo Stickers Regular", "Holo Stickers Enthusiast", "Holo Stickers Tycoon", "Holo Stickers Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_302", "302", "3", "2", "INV", "Own {0} Robo Pets", "0", "Achiev-Invest", "", "", "Robo Pets Dabbler", "Robo Pets Regular", "Robo Pets Enthusiast", "Robo Pets Tycoon", "Robo Pets Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_303", "303", "3", "3", "INV", "Own {0} Hover Boards", "0", "Achiev-Invest", "", "", "Hover Boards Dabbler", "Hover Boards Regular", "Hover Boards Enthusiast", "Hover Boards Tycoon", "Hover Boards Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_304", "304", "3", "4", "INV", "Own {0} Nano Gardens", "0", "Achiev-Invest", "", "", "Nano Gardens Dabbler", "Nano Gardens Regular", "Nano Gardens Enthusiast", "Nano Gardens Tycoon", "Nano Gardens Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_305", "305", "3", "5", "INV", "Own {0} Jetpack Rentals", "0", "Achiev-Invest", "", "", "Jetpack Rentals Dabbler", "Jetpack Rentals Regular", "Jetpack Rentals Enthusiast", "Jetpack Rentals Tycoon", "Jetpack Rentals Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_306", "306", "3", "6", "INV", "Own {0} Drone Delivery", "0", "Achiev-Invest", "", "", "Drone Delivery Dabbler", "Drone Delivery Regular", "Drone Delivery Enthusiast", "Drone Delivery Tycoon", "Drone Delivery Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_307", "307", "3", "7", "INV", "Own {0} VR Cafes", "0", "Achiev-Invest", "", "", "VR Cafes Dabbler", "VR Cafes Regular", "VR Cafes Enthusiast", "VR Cafes Tycoon", "VR Cafes Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_308", "308", "3", "8", "INV", "Own {0} Cloud Farms", "0", "Achiev-Invest", "", "", "Cloud Farms Dabbler", "Cloud Farms Regular", "Cloud Farms Enthusiast", "Cloud Farms Tycoon", "Cloud Farms Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_309", "309", "3", "9", "INV", "Own {0} Clone Spa", "0", "Achiev-Invest", "", "", "Clone Spa Dabbler", "Clone Spa Regular", "Clone Spa Enthusiast", "Clone Spa Tycoon", "Clone Spa Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_310", "310", "3", "10", "INV", "Own {0} Fusion Reactor", "0", "Achiev-Invest", "", "", "Fusion Reactor Dabbler", "Fusion Reactor Regular", "Fusion Reactor Enthusiast", "Fusion Reactor Tycoon", "Fusion Reactor Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_311", "311", "3", "11", "INV", "Own {0} Teleport Booths", "0", "Achiev-Invest", "", "", "Teleport Booths Dabbler", "Teleport Booths Regular", "Teleport Booths Enthusiast", "Teleport Booths Tycoon", "Teleport Booths Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_312", "312", "3", "12", "INV", "Own {0} Android Butlers", "0", "Achiev-Invest", "", "", "Android Butlers Dabbler", "Android Butlers Regular", "Android Butlers Enthusiast", "Android Butlers Tycoon", "Android Butlers Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_313", "313", "3", "13", "INV", "Own {0} Zero-G Gym", "0", "Achiev-Invest", "", "", "Zero-G Gym Dabbler", "Zero-G Gym Regular", "Zero-G Gym Enthusiast", "Zero-G Gym Tycoon", "Zero-G Gym Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_314", "314", "3", "14", "INV", "Own {0} Laser Taxis", "0", "Achiev-Invest", "", "", "Laser Taxis Dabbler", "Laser Taxis Regular", "Laser Taxis Enthusiast", "Laser Taxis Tycoon", "Laser Taxis Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_315", "315", "3", "15", "INV", "Own {0} Mind Upload Co.", "0", "Achiev-Invest", "", "", "Mind Upload Co. Dabbler", "Mind Upload Co. Regular", "Mind Upload Co. Enthusiast", "Mind Upload Co. Tycoon", "Mind Upload Co. Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_316", "316", "3", "16", "INV", "Own {0} Orbital Hotel", "0", "Achiev-Invest", "", "", "Orbital Hotel Dabbler", "Orbital Hotel Regular", "Orbital Hotel Enthusiast", "Orbital Hotel Tycoon", "Orbital Hotel Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_317", "317", "3", "17", "INV", "Own {0} Space Elevator", "0", "Achiev-Invest", "", "", "Space Elevator Dabbler", "Space Elevator Regular", "Space Elevator Enthusiast", "Space Elevator Tycoon", "Space Elevator Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_318", "318", "3", "18", "INV", "Own {0} Dyson Panels", "0", "Achiev-Invest", "", "", "Dyson Panels Dabbler", "Dyson Panels Regular", "Dyson Panels Enthusiast", "Dyson Panels Tycoon", "Dyson Panels Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_319", "319", "3", "19", "INV", "Own {0} Quantum Bank", "0", "Achiev-Invest", "", "", "Quantum Bank Dabbler", "Quantum Bank Regular", "Quantum Bank Enthusiast", "Quantum Bank Tycoon", "Quantum Bank Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_320", "320", "3", "20", "INV", "Own {0} Asteroid Tugs", "0", "Achiev-Invest", "", "", "Asteroid Tugs Dabbler", "Asteroid Tugs Regular", "Asteroid Tugs Enthusiast", "Asteroid Tugs Tycoon", "Asteroid Tugs Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_321", "321", "3", "21", "INV", "Own {0} Terraform Inc.", "0", "Achiev-Invest", "", "", "Terraform Inc. Dabbler", "Terraform Inc. Regular", "Terraform Inc. Enthusiast", "Terraform Inc. Tycoon", "Terraform Inc. Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_322", "322", "3", "22", "INV", "Own {0} Starship Yard", "0", "Achiev-Invest", "", "", "Starship Yard Dabbler", "Starship Yard Regular", "Starship Yard Enthusiast", "Starship Yard Tycoon", "Starship Yard Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_323", "323", "3", "23", "INV", "Own {0} Wormhole Tolls", "0", "Achiev-Invest", "", "", "Wormhole Tolls Dabbler", "Wormhole Tolls Regular", "Wormhole Tolls Enthusiast", "Wormhole Tolls Tycoon", "Wormhole Tolls Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_324", "324", "3", "24", "INV", "Own {0} Galactic Senate", "0", "Achiev-Invest", "", "", "Galactic Senate Dabbler", "Galactic Senate Regular", "Galactic Senate Enthusiast", "Galactic Senate Tycoon", "Galactic Senate Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_325", "325", "3", "25", "INV", "Own {0} Pocket Universe", "0", "Achiev-Invest", "", "", "Pocket Universe Dabbler", "Pocket Universe Regular", "Pocket Universe Enthusiast", "Pocket Universe Tycoon", "Pocket Universe Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_430", "430", "4", "0", "MINEVER", "Reach BitMiner v.{0}", "5", "Achiev-Version", "", "", "Squire", "Apprentice", "Knight", "Archmage", "Living Legend", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "5", "10", "15", "20", "25", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_431", "431", "4", "0", "MAXUPGR", "Upgrade All Investments to Offline Level 5", "5", "Achiev-Upgrade", "", "", "Treasurer's Fantasy", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "5", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_432", "432", "4", "0", "MAXBAL", "Reach a Bitcoin Balance of 20 Bb", "5", "Achiev-Balance", "", "", "Coffers are Full", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_433", "433", "4", "0", "BUYX", "Own at Least {0} of Every Investment", "1,2,3,4,5", "Achiev-BuyX", "", "", "Diversified", "Balanced", "Well Rounded", "Portfolio Pro", "Own Everything", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "10", "25", "50", "100", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_434", "434", "4", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Royal Millionaire", "", "", "", "", "", "", "5", "0", "0", "0", "0", "0", "0", "0", "1000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_435", "435", "4", "0", "NUM", "Reach a Balance of {0} Bitcoins", "0", "Achiev-Number", "", "", "Royal Billionaire", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "0", "1000000000", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_436", "436", "4", "0", "MOVEDT", "Move to Royal Beanstalk Heights with No Investments", "5", "Achiev-MoveDT", "", "", "Golden Grind", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_437", "437", "4", "0", "ULESS50", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps", "5", "Achiev-ULess", "", "", "Power Levelling", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_438", "438", "4", "0", "STARTER", "Reach BitMiner v.25.0 While Never Leaving Your Starting Hut", "5", "Achiev-Starter", "", "", "Princely Pauper", "", "", "", "", "", "", "20", "0", "0", "0", "0", "0", "0", "1", "25", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_439", "439", "4", "0", "RESETX", "Reinvest {0} Times", "1,2,3,4,5", "Achiev-Reset", "", "", "Fresh Start", "Back Again", "Serial Reinvestor", "Reinvest Pro", "Eternal Reinvestor", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "1", "5", "10", "25", "50", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_401", "401", "4", "1", "INV", "Own {0} Potion Stand", "0", "Achiev-Invest", "", "", "Potion Stand Dabbler", "Potion Stand Regular", "Potion Stand Enthusiast", "Potion Stand Tycoon", "Potion Stand Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_402", "402", "4", "2", "INV", "Own {0} Herbalist Hut", "0", "Achiev-Invest", "", "", "Herbalist Hut Dabbler", "Herbalist Hut Regular", "Herbalist Hut Enthusiast", "Herbalist Hut Tycoon", "Herbalist Hut Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_403", "403", "4", "3", "INV", "Own {0} Goblin Labor", "0", "Achiev-Invest", "", "", "Goblin Labor Dabbler", "Goblin Labor Regular", "Goblin Labor Enthusiast", "Goblin Labor Tycoon", "Goblin Labor Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_404", "404", "4", "4", "INV", "Own {0} Enchanted Swords", "0", "Achiev-Invest", "", "", "Enchanted Swords Dabbler", "Enchanted Swords Regular", "Enchanted Swords Enthusiast", "Enchanted Swords Tycoon", "Enchanted Swords Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_405", "405", "4", "5", "INV", "Own {0} Tavern", "0", "Achiev-Invest", "", "", "Tavern Dabbler", "Tavern Regular", "Tavern Enthusiast", "Tavern Tycoon", "Tavern Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_406", "406", "4", "6", "INV", "Own {0} Blacksmith", "0", "Achiev-Invest", "", "", "Blacksmith Dabbler", "Blacksmith Regular", "Blacksmith Enthusiast", "Blacksmith Tycoon", "Blacksmith Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_407", "407", "4", "7", "INV", "Own {0} Griffin Stables", "0", "Achiev-Invest", "", "", "Griffin Stables Dabbler", "Griffin Stables Regular", "Griffin Stables Enthusiast", "Griffin Stables Tycoon", "Griffin Stables Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_408", "408", "4", "8", "INV", "Own {0} Wizard Academy", "0", "Achiev-Invest", "", "", "Wizard Academy Dabbler", "Wizard Academy Regular", "Wizard Academy Enthusiast", "Wizard Academy Tycoon", "Wizard Academy Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_409", "409", "4", "9", "INV", "Own {0} Troll Bridge", "0", "Achiev-Invest", "", "", "Troll Bridge Dabbler", "Troll Bridge Regular", "Troll Bridge Enthusiast", "Troll Bridge Tycoon", "Troll Bridge Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_410", "410", "4", "10", "INV", "Own {0} Bard Guild", "0", "Achiev-Invest", "", "", "Bard Guild Dabbler", "Bard Guild Regular", "Bard Guild Enthusiast", "Bard Guild Tycoon", "Bard Guild Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_411", "411", "4", "11", "INV", "Own {0} Magic Scrolls", "0", "Achiev-Invest", "", "", "Magic Scrolls Dabbler", "Magic Scrolls Regular", "Magic Scrolls Enthusiast", "Magic Scrolls Tycoon", "Magic Scrolls Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_412", "412", "4", "12", "INV", "Own {0} Dragon Eggs", "0", "Achiev-Invest", "", "", "Dragon Eggs Dabbler", "Dragon Eggs Regular", "Dragon Eggs Enthusiast", "Dragon Eggs Tycoon", "Dragon Eggs Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_413", "413", "4", "13", "INV", "Own {0} Elven Archery", "0", "Achiev-Invest", "", "", "Elven Archery Dabbler", "Elven Archery Regular", "Elven Archery Enthusiast", "Elven Archery Tycoon", "Elven Archery Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_414", "414", "4", "14", "INV", "Own {0} Alchemy Lab", "0", "Achiev-Invest", "", "", "Alchemy Lab Dabbler", "Alchemy Lab Regular", "Alchemy Lab Enthusiast", "Alchemy Lab Tycoon", "Alchemy Lab Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_415", "415", "4", "15", "INV", "Own {0} Castle Rentals", "0", "Achiev-Invest", "", "", "Castle Rentals Dabbler", "Castle Rentals Regular", "Castle Rentals Enthusiast", "Castle Rentals Tycoon", "Castle Rentals Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_416", "416", "4", "16", "INV", "Own {0} Mimic Chests", "0", "Achiev-Invest", "", "", "Mimic Chests Dabbler", "Mimic Chests Regular", "Mimic Chests Enthusiast", "Mimic Chests Tycoon", "Mimic Chests Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_417", "417", "4", "17", "INV", "Own {0} Portal Network", "0", "Achiev-Invest", "", "", "Portal Network Dabbler", "Portal Network Regular", "Portal Network Enthusiast", "Portal Network Tycoon", "Portal Network Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_418", "418", "4", "18", "INV", "Own {0} Crystal Mine", "0", "Achiev-Invest", "", "", "Crystal Mine Dabbler", "Crystal Mine Regular", "Crystal Mine Enthusiast", "Crystal Mine Tycoon", "Crystal Mine Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_419", "419", "4", "19", "INV", "Own {0} Unicorn Farm", "0", "Achiev-Invest", "", "", "Unicorn Farm Dabbler", "Unicorn Farm Regular", "Unicorn Farm Enthusiast", "Unicorn Farm Tycoon", "Unicorn Farm Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_420", "420", "4", "20", "INV", "Own {0} Royal Treasury", "0", "Achiev-Invest", "", "", "Royal Treasury Dabbler", "Royal Treasury Regular", "Royal Treasury Enthusiast", "Royal Treasury Tycoon", "Royal Treasury Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_421", "421", "4", "21", "INV", "Own {0} Dragon Hoard", "0", "Achiev-Invest", "", "", "Dragon Hoard Dabbler", "Dragon Hoard Regular", "Dragon Hoard Enthusiast", "Dragon Hoard Tycoon", "Dragon Hoard Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_422", "422", "4", "22", "INV", "Own {0} Sky Fortress", "0", "Achiev-Invest", "", "", "Sky Fortress Dabbler", "Sky Fortress Regular", "Sky Fortress Enthusiast", "Sky Fortress Tycoon", "Sky Fortress Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_423", "423", "4", "23", "INV", "Own {0} Lich Insurance", "0", "Achiev-Invest", "", "", "Lich Insurance Dabbler", "Lich Insurance Regular", "Lich Insurance Enthusiast", "Lich Insurance Tycoon", "Lich Insurance Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_424", "424", "4", "24", "INV", "Own {0} Kingdom", "0", "Achiev-Invest", "", "", "Kingdom Dabbler", "Kingdom Regular", "Kingdom Enthusiast", "Kingdom Tycoon", "Kingdom Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_425", "425", "4", "25", "INV", "Own {0} Crown of Ages", "0", "Achiev-Invest", "", "", "Crown of Ages Dabbler", "Crown of Ages Regular", "Crown of Ages Enthusiast", "Crown of Ages Tycoon", "Crown of Ages Legend", "", "", "1", "2", "3", "4", "5", "0", "0", "0", "10", "25", "50", "100", "200", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_1", "1", "0", "0", "TAPFAST", "Tap Really Fast!", "0", "Achiev-TapFast", "", "", "Twitchy McSpeedtapper", "", "", "", "", "", "", "5", "0", "0", "0", "0", "0", "0", "1", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_2", "2", "0", "0", "MINETAPS", "Tap {0} Times", "0", "Achiev-Taps", "", "", "Tapper", "Finger Athlete", "Tap Master", "Tap Machine", "Tap Legend", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "100", "1000", "10000", "100000", "1000000", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_3", "3", "0", "0", "BOXES", "Open {0} Boxes", "0", "Achiev-Boxes", "", "", "Box Opener", "Unboxer", "Box Collector", "Box Hoarder", "Box Legend", "", "", "5", "10", "15", "20", "25", "0", "0", "0", "10", "50", "100", "500", "1000", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_4", "4", "0", "0", "LUCKY", "Got Lucky!", "2", "Achiev-Lucky", "X", "Just keep playing...", "Lucky Duck", "", "", "", "", "", "", "10", "0", "0", "0", "0", "0", "0", "0", "1", "", "", "", "", "", ""));
			Rows.Add(new DB_AchievementsRow("ID_5", "5", "0", "0", "MAXBAL99", "Reach the Biggest Number in the Game", "0", "Achiev-Balance", "X", "How high can you go?", "Number Cruncher", "", "", "", "", "", "", "50", "0", "0", "0", "0", "0", "0", "0", "1", "", "", "", "", "", ""));
		}
		public string[] rowNames = new string[] {
			"ID_130","ID_131","ID_132","ID_133","ID_134","ID_135","ID_136","ID_137","ID_138","ID_139",
			"ID_101","ID_102","ID_103","ID_104","ID_105","ID_106","ID_107","ID_108","ID_109","ID_110",
			"ID_111","ID_112","ID_113","ID_114","ID_115","ID_116","ID_117","ID_118","ID_119","ID_120",
			"ID_121","ID_122","ID_123","ID_124","ID_125","ID_230","ID_231","ID_232","ID_233","ID_234",
			"ID_235","ID_236","ID_237","ID_238","ID_239","ID_201","ID_202","ID_203","ID_204","ID_205",
			"ID_206","ID_207","ID_208","ID_209","ID_210","ID_211","ID_212","ID_213","ID_214","ID_215",
			"ID_216","ID_217","ID_218","ID_219","ID_220","ID_221","ID_222","ID_223","ID_224","ID_225",
			"ID_330","ID_331","ID_332","ID_333","ID_334","ID_335","ID_336","ID_337","ID_338","ID_339",
			"ID_301","ID_302","ID_303","ID_304","ID_305","ID_306","ID_307","ID_308","ID_309","ID_310",
			"ID_311","ID_312","ID_313","ID_314","ID_315","ID_316","ID_317","ID_318","ID_319","ID_320",
			"ID_321","ID_322","ID_323","ID_324","ID_325","ID_430","ID_431","ID_432","ID_433","ID_434",
			"ID_435","ID_436","ID_437","ID_438","ID_439","ID_401","ID_402","ID_403","ID_404","ID_405",
			"ID_406","ID_407","ID_408","ID_409","ID_410","ID_411","ID_412","ID_413","ID_414","ID_415",
			"ID_416","ID_417","ID_418","ID_419","ID_420","ID_421","ID_422","ID_423","ID_424","ID_425",
			"ID_1","ID_2","ID_3","ID_4","ID_5"
		};
		public List<DB_AchievementsRow> Rows = new List<DB_AchievementsRow>();

		private class NestedDB_Achievements
		{
			static NestedDB_Achievements() { }

			internal static readonly DB_Achievements instance = new DB_Achievements();

		}

	}
}
