/*
 * End-to-end checks that start a fresh game, drive it with typed handler commands and waits
 * through Game.Do, and compare the results with saved settings read through MySettings, with live
 * fields read by path through game.Get, and with the shown popup's title. Started and
 * CollectTutorialTask step through the first tutorial task. OpenMailAfterVersionOnePointFive buys
 * the software version at index 2 of _dbVersions and keeps or deletes mails until one asks for the
 * wanted task. CollectRewardMail then takes the prize of the follow-up mail. Send calls a handler
 * by reflection when it needs a GameObject argument. Most tests end by asserting
 * PlayerLoop.Exceptions is empty, so an exception thrown inside any frame fails the test even when
 * the visible state looks right.
 */
using System.Linq;
using System.Numerics;
using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RewardsAndEventsTests
	{
		/// <summary>
		/// The counter is a static field shared by every game in the process, so callers compare
		/// against a value taken just before, never against a fixed number.
		/// </summary>
		static int Highest => TaskSystem._highestTaskCompleted;

		/// <summary>Taps the task window until the task is collected (the reward text is typed, so a tap may only finish it).</summary>
		static void CollectTutorialTask(Game game)
		{
			// The loop taps at most 10 times, with 2 seconds of play after each tap, and stops as
			// soon as the counter moves. The assert then demands exactly one step, so a tap that
			// collected twice would also fail.
			int before = Highest;
			for (int i = 0; i < 10 && Highest == before; i++)
				game.Do("send TaskSystem.Click_Window", "wait 2");
			Assert.Equal(before + 1, Highest);
		}

		/// <summary>First play, the starting speech bubble dismissed, the first task shown.</summary>
		static Game Started()
		{
			Game game = new Game().FirstPlay();
			// The 5-second wait gives the first task time to show before the caller reads its
			// label.
			game.Do("send SpeechBubble.Click_Bubble", "send SpeechBubble.Click_Bubble", "wait 5");
			return game;
		}

		[Fact]
		public void TheFirstTaskCompletesAfterMiningAndPaysItsHyperbit()
		{
			using (Game game = Started())
			{
				Assert.Equal("Mine 50 Bitcoins", game.Get("TaskSystem._LabelTask.text"));
				game.Do("send TaskSystem.Click_Window", "wait 2", "send TaskSystem.Click_Window", "wait 2");
				long hb = game.Hb;
				// Mining 60 goes past the 50 the label asks for, so the window's state must have
				// turned to complete by the next line.
				game.Mine(60);
				Assert.Equal(TaskWindowState.complete, game.Get("TaskSystem._windowState"));
				CollectTutorialTask(game);
				game.Do("wait 3");
				// After the first task the saved index is 0, so saved indexes count from zero. The
				// default of -1 tells "never saved" apart from that value.
				Assert.Equal(0, MySettings.Load(SaveKeys.highestTaskCompleted, -1));
				// The first task pays exactly one hyperbit over the amount read before mining.
				Assert.Equal(hb + 1, game.Hb);
				Assert.Equal("Buy 1 Investment in Lottery Tickets", game.Get("TaskSystem._LabelTask.text"));
				Assert.True(PlayerLoop.Exceptions.Count == 0, string.Join("\n", PlayerLoop.Exceptions));
			}
		}

		[Fact]
		public void AfterTheTutorialATaskCanBeSkippedInTheTasksApp()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				game.OpenApp("Tasks");
				TaskGoalType first = TaskSystem._goalType;
				Assert.NotEqual(TaskGoalType.none, first);
				game.Do("send AppTasks.Click_Skip", "wait 1");
				// Button3 on the popup confirms the skip. The saved skip count becomes 1 and some
				// goal is set again, though the test doesn't require it to differ from the first
				// one.
				game.Do("send PopupWindow.Click_Button3", "wait 4");
				Assert.Equal(1, MySettings.Load(SaveKeys.taskSkipCount, 0));
				Assert.NotEqual(TaskGoalType.none, TaskSystem._goalType);
				Assert.True(PlayerLoop.Exceptions.Count == 0, string.Join("\n", PlayerLoop.Exceptions));
			}
		}

		[Fact]
		public void CloudSaveWritesASavedGameThatCanBeRestoredAndDeleted()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				// The save holds the balance as last stored (each minute and on pause).
				game.Do("wait 61");
				// The value is read right after the minute save, so it is exactly what a restore
				// must bring back later, while the live balance keeps growing.
				BigInteger saved = MySettings.Load(SaveKeys.currentBTC, BigInteger.Zero);
				game.OpenApp("CloudSave");
				game.Do("send AppCloudSave.Click_SaveCloud", "wait 1", "send PopupWindow.Click_Button3", "wait 2");
				Assert.NotEqual(0L, MySettings.Load(SaveKeys.cloudSaveDate, 0L));
				Assert.StartsWith("[ffff00]Last Cloud Save:[-]\nToday", (string)game.Get("AppCloudSave._LabelStatus.text"));

				// Extra mining lifts the live balance above the saved one, so the check after the
				// restore shows the balance was replaced by the lower saved value.
				game.Mine(20);
				BigInteger before = game.BTC;
				// The load handler takes the tapped button's GameObject, so Send passes a new one
				// named "Load" in place of a typed command.
				Send(game, "AppCloudSave.Click_LoadCloud", Button("Load"));
				game.Do("wait 2");
				// The loading label is hidden once the list has loaded with entries. The next line
				// addresses its first row as MenuItemCloudSave#0.
				Assert.False((bool)game.Get("AppCloudSave._LabelRestoreLoading.gameObject.activeSelf"));
				game.Do("send AppCloudSave.CloudList_Restore MenuItemCloudSave#0", "wait 1", "send PopupWindow.Click_Button3", "wait 3");
				Assert.Equal("Restore Game", game.PopupTitle);
				Assert.Equal(saved, MySettings.Load(SaveKeys.currentBTC, BigInteger.Zero));
				Assert.True(game.BTC < before);

				game.Do("send PopupWindow.Click_Button2", "wait 1");
				Send(game, "AppCloudSave.Click_LoadCloud", Button("Load"));
				game.Do("wait 2");
				game.Do("send AppCloudSave.CloudList_Delete MenuItemCloudSave#0", "wait 1", "send PopupWindow.Click_Button3", "wait 2");
				// After deleting row 0 the list reports no data, so that save was the only one.
				Assert.Equal("No Cloud Data Found.", game.Get("AppCloudSave._LabelRestoreLoading.text"));
				Assert.True(PlayerLoop.Exceptions.Count == 0, string.Join("\n", PlayerLoop.Exceptions));
			}
		}

		[Fact]
		public void OwningTenLotteryTicketsUnlocksAnAchievementWhoseBadgeIsCollectedInTheApp()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				InvestmentEntry tickets = GameDB.Instance._dbInvestments[0];
				game.OpenApp("Investments");
				// Each round mines a little and buys through list item #1, for at most 200 rounds.
				// The loop stops on reaching 10, and the assert needs exactly 10.
				for (int i = 0; i < 200 && tickets.qty < 10; i++)
				{
					game.Mine(5);
					game.Do("send MenuItemInvestments#1.Clicked");
				}
				Assert.Equal(10, tickets.qty);
				MenuItemAchieve badge = AppAchievements.Instance.lItems.First(m => m.type == AchievementType.INV && m.level == 1);
				// MySettings.dbID selects which achievement row the following Load calls read, so
				// it is set to the badge's row before each pair of reads.
				MySettings.dbID = badge.rowID;
				Assert.Equal(1, MySettings.Load(SaveKeys.achvUnlocked, 0));
				Assert.Equal(1, MySettings.Load(SaveKeys.achvAlertOn, 0));
				Assert.True(badge.goBadgeAlert.activeSelf);

				game.Do("send SmartPhone.Click_OpenApp_Achievements null", "wait 1");
				// The badge item is clicked directly rather than by a typed command. The
				// achievement app is opened first so the click acts on its visible list.
				badge.Clicked();
				game.Do("wait 1");
				Assert.False(badge.goBadgeAlert.activeSelf);
				MySettings.dbID = badge.rowID;
				Assert.Equal(0, MySettings.Load(SaveKeys.achvAlertOn, 1));
				Assert.True(PlayerLoop.Exceptions.Count == 0, string.Join("\n", PlayerLoop.Exceptions));
			}
		}

		/// <summary>Plays (runs frames) until the condition holds or the time is up.</summary>
		static bool WaitFor(Game game, System.Func<bool> condition, int seconds)
		{
			// The loop plays at most `seconds` one-second steps. The condition is checked once
			// more on return, so the result reflects the state after the last step; with 120 that
			// is up to 120 seconds of play.
			for (int i = 0; i < seconds && !condition(); i++)
				game.Do("wait 1");
			return condition();
		}

		/// <summary>Plays on to BitMiner v1.5 (mails come from then on) and opens the mails as they come,
		/// deleting the first if it asks for another task (the next is of another kind).</summary>
		static void OpenMailAfterVersionOnePointFive(Game game, string task)
		{
			SoftwareEntry next = GameDB.Instance._dbVersions[2];
			// The loop waits in 10-second steps, up to 200 times (2000 seconds of play), until the
			// balance reaches the version's price.
			for (int i = 0; i < 200 && game.BTC < next.price; i++) game.Do("wait 10");
			game.OpenApp("Upgrades");
			game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 2", "send SmartPhone.ClosePhone", "wait 2");
			Assert.True(game.Get<float>("PanelMain._softwareVersion.Version") >= 1.5f);
			// The loop has no bound and ends only on the break. The second mail (mail == 1) is
			// kept whatever its task; the first is kept only if its task matches. A second mail of
			// the wrong kind therefore fails the assert after the loop.
			for (int mail = 0; ; mail++)
			{
				// The loop waits up to 600 seconds per mail for the mail icon's state to read
				// "visible".
				for (int i = 0; i < 60 && game.Get("EmailRewards._emailState").ToString() != "visible"; i++) game.Do("wait 10");
				game.Do("wait 2", "send EmailRewards.OnPress true", "wait 2");
				Assert.Equal("NEW EMAIL", game.PopupTitle);
				if (mail == 1 || (string)game.Get("EmailRewards._LabelTask.text") == task) break;
				game.Do("send PopupWindow.Click_Button1", "wait 2");	// DELETE
			}
			Assert.Equal(task, game.Get("EmailRewards._LabelTask.text"));
		}

		/// <summary>Opens the reward mail that the task brought and takes its prize.</summary>
		static void CollectRewardMail(Game game, string title)
		{
			game.Do("wait 3", "send EmailRewards.OnPress true", "wait 3");
			Assert.Equal(title, game.PopupTitle);
			// The prize string picks the button and the check. "tapbuff" is accepted with Button3
			// and must then leave the tap buff active. Prizes starting with "hb" must raise the
			// hyperbits. Any other prize counts as coins and must pay at least the conversion
			// amount.
			string prize = game.Get("EmailRewards._currentPrize").ToString();
			long hb = game.Hb;
			// Both values are read before collecting, so the comparison after the 5-second wait
			// measures only what the mail paid plus the income of those seconds.
			BigInteger btc = game.BTC, blast = PanelMain.Instance.GetHyperbitBTCConversion();
			game.Do(prize == "tapbuff" ? "send PopupWindow.Click_Button3" : "send PopupWindow.Click_Button2", "wait 5");
			if (prize == "tapbuff") Assert.Equal(BuffTapType.Tap, game.Get("PanelMain._currentTapBuff"));
			else if (prize.StartsWith("hb")) Assert.True(game.Hb > hb);
			else Assert.True(game.BTC - btc >= blast);
		}

		[Fact]
		public void FromVersionOnePointFiveAMailOffersAVideoWhoseRewardMailPays()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				OpenMailAfterVersionOnePointFive(game, "Watch a Video");
				game.Do("send PopupWindow.Click_Button3", "wait 5");	// WATCH!: the video plays to the end
				// _bRewardMode being true shows the mail switched to its reward stage once the
				// video ended.
				Assert.True(game.Get<bool>("EmailRewards._bRewardMode"));
				Assert.Equal(1, MySettings.Load(SaveKeys.emailVideoCount, 0));
				CollectRewardMail(game, "VIDEO REWARD");
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void ADroneBringsABoxThatOpensWhenTapped()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				// The component is looked up by name. Its _state is then polled once a second, for
				// up to 120 seconds, until the box waits to be tapped.
				ShippingBox drone = (ShippingBox)Commands.Component("ShippingBox");
				Assert.True(WaitFor(game, () => drone._state == ShippingBox.BoxState.waiting, 120));
				game.Do("send ShippingBox.OnPress true", "wait 0.5");
				// Tapping moves the box out of waiting, and the saved box-open statistic becomes
				// 1.
				Assert.NotEqual(ShippingBox.BoxState.waiting, drone._state);
				Assert.Equal(1, MySettings.Load(SaveKeys.statBoxOpens, 0L));
				Assert.True(PlayerLoop.Exceptions.Count == 0, string.Join("\n", PlayerLoop.Exceptions));
			}
		}

		[Fact]
		public void ARandomEventCardComesThroughItsIconAndIsAccepted()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				var icon = (RandomCardsIcon)Commands.Component("RandomCardsIcon");
				// The icon's parent becomes active only when a card is due, so the test allows up
				// to 900 seconds of play.
				Assert.True(WaitFor(game, () => icon._goParent.activeInHierarchy, 900));
				game.Do("wait 1", "send RandomCardsIcon.OnPress true", "wait 1");
				Assert.True((bool)game.Get("RandomEvent.isVisible"));
				// Either kind of card is accepted, since the test can't choose which one comes.
				Assert.Contains((string)game.Get("RandomEvent._LabelTitle.text"), new[] { "GOOD NEWS!", "BAD NEWS!" });
				Assert.NotEqual("", game.Get("RandomEvent._LabelEffect.text"));
				game.Do("send RandomEvent.Click_OK", "wait 2");
				Assert.False((bool)game.Get("RandomEvent.isVisible"));
				Assert.True(PlayerLoop.Exceptions.Count == 0, string.Join("\n", PlayerLoop.Exceptions));
			}
		}

		[Fact]
		public void TheNewsTickerRunsAndItsFeedOpensTheLatestNews()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				game.Do("wait 60");
				// Sixty seconds of play give the ticker time to fill its text before it is
				// checked.
				Assert.NotEqual("", game.Get("NewsTicker.Ticker.text"));
				game.Do("send NewsTicker.Click_Feed", "wait 1");
				Assert.Equal("LATEST NEWS", game.PopupTitle);
				Assert.True((bool)game.Get("PopupWindow.isVisible"));
			}
		}

		[Fact]
		public void ASecondStartAfterTimeAwayOffersTheOfflineEarningsAndTheVideoDoublesThem()
		{
			// Server time is this machine's clock; the saved quit time is moved ten minutes back in place of waiting.
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				game.Restart();
				// The saved value is a DateTime stored with ToBinary. It is read back with
				// FromBinary, moved 10 minutes earlier and saved the same way before the 20-second
				// wait lets the startup finish.
				MySettings.Save(SaveKeys.lastServerDate, System.DateTime.FromBinary(MySettings.Load(SaveKeys.lastServerDate, 0L)).AddMinutes(-10).ToBinary());
				game.Do("wait 20");
				for (int i = 0; i < 3 && game.PopupTitle != "WELCOME BACK!"; i++)
					game.Do("send PopupWindow.Click_Button1", "wait 3");	// the startup's other popups
				Assert.Equal("WELCOME BACK!", game.PopupTitle);
				BigInteger btc = game.BTC;
				game.Do("send PopupWindow.Click_Button3", "wait 5");
				// Ten minutes at 4 per second make 2400; half paid offline gives 1200, and doubled
				// that is 2400, the lower bound. The upper bound, 2 * 1300 + 40 = 2640, leaves
				// room for the extra seconds the restart and the waits add.
				Assert.InRange(game.BTC - btc, 2 * 1200, 2 * 1300 + 40);	// a lottery ticket's 4/s, half paid offline, doubled
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		/// <summary>A button's tap that hands the handler the tapped button's own GameObject, which a typed command
		/// can't name.</summary>
		static void Send(Game game, string handler, object arg)
		{
			// The handler is written as "Component.Method". The component is found by name, and
			// its public method is invoked with the single argument. An overloaded method name
			// would make GetMethod throw AmbiguousMatchException. The 0.1-second wait then runs
			// frames so the handler's effects show.
			string[] p = handler.Split('.');
			Component app = Commands.Component(p[0]);
			app.GetType().GetMethod(p[1]).Invoke(app, new[] { arg });
			game.Do("wait 0.1");
		}

		/// <summary>
		/// Only the name is set. For example, Button("Load") hands the handler a new GameObject
		/// named Load.
		/// </summary>
		static GameObject Button(string name) => new GameObject(name);

		[Fact]
		public void ABannerMailShowsTheAdBarForItsSecondsThenItsRewardMailPays()
		{
			using (Game game = new Game().FirstPlay().PlayTutorial())
			{
				// The expected task text is built from GameVars.BannerAdSeconds, so the match
				// follows that setting.
				OpenMailAfterVersionOnePointFive(game, string.Format("Enable Banner Ads for {0} Seconds", GameVars.BannerAdSeconds));
				game.Do("send PopupWindow.Click_Button3", "wait 2");	// SURE!
				Assert.True(game.Get<bool>("PanelMain._BottomAdBar.activeSelf"));
				Assert.Equal(1, MySettings.Load(SaveKeys.emailBannerCount, 0));
				// The wait outlasts the banner time by 5 seconds, so the ad bar must already be
				// hidden when it is checked.
				game.Do("wait " + (GameVars.BannerAdSeconds + 5));
				Assert.False(game.Get<bool>("PanelMain._BottomAdBar.activeSelf"));
				CollectRewardMail(game, "BANNER REWARD");
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}
	}
}
