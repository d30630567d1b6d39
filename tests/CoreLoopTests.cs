using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The core loop: holding to auto-tap, passive income, investments and their offline
	/// levels, the miner software, room items and the auto-miner.</summary>
	public class CoreLoopTests
	{
		// ---- Hold to auto-tap ----

		[Fact]
		public void HoldingMinesByItselfOnlyWithTheTurboMiner()
		{
			using (var game = new Game().FirstPlay())
			{
				BigInteger before = game.BTC;
				// Hold presses, waits, releases, then waits 2 more seconds so coins spawned late
				// are counted.
				Hold(game, 3);
				Assert.Equal(before + 1, game.BTC);	// a plain hold is one tap

				// Grants 15 hyperbits through the debug path before the TurboMiner is clicked in
				// the Supercharge store; closing the phone and waiting lets it take effect before
				// the second hold.
				game.Do("send PanelMain.HyperbitChange Debug 15");
				game.OpenApp("StoreSupercharge");
				game.Do("send " + Game.Ref(game.Get<List<MenuItemStoreSupercharge>>("AppSupercharge.lMenuItems").First(mi => mi.type == StoreSuperchargeItem.TurboMiner)) + ".Clicked",
					"wait 1", "send SmartPhone.ClosePhone", "wait 2");
				before = game.BTC;
				Hold(game, 3);
				// A 3-second hold at 11 taps a second after the first half second gives about 2.5
				// × 11 ≈ 27 coins; the range leaves slack on both sides.
				Assert.InRange(game.BTC - before, 20, 40);	// 11 taps a second after the first half second
			}
		}

		// ---- Passive income ----

		[Fact]
		public void AnInvestmentEarnsCoinsEverySecond()
		{
			using (var game = new Game().FirstPlay())
			{
				// BuyLotteryTicket mines 50 coins and spends them on the first investment, the
				// only income source afterwards.
				BuyLotteryTicket(game);
				game.Do("send SmartPhone.ClosePhone", "wait 2");
				BigInteger before = game.BTC;
				game.Do("wait 10");
				// 10 seconds at 4 per second is 40; the range allows about one second either way.
				Assert.InRange(game.BTC - before, 36, 44);	// 4 per second
				Assert.Equal("4 / second", game.Get("PanelMain._LabelSpeed.text"));
			}
		}

		// ---- Buy an investment ----

		[Fact]
		public void BuyingAnInvestmentSpendsCoinsAndRaisesItsPrice()
		{
			using (var game = new Game().FirstPlay())
			{
				// 60 taps cover the 50-coin price with coins to spare, so the exact cost can be
				// checked.
				game.Mine(60);
				game.OpenApp("Investments");
				InvestmentEntry ie = GameDB.Instance._dbInvestments[0];
				BigInteger before = game.BTC;
				game.Do("send " + Game.Ref(ie.menuItem) + ".Clicked");
				Assert.Equal(1, ie.qty);
				Assert.Equal(before - 50, game.BTC);
				// One purchase raises the price from 50 to 57, and the menu item's label shows the
				// new price.
				Assert.Equal(57, (int)ie.price);
				Assert.Equal("57", ie.menuItem.Price.text);
				Assert.Contains("4/sec", ie.menuItem.Name.text);
				// Restart quits and reloads on the same folder, so the quantity read afterwards
				// comes from the save, not memory.
				game.Restart();
				game.Do("wait 1");
				MySettings.dbID = ie.rowID;
				Assert.Equal(1, MySettings.Load(SaveKeys.DBInvestmentQty, 0));
				Assert.Equal(1, GameDB.Instance._dbInvestments[0].qty);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void WithoutEnoughCoinsNoInvestmentIsBought()
		{
			using (var game = new Game().FirstPlay())
			{
				// 10 taps are fewer than the 50 coins the first investment costs, so the click
				// must spend nothing.
				game.Mine(10);
				game.OpenApp("Investments");
				BigInteger before = game.BTC;
				game.Do("send " + Game.Ref(AppInvestments.Instance.menuItems[0]) + ".Clicked", "wait 1");
				Assert.Equal(0, GameDB.Instance._dbInvestments[0].qty);
				Assert.Equal(before, game.BTC);
			}
		}

		// ---- Offline level ----

		[Fact]
		public void UpgradingAnOfflineLevelSpendsHyperbits()
		{
			using (var game = new Game().FirstPlay())
			{
				InvestmentEntry ie = GameDB.Instance._dbInvestments[0];
				game.Do("send PanelMain.HyperbitChange Debug 10");
				// The balance is taken before the upgrade and compared with upgradeCost after, so
				// the check holds whatever cost the entry sets.
				long hb = game.Hb;
				UpgradeOffline(game, ie);
				Assert.Equal(1, ie.offlineLevel);
				Assert.Equal(hb - ie.upgradeCost, game.Hb);
				MySettings.dbID = ie.rowID;
				Assert.Equal(1, MySettings.Load(SaveKeys.DBInvestmentOfflineLevel, 0));
			}
		}

		[Fact]
		public void WithoutEnoughHyperbitsTheOfflineLevelStays()
		{
			using (var game = new Game().FirstPlay())
			{
				InvestmentEntry ie = GameDB.Instance._dbInvestments[1];	// costs 2; a new player has 1
				UpgradeOffline(game, ie);
				Assert.Equal(0, ie.offlineLevel);
				Assert.Equal(1, game.Hb);
				Assert.Contains("more hyperbits", game.PopupText);
			}
		}

		// ---- Offline earnings permanent ----

		[Fact]
		public void OfflineEarningsStayUnpermanentWhenDeclined()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Do("send AppInvestments.Click_FullView_MakePerm", "wait 1");
				Assert.Equal("BUY OFFLINE PERMANENT", game.PopupTitle);
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				AssertDeclined(game);
				// A default of false here passes when nothing was saved, so the in-memory flag on
				// the next line is checked as well.
				Assert.False(MySettings.Load(SaveKeys.IAPOfflinePerm1, false));
				Assert.False(game.Get<bool>("PanelMain._IAPPermOffline1"));
			}
		}

		// ---- Miner software ----

		[Fact]
		public void UpgradingTheMinerRaisesTheTapValueAndUnlocksARoomItem()
		{
			using (var game = new Game().FirstPlay())
			{
				UpgradeMiner(game);
				Assert.Equal(1.3f, game.Get<float>("PanelMain._softwareVersion.Version"));
				// The save holds 1 while the Version field reads 1.3; the test checks both forms.
				Assert.Equal(1, MySettings.Load(SaveKeys.softwareVersion, 0));
				Assert.Equal("UNLOCKED UPGRADE", game.PopupTitle);
				UpgradeEntry poster = MoonPoster();
				Assert.True(poster.isUnlocked);
				MySettings.dbID = poster.rowID;
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeUnlocked, false));
				Assert.Equal(2f, game.Get<float>("PanelMain._fTapValue"));
			}
		}

		[Fact]
		public void WithoutEnoughCoinsTheMinerStays()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("Upgrades");
				// No coins were mined after the first play, so the upgrade cannot be paid and the
				// popup asks for more bitcoins.
				game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 1");
				Assert.Equal(1f, game.Get<float>("PanelMain._softwareVersion.Version"));
				Assert.Contains("more\nbitcoins", game.PopupText);
			}
		}

		// ---- Room items ----

		[Fact]
		public void SwitchingToARoomItemPreviewsItAndRevertingTakesItAway()
		{
			using (var game = new Game().FirstPlay())
			{
				UpgradeMiner(game);
				// Answers the UNLOCKED UPGRADE popup that UpgradeMiner leaves shown, before the
				// poster is picked.
				game.Do("send PopupWindow.Click_Button3", "wait 1");
				UpgradeEntry poster = MoonPoster();
				// The poster has menu items in more than one app; only the one inside AppUpgrades
				// is clicked.
				game.Do("send " + Game.Ref(poster.menuItems.First(mi => mi.AppParent == AppUpgrades.Instance)) + ".Clicked", "wait 2");
				Assert.True(game.Get<bool>("SmartPhone.isPreviewMode"));
				Assert.True(poster.isActive);
				Assert.NotNull(poster.goPrimary);
				MySettings.dbID = poster.rowID;
				// A default of false means this passes only when true was actually saved.
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeActive, false));
				game.Do("send SmartPhone.Click_PreviewBack", "wait 1");
				Assert.False(game.Get<bool>("SmartPhone.isPreviewMode"));
				Assert.Equal("HIDE", poster.menuItems[0].LabelButton.text);

				// The ResetStart slot's item asks to revert; confirming takes the poster off while
				// keeping it unlocked.
				game.Do("send " + Game.Ref(AppUpgrades.Instance.menuItems.First(mi => mi.ue.slot == UpgradeSlot.ResetStart)) + ".Clicked", "wait 1");
				Assert.Equal("REVERT TO STARTING", game.PopupTitle);
				game.Do("send PopupWindow.Click_Button3", "wait 2");
				Assert.False(poster.isActive);
				Assert.True(poster.isUnlocked);
				MySettings.dbID = poster.rowID;
				// A default of true means this passes only when false was actually saved.
				Assert.False(MySettings.Load(SaveKeys.DBUpgradeActive, true));
				// Finishing the preview closes the phone as well.
				game.Do("send SmartPhone.Click_PreviewDone", "wait 1");
				Assert.False(game.Get<bool>("SmartPhone.isPhoneOpen"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		// ---- Auto-miner IAP ----

		[Fact]
		public void TheAutoMinerIsNotInstalledWhenDeclined()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("Upgrades");
				game.Do("send AppUpgrades.Click_AutoMiner", "wait 1");
				Assert.Equal("BUY AUTO MINER 1.0", game.PopupTitle);
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				AssertDeclined(game);
				Assert.Equal(0, game.Get<int>("PanelMain._IAPAutoMinerLevel"));
				Assert.Equal(0, MySettings.Load(SaveKeys.IAPAutoMinerLevel, 0));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		// ---- What a player does ----

		static void Hold(Game game, float seconds) =>
			game.Do("send CoinSpawnCollider.OnPress true", "wait " + seconds, "send CoinSpawnCollider.OnPress false", "wait 2");

		/// <summary>Mines 50 coins and buys the first investment from the Investments app.</summary>
		static void BuyLotteryTicket(Game game)
		{
			game.Mine(50);
			game.OpenApp("Investments");
			game.Do("send " + Game.Ref(AppInvestments.Instance.menuItems[0]) + ".Clicked", "wait 1");
		}

		/// <summary>Earns 200 coins and buys BitMiner 1.3 in the Upgrades app.</summary>
		static void UpgradeMiner(Game game)
		{
			BuyLotteryTicket(game);
			// With the first investment's 4 coins a second, 50 seconds add about 200 coins, enough
			// for the BitMiner 1.3 upgrade.
			game.Do("send SmartPhone.ClosePhone", "wait 50");
			game.OpenApp("Upgrades");
			game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 1");
		}

		/// <summary>The upgrade button of an investment's full view; no button in the tree delivers
		/// its entry any more, so the test hands it over as the wired button would.</summary>
		static void UpgradeOffline(Game game, InvestmentEntry ie)
		{
			game.OpenApp("Investments");
			// The handler is called directly with the entry; waiting a second afterwards lets the
			// popup or level change show.
			AppInvestments.Instance.Click_FullView_Upgrade(ie);
			game.Do("wait 1");
		}

		/// <summary>The purchase error popup of a declined payment, then closed.</summary>
		static void AssertDeclined(Game game)
		{
			Assert.Equal("PURCHASE ERROR", game.PopupTitle);
			Assert.Contains("PaymentDeclined", game.PopupText);
			// Button2 closes the error popup; after that the IAP processing flag must be cleared.
			game.Do("send PopupWindow.Click_Button2", "wait 2");
			Assert.False(game.Get<bool>("MyUnityIAP._isProcessing"));
		}

		/// <summary>
		/// First throws when no upgrade is named "Moon Poster", failing the test at that point.
		/// </summary>
		static UpgradeEntry MoonPoster() => GameDB.Instance._dbUpgrade.First(ue => ue.name == "Moon Poster");
	}
}
