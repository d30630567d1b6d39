/*
 * Holds 33 headline rows, each with a number, an era value and a room value. The table is built
 * once and handed out through the static Instance property, with the same lazy, single-instance
 * holder used by the other tables. Rows are added grouped by era and then by room, with two
 * headlines per room, except era 1 room 5, which has one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Headlines per era and room (the room number GameDB gives Room items, in sheet order).
	/// </summary>
	public sealed class DB_NewsTicker : IGoogle2uDB
	{
		public static DB_NewsTicker Instance 
		{ 
			get 
			{ 
				return NestedDB_NewsTicker.instance; 
			} 
		}

		/// <summary>
		/// Field initializers run before this body, so Rows is an empty list when the first Add
		/// runs.
		/// </summary>
		private DB_NewsTicker()
		{
			// Arguments: key ("ID_" plus the number), number from 1 to 33 in Add order, era from 1
			// to 4, room, and headline text. A row's index equals its number minus 1, so this row
			// is at index 0.
			Rows.Add(new DB_NewsTickerRow("ID_1", "1", "1", "1", "Local miner starts small, dreams big"));
			Rows.Add(new DB_NewsTickerRow("ID_2", "2", "1", "1", "Starter homes now come with extra outlets for mining rigs"));
			Rows.Add(new DB_NewsTickerRow("ID_3", "3", "1", "2", "Studio apartments declared perfect for mining, too small for anything else"));
			Rows.Add(new DB_NewsTickerRow("ID_4", "4", "1", "2", "Landlord puzzled by tenant's humming computer"));
			Rows.Add(new DB_NewsTickerRow("ID_5", "5", "1", "3", "Suburban lawns left unmowed as owners keep tapping"));
			Rows.Add(new DB_NewsTickerRow("ID_6", "6", "1", "3", "Neighbourhood watch reports suspicious tapping noises"));
			Rows.Add(new DB_NewsTickerRow("ID_7", "7", "1", "4", "Downtown real estate prices soar after miner moves in"));
			Rows.Add(new DB_NewsTickerRow("ID_8", "8", "1", "4", "Penthouse window cleaners now tipped in bitcoin"));
			// Era 1 is the only era with a room value of 5, and that room has a single headline,
			// so era 1 has 9 rows while eras 2, 3 and 4 have 8 each.
			Rows.Add(new DB_NewsTickerRow("ID_9", "9", "1", "5", "High score at local arcade held by mysterious miner"));
			// Era 2 starts at number 10, index 9; eras 3 and 4 start at numbers 18 and 26.
			Rows.Add(new DB_NewsTickerRow("ID_10", "10", "2", "1", "Cave prices rise as more tribes take up mining"));
			Rows.Add(new DB_NewsTickerRow("ID_11", "11", "2", "1", "Shaman predicts great round coins in your future"));
			Rows.Add(new DB_NewsTickerRow("ID_12", "12", "2", "2", "Riverside caves now come with free fish"));
			Rows.Add(new DB_NewsTickerRow("ID_13", "13", "2", "2", "Flooding concerns at riverside cave; owner unbothered"));
			Rows.Add(new DB_NewsTickerRow("ID_14", "14", "2", "3", "Mammoth bone huts trend as tribes move out of caves"));
			Rows.Add(new DB_NewsTickerRow("ID_15", "15", "2", "3", "Mammoths protest bone hut trend"));
			Rows.Add(new DB_NewsTickerRow("ID_16", "16", "2", "4", "Treetop living: safe from raptors, not from squirrels"));
			Rows.Add(new DB_NewsTickerRow("ID_17", "17", "2", "4", "Treetop estates get new rope ladder elevators"));
			Rows.Add(new DB_NewsTickerRow("ID_18", "18", "3", "1", "Starter shelters upgraded with free holo-wallpaper"));
			Rows.Add(new DB_NewsTickerRow("ID_19", "19", "3", "1", "Shelter residents report excellent wi-fi, no windows"));
			Rows.Add(new DB_NewsTickerRow("ID_20", "20", "3", "2", "Capsule pods: small on the outside, smaller on the inside"));
			Rows.Add(new DB_NewsTickerRow("ID_21", "21", "3", "2", "Capsule pod owners report cozy, efficient mining"));
			Rows.Add(new DB_NewsTickerRow("ID_22", "22", "3", "3", "Sky condos float above traffic jams"));
			Rows.Add(new DB_NewsTickerRow("ID_23", "23", "3", "3", "Clouds rezoned for residential use"));
			Rows.Add(new DB_NewsTickerRow("ID_24", "24", "3", "4", "Asteroid estates offer the ultimate gated community"));
			Rows.Add(new DB_NewsTickerRow("ID_25", "25", "3", "4", "Asteroid commuters report zero traffic"));
			Rows.Add(new DB_NewsTickerRow("ID_26", "26", "4", "1", "Humble huts now taxed at one chicken a year"));
			Rows.Add(new DB_NewsTickerRow("ID_27", "27", "4", "1", "Peasant miners strike it rich, buy more chickens"));
			Rows.Add(new DB_NewsTickerRow("ID_28", "28", "4", "2", "Village inn fills up with travelling miners"));
			Rows.Add(new DB_NewsTickerRow("ID_29", "29", "4", "2", "Innkeeper serves first bitcoin-only breakfast"));
			Rows.Add(new DB_NewsTickerRow("ID_30", "30", "4", "3", "Wizard tower stairs declared a workout"));
			Rows.Add(new DB_NewsTickerRow("ID_31", "31", "4", "3", "Wizard tower rooms rented to non-wizards for the first time"));
			Rows.Add(new DB_NewsTickerRow("ID_32", "32", "4", "4", "Beanstalk heights: best view in the kingdom"));
			// Last row, index 32, so Rows.Count is 33.
			Rows.Add(new DB_NewsTickerRow("ID_33", "33", "4", "4", "Giant complains about noisy new neighbour"));
		}
		/// <summary>
		/// Public, not readonly and shared by every caller of Instance.
		/// </summary>
		public List<DB_NewsTickerRow> Rows = new List<DB_NewsTickerRow>();

		private class NestedDB_NewsTicker
		{
			static NestedDB_NewsTicker() { }

			/// <summary>
			/// Created once, when the nested type is first used, because the explicit static
			/// constructor above delays its initialisation until then.
			/// </summary>
			internal static readonly DB_NewsTicker instance = new DB_NewsTicker();

		}

	}
}
