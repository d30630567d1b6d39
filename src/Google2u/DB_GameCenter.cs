/*
 * Holds a fixed in-memory table of 37 leaderboard and achievement rows and hands them out through
 * one lazily built shared instance. The private constructor fills Rows in the same order as the
 * rowIds enum, so a member's ordinal is its list index, and every lookup relies on that match,
 * whether it takes an enum value or a name parsed into one. The rows are built only when Instance
 * is first read, through the nested holder class. A lookup by an unknown row name is logged to the
 * Unity console and yields null rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Sealed, with a private constructor, so the one instance is the one Instance returns.
	/// </summary>
	public sealed class DB_GameCenter : IGoogle2uDB
	{
		/// <summary>
		/// Each member's ordinal is the index of its row in Rows, from 0 for ID_1 to 36 for ID_37.
		/// Adding, removing or reordering a member without the same change to the constructor's Add
		/// calls and to rowNames shifts every lookup after it.
		/// </summary>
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
			ID_36,
			ID_37
		}

		/// <summary>
		/// The first read builds the table through the nested class's static field, and later reads
		/// return the same object.
		/// </summary>
		public static DB_GameCenter Instance 
		{ 
			get 
			{ 
				return NestedDB_GameCenter.instance; 
			} 
		}

		/// <summary>
		/// Resolves a row by enum member name: "ID_3" parses to ordinal 2 and returns Rows[2], the
		/// row built for "ID_3". Enum.Parse is case-sensitive here and also accepts a numeric
		/// string, so "5" yields ordinal 5, the ID_6 row. A null or unknown name raises an
		/// ArgumentException or a subtype of it, which is logged, and null is returned.
		/// </summary>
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

		/// <summary>
		/// Returns the row at the member's ordinal as the interface type. GetRow does the same
		/// lookup but returns the concrete row type.
		/// </summary>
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

		/// <summary>
		/// Typed counterpart of GetGenRow(rowIds), for callers that need the row's public fields
		/// rather than string access through IGoogle2uRow.
		/// </summary>
		public DB_GameCenterRow GetRow(rowIds in_RowID)
		{
			DB_GameCenterRow retval = null;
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

		/// <summary>
		/// Typed counterpart of GetGenRow(string), with the same parsing rules and the same null
		/// result when the name is not a rowIds member.
		/// </summary>
		public DB_GameCenterRow GetRow(string in_RowString)
		{
			DB_GameCenterRow retval = null;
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

		/// <summary>
		/// Runs once, from the nested holder's static initializer. Rows is already an empty list
		/// here, because field initializers run before the constructor body even though the
		/// declaration appears below. Each row's first argument repeats its enum member name, and
		/// DB_GameCenterRow does not store it.
		/// </summary>
		private DB_GameCenter()
		{
			// After the key, the arguments are, in order: ID, era, type id, kind (Leaderboard or
			// Achievement), display name, description, leaderboard suffix, leaderboard format,
			// points, and three store identifiers. Numeric columns arrive as text and are parsed
			// by the row constructor.
			Rows.Add(new DB_GameCenterRow("ID_1", "1", "1", "BoxesAllTime", "Leaderboard", "Boxes Opened All-time", "", "Boxes", "Integer", "0", "com.zalmevel.bitcoin.l.boxes", "PLAY_GAMES_ID_01", ""));
			Rows.Add(new DB_GameCenterRow("ID_2", "2", "1", "Resets25", "Leaderboard", "Reinvests (Modern)", "", "Reinvests", "Integer", "0", "com.zalmevel.bitcoin.l.resets", "PLAY_GAMES_ID_02", ""));
			Rows.Add(new DB_GameCenterRow("ID_3", "3", "1", "MiningAllTime", "Leaderboard", "Mining Taps All-time", "", "Taps", "Integer", "0", "com.zalmevel.bitcoin.l.mining", "PLAY_GAMES_ID_03", ""));
			Rows.Add(new DB_GameCenterRow("ID_4", "4", "0", "TAPFAST", "Achievement", "Twitchy McSpeedtapper", "Tap Really Fast!", "", "", "5", "com.zalmevel.bitcoin.a.tapfast", "PLAY_GAMES_ID_04", ""));
			Rows.Add(new DB_GameCenterRow("ID_5", "5", "999", "MAXUPGR", "Achievement", "Impeccable Portfolio", "Upgrade All Investments to Offline Level 5", "", "", "10", "com.zalmevel.bitcoin.a.maxupgr", "PLAY_GAMES_ID_05", ""));
			Rows.Add(new DB_GameCenterRow("ID_6", "6", "1", "MAXBAL", "Achievement", "Broke the Game", "Reach a Bitcoin Balance of 1 Bb", "", "", "10", "com.zalmevel.bitcoin.a.maxbal", "PLAY_GAMES_ID_06", ""));
			Rows.Add(new DB_GameCenterRow("ID_7", "7", "1", "MOVEDT", "Achievement", "You'd Tap That", "Move Downtown with No Investments", "", "", "20", "com.zalmevel.bitcoin.a.movedt", "PLAY_GAMES_ID_07", ""));
			Rows.Add(new DB_GameCenterRow("ID_8", "8", "1", "ULESS50", "Achievement", "Bitcoin Bourgeoisie", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps", "", "", "20", "com.zalmevel.bitcoin.a.uless50", "PLAY_GAMES_ID_08", ""));
			Rows.Add(new DB_GameCenterRow("ID_9", "9", "1", "STARTER", "Achievement", "Keepin' It Real", "Reach BitMiner v.25.0 While Never Leaving Your Starter House", "", "", "20", "com.zalmevel.bitcoin.a.starter", "PLAY_GAMES_ID_09", ""));
			Rows.Add(new DB_GameCenterRow("ID_10", "10", "1", "TasksCompleted", "Leaderboard", "Tasks Completed (Modern)", "", "Tasks", "Integer", "0", "com.zalmevel.bitcoin.l.tasks", "PLAY_GAMES_ID_10", ""));
			// Rows are not unique by type id or store identifier. This row repeats ID_1's type id
			// and both store identifiers with a different era, as ID_13, ID_20, ID_22, ID_29 and
			// ID_31 do for their counterparts, so a search by identifier can match several rows.
			Rows.Add(new DB_GameCenterRow("ID_11", "11", "2", "BoxesAllTime", "Leaderboard", "Boxes Opened All-time", "", "Boxes", "Integer", "0", "com.zalmevel.bitcoin.l.boxes", "PLAY_GAMES_ID_01", ""));
			Rows.Add(new DB_GameCenterRow("ID_12", "12", "2", "Resets25", "Leaderboard", "Reinvests (Prehistoric)", "", "Reinvests", "Integer", "0", "com.zalmevel.bitcoin.l.resets2", "PLAY_GAMES_ID_11", ""));
			Rows.Add(new DB_GameCenterRow("ID_13", "13", "2", "MiningAllTime", "Leaderboard", "Mining Taps All-time", "", "Taps", "Integer", "0", "com.zalmevel.bitcoin.l.mining", "PLAY_GAMES_ID_03", ""));
			Rows.Add(new DB_GameCenterRow("ID_14", "14", "2", "TasksCompleted", "Leaderboard", "Tasks Completed (Prehistoric)", "", "Tasks", "Integer", "0", "com.zalmevel.bitcoin.l.tasks2", "PLAY_GAMES_ID_12", ""));
			Rows.Add(new DB_GameCenterRow("ID_15", "15", "999", "MAXUPGR", "Achievement", "Miocene Moneybags", "Upgrade All Investments to Offline Level 5 (Prehistoric)", "", "", "10", "com.zalmevel.bitcoin.a.maxupgr2", "PLAY_GAMES_ID_13", ""));
			Rows.Add(new DB_GameCenterRow("ID_16", "16", "2", "MAXBAL", "Achievement", "It's the Vault's Fault", "Reach a Bitcoin Balance of 10 Bb (Prehistoric)", "", "", "10", "com.zalmevel.bitcoin.a.maxbal2", "PLAY_GAMES_ID_14", ""));
			Rows.Add(new DB_GameCenterRow("ID_17", "17", "2", "MOVEDT", "Achievement", "Branch Hopper", "Move to Treetop Estates with No Investments", "", "", "20", "com.zalmevel.bitcoin.a.movedt2", "PLAY_GAMES_ID_15", ""));
			Rows.Add(new DB_GameCenterRow("ID_18", "18", "2", "ULESS50", "Achievement", "Clever Capitalist", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps (Prehistoric)", "", "", "20", "com.zalmevel.bitcoin.a.uless2", "PLAY_GAMES_ID_16", ""));
			Rows.Add(new DB_GameCenterRow("ID_19", "19", "2", "STARTER", "Achievement", "Humble Conquerings", "Reach BitMiner v.25.0 While Never Leaving Your Starting Cave", "", "", "20", "com.zalmevel.bitcoin.a.starter2", "PLAY_GAMES_ID_17", ""));
			Rows.Add(new DB_GameCenterRow("ID_20", "20", "3", "BoxesAllTime", "Leaderboard", "Boxes Opened All-time", "", "Boxes", "Integer", "0", "com.zalmevel.bitcoin.l.boxes", "PLAY_GAMES_ID_01", ""));
			Rows.Add(new DB_GameCenterRow("ID_21", "21", "3", "Resets25", "Leaderboard", "Reinvests (Futuretopia)", "", "Reinvests", "Integer", "0", "com.zalmevel.bitcoin.l.resets3", "PLAY_GAMES_ID_18", ""));
			Rows.Add(new DB_GameCenterRow("ID_22", "22", "3", "MiningAllTime", "Leaderboard", "Mining Taps All-time", "", "Taps", "Integer", "0", "com.zalmevel.bitcoin.l.mining", "PLAY_GAMES_ID_03", ""));
			Rows.Add(new DB_GameCenterRow("ID_23", "23", "3", "TasksCompleted", "Leaderboard", "Tasks Completed (Futuretopia)", "", "Tasks", "Integer", "0", "com.zalmevel.bitcoin.l.tasks3", "PLAY_GAMES_ID_19", ""));
			Rows.Add(new DB_GameCenterRow("ID_24", "24", "3", "MAXUPGR", "Achievement", "Futuristic Financier", "Upgrade All Investments to Offline Level 5 (Futuretopia)", "", "", "10", "com.zalmevel.bitcoin.a.maxupgr3", "PLAY_GAMES_ID_20", ""));
			Rows.Add(new DB_GameCenterRow("ID_25", "25", "3", "MAXBAL", "Achievement", "Y3K Attacks", "Reach a Bitcoin Balance of 10 Bb (Futuretopia)", "", "", "10", "com.zalmevel.bitcoin.a.maxbal3", "PLAY_GAMES_ID_21", ""));
			Rows.Add(new DB_GameCenterRow("ID_26", "26", "3", "MOVEDT", "Achievement", "The Hard Way", "Move to Asteroid Estate with No Investments (Futuretopia)", "", "", "20", "com.zalmevel.bitcoin.a.movedt3", "PLAY_GAMES_ID_22", ""));
			Rows.Add(new DB_GameCenterRow("ID_27", "27", "3", "ULESS50", "Achievement", "Automated Riches", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps (Futuretopia)", "", "", "20", "com.zalmevel.bitcoin.a.uless3", "PLAY_GAMES_ID_23", ""));
			Rows.Add(new DB_GameCenterRow("ID_28", "28", "3", "STARTER", "Achievement", "Home $weet Home", "Reach BitMiner v.25.0 While Never Leaving Your Starting Shelter (Futuretopia)", "", "", "20", "com.zalmevel.bitcoin.a.starter3", "PLAY_GAMES_ID_24", ""));
			Rows.Add(new DB_GameCenterRow("ID_29", "29", "4", "BoxesAllTime", "Leaderboard", "Boxes Opened All-time", "", "Boxes", "Integer", "0", "com.zalmevel.bitcoin.l.boxes", "PLAY_GAMES_ID_01", ""));
			Rows.Add(new DB_GameCenterRow("ID_30", "30", "4", "Resets25", "Leaderboard", "Reinvests (Dungeons & Bitcoins)", "", "Reinvests", "Integer", "0", "com.zalmevel.bitcoin.l.resets4", "PLAY_GAMES_ID_25", ""));
			Rows.Add(new DB_GameCenterRow("ID_31", "31", "4", "MiningAllTime", "Leaderboard", "Mining Taps All-time", "", "Taps", "Integer", "0", "com.zalmevel.bitcoin.l.mining", "PLAY_GAMES_ID_03", ""));
			Rows.Add(new DB_GameCenterRow("ID_32", "32", "4", "TasksCompleted", "Leaderboard", "Tasks Completed (Dungeons & Bitcoins)", "", "Tasks", "Integer", "0", "com.zalmevel.bitcoin.l.tasks4", "PLAY_GAMES_ID_26", ""));
			Rows.Add(new DB_GameCenterRow("ID_33", "33", "4", "MAXUPGR", "Achievement", "Treasurer's Fantasy", "Upgrade All Investments to Offline Level 5 (Dungeons & Bitcoins)", "", "", "10", "com.zalmevel.bitcoin.a.maxupgr4", "PLAY_GAMES_ID_27", ""));
			Rows.Add(new DB_GameCenterRow("ID_34", "34", "4", "MAXBAL", "Achievement", "Coffers are Full", "Reach a Bitcoin Balance of 20 Bb (Dungeons & Bitcoins)", "", "", "10", "com.zalmevel.bitcoin.a.maxbal4", "PLAY_GAMES_ID_28", ""));
			Rows.Add(new DB_GameCenterRow("ID_35", "35", "4", "MOVEDT", "Achievement", "Golden Grind", "Move to Royal Beanstalk Heights with No Investments (Dungeons & Bitcoins)", "", "", "20", "com.zalmevel.bitcoin.a.movedt4", "PLAY_GAMES_ID_29", ""));
			Rows.Add(new DB_GameCenterRow("ID_36", "36", "4", "ULESS50", "Achievement", "Power Levelling", "Upgrade to BitMiner v.25.0 with Less than 100 Mining Taps (Dungeons & Bitcoins)", "", "", "20", "com.zalmevel.bitcoin.a.uless4", "PLAY_GAMES_ID_30", ""));
			Rows.Add(new DB_GameCenterRow("ID_37", "37", "4", "STARTER", "Achievement", "Princely Pauper", "Reach BitMiner v.25.0 While Never Leaving Your Starting Hut (Dungeons & Bitcoins)", "", "", "20", "com.zalmevel.bitcoin.a.starter4", "PLAY_GAMES_ID_31", ""));
		}
		/// <summary>
		/// Lists the enum member names in ordinal order, so rowNames[i] names Rows[i]. It is
		/// written out separately from rowIds and has to be kept in step with it.
		/// </summary>
		public string[] rowNames = new string[] { "ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10","ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20","ID_21","ID_22","ID_23","ID_24","ID_25","ID_26","ID_27","ID_28","ID_29","ID_30","ID_31","ID_32","ID_33","ID_34","ID_35","ID_36","ID_37" };
		/// <summary>
		/// Filled only by the constructor, and the order of its 37 entries is what makes ordinal
		/// indexing valid. It is a public, mutable list, so any insertion or removal elsewhere
		/// moves later rows away from their enum values.
		/// </summary>
		public List<DB_GameCenterRow> Rows = new List<DB_GameCenterRow>();

		/// <summary>
		/// Exists only to own the single instance, so that the instance is created when Instance is
		/// first read rather than when DB_GameCenter itself is first touched.
		/// </summary>
		private class NestedDB_GameCenter
		{
			/// <summary>
			/// An explicit static constructor keeps the runtime from marking the type
			/// beforefieldinit. The instance field is therefore initialized no earlier than the
			/// first access to this class.
			/// </summary>
			static NestedDB_GameCenter() { }

			/// <summary>
			/// Created by the type initializer, which the runtime runs at most once, even when
			/// several threads read it first at the same time.
			/// </summary>
			internal static readonly DB_GameCenter instance = new DB_GameCenter();

		}

	}
}
