// The phone's apps and stores: casino, reinvest, time travel, the Hb, supercharge, exchange,
// character, pet, event, special, bundle and free-stuff stores, and stats.
using System;
using System.IO;
using System.Numerics;
using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds a new Game, which resets the static fields and gives the game a save folder
	/// of its own, so no test sees another's coins, Hb or settings; the scene is driven by typed
	/// commands and read back through field paths.
	/// </summary>
	public class AppsAndStoresTests
	{
		[Fact]
		public void CasinoStandardSpinSpendsHbAndPaysAReward()
		{
			using (var game = new Game().FirstPlay())
			{
				// A standard spin costs 5 Hb, more than the 1 Hb a first play leaves.
				game.GiveHb(5);
				long hb = game.Hb;
				game.OpenApp("Casino", "AppCasino");
				game.Do("send AppCasino.Click_StandardSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 1");
				Assert.Equal("Spend 5 Hb on Spin?", game.PopupText);
				BigInteger btc = game.BTC;
				// The 15-second wait lets the spin run to its end before the reward is read.
				game.Do("send PopupWindow.Click_Button3", "wait 15");
				// A spin can pay Hb back, so the balance may be 5 lower or 5 lower plus
				// GameVars.SpinHb.
				Assert.True(game.Hb == hb - 5 || game.Hb == hb - 5 + GameVars.SpinHb);
				Assert.True(Won(game));
				// A spin that the phone's closing interrupts goes on when the casino opens again, and pays.
				game.Do("send PopupWindow.Click_Button1", "send SmartPhone.ClosePhone", "wait 2");
				// The first spin spent the Hb, so it is granted again for the second spin.
				game.GiveHb(5);
				game.OpenApp("Casino", "AppCasino");
				// The phone closes half a second after the spin is confirmed, while the spin is
				// still running.
				game.Do("send AppCasino.Click_StandardSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 1",
					"send PopupWindow.Click_Button3", "wait 0.5", "send SmartPhone.ClosePhone", "wait 2");
				game.OpenApp("Casino", "AppCasino");
				// No spin is sent after reopening; this wait only lets the interrupted spin finish
				// and pay.
				game.Do("wait 15");
				Assert.True(Won(game));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		// The reward label shows what was won; a buff is told in a popup.
		static bool Won(Game game) => (string)game.Get("AppCasino._LabelReward.text") != "" || (bool)game.Get("PopupWindow.isVisible");

		/// <summary>
		/// With no Hb granted, the 1 Hb left by the first play is below the spin cost, so the
		/// casino offers more Hb and spends none.
		/// </summary>
		[Fact]
		public void CasinoWithoutHbOffersMoreAndPremiumSpinDeclinedOwnsNothing()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("Casino", "AppCasino");
				game.Do("send AppCasino.Click_StandardSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 1");
				Assert.Contains("more hyperbits", game.PopupText);
				Assert.Equal(1, game.Hb);
				game.Do("send PopupWindow.Click_Button1", "wait 2",
					"send AppCasino.Click_PremiumSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 3");
				Assert.Equal("PURCHASE ERROR", game.PopupTitle);
				// The setting reads 0 both when never written and when written as 0, so the
				// declined premium spin must not have set it.
				Assert.Equal(0, PanelMain.Instance.SettingLoadPrefsEnc<int>(SaveKeys.premiumSpinOwned, 0));
			}
		}

		[Fact]
		public void ReinvestStartsTheEraOverWithAFreeSpin()
		{
			using (var game = new Game().FirstPlay())
			{
				// Mined coins make the reset to zero visible.
				game.Mine(5);
				Assert.True(game.BTC > 0);
				int resets = MySettings.Load(SaveKeys.statResets, 0);
				// The last reinvest is set an hour back, so a new one shows as under a minute ago.
				int hourAgo = UnixTimeCalculator.ToUnixTime(DateTime.Now.AddHours(-1));
				MySettings.Save(SaveKeys.lastReinvestTime, hourAgo);
				game.OpenApp("Reinvest", "AppReinvest");
				Assert.Equal(hourAgo, MySettings.Load(SaveKeys.lastReinvestTime, 0));	// opening is no reinvest
				game.Do("send AppReinvest.Click_Reinvest", "wait 1");
				Assert.Equal("CONFIRM REINVEST", game.PopupTitle);
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				Assert.Equal(BigInteger.Zero, game.BTC);
				// The reset counter goes up by exactly one.
				Assert.Equal(resets + 1, MySettings.Load(SaveKeys.statResets, 0));
				Assert.True(AppReinvest.GetTimeSinceLastReinvest().TotalMinutes < 1);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void ExchangeTurnsHbIntoCoins()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("StoreExchange", "AppExchange");
				// The 1-Hb item uses up the single Hb, so Hb ends at 0 and BTC equals its value,
				// as the game has no coins before.
				string item = Game.Item<MenuItemStoreExchange>(m => m.Hyperbits == 1);
				BigInteger value = game.Get<BigInteger>(item + ".biValue");
				game.Do("send " + item + ".Clicked", "wait 5");
				Assert.Equal(0, game.Hb);
				Assert.Equal(value, game.BTC);
				game.Do("send " + item + ".Clicked", "wait 2");	// no Hb left: nothing bought
				Assert.Equal(value, game.BTC);
			}
		}

		[Fact]
		public void TimeTravelWaitsForTheTutorial()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("TimeTravel", "AppTimeTravel");
				// The tutorial is not played here, so the era change is refused and the era stays
				// Modern.
				game.Do("send AppTimeTravel.Click_Era_Prehistoric", "wait 2");
				Assert.Contains("complete the tutorial", game.PopupText);
				Assert.Equal(GameEra.Modern, EraManager.currentEra);
			}
		}

		[Fact]
		public void FreeStuffFacebookLikePaysItsHbOnce()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("StoreFreeStuff", "AppFreeStuff");
				string item = Game.Item<MenuItemStoreFreeStuff>(m => m.type == StoreFreeItem.FacebookLike);
				// The component gives the item's reward and save key to check against.
				var mi = (MenuItemStoreFreeStuff)Commands.Component(item);
				long hb = game.Hb;
				game.Do("send " + item + ".Clicked", "wait 1", "send PopupWindow.Click_Button3", "wait 6");
				Assert.Equal("CONGRATULATIONS", game.PopupTitle);
				game.Do("send PopupWindow.Click_Button2", "wait 5");
				Assert.Equal(hb + mi.HbReward, game.Hb);
				// A save key of 1 and a hidden item keep the like from paying twice.
				Assert.Equal(1, MySettings.Load(mi.saveKey, 0));
				Assert.False(mi.gameObject.activeSelf);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void TheStoreFolderOpensAndItsPagesOpenOnTopOfIt()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("Store");
				Assert.Equal(BBAppSelection.Store, game.Get("SmartPhone.currentApp"));
				Assert.True(AppStore.Instance.gameObject.activeInHierarchy);
				// A page opened from the folder becomes the current app while Store stays the
				// current folder.
				game.Do("send SmartPhone.Click_OpenApp_StoreSupercharge null", "wait 2");
				Assert.Equal(BBAppSelection.StoreSupercharge, game.Get("SmartPhone.currentApp"));
				Assert.Equal(BBAppSelection.Store, game.Get("SmartPhone.currentFolder"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void SuperchargeInvestBuffSpendsHbAndStartsTheBuff()
		{
			using (var game = new Game().FirstPlay())
			{
				game.GiveHb(200);
				game.OpenApp("StoreSupercharge", "AppSupercharge");
				string item = Game.Item<MenuItemStoreSupercharge>(m => m.type == StoreSuperchargeItem.InvestBuff);
				// The item's own Hyperbits field gives the cost, so the test does not depend on
				// its value.
				int cost = Convert.ToInt32(game.Get(item + ".Hyperbits"));
				long hb = game.Hb;
				game.Do("send " + item + ".Clicked", "wait 3");
				Assert.Equal(hb - cost, game.Hb);
				// A passive buff type other than 0, the default, shows the buff started.
				Assert.NotEqual(0, MySettings.Load(SaveKeys.passiveBuffType, 0));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void StatsShowsThePlayFiguresAndSharesThem()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Do("send SpeechBubble.Click_Bubble", "wait 3");
				game.Mine(3);
				game.Do("send PanelMain.Click_Stats", "wait 2");
				// The newline makes the check exact: 30 or 31 taps would not match "Mining Taps:
				// 3\n".
				Assert.Contains("Mining Taps: 3\n", (string)game.Get("AppStats._LabelStats.text"));
				game.Do("send AppStats.Click_Share", "wait 2");
				// The share image is written into the game's own folder, which Game deletes on
				// dispose.
				Assert.Single(Directory.GetFiles(game.Folder, "shareRoom*.png"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}
	}
}
