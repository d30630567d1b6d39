/*
 * Holds a fixed table of 100 investment rows, built once by a private constructor and reached only
 * through the static Instance property. Instance reads a static field of a private nested class,
 * so the table is first built when Instance is first read, and every later read returns that same
 * object. The constructor fills the public Rows list in a set order: 25 rows for each era value
 * from 1 to 4, with the fourth argument counting 1 to 25 inside each era. Every value, numbers
 * included, is passed to the row constructor as a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Investments per era (Modern=1 ... DungeonsBitcoins=4), levels 1 to 25 in order; GameDB turns a
	/// row of level n into _dbInvestments[n - 1] and works out its price and value itself.
	/// </summary>
	public sealed class DB_Investments : IGoogle2uDB
	{
		/// <summary>
		/// The single access point to the table. The first read causes the one DB_Investments
		/// object to be built, and every read returns that same object, so a change one caller
		/// makes to its Rows list is seen by all other callers.
		/// </summary>
		public static DB_Investments Instance 
		{ 
			get 
			{ 
				// The nested class's field is set by the runtime's type initializer. That
				// initializer runs at most once per application domain, even if several threads
				// read Instance at the same moment, so no lock is written here.
				return NestedDB_Investments.instance; 
			} 
		}

		/// <summary>
		/// Private, so outside code cannot make a second table; the nested class can still call it
		/// because a nested type may use its enclosing type's private members. Field initializers
		/// run before a constructor body, so Rows is already an empty list here rather than null,
		/// even though its declaration sits below this constructor.
		/// </summary>
		private DB_Investments()
		{
			// Arguments in order: key, number, era, position within the era, display name, icon
			// name, short description and headline. The key is always "ID_" followed by the
			// number, and the number is era × 100 + position: era 1, position 1 gives 101; era 3,
			// position 12 gives 312. A row edited here needs all three values changed together to
			// keep that pattern.
			Rows.Add(new DB_InvestmentsRow("ID_101", "101", "1", "1", "Lottery Tickets", "IconInv-LotteryTickets", "Scratch, scratch... come on, big money!", "Local lottery reports record ticket sales to a single bitcoin miner"));
			// Rows are appended in position order, so a row's list index is (era − 1) × 25 +
			// position − 1; this row, era 1 position 2, sits at index 1. The formula holds only
			// while every era keeps exactly 25 rows in this order.
			Rows.Add(new DB_InvestmentsRow("ID_102", "102", "1", "2", "Comics", "IconInv-Comics", "Mint condition. Don't touch them with your snack fingers.", "Comic collectors baffled as mystery buyer snaps up every first issue"));
			// Quotation marks inside a description or headline are written as single quotes, which
			// need no escaping inside a C# double-quoted literal; a double quote there would have
			// to be written as \".
			Rows.Add(new DB_InvestmentsRow("ID_103", "103", "1", "3", "Toys", "IconInv-Toys", "They're not toys, they're collectibles. Totally different.", "Vintage toy prices soar; collectors blame 'some bitcoin person'"));
			Rows.Add(new DB_InvestmentsRow("ID_104", "104", "1", "4", "Herb Farm", "IconInv-HerbFarm", "Basil, mint and a whole lot of profit.", "Herb farm doubles output; city chefs rejoice"));
			Rows.Add(new DB_InvestmentsRow("ID_105", "105", "1", "5", "Food Truck", "IconInv-FoodTruck", "Tacos on wheels. The future is delicious.", "Food truck lines stretch around the block"));
			Rows.Add(new DB_InvestmentsRow("ID_106", "106", "1", "6", "Car Wash", "IconInv-CarWash", "Squeaky clean cars, squeaky clean profits.", "Car wash offers free bubbles with every bitcoin payment"));
			Rows.Add(new DB_InvestmentsRow("ID_107", "107", "1", "7", "Coffee Shop", "IconInv-CoffeeShop", "Every latte comes with a side of income.", "Coffee shop now accepts bitcoin; baristas still misspell names"));
			Rows.Add(new DB_InvestmentsRow("ID_108", "108", "1", "8", "Gym", "IconInv-Gym", "I don't work out, but my money does.", "Gym memberships spike after owner promises 'gains'"));
			Rows.Add(new DB_InvestmentsRow("ID_109", "109", "1", "9", "Bowling Alley", "IconInv-BowlingAlley", "Strike! Also, rent money!", "Bowling alley installs neon lights visible from space"));
			// Because the numbers are strings, sorting them as text rather than as parsed integers
			// would put "10" before "2". The list itself keeps insertion order.
			Rows.Add(new DB_InvestmentsRow("ID_110", "110", "1", "10", "Pizza Chain", "IconInv-PizzaChain", "Extra cheese, extra income.", "Pizza chain opens 100th store; pineapple debate continues"));
			Rows.Add(new DB_InvestmentsRow("ID_111", "111", "1", "11", "Movie Theater", "IconInv-MovieTheater", "The popcorn markup is the real blockbuster.", "Theater popcorn now officially worth more than gold"));
			Rows.Add(new DB_InvestmentsRow("ID_112", "112", "1", "12", "Record Label", "IconInv-RecordLabel", "Signed a band. I think they're called The Hashes.", "New record label tops the charts with a song about mining"));
			Rows.Add(new DB_InvestmentsRow("ID_113", "113", "1", "13", "Sports Team", "IconInv-SportsTeam", "Go team! Whichever one I bought!", "Sports team bought by fan who only knows the mascot's name"));
			Rows.Add(new DB_InvestmentsRow("ID_114", "114", "1", "14", "Hotel", "IconInv-Hotel", "Room service for everyone! Billed to them, of course.", "Hotel chain expands to every continent, including Antarctica"));
			Rows.Add(new DB_InvestmentsRow("ID_115", "115", "1", "15", "Theme Park", "IconInv-ThemePark", "The rides are free for me. Perks!", "Theme park unveils roller coaster shaped like a bitcoin"));
			Rows.Add(new DB_InvestmentsRow("ID_116", "116", "1", "16", "Airline", "IconInv-Airline", "First class all the way. It's my airline, after all.", "Airline offers in-flight mining for frequent flyers"));
			Rows.Add(new DB_InvestmentsRow("ID_117", "117", "1", "17", "Oil Rig", "IconInv-OilRig", "Black gold! The other kind of mining.", "Oil rig strikes it big; owner says digital mining is still cooler"));
			Rows.Add(new DB_InvestmentsRow("ID_118", "118", "1", "18", "Tech Startup", "IconInv-TechStartup", "It's an app for apps. Investors love it.", "Tech startup valued at a billion, product still 'coming soon'"));
			Rows.Add(new DB_InvestmentsRow("ID_119", "119", "1", "19", "Bank", "IconInv-Bank", "Now I'm the one charging the fees.", "Bank founded by bitcoin miner; irony noted by experts"));
			Rows.Add(new DB_InvestmentsRow("ID_120", "120", "1", "20", "Private Island", "IconInv-PrivateIsland", "My own island. The wi-fi is terrible.", "Private island sold; new owner asks about cell coverage"));
			Rows.Add(new DB_InvestmentsRow("ID_121", "121", "1", "21", "Space Agency", "IconInv-SpaceAgency", "Houston, we have profits.", "Private space agency launches first rocket, paid in bitcoin"));
			Rows.Add(new DB_InvestmentsRow("ID_122", "122", "1", "22", "Moon Base", "IconInv-MoonBase", "Low gravity, high returns.", "Moon base opens gift shop; souvenirs weigh less on the way home"));
			Rows.Add(new DB_InvestmentsRow("ID_123", "123", "1", "23", "Asteroid Mine", "IconInv-AsteroidMine", "Real mining, in space. Full circle.", "Asteroid mine hauls in platinum worth more than the planet"));
			Rows.Add(new DB_InvestmentsRow("ID_124", "124", "1", "24", "Mars Colony", "IconInv-MarsColony", "Red planet, green profits.", "Mars colony welcomes first settlers and their crypto wallets"));
			// Last era-1 row, index 24. Era 1 is the only era whose icon names are "IconInv-"
			// followed directly by the name, with no era tag.
			Rows.Add(new DB_InvestmentsRow("ID_125", "125", "1", "25", "Time Machine", "IconInv-TimeMachine", "I already invested in this. Tomorrow.", "Time machine company reports next year's earnings early"));
			// First era-2 row, index 25 by the formula above. From here on, icon names follow the
			// pattern IconInv_EraN_Name, with an underscore after IconInv and the era number
			// inside the name, so these icon names cannot be built from the era-1 pattern.
			Rows.Add(new DB_InvestmentsRow("ID_201", "201", "2", "1", "Shiny Rocks", "IconInv_Era2_ShinyRocks", "Ooh, shiny! Everyone wants shiny.", "Cave dwellers trade furs for shiny rocks; elders grunt approvingly"));
			Rows.Add(new DB_InvestmentsRow("ID_202", "202", "2", "2", "Cave Paintings", "IconInv_Era2_CavePaintings", "Art! On walls! Revolutionary.", "Cave painting exhibit draws record crowd of twelve"));
			Rows.Add(new DB_InvestmentsRow("ID_203", "203", "2", "3", "Fire Starters", "IconInv_Era2_FireStarters", "Fire: hot, bright and very sellable.", "Fire starter kits fly off the shelves; shelves also on fire"));
			Rows.Add(new DB_InvestmentsRow("ID_204", "204", "2", "4", "Stone Wheels", "IconInv_Era2_StoneWheels", "Round rocks. Why didn't anyone think of this sooner?", "Stone wheel startup promises to 'reinvent everything'"));
			Rows.Add(new DB_InvestmentsRow("ID_205", "205", "2", "5", "Berry Farm", "IconInv_Era2_BerryFarm", "Only the non-poisonous ones. Mostly.", "Berry farm reports bumper crop; tummy aches down 40%"));
			Rows.Add(new DB_InvestmentsRow("ID_206", "206", "2", "6", "Spear Shop", "IconInv_Era2_SpearShop", "Pointy end goes toward the mammoth.", "Spear shop offers lifetime warranty; lifetimes short"));
			Rows.Add(new DB_InvestmentsRow("ID_207", "207", "2", "7", "Mammoth Rides", "IconInv_Era2_MammothRides", "Hold on tight, it's a hairy ride!", "Mammoth rides voted best attraction this side of the glacier"));
			Rows.Add(new DB_InvestmentsRow("ID_208", "208", "2", "8", "Clay Pots", "IconInv_Era2_ClayPots", "Holds water. Mostly.", "Clay pot craze sweeps the valley"));
			Rows.Add(new DB_InvestmentsRow("ID_209", "209", "2", "9", "Bone Flutes", "IconInv_Era2_BoneFlutes", "Music to my ears. And my wallet.", "Bone flute concert ends early as sabertooths attend"));
			Rows.Add(new DB_InvestmentsRow("ID_210", "210", "2", "10", "Fur Tailor", "IconInv_Era2_FurTailor", "This season it's all about mammoth chic.", "Fur tailor declares leopard print 'so last ice age'"));
			Rows.Add(new DB_InvestmentsRow("ID_211", "211", "2", "11", "Raptor Racing", "IconInv_Era2_RaptorRacing", "My raptor's fast. Also hungry.", "Raptor racing track reopens after lunch incident"));
			Rows.Add(new DB_InvestmentsRow("ID_212", "212", "2", "12", "Volcano Spa", "IconInv_Era2_VolcanoSpa", "Hot springs with a little extra heat.", "Volcano spa guests report glowing skin, and lava"));
			Rows.Add(new DB_InvestmentsRow("ID_213", "213", "2", "13", "Pebble Bank", "IconInv_Era2_PebbleBank", "Deposit your pebbles, earn more pebbles.", "Pebble bank introduces interest; tribe elders confused"));
			Rows.Add(new DB_InvestmentsRow("ID_214", "214", "2", "14", "Tar Pit Tours", "IconInv_Era2_TarPitTours", "Stay on the path. Seriously.", "Tar pit tours a sticky business, says guide"));
			Rows.Add(new DB_InvestmentsRow("ID_215", "215", "2", "15", "Flint Forge", "IconInv_Era2_FlintForge", "Sparks fly when business is good.", "Flint forge lights up the whole valley"));
			Rows.Add(new DB_InvestmentsRow("ID_216", "216", "2", "16", "Dino Egg Farm", "IconInv_Era2_DinoEggFarm", "Don't ask where mom is.", "Dino egg omelettes declared breakfast of champions"));
			Rows.Add(new DB_InvestmentsRow("ID_217", "217", "2", "17", "Sabertooth Security", "IconInv_Era2_SabertoothSecurity", "Nobody messes with my stuff now.", "Sabertooth security reports zero burglaries, several snacks"));
			Rows.Add(new DB_InvestmentsRow("ID_218", "218", "2", "18", "Stone Circle Timeshare", "IconInv_Era2_StoneCircleTimeshare", "Great view of the solstice. Two weeks a year.", "Stone circle timeshares sell out before the solstice"));
			Rows.Add(new DB_InvestmentsRow("ID_219", "219", "2", "19", "Pterodactyl Air", "IconInv_Era2_PterodactylAir", "Fastest delivery in the Stone Age!", "Pterodactyl airline adds overhead cave storage"));
			// The display name keeps its period ("Glacier Ice Co.") while the icon name drops it.
			// Likewise "Zero-G Gym" later becomes ZeroGGym, so an icon name is not the display
			// name with only the spaces removed.
			Rows.Add(new DB_InvestmentsRow("ID_220", "220", "2", "20", "Glacier Ice Co.", "IconInv_Era2_GlacierIceCo", "Ice, ice, maybe. Definitely profit.", "Ice company hits record sales during heat wave"));
			Rows.Add(new DB_InvestmentsRow("ID_221", "221", "2", "21", "Meteor Watch", "IconInv_Era2_MeteorWatch", "Look up! Or duck!", "Meteor watch tours sell out; tourists told to bring helmets"));
			Rows.Add(new DB_InvestmentsRow("ID_222", "222", "2", "22", "Tribal Council", "IconInv_Era2_TribalCouncil", "I'm on the council now. I get the big rock.", "Tribal council elects miner; first act is more caves"));
			Rows.Add(new DB_InvestmentsRow("ID_223", "223", "2", "23", "Mammoth Ranch", "IconInv_Era2_MammothRanch", "A whole herd of woolly money.", "Mammoth ranch herd grows to 500; neighbours complain of rumbling"));
			Rows.Add(new DB_InvestmentsRow("ID_224", "224", "2", "24", "Amber Mine", "IconInv_Era2_AmberMine", "Sticky, golden and worth a fortune.", "Amber mine finds mosquito with very interesting blood"));
			// Last era-2 row, index 49; era 2 ends at position 25, just as era 1 does.
			Rows.Add(new DB_InvestmentsRow("ID_225", "225", "2", "25", "Continent Realty", "IconInv_Era2_ContinentRealty", "Selling one big continent. Before it splits.", "Realtor sells entire continent; buyers warned of drifting"));
			// First era-3 row, index 50, that is (3 − 1) × 25 + 1 − 1.
			Rows.Add(new DB_InvestmentsRow("ID_301", "301", "3", "1", "Holo Stickers", "IconInv_Era3_HoloStickers", "They float and sparkle. Kids love them.", "Hologram sticker craze takes over schools across the sector"));
			Rows.Add(new DB_InvestmentsRow("ID_302", "302", "3", "2", "Robo Pets", "IconInv_Era3_RoboPets", "Never needs feeding. Just updates.", "Robo pet adoption rates hit all-time high"));
			Rows.Add(new DB_InvestmentsRow("ID_303", "303", "3", "3", "Hover Boards", "IconInv_Era3_HoverBoards", "Wheels are so last millennium.", "Hover board lanes added to every major skyway"));
			Rows.Add(new DB_InvestmentsRow("ID_304", "304", "3", "4", "Nano Gardens", "IconInv_Era3_NanoGardens", "Tiny plants, huge profits.", "Nano gardens grow a salad in under a second"));
			Rows.Add(new DB_InvestmentsRow("ID_305", "305", "3", "5", "Jetpack Rentals", "IconInv_Era3_JetpackRentals", "Up, up and away! Please return by sundown.", "Jetpack rental shop reports zero returns on time"));
			Rows.Add(new DB_InvestmentsRow("ID_306", "306", "3", "6", "Drone Delivery", "IconInv_Era3_DroneDelivery", "Your package arrives before you order it.", "Drone delivery swarm blocks out the sun for six minutes"));
			Rows.Add(new DB_InvestmentsRow("ID_307", "307", "3", "7", "VR Cafes", "IconInv_Era3_VRCafes", "Real coffee, virtual view.", "VR cafe patrons forget to leave for three days"));
			Rows.Add(new DB_InvestmentsRow("ID_308", "308", "3", "8", "Cloud Farms", "IconInv_Era3_CloudFarms", "Farming actual clouds. Rain on demand.", "Cloud farm ends drought with a single button press"));
			Rows.Add(new DB_InvestmentsRow("ID_309", "309", "3", "9", "Clone Spa", "IconInv_Era3_CloneSpa", "Relax while your clone does the work.", "Clone spa accidentally books guest twice"));
			Rows.Add(new DB_InvestmentsRow("ID_310", "310", "3", "10", "Fusion Reactor", "IconInv_Era3_FusionReactor", "Unlimited power! And unlimited profit!", "Fusion reactor lights the city for a penny a year"));
			Rows.Add(new DB_InvestmentsRow("ID_311", "311", "3", "11", "Teleport Booths", "IconInv_Era3_TeleportBooths", "Commute in zero seconds. Mostly in one piece.", "Teleport mishap: commuter arrives wearing someone else's hat"));
			Rows.Add(new DB_InvestmentsRow("ID_312", "312", "3", "12", "Android Butlers", "IconInv_Era3_AndroidButlers", "Finally, someone to fetch my snacks.", "Android butlers unionize, demand more oil breaks"));
			Rows.Add(new DB_InvestmentsRow("ID_313", "313", "3", "13", "Zero-G Gym", "IconInv_Era3_ZeroGGym", "Float your way to fitness.", "Zero-G gym members report feeling lighter than ever"));
			Rows.Add(new DB_InvestmentsRow("ID_314", "314", "3", "14", "Laser Taxis", "IconInv_Era3_LaserTaxis", "Fast, bright and mildly dangerous.", "Laser taxi fleet sets new speed record across the megacity"));
			Rows.Add(new DB_InvestmentsRow("ID_315", "315", "3", "15", "Mind Upload Co.", "IconInv_Era3_MindUploadCo", "Back up your brain. Mine's mostly memes.", "Mind upload company stores a billion memories, mostly cat videos"));
			Rows.Add(new DB_InvestmentsRow("ID_316", "316", "3", "16", "Orbital Hotel", "IconInv_Era3_OrbitalHotel", "Room with a view of everything.", "Orbital hotel offers a free sunrise every 90 minutes"));
			Rows.Add(new DB_InvestmentsRow("ID_317", "317", "3", "17", "Space Elevator", "IconInv_Era3_SpaceElevator", "Going up? All the way up?", "Space elevator music voted worst in the galaxy"));
			Rows.Add(new DB_InvestmentsRow("ID_318", "318", "3", "18", "Dyson Panels", "IconInv_Era3_DysonPanels", "Catching sunlight, one star at a time.", "Dyson panel array harvests more energy than the sun would like"));
			Rows.Add(new DB_InvestmentsRow("ID_319", "319", "3", "19", "Quantum Bank", "IconInv_Era3_QuantumBank", "My money is in two places at once.", "Quantum bank balances both full and empty until observed"));
			Rows.Add(new DB_InvestmentsRow("ID_320", "320", "3", "20", "Asteroid Tugs", "IconInv_Era3_AsteroidTugs", "Drag a space rock home. Sell it.", "Asteroid tug parks space rock in low orbit; neighbours concerned"));
			Rows.Add(new DB_InvestmentsRow("ID_321", "321", "3", "21", "Terraform Inc.", "IconInv_Era3_TerraformInc", "New planet, fresh start. Good lawns.", "Terraformers turn barren moon into golf course"));
			Rows.Add(new DB_InvestmentsRow("ID_322", "322", "3", "22", "Starship Yard", "IconInv_Era3_StarshipYard", "I build ships that build ships.", "Starship yard launches its thousandth cruiser"));
			Rows.Add(new DB_InvestmentsRow("ID_323", "323", "3", "23", "Wormhole Tolls", "IconInv_Era3_WormholeTolls", "Shortcut through space. Small fee.", "Wormhole toll booth reports traffic jam in four dimensions"));
			Rows.Add(new DB_InvestmentsRow("ID_324", "324", "3", "24", "Galactic Senate", "IconInv_Era3_GalacticSenate", "I have a seat. A very comfy seat.", "Galactic Senate debates bitcoin as official currency"));
			// Last era-3 row, index 74, number 325.
			Rows.Add(new DB_InvestmentsRow("ID_325", "325", "3", "25", "Pocket Universe", "IconInv_Era3_PocketUniverse", "A whole universe, and it fits in my pocket.", "Entrepreneur sells pocket universes; inhabitants not consulted"));
			// First era-4 row, index 75, the start of the last block of 25.
			Rows.Add(new DB_InvestmentsRow("ID_401", "401", "4", "1", "Potion Stand", "IconInv_Era4_PotionStand", "Red ones heal. Blue ones... we'll find out.", "Potion stand opens at the village gate; adventurers line up"));
			Rows.Add(new DB_InvestmentsRow("ID_402", "402", "4", "2", "Herbalist Hut", "IconInv_Era4_HerbalistHut", "Mandrake root, freshly screamed.", "Herbalist restocks after mandrake harvest; earplugs sold out"));
			Rows.Add(new DB_InvestmentsRow("ID_403", "403", "4", "3", "Goblin Labor", "IconInv_Era4_GoblinLabor", "They work for shiny coins. And snacks.", "Goblin workforce demands more snacks, gets them"));
			Rows.Add(new DB_InvestmentsRow("ID_404", "404", "4", "4", "Enchanted Swords", "IconInv_Era4_EnchantedSwords", "Pointy, shiny and slightly magical.", "Sword sale: pull one from a stone, get one free"));
			Rows.Add(new DB_InvestmentsRow("ID_405", "405", "4", "5", "Tavern", "IconInv_Era4_Tavern", "Mead for everyone! Not free, though.", "Tavern brawl declared 'best night ever' by regulars"));
			Rows.Add(new DB_InvestmentsRow("ID_406", "406", "4", "6", "Blacksmith", "IconInv_Era4_Blacksmith", "Clang, clang, ka-ching!", "Blacksmith forges record number of horseshoes, for dragons"));
			Rows.Add(new DB_InvestmentsRow("ID_407", "407", "4", "7", "Griffin Stables", "IconInv_Era4_GriffinStables", "Half eagle, half lion, all profit.", "Griffin stables offer express flights to the capital"));
			Rows.Add(new DB_InvestmentsRow("ID_408", "408", "4", "8", "Wizard Academy", "IconInv_Era4_WizardAcademy", "Tuition is high. So are the towers.", "Wizard academy enrollment up, student frogs down"));
			Rows.Add(new DB_InvestmentsRow("ID_409", "409", "4", "9", "Troll Bridge", "IconInv_Era4_TrollBridge", "Everyone pays the toll. The troll insists.", "Troll bridge introduces pass for frequent travelers"));
			Rows.Add(new DB_InvestmentsRow("ID_410", "410", "4", "10", "Bard Guild", "IconInv_Era4_BardGuild", "They sing about me now. Catchy tunes.", "Bard guild releases ballad about a mysterious coin miner"));
			Rows.Add(new DB_InvestmentsRow("ID_411", "411", "4", "11", "Magic Scrolls", "IconInv_Era4_MagicScrolls", "Read carefully. Fireball is not a reading light.", "Scroll shop bans fireball spells after library incident"));
			Rows.Add(new DB_InvestmentsRow("ID_412", "412", "4", "12", "Dragon Eggs", "IconInv_Era4_DragonEggs", "Keep warm, do not poke.", "Dragon egg hatchery reports small fires, big profits"));
			Rows.Add(new DB_InvestmentsRow("ID_413", "413", "4", "13", "Elven Archery", "IconInv_Era4_ElvenArchery", "Never miss. Never miss a payday.", "Elven archery range hits bullseye on quarterly earnings"));
			Rows.Add(new DB_InvestmentsRow("ID_414", "414", "4", "14", "Alchemy Lab", "IconInv_Era4_AlchemyLab", "Lead into gold? Working on it.", "Alchemist turns lead into gold, gold into more gold"));
			Rows.Add(new DB_InvestmentsRow("ID_415", "415", "4", "15", "Castle Rentals", "IconInv_Era4_CastleRentals", "Moats sold separately.", "Castle rentals popular with knights on holiday"));
			Rows.Add(new DB_InvestmentsRow("ID_416", "416", "4", "16", "Mimic Chests", "IconInv_Era4_MimicChests", "Great for storage. Keep fingers clear.", "Mimic chest shop reports several missing customers"));
			Rows.Add(new DB_InvestmentsRow("ID_417", "417", "4", "17", "Portal Network", "IconInv_Era4_PortalNetwork", "Step through. Don't stop halfway.", "Portal network connects every kingdom; queues still long"));
			Rows.Add(new DB_InvestmentsRow("ID_418", "418", "4", "18", "Crystal Mine", "IconInv_Era4_CrystalMine", "Glowing rocks, glowing profits.", "Crystal mine lights up the mountain at night"));
			Rows.Add(new DB_InvestmentsRow("ID_419", "419", "4", "19", "Unicorn Farm", "IconInv_Era4_UnicornFarm", "Rainbows included at no extra cost.", "Unicorn farm produces record number of rainbows"));
			Rows.Add(new DB_InvestmentsRow("ID_420", "420", "4", "20", "Royal Treasury", "IconInv_Era4_RoyalTreasury", "The king asked me for a loan. Ha!", "Royal treasury now managed by local miner"));
			Rows.Add(new DB_InvestmentsRow("ID_421", "421", "4", "21", "Dragon Hoard", "IconInv_Era4_DragonHoard", "I sleep on a pile of gold. Like a dragon.", "Dragon hoard audit finds 'a lot of gold, also bones'"));
			Rows.Add(new DB_InvestmentsRow("ID_422", "422", "4", "22", "Sky Fortress", "IconInv_Era4_SkyFortress", "A castle in the clouds. Literally.", "Sky fortress spotted floating over the kingdom"));
			Rows.Add(new DB_InvestmentsRow("ID_423", "423", "4", "23", "Lich Insurance", "IconInv_Era4_LichInsurance", "Coverage for the afterlife. And the one after.", "Lich insurance claims rise after necromancy boom"));
			Rows.Add(new DB_InvestmentsRow("ID_424", "424", "4", "24", "Kingdom", "IconInv_Era4_Kingdom", "I own a whole kingdom now. Bow, please.", "Kingdom changes hands; new ruler rules from a smartphone"));
			// Final row, index 99, so Rows.Count is 100 once the constructor returns; the largest
			// number, 425, is era 4, position 25.
			Rows.Add(new DB_InvestmentsRow("ID_425", "425", "4", "25", "Crown of Ages", "IconInv_Era4_CrownOfAges", "Heavy is the head that wears the bitcoin crown.", "Legendary crown found; wearer gains unlimited tap power"));
		}
		/// <summary>
		/// Public and not readonly, so callers may add, remove or replace rows, or assign a new
		/// list. Because Instance always returns the same object, any such change lasts beyond the
		/// call and is seen everywhere. The list keeps rows in the order they were added, and
		/// nothing here checks an index against a row's era and position values.
		/// </summary>
		public List<DB_InvestmentsRow> Rows = new List<DB_InvestmentsRow>();

		/// <summary>
		/// A holder type whose only job is to own the static instance field, so building the table
		/// is tied to this type's initialisation rather than to that of DB_Investments.
		/// </summary>
		private class NestedDB_Investments
		{
			/// <summary>
			/// An explicit static constructor, even an empty one, makes the runtime run this type's
			/// static field initializers exactly when the type is first used, not at some earlier
			/// point of its choosing. This is what makes construction wait for the first read of
			/// Instance.
			/// </summary>
			static NestedDB_Investments() { }

			/// <summary>
			/// Created once by the type initializer. Readonly, so the reference can never be
			/// swapped for another table, though the Rows list inside it can still be changed.
			/// </summary>
			internal static readonly DB_Investments instance = new DB_Investments();

		}

	}
}
