/*
 * Holds a fixed list of 56 text lines, each tagged with a numeric string and a type name. The list
 * is built once and shared through the static Instance property, with the same lazy,
 * single-instance holder used by the other tables. The third argument is "0" for the WB01,
 * LocalNotification, Idle and ClickChar rows, 1 to 4 for the per-era rows, and "1" on the Starting
 * line. Only EmailReward rows pass text as the last argument; all others pass an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Lines by type: Starting, Idle, ClickChar, CharGoodEvent/CharBadEvent/CharTimeTravel (per era),
	/// EmailReward (per era; _Line is the sender, _Line2 the body), LocalNotification ({0} bitcoins,
	/// {1} hours), and the welcome bundle lines WB01_RoomPack and WB01_BundleBought.
	/// </summary>
	public sealed class DB_MiscLines : IGoogle2uDB
	{
		/// <summary>
		/// Same lazy singleton as the other tables: the first read builds the list, and later reads
		/// return that same object.
		/// </summary>
		public static DB_MiscLines Instance 
		{ 
			get 
			{ 
				return NestedDB_MiscLines.instance; 
			} 
		}

		/// <summary>
		/// Rows is already an empty list when this body runs, because field initializers run before
		/// the constructor body.
		/// </summary>
		private DB_MiscLines()
		{
			// The key is "ID_" plus the second argument, which counts from 1 to 56 in Add order,
			// so a row's list index is its number minus 1; this row is at index 0.
			Rows.Add(new DB_MiscLinesRow("ID_1", "1", "1", "Starting", "Time to get rich! Tap the screen to mine your first bitcoins.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_2", "2", "0", "WB01_RoomPack", "Arcade Room Pack", ""));
			Rows.Add(new DB_MiscLinesRow("ID_3", "3", "0", "WB01_BundleBought", "My own arcade! Best purchase ever!", ""));
			// A composite format string. If it is passed to string.Format, {0} and {1} take the
			// first two arguments; fewer than two arguments throws a FormatException, while extra
			// arguments are ignored. Three rows share this type.
			Rows.Add(new DB_MiscLinesRow("ID_4", "4", "0", "LocalNotification", "Your investments made {0} bitcoins while you were away for {1} hours!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_5", "5", "0", "LocalNotification", "{0} bitcoins are waiting for you after {1} hours. Come collect!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_6", "6", "0", "LocalNotification", "Hey miner! {0} bitcoins piled up in {1} hours.", ""));
			// Eight Idle rows (numbers 7 to 14) are followed by six ClickChar rows (15 to 20), all
			// with era "0".
			Rows.Add(new DB_MiscLinesRow("ID_7", "7", "0", "Idle", "I wonder what a bitcoin tastes like.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_8", "8", "0", "Idle", "Tap, tap, tap. That's the sound of money.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_9", "9", "0", "Idle", "Should I invest in something new?", ""));
			Rows.Add(new DB_MiscLinesRow("ID_10", "10", "0", "Idle", "My fingers are getting really strong.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_11", "11", "0", "Idle", "One day I'll own everything. One tap at a time.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_12", "12", "0", "Idle", "Is it lunchtime yet?", ""));
			Rows.Add(new DB_MiscLinesRow("ID_13", "13", "0", "Idle", "I should check my phone. Something new might be there.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_14", "14", "0", "Idle", "I really should upgrade my BitMiner.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_15", "15", "0", "ClickChar", "Hey! That tickles!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_16", "16", "0", "ClickChar", "Less poking, more mining!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_17", "17", "0", "ClickChar", "I'm busy making money here.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_18", "18", "0", "ClickChar", "Yes? Can I help you?", ""));
			Rows.Add(new DB_MiscLinesRow("ID_19", "19", "0", "ClickChar", "Careful, I'm counting!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_20", "20", "0", "ClickChar", "Ow! Watch the hair!", ""));
			// Per-era event lines come in blocks of six for each era: two CharGoodEvent, two
			// CharBadEvent and two CharTimeTravel. The blocks run from era 1 to era 4 in order,
			// numbers 21 to 44.
			Rows.Add(new DB_MiscLinesRow("ID_21", "21", "1", "CharGoodEvent", "Jackpot! Today's my lucky day!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_22", "22", "1", "CharGoodEvent", "Things are looking up!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_23", "23", "1", "CharBadEvent", "Oh no! Not today!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_24", "24", "1", "CharBadEvent", "Well, that's unfortunate.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_25", "25", "1", "CharTimeTravel", "Back to the good old present!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_26", "26", "1", "CharTimeTravel", "Ah, modern times. I missed the wi-fi.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_27", "27", "2", "CharGoodEvent", "Ooga booga! Good luck!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_28", "28", "2", "CharGoodEvent", "The spirits smile on me!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_29", "29", "2", "CharBadEvent", "Ugh. Bad rocks.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_30", "30", "2", "CharBadEvent", "A raptor ate my lunch!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_31", "31", "2", "CharTimeTravel", "Where am I? Why is everything made of rock?", ""));
			Rows.Add(new DB_MiscLinesRow("ID_32", "32", "2", "CharTimeTravel", "Dinosaurs! Real dinosaurs!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_33", "33", "3", "CharGoodEvent", "Excellent! Profit levels optimal!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_34", "34", "3", "CharGoodEvent", "My robot says this is good news.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_35", "35", "3", "CharBadEvent", "Error! Error! Bad luck detected!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_36", "36", "3", "CharBadEvent", "My hover board ran out of battery.", ""));
			Rows.Add(new DB_MiscLinesRow("ID_37", "37", "3", "CharTimeTravel", "Whoa, flying cars! Finally!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_38", "38", "3", "CharTimeTravel", "The future is so shiny!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_39", "39", "4", "CharGoodEvent", "Huzzah! Fortune favours the bold!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_40", "40", "4", "CharGoodEvent", "A treasure chest! For me!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_41", "41", "4", "CharBadEvent", "A goblin stole my coins!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_42", "42", "4", "CharBadEvent", "Curses! Literally, a curse!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_43", "43", "4", "CharTimeTravel", "Knights and dragons? Cool!", ""));
			Rows.Add(new DB_MiscLinesRow("ID_44", "44", "4", "CharTimeTravel", "Wait, is that a castle? With wi-fi?", ""));
			// Twelve EmailReward rows, three per era in era order, numbers 45 to 56; they are the
			// only rows with a non-empty sixth argument.
			Rows.Add(new DB_MiscLinesRow("ID_45", "45", "1", "EmailReward", "Your Bank", "We noticed a lot of activity on your account. Here's a small thank-you!"));
			Rows.Add(new DB_MiscLinesRow("ID_46", "46", "1", "EmailReward", "Mom", "So proud of you, sweetie! Here's a little something. Call more often!"));
			Rows.Add(new DB_MiscLinesRow("ID_47", "47", "1", "EmailReward", "Crypto Weekly", "Congratulations, you've been named Miner of the Week!"));
			Rows.Add(new DB_MiscLinesRow("ID_48", "48", "2", "EmailReward", "Tribal Elder", "Young one, the tribe thanks you. Take this gift of shiny rocks."));
			Rows.Add(new DB_MiscLinesRow("ID_49", "49", "2", "EmailReward", "Rock Mail", "You got rock! Rock very nice. Keep rock."));
			Rows.Add(new DB_MiscLinesRow("ID_50", "50", "2", "EmailReward", "Cave Neighbour", "Thanks for lending fire. Here gift."));
			Rows.Add(new DB_MiscLinesRow("ID_51", "51", "3", "EmailReward", "Galactic Bank AI", "Your account has been flagged as 'awesome'. Bonus attached."));
			Rows.Add(new DB_MiscLinesRow("ID_52", "52", "3", "EmailReward", "Future You", "Hi! It's me, you. Trust me, take this reward."));
			Rows.Add(new DB_MiscLinesRow("ID_53", "53", "3", "EmailReward", "Robo Pet Club", "Your robo pet won a beauty contest! Here's the prize."));
			Rows.Add(new DB_MiscLinesRow("ID_54", "54", "4", "EmailReward", "The King", "By royal decree, you are granted this reward. Don't spend it all on potions."));
			Rows.Add(new DB_MiscLinesRow("ID_55", "55", "4", "EmailReward", "Wizard Guild", "Your enchantment fees are waived this moon. Enjoy this bonus!"));
			// Last row, index 55, so Rows.Count is 56 once the constructor returns.
			Rows.Add(new DB_MiscLinesRow("ID_56", "56", "4", "EmailReward", "Friendly Goblin", "Me found these coins. Me give to you. Me nice goblin."));
		}
		/// <summary>
		/// Public and not readonly; it is shared by every caller of Instance and keeps rows in Add
		/// order.
		/// </summary>
		public List<DB_MiscLinesRow> Rows = new List<DB_MiscLinesRow>();

		/// <summary>
		/// A nested holder with an explicit static constructor, so the single instance is created
		/// once, on the first read of Instance.
		/// </summary>
		private class NestedDB_MiscLines
		{
			static NestedDB_MiscLines() { }

			internal static readonly DB_MiscLines instance = new DB_MiscLines();

		}

	}
}
