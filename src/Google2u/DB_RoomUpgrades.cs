using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Room items per era: a header row (slot Header, no data, skipped by GameDB), the starting items
	/// (level 0), one item per software level 1 to 25 (GameDB also builds the BitMiner versions from
	/// these), the reinvest items (level -1); then the pets (Era 0, or the era whose reinvests unlock
	/// them; _ID2 = AppStorePets.PetIDs, the cat is ID 62), the event items (level = AppStoreEvents.EventID)
	/// and the arcade room pack (level = AppStoreSpecial.SpecialEventID.Arcade, Modern only by _Era2).
	/// _Data is the JSON AppUpgrades.SwitchItem builds the room object from.
	/// </summary>
	public sealed class DB_RoomUpgrades : IGoogle2uDB
	{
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
			ID_16,
			ID_17,
			ID_18,
			ID_19,
			ID_20,
			ID_21,
			ID_22,
			ID_23,
			ID_24,
			ID_25,
			ID_26,
			ID_27,
			ID_28,
			ID_29,
			ID_30,
			ID_31,
			ID_32,
			ID_33,
			ID_34,
			ID_35,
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
			ID_126,
			ID_127,
			ID_128,
			ID_129,
			ID_130,
			ID_131,
			ID_132,
			ID_133,
			ID_134,
			ID_135,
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
			ID_226,
			ID_227,
			ID_228,
			ID_229,
			ID_230,
			ID_231,
			ID_232,
			ID_233,
			ID_234,
			ID_235,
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
			ID_326,
			ID_327,
			ID_328,
			ID_329,
			ID_330,
			ID_331,
			ID_332,
			ID_333,
			ID_334,
			ID_335,
			ID_61,
			ID_62,
			ID_63,
			ID_64,
			ID_65,
			ID_66,
			ID_67,
			ID_68,
			ID_69,
			ID_70,
			ID_71,
			ID_72,
			ID_73,
			ID_74,
			ID_75,
			ID_76,
			ID_77,
			ID_78,
			ID_79,
			ID_80,
			ID_90,
			ID_91,
			ID_92,
			ID_93,
			ID_94
		}

		public static DB_RoomUpgrades Instance 
		{ 
			get 
			{ 
				return NestedDB_RoomUpgrades.instance; 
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

		public DB_RoomUpgradesRow GetRow(rowIds in_RowID)
		{
			DB_RoomUpgradesRow retval = null;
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

		public DB_RoomUpgradesRow GetRow(string in_RowString)
		{
			DB_RoomUpgradesRow retval = null;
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

		private DB_RoomUpgrades()
		{
			Rows.Add(new DB_RoomUpgradesRow("ID_1", "1", "1", "0", "Modern Era", "Header", "", "0", "", "1", "0", "0", "0", "", "", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_2", "2", "1", "0", "Starter House", "Room", "Achiev-FirstRoom", "0", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era1_StartRoom\"}]}", "2", "0", "0", "0", "", "Home sweet home. It's small, but it's a start.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_3", "3", "1", "0", "Old Desk", "Desk/Chair", "IconUp-OldDesk", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era1_StartDeskChair_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era1_StartDeskChair_Chair\"}]}", "3", "0", "0", "0", "", "Rickety, but it holds my laptop.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_4", "4", "1", "0", "Old PC", "Computer", "IconUp-OldPC", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_StartComputer\"}]}", "4", "0", "0", "0", "", "It's slow, but it mines!", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_5", "5", "1", "1", "Moon Poster", "Poster", "IconUp-MoonPoster", "1.3", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_MoonPoster\"}]}", "5", "0", "0", "0", "", "To the moon! Someday.", "Miner hangs moon poster; productivity up 0.01%", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_6", "6", "1", "2", "Lava Lamp", "Lamp", "IconUp-LavaLamp", "2", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era1_LavaLamp\"}]}", "6", "0", "0", "0", "", "Groovy. Very groovy.", "Lava lamp sales spike among crypto fans", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_7", "7", "1", "3", "Folding Table", "Desk/Chair", "IconUp-FoldingTable", "3", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era1_FoldingTable_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era1_FoldingTable_Chair\"}]}", "7", "0", "0", "0", "", "It only wobbles a little.", "Folding furniture declared the new minimalism", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_8", "8", "1", "4", "Used Laptop", "Computer", "IconUp-UsedLaptop", "4", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_UsedLaptop\"}]}", "8", "0", "0", "0", "", "Only three keys are missing!", "Second-hand laptops mining more than expected", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_9", "9", "1", "5", "Family Photo", "Picture Frame", "IconUp-FamilyPhoto", "5", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_FamilyPhoto\"}]}", "9", "0", "0", "0", "", "Hi Mom! I'm rich-ish now!", "Local miner frames family photo; mom very proud", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_10", "10", "1", "6", "Studio Apartment", "Room", "IconUp-StudioApartment", "6", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era1_StudioApartment\"}]}", "10", "0", "0", "0", "", "My own place! Tiny, but mine.", "Bitcoin miner signs lease on first studio apartment", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_11", "11", "1", "7", "Crypto Books", "Bookcase", "IconUp-CryptoBooks", "7", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era1_CryptoBooks\"}]}", "11", "0", "0", "0", "", "I've read the covers of all of these.", "Crypto book sales soar; readers still confused", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_12", "12", "1", "8", "Mini Fridge", "Side Desk", "IconUp-MiniFridge", "8", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era1_MiniFridge\"}]}", "12", "0", "0", "0", "", "Snacks within arm's reach. Peak efficiency.", "Mini fridge hailed as top productivity tool", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_13", "13", "1", "9", "Cozy Pet Bed", "Pet Bed", "IconUp-CozyPetBed", "9", "{\"parent\":{\"xPos\":-60,\"yPos\":-260},\"children\":[{\"name\":\"petbed\",\"xPos\":0,\"yPos\":0,\"depth\":-3,\"spritename\":\"RI_Era1_CozyPetBed\"}]}", "13", "0", "0", "0", "", "Someone is going to love this.", "Pet bed sales rise as miners adopt furry co-workers", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_14", "14", "1", "10", "Gaming Rig", "Computer", "IconUp-GamingRig", "10", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_GamingRig\"}]}", "14", "0", "0", "0", "", "For mining. And maybe one game.", "Gaming rigs repurposed for mining; gamers outraged", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_15", "15", "1", "11", "Rocket Poster", "Poster", "IconUp-RocketPoster", "11", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_RocketPoster\"}]}", "15", "0", "0", "0", "", "Big rocket, big dreams.", "Rocket posters inspire a new generation of miners", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_16", "16", "1", "12", "Office Desk", "Desk/Chair", "IconUp-OfficeDesk", "12", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era1_OfficeDesk_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era1_OfficeDesk_Chair\"}]}", "16", "0", "0", "0", "", "A chair with wheels! I've made it.", "Office chair reaches 30 km/h in hallway test", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_17", "17", "1", "13", "Suburban House", "Room", "IconUp-SuburbanHouse", "13", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era1_SuburbanHouse\"}]}", "17", "0", "0", "0", "", "A yard! And neighbours who ask what I do.", "Miner moves to the suburbs; neighbours suspicious of humming", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_18", "18", "1", "14", "Designer Lamp", "Lamp", "IconUp-DesignerLamp", "14", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era1_DesignerLamp\"}]}", "18", "0", "0", "0", "", "It cost more than my first laptop.", "Designer lamp sells for the price of a small car", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_19", "19", "1", "15", "Modern Art", "Picture Frame", "IconUp-ModernArt", "15", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_ModernArt\"}]}", "19", "0", "0", "0", "", "I think it's upside down. Not sure.", "Modern art hung upside down for a year; nobody noticed", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_20", "20", "1", "16", "Mining Tower", "Computer", "IconUp-MiningTower", "16", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_MiningTower\"}]}", "20", "0", "0", "0", "", "It hums. It's warm. It's beautiful.", "Mining towers now heat half the neighbourhood", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_21", "21", "1", "17", "Mahogany Shelves", "Bookcase", "IconUp-MahoganyShelves", "17", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era1_MahoganyShelves\"}]}", "21", "0", "0", "0", "", "Books are heavier when they're this fancy.", "Mahogany prices climb as miners furnish libraries", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_22", "22", "1", "18", "Espresso Bar", "Side Desk", "IconUp-EspressoBar", "18", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era1_EspressoBar\"}]}", "22", "0", "0", "0", "", "Coffee is liquid hashing power.", "Home espresso bars linked to record tapping speeds", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_23", "23", "1", "19", "Executive Suite", "Desk/Chair", "IconUp-ExecutiveSuite", "19", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era1_ExecutiveSuite_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era1_ExecutiveSuite_Chair\"}]}", "23", "0", "0", "0", "", "This chair reclines. Dangerously.", "Executive chair recalled after owner reclines into basement", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_24", "24", "1", "20", "Downtown Penthouse", "Room", "IconUp-MoveToCity", "20", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era1_DowntownPenthouse\"}]}", "24", "0", "0", "0", "", "Moved downtown! The view is worth every coin.", "Mystery miner buys downtown penthouse with bitcoin", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_25", "25", "1", "21", "Gold Record", "Poster", "IconUp-GoldRecord", "21", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_GoldRecord\"}]}", "25", "0", "0", "0", "", "I don't sing, but I bought it anyway.", "Gold record auctioned to bidder who 'just liked the shine'", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_26", "26", "1", "22", "Server Rack", "Computer", "IconUp-ServerRack", "22", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_ServerRack\"}]}", "26", "0", "0", "0", "", "I can hear the coins being made.", "Private server rack rivals national data centers", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_27", "27", "1", "23", "Crystal Chandelier", "Lamp", "IconUp-CrystalChandelier", "23", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era1_CrystalChandelier\"}]}", "27", "0", "0", "0", "", "Sparkly. Like my balance.", "Crystal chandelier in penthouse visible from the street", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_28", "28", "1", "24", "Self Portrait", "Picture Frame", "IconUp-SelfPortrait", "24", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_SelfPortrait\"}]}", "28", "0", "0", "0", "", "It captures my good side. All sides are good.", "Billionaire self-portrait sets auction record", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_29", "29", "1", "25", "Quantum Miner", "Computer", "IconUp-QuantumMiner", "25", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_QuantumMiner\"}]}", "29", "0", "0", "0", "", "It mines coins I haven't even tapped yet.", "Quantum miner breaks the blockchain speed record", "BitMiner v.25.0 is out! Reinvesting is now open"));
			Rows.Add(new DB_RoomUpgradesRow("ID_30", "30", "1", "-1", "Golden Laptop", "Computer", "IconUp-GoldenLaptop", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era1_GoldenLaptop\"}]}", "30", "0", "0", "0", "Unlocked by Reinvesting", "Solid gold. Very heavy. Still mines.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_31", "31", "1", "-1", "Throne of Coins", "Desk/Chair", "IconUp-ThroneOfCoins", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era1_ThroneOfCoins_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era1_ThroneOfCoins_Chair\"}]}", "31", "0", "0", "0", "Unlocked by Reinvesting", "Sitting on my savings.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_32", "32", "1", "-1", "Reinvestor Poster", "Poster", "IconUp-ReinvestorPoster", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era1_ReinvestorPoster\"}]}", "32", "0", "0", "0", "Unlocked by Reinvesting", "Start over, come back stronger!", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_33", "33", "1", "-1", "Money Lamp", "Lamp", "IconUp-MoneyLamp", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era1_MoneyLamp\"}]}", "33", "0", "0", "0", "Unlocked by Reinvesting", "It's lit with cash. Figuratively.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_34", "34", "1", "-1", "Trophy Shelf", "Bookcase", "IconUp-TrophyShelf", "0", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era1_TrophyShelf\"}]}", "34", "0", "0", "0", "Unlocked by Reinvesting", "Every trophy, a reinvest.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_35", "35", "1", "-1", "Piggy Bank", "Side Desk", "IconUp-PiggyBank", "0", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era1_PiggyBank\"}]}", "35", "0", "0", "0", "Unlocked by Reinvesting", "Oink! Oink means savings.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_101", "101", "2", "0", "Prehistoric Era", "Header", "", "0", "", "101", "0", "0", "0", "", "", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_102", "102", "2", "0", "Cozy Cave", "Room", "IU_Era2_StartingRoom", "0", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era2_StartRoom\"}]}", "102", "0", "0", "0", "", "A cave of my own. Drafty, but cozy.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_103", "103", "2", "0", "Flat Rock", "Desk/Chair", "IU_Era2_FlatRock", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era2_StartDeskChair_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era2_StartDeskChair_Chair\"}]}", "103", "0", "0", "0", "", "It's a rock. It's flat. It's a desk.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_104", "104", "2", "0", "Rock Abacus", "Computer", "IU_Era2_RockAbacus", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_StartComputer\"}]}", "104", "0", "0", "0", "", "Slide the stones, mine the coins!", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_105", "105", "2", "1", "Cave Painting", "Poster", "IU_Era2_CavePainting", "1.3", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_CavePainting\"}]}", "105", "0", "0", "0", "", "I drew a bitcoin. It looks like a rock.", "Cave painting of a mysterious round coin baffles elders", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_106", "106", "2", "2", "Torch", "Lamp", "IU_Era2_Torch", "2", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era2_Torch\"}]}", "106", "0", "0", "0", "", "Fire! I made fire! Well, I bought fire.", "Torch sales light up the valley", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_107", "107", "2", "3", "Log Stool", "Desk/Chair", "IU_Era2_LogStool", "3", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era2_LogStool_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era2_LogStool_Chair\"}]}", "107", "0", "0", "0", "", "Sitting is the future.", "Log stool invented; standing industry in shambles", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_108", "108", "2", "4", "Pebble Counter", "Computer", "IU_Era2_PebbleCounter", "4", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_PebbleCounter\"}]}", "108", "0", "0", "0", "", "Faster counting, faster coins.", "Pebble counter doubles tribal math skills", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_109", "109", "2", "5", "Handprint Art", "Picture Frame", "IU_Era2_HandprintArt", "5", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_HandprintArt\"}]}", "109", "0", "0", "0", "", "That's my hand! Art!", "Handprint art craze sweeps every cave", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_110", "110", "2", "6", "Riverside Cave", "Room", "IU_Era2_RiversideCave", "6", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era2_RiversideCave\"}]}", "110", "0", "0", "0", "", "Water view! Fancy!", "Miner moves to riverside cave; fish nervous", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_111", "111", "2", "7", "Stone Tablets", "Bookcase", "IU_Era2_StoneTablets", "7", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era2_StoneTablets\"}]}", "111", "0", "0", "0", "", "Very heavy reading.", "Stone tablet library opens; backs strained", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_112", "112", "2", "8", "Berry Basket", "Side Desk", "IU_Era2_BerryBasket", "8", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era2_BerryBasket\"}]}", "112", "0", "0", "0", "", "Snack time, all the time.", "Berry baskets now standard in every cave", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_113", "113", "2", "9", "Leaf Nest", "Pet Bed", "IU_Era2_LeafNest", "9", "{\"parent\":{\"xPos\":-60,\"yPos\":-260},\"children\":[{\"name\":\"petbed\",\"xPos\":0,\"yPos\":0,\"depth\":-3,\"spritename\":\"RI_Era2_LeafNest\"}]}", "113", "0", "0", "0", "", "Soft leaves for a soft friend.", "Leaf nests the hottest trend in pet comfort", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_114", "114", "2", "10", "Bone Abacus", "Computer", "IU_Era2_BoneAbacus", "10", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_BoneAbacus\"}]}", "114", "0", "0", "0", "", "Bones count faster than rocks. Science!", "Bone abacus replaces pebble counters overnight", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_115", "115", "2", "11", "Mammoth Hide", "Poster", "IU_Era2_MammothHide", "11", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_MammothHide\"}]}", "115", "0", "0", "0", "", "Warm wall, warm heart.", "Mammoth hide wall hangings keep caves toasty", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_116", "116", "2", "12", "Boulder Desk", "Desk/Chair", "IU_Era2_BoulderDesk", "12", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era2_BoulderDesk_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era2_BoulderDesk_Chair\"}]}", "116", "0", "0", "0", "", "Solid as a rock. Because it is one.", "Boulder desks declared indestructible", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_117", "117", "2", "13", "Mammoth Hut", "Room", "IU_Era2_MammothHut", "13", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era2_MammothHut\"}]}", "117", "0", "0", "0", "", "Walls made of bones. Very roomy.", "Mammoth bone huts top cave-dweller wish lists", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_118", "118", "2", "14", "Firepit", "Lamp", "IU_Era2_Firepit", "14", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era2_Firepit\"}]}", "118", "0", "0", "0", "", "Warm feet, warm wallet.", "Indoor firepits approved by tribal fire council", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_119", "119", "2", "15", "Fossil Frame", "Picture Frame", "IU_Era2_FossilFrame", "15", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_FossilFrame\"}]}", "119", "0", "0", "0", "", "Older than grandpa!", "Fossil frames sell out at the swap meet", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_120", "120", "2", "16", "Sundial Miner", "Computer", "IU_Era2_SundialMiner", "16", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_SundialMiner\"}]}", "120", "0", "0", "0", "", "Mines only in daylight. Still great.", "Sundial miner works overtime all summer", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_121", "121", "2", "17", "Skull Shelf", "Bookcase", "IU_Era2_SkullShelf", "17", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era2_SkullShelf\"}]}", "121", "0", "0", "0", "", "Decorative. Not from anyone I know.", "Skull shelf trend raises eyebrows", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_122", "122", "2", "18", "Clay Pot Bar", "Side Desk", "IU_Era2_ClayPotBar", "18", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era2_ClayPotBar\"}]}", "122", "0", "0", "0", "", "Mammoth milk on tap!", "Clay pot bars become the social hub of the valley", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_123", "123", "2", "19", "Fur Throne", "Desk/Chair", "IU_Era2_FurThrone", "19", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era2_FurThrone_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era2_FurThrone_Chair\"}]}", "123", "0", "0", "0", "", "Soft, warm and very royal.", "Fur throne makes miner look like a chief", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_124", "124", "2", "20", "Treetop Estates", "Room", "IU_Era2_TreetopEstates", "20", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era2_TreetopEstates\"}]}", "124", "0", "0", "0", "", "Up in the trees! Safe from raptors. Mostly.", "Miner moves to treetop estates; raptors can't reach", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_125", "125", "2", "21", "Star Map", "Poster", "IU_Era2_StarMap", "21", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_StarMap\"}]}", "125", "0", "0", "0", "", "I named a star after my coins.", "Star map reveals constellation shaped like a coin", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_126", "126", "2", "22", "Volcano Rig", "Computer", "IU_Era2_VolcanoRig", "22", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_VolcanoRig\"}]}", "126", "0", "0", "0", "", "Powered by lava. What could go wrong?", "Volcano-powered mining rig runs hot", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_127", "127", "2", "23", "Glowworm Jar", "Lamp", "IU_Era2_GlowwormJar", "23", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era2_GlowwormJar\"}]}", "127", "0", "0", "0", "", "Free light, just add worms.", "Glowworm jars replace torches in fancy treehouses", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_128", "128", "2", "24", "Amber Portrait", "Picture Frame", "IU_Era2_AmberPortrait", "24", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_AmberPortrait\"}]}", "128", "0", "0", "0", "", "Preserved forever. Like my fortune.", "Amber portrait commissioned by wealthy tree-dweller", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_129", "129", "2", "25", "Meteorite Miner", "Computer", "IU_Era2_MeteoriteMiner", "25", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_MeteoriteMiner\"}]}", "129", "0", "0", "0", "", "Space rock, space speed!", "Meteorite-powered miner smashes tapping records", "BitMiner v.25.0 is out! Reinvesting is now open"));
			Rows.Add(new DB_RoomUpgradesRow("ID_130", "130", "2", "-1", "Golden Abacus", "Computer", "IU_Era2_GoldenAbacus", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era2_GoldenAbacus\"}]}", "130", "0", "0", "0", "Unlocked by Reinvesting", "Shiny and fast.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_131", "131", "2", "-1", "Tusk Throne", "Desk/Chair", "IU_Era2_TuskThrone", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era2_TuskThrone_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era2_TuskThrone_Chair\"}]}", "131", "0", "0", "0", "Unlocked by Reinvesting", "Made from mammoth tusks. Found, not taken.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_132", "132", "2", "-1", "Great Hunt Painting", "Poster", "IU_Era2_GreatHuntPainting", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era2_GreatHuntPainting\"}]}", "132", "0", "0", "0", "Unlocked by Reinvesting", "A hunt for bitcoins, in paint.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_133", "133", "2", "-1", "Eternal Flame", "Lamp", "IU_Era2_EternalFlame", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era2_EternalFlame\"}]}", "133", "0", "0", "0", "Unlocked by Reinvesting", "It never goes out. Unlike my last fire.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_134", "134", "2", "-1", "Trophy Bones", "Bookcase", "IU_Era2_TrophyBones", "0", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era2_TrophyBones\"}]}", "134", "0", "0", "0", "Unlocked by Reinvesting", "Proof of many reinvests.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_135", "135", "2", "-1", "Egg Vault", "Side Desk", "IU_Era2_EggVault", "0", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era2_EggVault\"}]}", "135", "0", "0", "0", "Unlocked by Reinvesting", "My savings, in a giant egg.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_201", "201", "3", "0", "Futuretopia Era", "Header", "", "0", "", "201", "0", "0", "0", "", "", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_202", "202", "3", "0", "Starter Shelter", "Room", "IU_Era3_StartingRoom", "0", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era3_StartRoom\"}]}", "202", "0", "0", "0", "", "A tiny pod. At least the heating works.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_203", "203", "3", "0", "Hover Stool", "Desk/Chair", "IU_Era3_HoverStool", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era3_StartDeskChair_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era3_StartDeskChair_Chair\"}]}", "203", "0", "0", "0", "", "It floats! I don't trust it yet.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_204", "204", "3", "0", "Wrist Miner", "Computer", "IU_Era3_WristMiner", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_StartComputer\"}]}", "204", "0", "0", "0", "", "Mining on my wrist. Very futuristic.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_205", "205", "3", "1", "Holo Poster", "Poster", "IU_Era3_HoloPoster", "1.3", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_HoloPoster\"}]}", "205", "0", "0", "0", "", "It moves when I move. Creepy.", "Holo posters now blink in sync city-wide", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_206", "206", "3", "2", "Plasma Lamp", "Lamp", "IU_Era3_PlasmaLamp", "2", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era3_PlasmaLamp\"}]}", "206", "0", "0", "0", "", "Don't touch the glowing bits.", "Plasma lamps recalled for being too cool", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_207", "207", "3", "3", "Gel Chair", "Desk/Chair", "IU_Era3_GelChair", "3", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era3_GelChair_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era3_GelChair_Chair\"}]}", "207", "0", "0", "0", "", "It hugs me back.", "Gel chairs voted most huggable furniture", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_208", "208", "3", "4", "Smart Glasses", "Computer", "IU_Era3_SmartGlasses", "4", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_SmartGlasses\"}]}", "208", "0", "0", "0", "", "I see coins everywhere now.", "Smart glasses let miners tap with their eyes", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_209", "209", "3", "5", "Digital Frame", "Picture Frame", "IU_Era3_DigitalFrame", "5", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_DigitalFrame\"}]}", "209", "0", "0", "0", "", "Shows a new memory every minute.", "Digital frames now show photos you haven't taken yet", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_210", "210", "3", "6", "Capsule Pod", "Room", "IU_Era3_CapsulePod", "6", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era3_CapsulePod\"}]}", "210", "0", "0", "0", "", "More room than my shelter. Barely.", "Miner upgrades to capsule pod; neighbours jealous", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_211", "211", "3", "7", "Data Crystals", "Bookcase", "IU_Era3_DataCrystals", "7", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era3_DataCrystals\"}]}", "211", "0", "0", "0", "", "A whole library in one crystal.", "Data crystals replace books; bookworms confused", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_212", "212", "3", "8", "Food Printer", "Side Desk", "IU_Era3_FoodPrinter", "8", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era3_FoodPrinter\"}]}", "212", "0", "0", "0", "", "Print me a pizza!", "Food printers now print dessert first by default", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_213", "213", "3", "9", "Charging Dock", "Pet Bed", "IU_Era3_ChargingDock", "9", "{\"parent\":{\"xPos\":-60,\"yPos\":-260},\"children\":[{\"name\":\"petbed\",\"xPos\":0,\"yPos\":0,\"depth\":-3,\"spritename\":\"RI_Era3_ChargingDock\"}]}", "213", "0", "0", "0", "", "For pets that run on batteries.", "Robo pet charging docks fly off the shelves", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_214", "214", "3", "10", "Neural Rig", "Computer", "IU_Era3_NeuralRig", "10", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_NeuralRig\"}]}", "214", "0", "0", "0", "", "I mine just by thinking about it.", "Neural rigs let miners tap in their sleep", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_215", "215", "3", "11", "Mars Travel Ad", "Poster", "IU_Era3_MarsTravelAd", "11", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_MarsTravelAd\"}]}", "215", "0", "0", "0", "", "Visit Mars! Bring a sweater.", "Mars tourism ads cover every skyscraper", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_216", "216", "3", "12", "Float Desk", "Desk/Chair", "IU_Era3_FloatDesk", "12", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era3_FloatDesk_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era3_FloatDesk_Chair\"}]}", "216", "0", "0", "0", "", "My desk floats. My papers don't.", "Float desks cause paperwork to pile up on floors", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_217", "217", "3", "13", "Sky Condo", "Room", "IU_Era3_SkyCondo", "13", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era3_SkyCondo\"}]}", "217", "0", "0", "0", "", "Above the clouds. Literally.", "Sky condo with cloud-level views sold to miner", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_218", "218", "3", "14", "Light Orb", "Lamp", "IU_Era3_LightOrb", "14", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era3_LightOrb\"}]}", "218", "0", "0", "0", "", "It follows me around. Helpful!", "Light orbs follow their owners; some won't leave", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_219", "219", "3", "15", "Hologram Bust", "Picture Frame", "IU_Era3_HologramBust", "15", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_HologramBust\"}]}", "219", "0", "0", "0", "", "A statue of me. In 3D!", "Hologram busts of famous miners go on sale", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_220", "220", "3", "16", "Photon Miner", "Computer", "IU_Era3_PhotonMiner", "16", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_PhotonMiner\"}]}", "220", "0", "0", "0", "", "Mining at the speed of light.", "Photon miners outpace all known hardware", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_221", "221", "3", "17", "Memory Vault", "Bookcase", "IU_Era3_MemoryVault", "17", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era3_MemoryVault\"}]}", "221", "0", "0", "0", "", "All my memories, safely stored.", "Memory vaults sell out; owners forget why", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_222", "222", "3", "18", "Nano Bar", "Side Desk", "IU_Era3_NanoBar", "18", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era3_NanoBar\"}]}", "222", "0", "0", "0", "", "Drinks mixed by tiny robots.", "Nano bars mix perfect drinks atom by atom", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_223", "223", "3", "19", "Zero-G Lounger", "Desk/Chair", "IU_Era3_ZeroGLounger", "19", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era3_ZeroGLounger_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era3_ZeroGLounger_Chair\"}]}", "223", "0", "0", "0", "", "No gravity, no back pain.", "Zero-G loungers cure back pain across the sector", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_224", "224", "3", "20", "Asteroid Estate", "Room", "IU_Era3_AsteroidEstate", "20", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era3_AsteroidEstate\"}]}", "224", "0", "0", "0", "", "My own asteroid! Best commute ever.", "Miner buys asteroid estate; property taxes astronomical", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_225", "225", "3", "21", "Nebula Print", "Poster", "IU_Era3_NebulaPrint", "21", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_NebulaPrint\"}]}", "225", "0", "0", "0", "", "Space, but on my wall.", "Nebula prints become top-selling wall art", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_226", "226", "3", "22", "Fusion Core", "Computer", "IU_Era3_FusionCore", "22", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_FusionCore\"}]}", "226", "0", "0", "0", "", "Powered by a tiny star.", "Home fusion cores make power bills a thing of the past", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_227", "227", "3", "23", "Star Lamp", "Lamp", "IU_Era3_StarLamp", "23", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era3_StarLamp\"}]}", "227", "0", "0", "0", "", "A star in a jar. Don't open it.", "Star lamps banned from dark-sky preserves", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_228", "228", "3", "24", "Time Capsule", "Picture Frame", "IU_Era3_TimeCapsule", "24", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_TimeCapsule\"}]}", "228", "0", "0", "0", "", "Open in 3000. Oh wait, it's 3000.", "Time capsule opened; contains one very old bitcoin", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_229", "229", "3", "25", "Singularity Box", "Computer", "IU_Era3_SingularityBox", "25", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_SingularityBox\"}]}", "229", "0", "0", "0", "", "It mines coins from other universes.", "Singularity box smashes every mining record", "BitMiner v.25.0 is out! Reinvesting is now open"));
			Rows.Add(new DB_RoomUpgradesRow("ID_230", "230", "3", "-1", "Chrome Console", "Computer", "IU_Era3_ChromeConsole", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era3_ChromeConsole\"}]}", "230", "0", "0", "0", "Unlocked by Reinvesting", "Shiny enough to see myself in.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_231", "231", "3", "-1", "Levitating Throne", "Desk/Chair", "IU_Era3_LevitatingThrone", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era3_LevitatingThrone_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era3_LevitatingThrone_Chair\"}]}", "231", "0", "0", "0", "Unlocked by Reinvesting", "Floating on success.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_232", "232", "3", "-1", "Reinvest Hologram", "Poster", "IU_Era3_ReinvestHologram", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era3_ReinvestHologram\"}]}", "232", "0", "0", "0", "Unlocked by Reinvesting", "A reminder: again, but better.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_233", "233", "3", "-1", "Aurora Lamp", "Lamp", "IU_Era3_AuroraLamp", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era3_AuroraLamp\"}]}", "233", "0", "0", "0", "Unlocked by Reinvesting", "The northern lights, indoors.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_234", "234", "3", "-1", "Award Pylons", "Bookcase", "IU_Era3_AwardPylons", "0", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era3_AwardPylons\"}]}", "234", "0", "0", "0", "Unlocked by Reinvesting", "Every pylon, a milestone.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_235", "235", "3", "-1", "Vault Cube", "Side Desk", "IU_Era3_VaultCube", "0", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era3_VaultCube\"}]}", "235", "0", "0", "0", "Unlocked by Reinvesting", "Quantum locked. Very secure.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_301", "301", "4", "0", "Dungeons & Bitcoins Era", "Header", "", "0", "", "301", "0", "0", "0", "", "", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_302", "302", "4", "0", "Humble Hut", "Room", "IU_Era4_StartingRoom", "0", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era4_StartRoom\"}]}", "302", "0", "0", "0", "", "A straw roof and a dream.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_303", "303", "4", "0", "Wooden Bench", "Desk/Chair", "IU_Era4_WoodenBench", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era4_StartDeskChair_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era4_StartDeskChair_Chair\"}]}", "303", "0", "0", "0", "", "Splinters included, free of charge.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_304", "304", "4", "0", "Coin Scale", "Computer", "IU_Era4_CoinScale", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":80,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_StartComputer\"}]}", "304", "0", "0", "0", "", "It weighs every coin I mine.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_305", "305", "4", "1", "Wanted Poster", "Poster", "IU_Era4_WantedPoster", "1.3", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_WantedPoster\"}]}", "305", "0", "0", "0", "", "Wanted: more bitcoins.", "Wanted posters now list rewards in bitcoin", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_306", "306", "4", "2", "Candle Stub", "Lamp", "IU_Era4_CandleStub", "2", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era4_CandleStub\"}]}", "306", "0", "0", "0", "", "It's not much, but it's light.", "Candle sales spike as miners work through the night", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_307", "307", "4", "3", "Tavern Table", "Desk/Chair", "IU_Era4_TavernTable", "3", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era4_TavernTable_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era4_TavernTable_Chair\"}]}", "307", "0", "0", "0", "", "Sticky, but sturdy.", "Tavern tables found in every adventurer's home", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_308", "308", "4", "4", "Crystal Ball", "Computer", "IU_Era4_CrystalBall", "4", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_CrystalBall\"}]}", "308", "0", "0", "0", "", "I see coins in my future.", "Crystal balls predict a big year for miners", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_309", "309", "4", "5", "Knight Portrait", "Picture Frame", "IU_Era4_KnightPortrait", "5", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_KnightPortrait\"}]}", "309", "0", "0", "0", "", "Sir Tapsalot, at your service.", "Knight portraits now come with free armor polish", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_310", "310", "4", "6", "Village Inn", "Room", "IU_Era4_VillageInn", "6", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era4_VillageInn\"}]}", "310", "0", "0", "0", "", "A real bed! No straw in my hair!", "Miner moves into village inn; innkeeper delighted", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_311", "311", "4", "7", "Spell Books", "Bookcase", "IU_Era4_SpellBooks", "7", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era4_SpellBooks\"}]}", "311", "0", "0", "0", "", "Don't read the red one out loud.", "Spell book shelves blamed for minor explosions", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_312", "312", "4", "8", "Potion Rack", "Side Desk", "IU_Era4_PotionRack", "8", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era4_PotionRack\"}]}", "312", "0", "0", "0", "", "Health, mana and energy drinks.", "Potion racks now standard in every adventurer's room", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_313", "313", "4", "9", "Straw Nest", "Pet Bed", "IU_Era4_StrawNest", "9", "{\"parent\":{\"xPos\":-60,\"yPos\":-260},\"children\":[{\"name\":\"petbed\",\"xPos\":0,\"yPos\":0,\"depth\":-3,\"spritename\":\"RI_Era4_StrawNest\"}]}", "313", "0", "0", "0", "", "Cozy enough for a baby dragon.", "Straw nests sell out after dragon egg boom", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_314", "314", "4", "10", "Rune Abacus", "Computer", "IU_Era4_RuneAbacus", "10", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_RuneAbacus\"}]}", "314", "0", "0", "0", "", "Every rune is a coin.", "Rune abacus speeds up counting by ancient magic", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_315", "315", "4", "11", "Dragon Map", "Poster", "IU_Era4_DragonMap", "11", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_DragonMap\"}]}", "315", "0", "0", "0", "", "X marks the hoard.", "Dragon maps lead adventurers to surprising places", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_316", "316", "4", "12", "Oak Desk", "Desk/Chair", "IU_Era4_OakDesk", "12", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era4_OakDesk_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era4_OakDesk_Chair\"}]}", "316", "0", "0", "0", "", "A desk worthy of a guildmaster.", "Oak desks in demand at every guild hall", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_317", "317", "4", "13", "Wizard Tower", "Room", "IU_Era4_WizardTower", "13", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era4_WizardTower\"}]}", "317", "0", "0", "0", "", "A tower! With stairs! So many stairs.", "Miner moves into wizard tower; wizards annoyed", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_318", "318", "4", "14", "Enchanted Lantern", "Lamp", "IU_Era4_EnchantedLantern", "14", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era4_EnchantedLantern\"}]}", "318", "0", "0", "0", "", "It never runs out. Magic!", "Enchanted lanterns light the kingdom for free", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_319", "319", "4", "15", "Royal Crest", "Picture Frame", "IU_Era4_RoyalCrest", "15", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_RoyalCrest\"}]}", "319", "0", "0", "0", "", "Practically royalty now.", "Royal crests spotted on miner's walls", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_320", "320", "4", "16", "Scrying Pool", "Computer", "IU_Era4_ScryingPool", "16", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_ScryingPool\"}]}", "320", "0", "0", "0", "", "Mining through the magic mirror.", "Scrying pools now used for mining, not spying", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_321", "321", "4", "17", "Grimoire Wall", "Bookcase", "IU_Era4_GrimoireWall", "17", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era4_GrimoireWall\"}]}", "321", "0", "0", "0", "", "A wall of forbidden knowledge.", "Grimoire wall whispers at night; owner unbothered", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_322", "322", "4", "18", "Treasure Chest", "Side Desk", "IU_Era4_TreasureChest", "18", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era4_TreasureChest\"}]}", "322", "0", "0", "0", "", "Full of gold. Real gold!", "Treasure chests now come with interest", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_323", "323", "4", "19", "Gilded Throne", "Desk/Chair", "IU_Era4_GildedThrone", "19", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era4_GildedThrone_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era4_GildedThrone_Chair\"}]}", "323", "0", "0", "0", "", "A throne fit for a coin king.", "Gilded throne delivered by six struggling goblins", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_324", "324", "4", "20", "Royal Beanstalk Heights", "Room", "IU_Era4_RoyalBeanstalkHeights", "20", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Era4_RoyalBeanstalkHeights\"}]}", "324", "0", "0", "0", "", "Living above the clouds, on a beanstalk!", "Miner climbs beanstalk, buys the castle at the top", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_325", "325", "4", "21", "Heroic Tapestry", "Poster", "IU_Era4_HeroicTapestry", "21", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_HeroicTapestry\"}]}", "325", "0", "0", "0", "", "It tells the story of my taps.", "Heroic tapestry depicts legendary coin miner", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_326", "326", "4", "22", "Golem Miner", "Computer", "IU_Era4_GolemMiner", "22", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_GolemMiner\"}]}", "326", "0", "0", "0", "", "It taps for me. Tirelessly.", "Golem miners work day and night without complaint", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_327", "327", "4", "23", "Phoenix Sconce", "Lamp", "IU_Era4_PhoenixSconce", "23", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era4_PhoenixSconce\"}]}", "327", "0", "0", "0", "", "It burns, it's reborn, it lights the room.", "Phoenix sconces rise in popularity again", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_328", "328", "4", "24", "Dragon Portrait", "Picture Frame", "IU_Era4_DragonPortrait", "24", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_DragonPortrait\"}]}", "328", "0", "0", "0", "", "He posed for a whole afternoon.", "Dragon agrees to portrait in exchange for gold", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_329", "329", "4", "25", "Philosopher's Stone", "Computer", "IU_Era4_PhilosopherSStone", "25", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_PhilosopherSStone\"}]}", "329", "0", "0", "0", "", "Turns taps into gold. Literally.", "Philosopher's stone finally found, used for mining", "BitMiner v.25.0 is out! Reinvesting is now open"));
			Rows.Add(new DB_RoomUpgradesRow("ID_330", "330", "4", "-1", "Golden Orb", "Computer", "IU_Era4_GoldenOrb", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Era4_GoldenOrb\"}]}", "330", "0", "0", "0", "Unlocked by Reinvesting", "An orb of pure gold power.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_331", "331", "4", "-1", "Dragonbone Chair", "Desk/Chair", "IU_Era4_DragonboneChair", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Era4_DragonboneChair_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Era4_DragonboneChair_Chair\"}]}", "331", "0", "0", "0", "Unlocked by Reinvesting", "Comfy, if a bit ominous.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_332", "332", "4", "-1", "Guild Banner", "Poster", "IU_Era4_GuildBanner", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Era4_GuildBanner\"}]}", "332", "0", "0", "0", "Unlocked by Reinvesting", "The banner of the Reinvestors Guild.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_333", "333", "4", "-1", "Everburning Torch", "Lamp", "IU_Era4_EverburningTorch", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Era4_EverburningTorch\"}]}", "333", "0", "0", "0", "Unlocked by Reinvesting", "Burns bright through every reset.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_334", "334", "4", "-1", "Trophy Armory", "Bookcase", "IU_Era4_TrophyArmory", "0", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Era4_TrophyArmory\"}]}", "334", "0", "0", "0", "Unlocked by Reinvesting", "Armor from every adventure.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_335", "335", "4", "-1", "Dwarven Safe", "Side Desk", "IU_Era4_DwarvenSafe", "0", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Era4_DwarvenSafe\"}]}", "335", "0", "0", "0", "Unlocked by Reinvesting", "Dwarf-made, dwarf-proof.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_61", "61", "0", "-1", "Dog", "Pet", "IconPet-Dog", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"Dog\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_Dog\",\"flipH\":false}]}", "61", "1", "100", "0", "", "Who's a good dog? You are!", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_62", "62", "0", "-1", "Cat", "Pet", "IconPet-Cat", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"Cat\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_Cat\",\"flipH\":true}]}", "62", "2", "0", "0", "Adopt from the Room Store", "The cat has decided to tolerate me.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_63", "63", "1", "-1", "Chinchilla", "Pet", "IconPet-Chinchilla", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"Chin\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_Chinchilla\",\"flipH\":false}]}", "63", "3", "5000", "0", "Unlocked by Reinvesting", "So fluffy! So tiny!", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_64", "64", "2", "-1", "T-Rex", "Pet", "IconPet-TRex", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"TRex\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_TRex\",\"flipH\":true}]}", "64", "4", "5000", "0", "Unlocked by Reinvesting in Prehistoric", "Tiny arms, big heart.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_65", "65", "3", "-1", "BlingBot", "Pet", "IconPet-BlingBot", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"BBot\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_BlingBot\",\"flipH\":false}]}", "65", "5", "5000", "0", "Buy a Pack of 350 or More Hyperbits", "Beep boop. Bling bling.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_66", "66", "0", "-1", "Android", "Pet", "IconPet-Android", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"Android\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_Android\",\"flipH\":true}]}", "66", "6", "0", "0", "Finish the Tutorial", "My little robot buddy!", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_67", "67", "4", "-1", "Hedo", "Pet", "IconPet-Hedo", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"Hedo\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_Hedo\",\"flipH\":false}]}", "67", "7", "5000", "0", "Unlocked by Reinvesting in Dungeons & Bitcoins", "Hedo says hi. Hedo always says hi.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_68", "68", "0", "-1", "Mini TM", "Pet", "IconPet-MiniTM", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"MiniTM\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_MiniTM\",\"flipH\":true}]}", "68", "8", "250", "0", "", "A tiny time machine that follows me around.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_69", "69", "0", "-1", "Winky", "Pet", "IconPet-Winky", "0", "{\"parent\":{\"xPos\":140,\"yPos\":-280,\"prefab\":\"Pet\",\"petType\":\"Winky\"},\"children\":[{\"name\":\"pet\",\"xPos\":0,\"yPos\":0,\"depth\":1,\"spritename\":\"RI_Pet_Winky\",\"flipH\":false}]}", "69", "16", "0", "0", "Welcome Bundle Exclusive", "Winky winks. That's the whole trick.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_70", "70", "0", "-500", "Holiday Tree", "Bookcase", "IconEvent-HolidayTree", "0", "{\"parent\":{\"xPos\":-260,\"yPos\":-40},\"children\":[{\"name\":\"bookcase\",\"xPos\":0,\"yPos\":0,\"depth\":-12,\"spritename\":\"RI_Event_HolidayTree\"}]}", "70", "0", "100", "0", "Found in Event Boxes", "Presents! Are any of them bitcoins?", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_71", "71", "0", "-500", "Snowman Lamp", "Lamp", "IconEvent-SnowmanLamp", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Event_SnowmanLamp\"}]}", "71", "0", "100", "0", "Found in Event Boxes", "He's melting my heart.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_72", "72", "0", "-501", "Heart Poster", "Poster", "IconEvent-HeartPoster", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Event_HeartPoster\"}]}", "72", "0", "100", "0", "Found in Event Boxes", "Love is in the air. So are bitcoins.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_73", "73", "0", "-502", "Egg Basket", "Side Desk", "IconEvent-EggBasket", "0", "{\"parent\":{\"xPos\":-160,\"yPos\":-170},\"children\":[{\"name\":\"sidedesk\",\"xPos\":0,\"yPos\":0,\"depth\":-6,\"spritename\":\"RI_Event_EggBasket\"}]}", "73", "0", "100", "0", "Found in Event Boxes", "I found them all! I think.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_74", "74", "0", "-503", "Stocking Frame", "Picture Frame", "IconEvent-StockingFrame", "0", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Event_StockingFrame\"}]}", "74", "0", "100", "0", "Found in Event Boxes", "Hung by the chimney with care.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_75", "75", "0", "-504", "Jack-o'-Lamp", "Lamp", "IconEvent-JackOLamp", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Event_JackOLamp\"}]}", "75", "0", "100", "0", "Found in Event Boxes", "Spooky and well lit.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_76", "76", "0", "-505", "Gingerbread Desk", "Desk/Chair", "IconEvent-GingerbreadDesk", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Event_GingerbreadDesk_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Event_GingerbreadDesk_Chair\"}]}", "76", "0", "100", "0", "Found in Event Boxes", "Don't eat the furniture. Don't eat the furniture.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_77", "77", "0", "-506", "Beach Poster", "Poster", "IconEvent-BeachPoster", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Event_BeachPoster\"}]}", "77", "0", "100", "0", "Found in Event Boxes", "Sun, sand and mining.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_78", "78", "0", "-507", "Haunted PC", "Computer", "IconEvent-HauntedPC", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":85,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Event_HauntedPC\"}]}", "78", "0", "100", "0", "Found in Event Boxes", "It mines by itself. At midnight.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_79", "79", "0", "-508", "Reindeer Bed", "Pet Bed", "IconEvent-ReindeerBed", "0", "{\"parent\":{\"xPos\":-60,\"yPos\":-260},\"children\":[{\"name\":\"petbed\",\"xPos\":0,\"yPos\":0,\"depth\":-3,\"spritename\":\"RI_Event_ReindeerBed\"}]}", "79", "0", "100", "0", "Found in Event Boxes", "Fit for a flying pet.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_80", "80", "0", "-509", "Rose Frame", "Picture Frame", "IconEvent-RoseFrame", "0", "{\"parent\":{\"xPos\":190,\"yPos\":170},\"children\":[{\"name\":\"frame\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Event_RoseFrame\"}]}", "80", "0", "100", "0", "Found in Event Boxes", "Roses are red, bitcoins are gold.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_90", "90", "0", "-1000000", "Arcade", "Room", "IconArcade-Arcade", "0", "{\"parent\":{\"xPos\":0,\"yPos\":0},\"children\":[{\"name\":\"backdrop\",\"xPos\":0,\"yPos\":0,\"depth\":-20,\"spritename\":\"RI_Arcade_Arcade\"}]}", "90", "0", "0", "1", "Welcome Bundle Exclusive", "Game on! My very own arcade!", "Local arcade bought by its best customer", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_91", "91", "0", "-1000000", "Arcade Cabinet", "Computer", "IconArcade-ArcadeCabinet", "0", "{\"parent\":{\"xPos\":60,\"yPos\":-90,\"coinSpawnX\":90,\"coinSpawnY\":30},\"children\":[{\"name\":\"computer\",\"xPos\":0,\"yPos\":0,\"depth\":-1,\"spritename\":\"RI_Arcade_ArcadeCabinet\"}]}", "91", "0", "0", "1", "Welcome Bundle Exclusive", "High score AND high income.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_92", "92", "0", "-1000000", "Neon Sign", "Poster", "IconArcade-NeonSign", "0", "{\"parent\":{\"xPos\":-210,\"yPos\":150},\"children\":[{\"name\":\"poster\",\"xPos\":0,\"yPos\":0,\"depth\":-15,\"spritename\":\"RI_Arcade_NeonSign\"}]}", "92", "0", "0", "1", "Welcome Bundle Exclusive", "It buzzes. I love it.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_93", "93", "0", "-1000000", "Racing Seat", "Desk/Chair", "IconArcade-RacingSeat", "0", "{\"parent\":{\"xPos\":40,\"yPos\":-160},\"children\":[{\"name\":\"desk\",\"xPos\":0,\"yPos\":0,\"depth\":-5,\"spritename\":\"RI_Arcade_RacingSeat_Desk\"},{\"name\":\"chair\",\"xPos\":-110,\"yPos\":-30,\"depth\":-4,\"spritename\":\"RI_Arcade_RacingSeat_Chair\"}]}", "93", "0", "0", "1", "Welcome Bundle Exclusive", "Vroom vroom, tap tap.", "", ""));
			Rows.Add(new DB_RoomUpgradesRow("ID_94", "94", "0", "-1000000", "Pinball Lamp", "Lamp", "IconArcade-PinballLamp", "0", "{\"parent\":{\"xPos\":260,\"yPos\":-30},\"children\":[{\"name\":\"lamp\",\"xPos\":0,\"yPos\":0,\"depth\":0,\"spritename\":\"RI_Arcade_PinballLamp\"}]}", "94", "0", "0", "1", "Welcome Bundle Exclusive", "Tilt! Just kidding.", "", ""));
		}
		public string[] rowNames = new string[] {
			"ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10",
			"ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20",
			"ID_21","ID_22","ID_23","ID_24","ID_25","ID_26","ID_27","ID_28","ID_29","ID_30",
			"ID_31","ID_32","ID_33","ID_34","ID_35","ID_101","ID_102","ID_103","ID_104","ID_105",
			"ID_106","ID_107","ID_108","ID_109","ID_110","ID_111","ID_112","ID_113","ID_114","ID_115",
			"ID_116","ID_117","ID_118","ID_119","ID_120","ID_121","ID_122","ID_123","ID_124","ID_125",
			"ID_126","ID_127","ID_128","ID_129","ID_130","ID_131","ID_132","ID_133","ID_134","ID_135",
			"ID_201","ID_202","ID_203","ID_204","ID_205","ID_206","ID_207","ID_208","ID_209","ID_210",
			"ID_211","ID_212","ID_213","ID_214","ID_215","ID_216","ID_217","ID_218","ID_219","ID_220",
			"ID_221","ID_222","ID_223","ID_224","ID_225","ID_226","ID_227","ID_228","ID_229","ID_230",
			"ID_231","ID_232","ID_233","ID_234","ID_235","ID_301","ID_302","ID_303","ID_304","ID_305",
			"ID_306","ID_307","ID_308","ID_309","ID_310","ID_311","ID_312","ID_313","ID_314","ID_315",
			"ID_316","ID_317","ID_318","ID_319","ID_320","ID_321","ID_322","ID_323","ID_324","ID_325",
			"ID_326","ID_327","ID_328","ID_329","ID_330","ID_331","ID_332","ID_333","ID_334","ID_335",
			"ID_61","ID_62","ID_63","ID_64","ID_65","ID_66","ID_67","ID_68","ID_69","ID_70",
			"ID_71","ID_72","ID_73","ID_74","ID_75","ID_76","ID_77","ID_78","ID_79","ID_80",
			"ID_90","ID_91","ID_92","ID_93","ID_94"
		};
		public List<DB_RoomUpgradesRow> Rows = new List<DB_RoomUpgradesRow>();

		private class NestedDB_RoomUpgrades
		{
			static NestedDB_RoomUpgrades() { }

			internal static readonly DB_RoomUpgrades instance = new DB_RoomUpgrades();

		}

	}
}
