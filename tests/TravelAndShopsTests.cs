// The tutorial, time travel between the eras, the pet, event, special and bundle stores, and the
// free-stuff banner and push rows.
using System;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TravelAndShopsTests
	{
		static void Tap(Game game, int times)
		{
			for (int i = 0; i < times; i++)
				game.Do("send CoinSpawnCollider.OnPress true", "send CoinSpawnCollider.OnPress false", "wait 0.1");
		}

		// "Type#N" of the list item of that type on screen that matches.
		static string Item<T>(Func<T, bool> match) where T : Component
		{
			var all = PlayerLoop.Components.Where(c => c.GetType() == typeof(T)).Cast<T>().ToList();
			int n = all.FindIndex(c => c.gameObject.activeInHierarchy && match(c));
			Assert.True(n >= 0, "no " + typeof(T).Name + " on screen");
			return typeof(T).Name + "#" + n;
		}

		// Opens the phone and an app, as the phone button and the app's icon do.
		static void Open(Game game, string app, string icon)
		{
			game.Do("send SmartPhone.OnClick_PhoneButton", "wait 2", "send SmartPhone.Click_OpenApp_" + icon + " " + app, "wait 2");
		}

		// Hyperbits to spend, as the debug code's grant does (only where the job is spending them).
		static void GiveHb(Game game, int hb) => game.Do("send PanelMain.HyperbitChange spend " + hb);
		static long Hb(Game game) => game.Get<long>("PanelMain._currentHyperbit");

		// Taps the task window until it has gone, then waits for the next task.
		static void ReadTaskWindow(Game game)
		{
			for (int i = 0; i < 10 && game.Get<TaskWindowState>("TaskSystem._windowState") != TaskWindowState.none; i++)
				game.Do("send TaskSystem.Click_Window", "wait 2");
			game.Do("wait 5");
		}

		// A tap on the button the tutorial's hand points at: its TutorialClick and its own handler.
		static void TapPointed(Game game, string handler) => game.Do("send TutorialClick.OnClick", "send " + handler, "wait 3");

		// Plays the tutorial's four tasks as a player does: dismisses the first bubble, reads each
		// task, mines, buys a lottery ticket and upgrades the BitMiner where the hand points, and
		// closes the last popup and the phone.
		static void PlayTutorial(Game game)
		{
			game.Do("send SpeechBubble.Click_Bubble", "wait 3");
			ReadTaskWindow(game);	// mine 50 bitcoins
			Tap(game, 55);
			game.Do("wait 3");
			ReadTaskWindow(game);
			ReadTaskWindow(game);	// buy a lottery ticket
			TapPointed(game, "SmartPhone.HUDOpenApp_Ivestments null");
			TapPointed(game, Item<MenuItemInvestments>(m => m.ie == GameDB.Instance._dbInvestments[0]) + ".Clicked");
			ReadTaskWindow(game);
			ReadTaskWindow(game);	// reach 200 bitcoins
			for (int i = 0; i < 20 && game.BTC < 200; i++) Tap(game, 10);
			game.Do("wait 3");
			ReadTaskWindow(game);
			ReadTaskWindow(game);	// upgrade the BitMiner to v1.3
			TapPointed(game, "SmartPhone.HUDOpenApp_Upgrades null");
			TapPointed(game, "AppUpgrades.Click_Bitminer_Upgrade");
			ReadTaskWindow(game);
			for (int i = 0; i < 5 && (bool)game.Get("PopupWindow.isVisible"); i++)
				game.Do("send PopupWindow.Click_Button1", "wait 1");
			game.Do("send SmartPhone.ClosePhone", "wait 2");
		}

		[Fact]
		public void TutorialPlayedThroughEndsInGeneratedTasks()
		{
			using (var game = new Game().FirstPlay())
			{
				PlayTutorial(game);
				Assert.Equal(3, MySettings.Load(SaveKeys.highestTaskCompleted, -1));
				Assert.True(TaskSystem.Instance.isTutorialComplete());
				Assert.Equal(100, game.Get("TaskSystem._currentTaskID"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void TimeTravelToEveryEraRebuildsItsGameAndBack()
		{
			using (var game = new Game().FirstPlay())
			{
				PlayTutorial(game);
				foreach (GameEra era in new[] { GameEra.Prehistoric, GameEra.Futuretopia, GameEra.DungeonsBitcoins, GameEra.Modern })
				{
					// The first travel can't be skipped; later ones are.
					Open(game, "AppTimeTravel", "TimeTravel");
					game.Do("send AppTimeTravel.Click_Era_" + era, "wait 1.5", "send TimeTravelSequence.OnClick", "wait 15");
					Assert.Equal(era, EraManager.currentEra);
					Assert.Equal((int)era, MySettings.Load(SaveKeys.EraCurrent, 0));
					Assert.False(TimeTravelSequence.isTraveling);
					GameDB db = GameDB.Instance;
					Assert.NotEmpty(db._dbInvestments);
					Assert.All(db._dbInvestments, ie => Assert.Equal((int)era, ie.row._Era));
					Assert.NotEmpty(db._dbVersions);
					Assert.NotEmpty(db._dbUpgrade);
					Open(game, "AppInvestments", "Investments");
					Item<MenuItemInvestments>(m => m.ie == db._dbInvestments[0]);
					game.Do("send SmartPhone.ClosePhone", "wait 2");
				}
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void PetBoughtWithHbIsOwnedAndThenSwitchedTo()
		{
			using (var game = new Game().FirstPlay())
			{
				PlayTutorial(game);
				GiveHb(game, 1000);
				Open(game, "AppStorePets", "StorePets");
				string item = Item<MenuItemUpgrades>(m => m.AppParent is AppStorePets && !m.ue.isUnlocked && m.ButtonSwitch.isEnabled);
				var mi = (MenuItemUpgrades)Commands.Component(item);
				long hb = Hb(game) - mi.ue.row._HbCost;
				game.Do("send " + item + ".Clicked", "wait 3");
				Assert.Equal(hb, Hb(game));
				MySettings.dbID = mi.ue.rowID;
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeUnlocked, false));
				game.Do("send " + item + ".Clicked", "wait 3");	// owned: switched to, in the room preview
				Assert.Equal(hb, Hb(game));
				Assert.True((bool)game.Get("SmartPhone.isPreviewMode"));
				Assert.True(mi.ue.isActive);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void PastEventItemBoughtWithHb()
		{
			using (var game = new Game().FirstPlay())
			{
				PlayTutorial(game);
				GiveHb(game, 1000);
				Open(game, "AppStoreEvents", "StoreEvents");
				string item = Item<MenuItemUpgrades>(m => m.AppParent is AppStoreEvents && !m.ue.isHeaderItem && !m.ue.isUnlocked && m.ButtonSwitch.isEnabled);
				var mi = (MenuItemUpgrades)Commands.Component(item);
				long hb = Hb(game);
				game.Do("send " + item + ".Clicked", "wait 3");
				Assert.Equal(hb - GameVars.HbEventItemCost, Hb(game));
				MySettings.dbID = mi.ue.rowID;
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeUnlocked, false));
				Assert.Equal("SWITCH", mi.LabelButton.text);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void WelcomeBundleOfferedDeclinedGivesNothingAndItsSpecialItemsStayLocked()
		{
			using (var game = new Game().FirstPlay())
			{
				PlayTutorial(game);
				// The next BitMiner version offers the bundle: the hand points at its icon.
				game.Do("wait 1200");
				Open(game, "AppUpgrades", "Upgrades");
				game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 3");
				TapPointed(game, "WelcomeBundleManager.Click_HUDBundle");
				Assert.Equal(BBAppSelection.StoreBundle, game.Get("SmartPhone.currentApp"));
				long hb = Hb(game);
				game.Do("send AppStoreBundle.Click_Buy", "wait 5");
				Assert.Equal("PURCHASE ERROR", game.Get("PopupWindow.LabelTitle.text"));
				Assert.Equal(hb, Hb(game));
				Assert.False(MySettings.Load(SaveKeys.IAPWelcomeBundle1, false));
				// The special store's items are the bundle's own: shown, locked, not for sale.
				game.Do("send PopupWindow.Click_Button2", "wait 2", "send SmartPhone.ClosePhone", "wait 2");
				Open(game, "AppStoreSpecial", "StoreSpecial");
				var items = PlayerLoop.Components.OfType<MenuItemUpgrades>()
					.Where(m => m.AppParent is AppStoreSpecial && m.gameObject.activeInHierarchy && !m.ue.isHeaderItem).ToList();
				Assert.NotEmpty(items);
				Assert.All(items, m => Assert.False(m.ue.isUnlocked || m.ButtonSwitch.isEnabled));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void FreeStuffListsNoBannerOrPushRowOnAndroid()
		{
			using (var game = new Game().FirstPlay())
			{
				Open(game, "AppFreeStuff", "StoreFreeStuff");
				var rows = PlayerLoop.Components.OfType<MenuItemStoreFreeStuff>().Where(m => m.gameObject.activeInHierarchy).Select(m => m.type).ToList();
				Assert.Contains(StoreFreeItem.FacebookLike, rows);
				Assert.DoesNotContain(StoreFreeItem.EnableBannerAds, rows);
				Assert.DoesNotContain(StoreFreeItem.EnablePush, rows);
				Assert.True(AppNotifications.isRemoteNotificationEnabled);	// push needs no asking here
			}
		}

		[Fact]
		public void WithoutHbNoPetIsBoughtAndTravelToTheSameEraStays()
		{
			using (var game = new Game().FirstPlay())
			{
				PlayTutorial(game);
				Open(game, "AppStorePets", "StorePets");
				string item = Item<MenuItemUpgrades>(m => m.AppParent is AppStorePets && !m.ue.isUnlocked && m.ButtonSwitch.isEnabled);
				var mi = (MenuItemUpgrades)Commands.Component(item);
				long hb = Hb(game);
				game.Do("send " + item + ".Clicked", "wait 2");
				Assert.Contains("more hyperbits", (string)game.Get("PopupWindow.LabelContent.text"));
				Assert.Equal(hb, Hb(game));
				Assert.False(mi.ue.isUnlocked);
				game.Do("send PopupWindow.Click_Button1", "wait 2", "send SmartPhone.ClosePhone", "wait 2");
				Open(game, "AppTimeTravel", "TimeTravel");
				game.Do("send AppTimeTravel.Click_Era_Modern", "wait 2");
				Assert.Equal("You are already in this era!", game.Get("PopupWindow.LabelContent.text"));
				Assert.False(TimeTravelSequence.isTraveling);
			}
		}
	}
}
