/*
 * Holds the store's product table as DB_IAPRow objects built from fixed strings, one row for each
 * IAPsku member other than none, 25 in all. One shared DB_IAP is built the first time Instance is
 * read. Its constructor adds every row before that instance is handed out, so callers always see
 * the full Rows list. Each row's values are given as text, with the fourth value naming the IAPsku
 * member.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// Sealed, with a private constructor, so Instance is the only way to get a DB_IAP.
	/// </summary>
	public sealed class DB_IAP : IGoogle2uDB
	{
		/// <summary>
		/// Rows follow the ID column, not the IAPsku order. For example, Sku_Hb150 is the eleventh
		/// row but the second member after none, so a row's list index is not its IAPsku value.
		/// </summary>
		public List<DB_IAPRow> Rows = new List<DB_IAPRow>();
		
		/// <summary>
		/// Runs once, from NestedDB_IAP's field initializer, and fills Rows in ID order from ID_1
		/// to ID_25.
		/// </summary>
		private DB_IAP()
	{
		// Each call passes the ID text, its number, a True or False flag, the IAPsku name, a
		// title, a description, a price, an amount, the store product ID and two empty strings.
		Rows.Add(new DB_IAPRow("ID_1", "1", "True", "Sku_Hb50", "50 Hyperbits", "50 Hyperbits", "1.99", "50", "com.zalmevel.bitcoin.hyperbits1", "", ""));
		Rows.Add(new DB_IAPRow("ID_2", "2", "True", "Sku_Hb250", "250 Hyperbits", "250 Hyperbits", "7.99", "250", "com.zalmevel.bitcoin.hyperbits2", "", ""));
		Rows.Add(new DB_IAPRow("ID_3", "3", "True", "Sku_Hb1000", "1000 Hyperbits", "1000 Hyperbits", "24.99", "1000", "com.zalmevel.bitcoin.hyperbits3", "", ""));
		Rows.Add(new DB_IAPRow("ID_4", "4", "True", "Sku_PremiumSpin", "Premium Spin", "Premium Spin at Casino", "0.99", "0", "com.zalmevel.bitcoin.spin", "", ""));
		// The per-second figures in these Auto-Miner descriptions match the GameVars defaults
		// IAP_AutoTapSpeed1 to IAP_AutoTapSpeed6. The text is fixed here, so it does not follow a
		// changed GameVars value.
		Rows.Add(new DB_IAPRow("ID_5", "5", "False", "Sku_AutoMiner1", "Auto-Miner 1.0", "Hold Finger to Auto-Tap (15/sec)", "1.99", "0", "com.zalmevel.bitcoin.miner1", "", ""));
		Rows.Add(new DB_IAPRow("ID_6", "6", "False", "Sku_AutoMiner2", "Auto-Miner 2.0", "Hold Finger to Auto-Tap (30/sec)", "3.99", "0", "com.zalmevel.bitcoin.miner2", "", ""));
		Rows.Add(new DB_IAPRow("ID_7", "7", "False", "Sku_AutoMiner3", "Auto-Miner 3.0", "Hold Finger to Auto-Tap (50/sec)", "3.99", "0", "com.zalmevel.bitcoin.miner3", "", ""));
		Rows.Add(new DB_IAPRow("ID_8", "8", "False", "Sku_CoinDoubler", "Coin Doubler", "Double Coin Earning Forever", "9.99", "0", "com.zalmevel.bitcoin.doubler1", "", ""));
		Rows.Add(new DB_IAPRow("ID_9", "9", "False", "Sku_HbDoubler", "Hyperbit Doubler", "Double Box Hyperbits to 50/day Forever", "9.99", "0", "com.zalmevel.bitcoin.doubler2", "", ""));
		Rows.Add(new DB_IAPRow("ID_10", "10", "False", "Sku_Cat", "Cat", "Adopt a Cat", "0.99", "0", "com.zalmevel.bitcoin.cat", "", ""));
		Rows.Add(new DB_IAPRow("ID_11", "11", "True", "Sku_Hb150", "150 Hyperbits", "150 Hyperbits", "4.99", "150", "com.zalmevel.bitcoin.hyperbits4", "", ""));
		Rows.Add(new DB_IAPRow("ID_12", "12", "True", "Sku_Hb500", "500 Hyperbits", "500 Hyperbits", "13.99", "500", "com.zalmevel.bitcoin.hyperbits5", "", ""));
		Rows.Add(new DB_IAPRow("ID_13", "13", "False", "Sku_AutoMiner4", "Auto-Miner 4.0", "Hold Finger to Auto-Tap (75/sec)", "4.99", "0", "com.zalmevel.bitcoin.miner4", "", ""));
		Rows.Add(new DB_IAPRow("ID_14", "14", "True", "Sku_Hb2200", "2200 Hyperbits", "2200 Hyperbits", "49.99", "2250", "com.zalmevel.bitcoin.hyperbits6", "", ""));
		Rows.Add(new DB_IAPRow("ID_15", "15", "True", "Sku_Hb5000", "5000 Hyperbits", "5000 Hyperbits", "99.99", "5000", "com.zalmevel.bitcoin.hyperbits7", "", ""));
		Rows.Add(new DB_IAPRow("ID_16", "16", "True", "Sku_Hb350", "350 Hyperbits", "350 Hyperbits", "9.99", "350", "com.zalmevel.bitcoin.hyperbits8", "", ""));
		Rows.Add(new DB_IAPRow("ID_17", "17", "False", "Sku_AutoMiner5", "Auto-Miner 5.0", "Hold Finger to Auto-Tap (100/sec)", "5.99", "0", "com.zalmevel.bitcoin.miner5", "", ""));
		Rows.Add(new DB_IAPRow("ID_18", "18", "False", "Sku_AutoMiner6", "Auto-Miner 6.0", "Hold Finger to Auto-Tap (150/sec)", "7.99", "0", "com.zalmevel.bitcoin.miner6", "", ""));
		Rows.Add(new DB_IAPRow("ID_19", "19", "False", "Sku_CoinDoubler2", "Coin Doubler 2.0", "Quadruple Coin Earning Forever", "19.99", "0", "com.zalmevel.bitcoin.doubler3", "", ""));
		Rows.Add(new DB_IAPRow("ID_20", "20", "False", "Sku_CardMaster", "Card Master", "Doubles Card Effects Forever", "4.99", "0", "com.zalmevel.bitcoin.cardmaster", "", ""));
		// OfflinePerm1 to OfflinePerm4 follow the GameEra order, from Modern to DungeonsBitcoins.
		Rows.Add(new DB_IAPRow("ID_21", "21", "False", "Sku_OfflinePerm1", "Offline Permanent (Modern)", "Offline Investment Levels Never Reset in Modern", "4.99", "0", "com.zalmevel.bitcoin.offline1", "", ""));
		Rows.Add(new DB_IAPRow("ID_22", "22", "False", "Sku_OfflinePerm2", "Offline Permanent (Prehistoric)", "Offline Investment Levels Never Reset in Prehistoric", "4.99", "0", "com.zalmevel.bitcoin.offline2", "", ""));
		Rows.Add(new DB_IAPRow("ID_23", "23", "False", "Sku_OfflinePerm3", "Offline Permanent (Futuretopia)", "Offline Investment Levels Never Reset in Futuretopia", "4.99", "0", "com.zalmevel.bitcoin.offline3", "", ""));
		Rows.Add(new DB_IAPRow("ID_24", "24", "False", "Sku_OfflinePerm4", "Offline Permanent (Dungeons & Bitcoins)", "Offline Investment Levels Never Reset in Dungeons & Bitcoins", "4.99", "0", "com.zalmevel.bitcoin.offline4", "", ""));
		Rows.Add(new DB_IAPRow("ID_25", "25", "False", "Sku_WelcomeBundle1", "Welcome Bundle", "Arcade Room Pack, Winky, 150 Hyperbits and Auto-Miner 1.0", "2.99", "0", "com.zalmevel.bitcoin.bundle1", "", ""));
	}
	
	public static DB_IAP Instance {
		get{ return NestedDB_IAP.instance; }
	}

	/// <summary>
	/// C# runs a nested class's static initializer only when that class is first used. The DB_IAP
	/// is therefore built on the first read of Instance, and the runtime builds it only once, even
	/// when threads race.
	/// </summary>
	private class NestedDB_IAP 
	{
		internal static readonly DB_IAP instance = new DB_IAP();
	}
	}
}
