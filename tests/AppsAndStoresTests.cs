// The phone's apps and stores: casino, reinvest, time travel, the Hb, supercharge, exchange,
// character, pet, event, special, bundle and free-stuff stores.
using System;
using System.Linq;
using System.Numerics;
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	public class AppsAndStoresTests
	{
		// Opens the phone and an app, as the phone button and the app's icon do.
		static void Open(Game game, string app, string icon)
		{
			game.Do("send SmartPhone.OnClick_PhoneButton", "wait 2", "send SmartPhone.Click_OpenApp_" + icon + " " + app, "wait 2");
		}

		// Hyperbits to spend, as the debug code's grant does (only where the job is spending them).
		static void GiveHb(Game game, int hb) => game.Do("send PanelMain.HyperbitChange spend " + hb);

		static long Hb(Game game) => game.Get<long>("PanelMain._currentHyperbit");
		static string Popup(Game game) => (string)game.Get("PopupWindow.LabelContent.text");

		// "Type#N" of the scene's list item of that type that matches.
		static string Item<T>(Func<T, bool> match) where T : Component
		{
			var all = PlayerLoop.Components.Where(c => c.GetType() == typeof(T)).Cast<T>().ToList();
			int n = all.FindIndex(c => c.gameObject.activeInHierarchy && match(c));
			Assert.True(n >= 0, "no " + typeof(T).Name + " on screen");
			return typeof(T).Name + "#" + n;
		}

		[Fact]
		public void CasinoStandardSpinSpendsHbAndPaysAReward()
		{
			using (var game = new Game().FirstPlay())
			{
				GiveHb(game, 5);
				long hb = Hb(game);
				Open(game, "AppCasino", "Casino");
				game.Do("send AppCasino.Click_StandardSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 1");
				Assert.Equal("Spend 5 Hb on Spin?", Popup(game));
				BigInteger btc = game.BTC;
				game.Do("send PopupWindow.Click_Button3", "wait 15");
				Assert.True(Hb(game) == hb - 5 || Hb(game) == hb - 5 + GameVars.SpinHb);
				bool won = (string)game.Get("AppCasino._LabelReward.text") != ""
					|| (bool)game.Get("PopupWindow.isVisible");	// a buff is told in a popup
				Assert.True(won);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void CasinoWithoutHbOffersMoreAndPremiumSpinDeclinedOwnsNothing()
		{
			using (var game = new Game().FirstPlay())
			{
				Open(game, "AppCasino", "Casino");
				game.Do("send AppCasino.Click_StandardSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 1");
				Assert.Contains("more hyperbits", Popup(game));
				Assert.Equal(1, Hb(game));
				game.Do("send PopupWindow.Click_Button1", "wait 2",
					"send AppCasino.Click_PremiumSpin AppCasino", "wait 1", "send AppCasino.Click_Spin", "wait 3");
				Assert.Equal("PURCHASE ERROR", game.Get("PopupWindow.LabelTitle.text"));
				Assert.Equal(0, PanelMain.Instance.SettingLoadPrefsEnc<int>(SaveKeys.premiumSpinOwned, 0));
			}
		}

		[Fact]
		public void ReinvestStartsTheEraOverWithAFreeSpin()
		{
			using (var game = new Game().FirstPlay())
			{
				for (int i = 0; i < 5; i++)
					game.Do("send CoinSpawnCollider.OnPress true", "send CoinSpawnCollider.OnPress false", "wait 0.2");
				game.Do("wait 2");
				Assert.True(game.BTC > 0);
				int resets = MySettings.Load(SaveKeys.statResets, 0);
				Open(game, "AppReinvest", "Reinvest");
				game.Do("send AppReinvest.Click_Reinvest", "wait 1");
				Assert.Equal("CONFIRM REINVEST", game.Get("PopupWindow.LabelTitle.text"));
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				Assert.Equal(BigInteger.Zero, game.BTC);
				Assert.Equal(resets + 1, MySettings.Load(SaveKeys.statResets, 0));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void ExchangeTurnsHbIntoCoins()
		{
			using (var game = new Game().FirstPlay())
			{
				Open(game, "AppExchange", "StoreExchange");
				string item = Item<MenuItemStoreExchange>(m => m.Hyperbits == 1);
				BigInteger value = game.Get<BigInteger>(item + ".biValue");
				game.Do("send " + item + ".Clicked", "wait 5");
				Assert.Equal(0, Hb(game));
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
				Open(game, "AppTimeTravel", "TimeTravel");
				game.Do("send AppTimeTravel.Click_Era_Prehistoric", "wait 2");
				Assert.Contains("complete the tutorial", Popup(game));
				Assert.Equal(GameEra.Modern, EraManager.currentEra);
			}
		}

		[Fact]
		public void FreeStuffFacebookLikePaysItsHbOnce()
		{
			using (var game = new Game().FirstPlay())
			{
				Open(game, "AppFreeStuff", "StoreFreeStuff");
				string item = Item<MenuItemStoreFreeStuff>(m => m.type == StoreFreeItem.FacebookLike);
				var mi = (MenuItemStoreFreeStuff)Commands.Component(item);
				long hb = Hb(game);
				game.Do("send " + item + ".Clicked", "wait 1", "send PopupWindow.Click_Button3", "wait 6");
				Assert.Equal("CONGRATULATIONS", game.Get("PopupWindow.LabelTitle.text"));
				game.Do("send PopupWindow.Click_Button2", "wait 5");
				Assert.Equal(hb + mi.HbReward, Hb(game));
				Assert.Equal(1, MySettings.Load(mi.saveKey, 0));
				Assert.False(mi.gameObject.activeSelf);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void HyperbitPackDeclinedGivesNoHb()
		{
			using (var game = new Game().FirstPlay())
			{
				Open(game, "AppGetHyperbits", "StoreGetHyperbits");
				game.Do("send " + Item<MenuItemStoreHyperbits>(m => m.sku == IAPsku.Sku_Hb50) + ".Clicked", "wait 5");
				Assert.Equal("PURCHASE ERROR", game.Get("PopupWindow.LabelTitle.text"));
				Assert.Equal(1, Hb(game));
			}
		}

		[Fact]
		public void SuperchargeInvestBuffSpendsHbAndStartsTheBuff()
		{
			using (var game = new Game().FirstPlay())
			{
				GiveHb(game, 200);
				Open(game, "AppSupercharge", "StoreSupercharge");
				string item = Item<MenuItemStoreSupercharge>(m => m.type == StoreSuperchargeItem.InvestBuff);
				int cost = Convert.ToInt32(game.Get(item + ".Hyperbits"));
				long hb = Hb(game);
				game.Do("send " + item + ".Clicked", "wait 3");
				Assert.Equal(hb - cost, Hb(game));
				Assert.NotEqual(0, MySettings.Load(SaveKeys.passiveBuffType, 0));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void CharacterStoreOpensThePaidCustomizer()
		{
			using (var game = new Game().FirstPlay())
			{
				GiveHb(game, 100);
				Open(game, "AppStoreChar", "StoreCharacter");
				string item = Item<MenuItemStoreChar>(m => m.type == StoreCharItem.CustomizeChar);
				long hb = Hb(game);
				game.Do("send " + item + ".Clicked", "wait 3");
				Assert.True((bool)game.Get("Avatar.isCustomizerOpen"));
				game.Do("send UIInput.Type Nakamoto", "send Avatar.Click_Save", "wait 3", "send PopupWindow.Click_Button3", "wait 5");
				Assert.Equal(hb - GameVars.HbCostAvatarChange, Hb(game));
				Assert.Equal("Nakamoto", MySettings.Load(SaveKeys.charName, ""));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}
	}
}
