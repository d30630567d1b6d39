using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>The core loop: holding to auto-tap, passive income, investments and their offline
	/// levels, the miner software, room items and the auto-miner.</summary>
	public class CoreLoopTests
	{
		// ---- Hold to auto-tap (job 2) ----

		[Fact]
		public void HoldingMinesByItselfOnlyWithTheTurboMiner()
		{
			using (var game = new Game().FirstPlay())
			{
				BigInteger before = game.BTC;
				Hold(game, 3);
				Assert.Equal(before + 1, game.BTC);	// a plain hold is one tap

				game.Do("send PanelMain.HyperbitChange Debug 15");
				OpenApp(game, "StoreSupercharge");
				game.Do("send " + Ref(game.Get<List<MenuItemStoreSupercharge>>("AppSupercharge.lMenuItems").First(mi => mi.type == StoreSuperchargeItem.TurboMiner)) + ".Clicked",
					"wait 1", "send SmartPhone.ClosePhone", "wait 2");
				before = game.BTC;
				Hold(game, 3);
				Assert.InRange(game.BTC - before, 20, 40);	// 11 taps a second after the first half second
			}
		}

		// ---- Passive income (job 3) ----

		[Fact]
		public void AnInvestmentEarnsCoinsEverySecond()
		{
			using (var game = new Game().FirstPlay())
			{
				BuyLotteryTicket(game);
				game.Do("send SmartPhone.ClosePhone", "wait 2");
				BigInteger before = game.BTC;
				game.Do("wait 10");
				Assert.InRange(game.BTC - before, 36, 44);	// 4 per second
				Assert.Equal("4 / second", game.Get("PanelMain._LabelSpeed.text"));
			}
		}

		// ---- Buy an investment (job 4) ----

		[Fact]
		public void BuyingAnInvestmentSpendsCoinsAndRaisesItsPrice()
		{
			using (var game = new Game().FirstPlay())
			{
				Mine(game, 60);
				OpenApp(game, "Investments");
				InvestmentEntry ie = GameDB.Instance._dbInvestments[0];
				BigInteger before = game.BTC;
				game.Do("send " + Ref(ie.menuItem) + ".Clicked");
				Assert.Equal(1, ie.qty);
				Assert.Equal(before - 50, game.BTC);
				Assert.Equal(57, (int)ie.price);
				Assert.Equal("57", ie.menuItem.Price.text);
				Assert.Contains("4/sec", ie.menuItem.Name.text);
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
				Mine(game, 10);
				OpenApp(game, "Investments");
				BigInteger before = game.BTC;
				game.Do("send " + Ref(AppInvestments.Instance.menuItems[0]) + ".Clicked", "wait 1");
				Assert.Equal(0, GameDB.Instance._dbInvestments[0].qty);
				Assert.Equal(before, game.BTC);
			}
		}

		// ---- Offline level (job 5) ----

		[Fact]
		public void UpgradingAnOfflineLevelSpendsHyperbits()
		{
			using (var game = new Game().FirstPlay())
			{
				InvestmentEntry ie = GameDB.Instance._dbInvestments[0];
				game.Do("send PanelMain.HyperbitChange Debug 10");
				long hb = game.Get<long>("PanelMain._currentHyperbit");
				UpgradeOffline(game, ie);
				Assert.Equal(1, ie.offlineLevel);
				Assert.Equal(hb - ie.upgradeCost, game.Get<long>("PanelMain._currentHyperbit"));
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
				Assert.Equal(1, game.Get<long>("PanelMain._currentHyperbit"));
				Assert.Contains("more hyperbits", (string)game.Get("PopupWindow.LabelContent.text"));
			}
		}

		// ---- Offline earnings permanent (job 6) ----

		[Fact]
		public void OfflineEarningsStayUnpermanentWhenDeclinedOrUnverified()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Do("send AppInvestments.Click_FullView_MakePerm", "wait 1");
				Assert.Equal("BUY OFFLINE PERMANENT", game.Get("PopupWindow.LabelTitle.text"));
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				AssertNotBought(game, "PaymentDeclined");
				Assert.False(MySettings.Load(SaveKeys.IAPOfflinePerm1, false));

				// Paid, the receipt goes to the validation server, which can't be reached here.
				Paid(() => game.Do("send AppInvestments.Click_FullView_MakePerm", "wait 1", "send PopupWindow.Click_Button3", "wait 5"));
				AssertNotBought(game, "problem verifying");
				Assert.False(MySettings.Load(SaveKeys.IAPOfflinePerm1, false));
				Assert.False(game.Get<bool>("PanelMain._IAPPermOffline1"));
			}
		}

		// ---- Miner software (job 7) ----

		[Fact]
		public void UpgradingTheMinerRaisesTheTapValueAndUnlocksARoomItem()
		{
			using (var game = new Game().FirstPlay())
			{
				UpgradeMiner(game);
				Assert.Equal(1.3f, game.Get<float>("PanelMain._softwareVersion.Version"));
				Assert.Equal(1, MySettings.Load(SaveKeys.softwareVersion, 0));
				Assert.Equal("UNLOCKED UPGRADE", game.Get("PopupWindow.LabelTitle.text"));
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
				OpenApp(game, "Upgrades");
				game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 1");
				Assert.Equal(1f, game.Get<float>("PanelMain._softwareVersion.Version"));
				Assert.Contains("more\nbitcoins", (string)game.Get("PopupWindow.LabelContent.text"));
			}
		}

		// ---- Room items (job 8) ----

		[Fact]
		public void SwitchingToARoomItemPreviewsItAndRevertingTakesItAway()
		{
			using (var game = new Game().FirstPlay())
			{
				UpgradeMiner(game);
				game.Do("send PopupWindow.Click_Button3", "wait 1");
				UpgradeEntry poster = MoonPoster();
				game.Do("send " + Ref(poster.menuItems.First(mi => mi.AppParent == AppUpgrades.Instance)) + ".Clicked", "wait 2");
				Assert.True(game.Get<bool>("SmartPhone.isPreviewMode"));
				Assert.True(poster.isActive);
				Assert.NotNull(poster.goPrimary);
				MySettings.dbID = poster.rowID;
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeActive, false));
				game.Do("send SmartPhone.Click_PreviewBack", "wait 1");
				Assert.False(game.Get<bool>("SmartPhone.isPreviewMode"));
				Assert.Equal("HIDE", poster.menuItems[0].LabelButton.text);

				game.Do("send " + Ref(AppUpgrades.Instance.menuItems.First(mi => mi.ue.slot == UpgradeSlot.ResetStart)) + ".Clicked", "wait 1");
				Assert.Equal("REVERT TO STARTING", game.Get("PopupWindow.LabelTitle.text"));
				game.Do("send PopupWindow.Click_Button3", "wait 2");
				Assert.False(poster.isActive);
				Assert.True(poster.isUnlocked);
				MySettings.dbID = poster.rowID;
				Assert.False(MySettings.Load(SaveKeys.DBUpgradeActive, true));
				game.Do("send SmartPhone.Click_PreviewDone", "wait 1");
				Assert.False(game.Get<bool>("SmartPhone.isPhoneOpen"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		// ---- Auto-miner IAP (job 9) ----

		[Fact]
		public void TheAutoMinerIsNotInstalledWhenDeclinedOrUnverified()
		{
			using (var game = new Game().FirstPlay())
			{
				OpenApp(game, "Upgrades");
				game.Do("send AppUpgrades.Click_AutoMiner", "wait 1");
				Assert.Equal("BUY AUTO MINER 1.0", game.Get("PopupWindow.LabelTitle.text"));
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				AssertNotBought(game, "PaymentDeclined");

				// Paid, the receipt goes to the validation server, which can't be reached here.
				Paid(() => game.Do("send AppUpgrades.Click_AutoMiner", "wait 1", "send PopupWindow.Click_Button3", "wait 5"));
				AssertNotBought(game, "problem verifying");
				Assert.Equal(0, game.Get<int>("PanelMain._IAPAutoMinerLevel"));
				Assert.Equal(0, MySettings.Load(SaveKeys.IAPAutoMinerLevel, 0));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		// ---- What a player does ----

		static void Mine(Game game, int taps)
		{
			for (int i = 0; i < taps; i++)
				game.Do("send CoinSpawnCollider.OnPress true", "send CoinSpawnCollider.OnPress false", "wait 0.1");
			game.Do("wait 2");
		}

		static void Hold(Game game, float seconds) =>
			game.Do("send CoinSpawnCollider.OnPress true", "wait " + seconds, "send CoinSpawnCollider.OnPress false", "wait 2");

		static void OpenApp(Game game, string app) =>
			game.Do("send SmartPhone.OnClick_PhoneButton", "wait 2", "send SmartPhone.Click_OpenApp_" + app + " null", "wait 2");

		/// <summary>Mines 50 coins and buys the first investment from the Investments app.</summary>
		static void BuyLotteryTicket(Game game)
		{
			Mine(game, 50);
			OpenApp(game, "Investments");
			game.Do("send " + Ref(AppInvestments.Instance.menuItems[0]) + ".Clicked", "wait 1");
		}

		/// <summary>Earns 200 coins and buys BitMiner 1.3 in the Upgrades app.</summary>
		static void UpgradeMiner(Game game)
		{
			BuyLotteryTicket(game);
			game.Do("send SmartPhone.ClosePhone", "wait 50");
			OpenApp(game, "Upgrades");
			game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 1");
		}

		/// <summary>The upgrade button of an investment's full view; no button in the tree delivers
		/// its entry any more, so the test hands it over as the wired button would.</summary>
		static void UpgradeOffline(Game game, InvestmentEntry ie)
		{
			OpenApp(game, "Investments");
			AppInvestments.Instance.Click_FullView_Upgrade(ie);
			game.Do("wait 1");
		}

		/// <summary>The purchase error popup with its reason; a receipt that could not be verified
		/// is then forfeited (CANCEL, YES), which ends the purchase, then the last message is closed.</summary>
		static void AssertNotBought(Game game, string reason)
		{
			Assert.Equal("PURCHASE ERROR", game.Get("PopupWindow.LabelTitle.text"));
			Assert.Contains(reason, (string)game.Get("PopupWindow.LabelContent.text"));
			if (reason == "problem verifying")
			{
				game.Do("send PopupWindow.Click_Button1", "wait 2");
				Assert.Equal("FORFEIT PURCHASE", game.Get("PopupWindow.LabelTitle.text"));
				game.Do("send PopupWindow.Click_Button3", "wait 2");
			}
			game.Do("send PopupWindow.Click_Button2", "wait 2");
			Assert.False(game.Get<bool>("MyUnityIAP._isProcessing"));
		}

		static void Paid(System.Action purchase)
		{
			UnityPurchasing.TestPays = true;
			try { purchase(); }
			finally { UnityPurchasing.TestPays = false; }
		}

		static UpgradeEntry MoonPoster() => GameDB.Instance._dbUpgrade.First(ue => ue.name == "Moon Poster");

		/// <summary>The typed name ("Type#N") of a component of the scene.</summary>
		static string Ref(Component c)
		{
			int n = PlayerLoop.Components.Where(x => x.GetType() == c.GetType()).ToList().IndexOf(c);
			return c.GetType().Name + "#" + n;
		}
	}
}
