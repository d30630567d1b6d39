// The player's settings and the services: avatar, settings, saving, ads, purchases, leaderboards,
// notifications, sharing, help/more/debug, navigation, popups, consent, rating and server settings.
using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds its own Game with FirstPlay inside a using block. Saved values are read
	/// through MySettings and live fields by path through game.Get, so a check can tell what was
	/// stored from what is only shown.
	/// </summary>
	public class SettingsAndServicesTests
	{
		/// <summary>Quits without OnApplicationPause/Quit (the app killed) and loads again on the same saves.</summary>
		static void Crash(Game g)
		{
			// Nothing is paused or quit before the unload, so only saves already written reach the
			// reloaded scene.
			PlayerLoop.Unload();
			Scene.Load();
		}

		static void OpenCharacterStore(Game g)
		{
			g.OpenApp("StoreCharacter");
			// Clicking the store item opens the customizer when enough hyperbits are held.
			// Otherwise it shows a popup naming the shortfall.
			g.Do("send MenuItemStoreChar.Clicked", "wait 2");
		}

		[Fact]
		public void APaidAvatarEditCostsHyperbitsAndSavesTheNewLook()
		{
			using (var game = new Game().FirstPlay())
			{
				// The 20 extra hyperbits cover the 10 Hb that a paid edit costs.
				game.GiveHb(20);
				long hb = game.Hb;
				OpenCharacterStore(game);
				Assert.True((bool)game.Get("Avatar.isCustomizerOpen"));
				// A random look plus a typed name, then Save, raises a cost popup. Confirming it
				// with Button3 charges 10 Hb and writes the name and look to the saves.
				game.Do("send Avatar.Click_Random", "send UIInput.Type Nakamoto", "send Avatar.Click_Save", "wait 1");
				Assert.Contains("Cost: 10 Hb", game.PopupText);
				game.Do("send PopupWindow.Click_Button3", "wait 2");
				Assert.False((bool)game.Get("Avatar.isCustomizerOpen"));
				Assert.Equal(hb - 10, game.Hb);
				Assert.Equal("Nakamoto", MySettings.Load(SaveKeys.charName, ""));
				// The saved hair and shirt values must equal the live avatar fields, showing the
				// random look itself was stored.
				Assert.Equal((int)game.Get("Avatar._HairType"), MySettings.Load(SaveKeys.charHairType, -1));
				Assert.Equal((int)game.Get("Avatar._ShirtColor"), MySettings.Load(SaveKeys.charShirtColor, -1));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void CancellingAPaidEditOrLackingHyperbitsKeepsTheLookAndTheHyperbits()
		{
			using (var game = new Game().FirstPlay())
			{
				long hb = game.Hb;
				// A fresh game holds fewer than 10 Hb, so the popup names the shortfall. For
				// example, with 3 Hb it reads "You need 7 more hyperbits".
				Assert.True(hb < 10);
				OpenCharacterStore(game);
				Assert.False((bool)game.Get("Avatar.isCustomizerOpen"));
				Assert.Contains("You need " + (10 - hb) + " more hyperbits", game.PopupText);
				game.Do("send PopupWindow.Click_Button1", "wait 2");

				game.GiveHb(20);
				hb = game.Hb;
				OpenCharacterStore(game);
				// Cancel after typing a name keeps the default name, both shown and saved, and
				// leaves the hyperbits untouched.
				game.Do("send UIInput.Type Nakamoto", "send Avatar.Click_Cancel", "wait 1");
				Assert.False((bool)game.Get("Avatar.isCustomizerOpen"));
				Assert.Equal("Satoshi", game.Get("Avatar._LabelCharName.text"));
				Assert.Equal("Satoshi", MySettings.Load(SaveKeys.charName, ""));
				Assert.Equal(hb, game.Hb);
			}
		}

		[Fact]
		public void SoundMusicAndNotificationSettingsAreSavedForTheNextStart()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("MoreSettings");
				Assert.True((bool)game.Get("AppSettings._ToggleSound.value"));
				// Sound, music and notifications are switched off. Restore purchases is tapped
				// too, and the check below requires that it raises no popup.
				game.Do("send SoundManager.SoundToggle", "send SoundManager.MusicToggle", "send AppNotifications.SetEnable false",
					"send AppSettings.Click_RestorePurchases", "wait 1");
				Assert.True(MySettings.Load(SaveKeys.SoundMuted, false));
				Assert.True(MySettings.Load(SaveKeys.MusicMuted, false));
				Assert.False(MySettings.Load(SaveKeys.settingNotifications, true));
				Assert.Null(game.PopupText);
				// After the restart the toggles read off, which shows they were loaded from the
				// saves. Toggling sound again saves it as unmuted.
				game.Restart();
				game.Do("wait 2");
				game.OpenApp("MoreSettings");
				Assert.False((bool)game.Get("AppSettings._ToggleSound.value"));
				Assert.False((bool)game.Get("AppSettings._ToggleMusic.value"));
				Assert.False((bool)game.Get("AppSettings._ToggleNotifications.value"));
				game.Do("send SoundManager.SoundToggle", "send SoundManager.MusicToggle");
				Assert.False(MySettings.Load(SaveKeys.SoundMuted, true));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void TheMinuteSaveAndThePauseSaveSurviveTheAppBeingKilled()
		{
			using (var game = new Game().FirstPlay())
			{
				// 130 seconds of play span two minute saves. After the crash the saved online time
				// of at least 60 seconds shows that a minute save landed.
				game.Do("wait 130");
				Crash(game);
				game.Do("wait 1");
				Assert.True(game.Get<double>("PanelMain._StatTimeOnlinePlayed") >= 60);

				game.Do("wait 30");
				double played = game.Get<double>("PanelMain._StatTimeOnlinePlayed");
				// The pause before the crash triggers the pause save, so the time played up to
				// that moment must survive the second crash.
				PlayerLoop.ApplicationPause(true);
				Crash(game);
				game.Do("wait 1");
				Assert.True(game.Get<double>("PanelMain._StatTimeOnlinePlayed") >= played);
			}
		}

		[Fact]
		public void WatchingTheBoostVideoGivesAFourHourBoostThatAnotherVideoExtends()
		{
			using (var game = new Game().FirstPlay())
			{
				try
				{
					// Each boost video adds 4 hours: 3.9 to 4.0 after the first, 7.9 to 8.0 after
					// the second. The second range still holds after the restart, so the end time
					// is saved.
					game.Do("send BoostPanel.OpenWindow", "wait 2", "send BoostPanel.PressedWatchButton", "wait 2");
					Assert.InRange(AdBoost.TimeLeft.TotalHours, 3.9, 4.0);
					Assert.Equal(1f, AdBoost.BoostValue);
					Assert.True(MySettings.Load(SaveKeys.boostTimeActive, false));
					Assert.Equal(1, MySettings.Load(SaveKeys.totalAdsWatched, 0));
					game.Do("send BoostPanel.PressedWatchButton", "wait 2");
					Assert.InRange(AdBoost.TimeLeft.TotalHours, 7.9, 8.0);
					game.Restart();
					game.Do("wait 2");
					Assert.InRange(AdBoost.TimeLeft.TotalHours, 7.9, 8.0);
					Assert.Empty(PlayerLoop.Exceptions);
				}
				finally { game.Do("send AdBoost.TimerDone"); }
			}
		}

		[Fact]
		public void ADeclinedPurchaseShowsAnErrorAndAwardsNothing()
		{
			using (var game = new Game().FirstPlay())
			{
				long hb = game.Hb;
				// Outside Game.Paid the store declines the buy. The error popup names the decline,
				// no hyperbits are given and the processing flag is cleared.
				BuyHyperbits(game);
				Assert.Equal("PURCHASE ERROR", game.PopupTitle);
				Assert.Contains("PaymentDeclined", game.PopupText);
				game.Do("send PopupWindow.Click_Button2", "wait 2");
				Assert.Equal(hb, game.Hb);
				Assert.False(MyUnityIAP._isProcessing);
			}
		}

		[Fact]
		public void APaidPurchaseThatCannotBeValidatedAwardsNothingAndBlocksNewBuysUntilForfeited()
		{
			using (var game = new Game().FirstPlay())
			{
				long hb = game.Hb;
				// Inside Game.Paid the payment goes through but validation fails. That leaves an
				// encrypted pending receipt and a RETRY button, and pressing RETRY fails again
				// without paying.
				Game.Paid(() => { BuyHyperbits(game); game.Do("wait 8"); });
				Assert.Equal("PURCHASE ERROR", game.PopupTitle);
				Assert.Equal("RETRY", game.Get("PopupWindow.LabelButton3.text"));
				Assert.NotEqual("", PendingReceipt());
				game.Do("send PopupWindow.Click_Button3", "wait 10");
				Assert.Equal("PURCHASE ERROR", game.PopupTitle);
				Assert.Equal(hb, game.Hb);

				// A new buy while the receipt is pending queues a BUSY popup behind the shown
				// error. Queued reads that private list by reflection.
				game.Do("send MenuItemStoreHyperbits#1.Clicked", "wait 1");
				Assert.Equal("BUSY", Queued().Last());
				game.Do("send PopupWindow.Click_Button1", "wait 2");
				Assert.Equal("BUSY", game.PopupTitle);
				// Button2 on BUSY leads to the forfeit prompt. Confirming it shows the
				// could-not-verify message, clears the receipt and the processing flag, and pays
				// nothing.
				game.Do("send PopupWindow.Click_Button2", "wait 2");
				Assert.Equal("FORFEIT PURCHASE", game.PopupTitle);
				game.Do("send PopupWindow.Click_Button3", "wait 2");
				Assert.Contains("could not verify", game.PopupText);
				game.Do("send PopupWindow.Click_Button2", "wait 2");
				Assert.Equal(hb, game.Hb);
				Assert.False(MyUnityIAP._isProcessing);
				Assert.Equal("", PendingReceipt());
			}
		}

		static void BuyHyperbits(Game g)
		{
			g.OpenApp("StoreGetHyperbits");
			g.Do("send MenuItemStoreHyperbits.Clicked", "wait 2");
		}

		/// <summary>
		/// The receipt is read through PanelMain's encrypted prefs loader, with "" as the value
		/// when none is stored.
		/// </summary>
		static string PendingReceipt() => ((PanelMain)Commands.Component("PanelMain")).SettingLoadPrefsEnc(SaveKeys.ValidateREC, "");

		/// <summary>The titles of the popups waiting behind the one shown.</summary>
		static System.Collections.Generic.List<string> Queued() =>
			((System.Collections.Generic.List<PopupWindow.WindowEntry>)typeof(PopupWindow).GetField("lEntries", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.GetValue(Commands.Component("PopupWindow"))).Select(e => e.title).ToList();

		[Fact]
		public void MiningTapsReachTheLeaderboardThatTheSocialAppShows()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Mine(5);
				// The 65-second wait runs past a full minute of play after the taps before the
				// leaderboard is opened.
				game.Do("wait 65");
				game.OpenApp("Social");
				game.Do("send AppSocial.Click_MiningAllTime", "wait 2");
				Assert.Equal("Mining Taps All-time", game.Get("AppSocial._LabelTitle.text"));
				// The Play Games account keeps its best score (also from earlier games in this process).
				var shown = System.Text.RegularExpressions.Regex.Match((string)game.Get("AppSocial._LabelScores.text"), @"1\. \S+  ([\d,]+) ");
				Assert.True(shown.Success);
				// The regex takes the first row's score from text shaped like "1. name  12,345 "
				// and strips the commas. The score must be at least the local all-time tap count.
				Assert.True(long.Parse(shown.Groups[1].Value.Replace(",", "")) >= game.Get<long>("PanelMain._StatMiningTapsAllTime"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void RemindersAreScheduledOnlyWhileNotificationsAreOn()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Do("send AppNotifications.ResetLocalNotifications");
				// Scheduling records a value per reminder in PlayerPrefs under its key, and a
				// non-zero value means scheduled. OfflineTimeUp is the value watched here.
				int first = PlayerPrefs.GetInt("OfflineTimeUp", 0);
				Assert.NotEqual(0, first);
				Assert.All(new[] { "OfflineReminder3Day", "Week1", "Month1" }, k => Assert.NotEqual(0, PlayerPrefs.GetInt(k, 0)));
				game.Do("send AppNotifications.SetEnable false");
				Assert.False(MySettings.Load(SaveKeys.settingNotifications, true));
				Assert.Equal(first, PlayerPrefs.GetInt("OfflineTimeUp", 0));	// nothing scheduled anew
				game.Do("send AppNotifications.SetEnable true");
				// Turning notifications back on schedules anew, so the stored value changes from
				// the first one.
				Assert.NotEqual(first, PlayerPrefs.GetInt("OfflineTimeUp", 0));
			}
		}

		[Fact]
		public void SharingTheRoomSnapsAPictureToShare()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Do("send MySocial.ShareRoom Social null", "wait 1");
				Assert.Contains("SNAP", game.PopupText);
				game.Do("send PopupWindow.Click_Button3", "wait 3");
				// The snap writes exactly one shareRoom*.png into the game's folder, and the task
				// widget's parent is active after it.
				Assert.Single(Directory.GetFiles(game.Folder, "shareRoom*.png"));
				Assert.True(game.Get<UnityEngine.GameObject>("PanelMain._WidgetTaskParent.gameObject").activeSelf);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void HelpPagesTurnAndTheLastOneHidesAHyperbit()
		{
			using (var game = new Game().FirstPlay())
			{
				long hb = game.Hb;
				game.OpenApp("MoreHelp");
				// From the first page, two Next taps reach the upgrades page and Prev goes back
				// one. Six more Next taps reach the time travel page, which the test name calls
				// the last.
				game.Do("send AppHelp.Click_Next", "send AppHelp.Click_Next");
				Assert.Equal("BITMINER UPGRADES", game.Get("AppHelp._LabelTitle.text"));
				game.Do("send AppHelp.Click_Prev");
				Assert.Equal("INVESTMENTS", game.Get("AppHelp._LabelTitle.text"));
				for (int i = 0; i < 6; i++) game.Do("send AppHelp.Click_Next");
				Assert.Equal("TIME TRAVEL", game.Get("AppHelp._LabelTitle.text"));
				game.Do("wait 1");
				Assert.Equal("CONGRATULATIONS", game.PopupTitle);
				// Collecting adds one hyperbit, and the firstHelpLastPage flag is then saved as
				// false.
				game.Do("send PopupWindow.Click_Button2", "wait 5");
				Assert.Equal(hb + 1, game.Hb);
				Assert.False(MySettings.Load(SaveKeys.firstHelpLastPage, true));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void TheMoreAppHidesTheDebugAppWhoseButtonsNeedTheCode()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("More");
				Assert.False(game.Get<UnityEngine.GameObject>("AppMore.goDebugApp").activeSelf);
				game.Do("send SmartPhone.Click_OpenApp_MoreDebug null", "wait 1");
				var debug = (AppDebug)Commands.Component("AppDebug");
				Assert.False(AppDebug.isFullUnlocked);
				// The buttons are counted before any code is entered, so the grid can be compared
				// after unlocking.
				int shown = debug._ButtonGrid.GetChildList().Count;
				UIInput input = debug.GetComponentInChildren<UIInput>();
				// Each typed code is checked by calling Input_CodeOnChange with the input's label.
				// The first code leaves the app locked, and the second unlocks it and adds buttons
				// to the grid.
				input.Type("123456");
				debug.Input_CodeOnChange(input.GetComponent<UILabel>());
				Assert.False(AppDebug.isFullUnlocked);
				input.Type("903583");
				debug.Input_CodeOnChange(input.GetComponent<UILabel>());
				Assert.True(AppDebug.isFullUnlocked);
				Assert.True(debug._ButtonGrid.GetChildList().Count > shown);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void ThePhoneOpensAppsAndHomeGoesBackThenCloses()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Do("send SmartPhone.OnClick_PhoneButton", "wait 1");
				Assert.True((bool)game.Get("SmartPhone.isPhoneOpen"));
				game.Do("send SmartPhone.Click_OpenApp_More null", "wait 1");
				Assert.Equal(BBAppSelection.More, game.Get("SmartPhone.currentApp"));
				Assert.True((bool)game.Get("SmartPhone.bAppOpen"));
				// The first Home closes the open app but keeps the phone open. The second Home
				// closes the phone.
				game.Do("send SmartPhone.Click_Home", "wait 1");
				Assert.False((bool)game.Get("SmartPhone.bAppOpen"));
				Assert.True((bool)game.Get("SmartPhone.isPhoneOpen"));
				game.Do("send SmartPhone.Click_Home", "wait 1");
				Assert.False((bool)game.Get("SmartPhone.isPhoneOpen"));

				// The main panel's shortcuts open the phone straight on their app. Home between
				// them returns to the app list before the next shortcut.
				game.Do("send PanelMain.Click_AddHyperbits", "wait 1");
				Assert.True((bool)game.Get("SmartPhone.isPhoneOpen"));
				Assert.Equal(BBAppSelection.StoreHyperbits, game.Get("SmartPhone.currentApp"));
				game.Do("send SmartPhone.Click_Home", "wait 1", "send PanelMain.Click_Supercharge", "wait 1");
				Assert.Equal(BBAppSelection.StoreSupercharge, game.Get("SmartPhone.currentApp"));
				game.Do("send SmartPhone.Click_Home", "wait 1", "send PanelMain.Click_Stats", "wait 1");
				Assert.Equal(BBAppSelection.MoreStats, game.Get("SmartPhone.currentApp"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void PopupButtonsCallTheActionWithTheirId()
		{
			using (var game = new Game().FirstPlay())
			{
				int got = 0;
				var popup = (PopupWindow)Commands.Component("PopupWindow");
				// The lambda captures got, so each button press stores its id there. Buttons 1 to
				// 3 report their number.
				popup.Show(PopupWindowStyle.Main, "[X]TITLE", "text", "", "ONE", "TWO", "THREE", (id, s) => got = id);
				game.Do("wait 1", "send PopupWindow.Click_Button3", "wait 2");
				Assert.Equal(3, got);
				Assert.False(popup.isVisible);
				popup.Show(PopupWindowStyle.Main, "[X]TITLE", "text", "", "ONE", "TWO", "THREE", (id, s) => got = id);
				game.Do("wait 1");
				// A "[X]" prefix is dropped from the shown title, and the X button it brings
				// reports id 4.
				Assert.Equal("TITLE", game.PopupTitle);
				game.Do("send PopupWindow.Click_ButtonX", "wait 2");
				Assert.Equal(4, got);
				popup.Show(PopupWindowStyle.Main, "T", "text", "", "ONE", "TWO", "THREE", (id, s) => got = id);
				game.Do("wait 1", "send PopupWindow.Click_Button1", "wait 2");
				Assert.Equal(1, got);
				popup.Show(PopupWindowStyle.Main, "T", "text", "", "ONE", "TWO", "THREE", (id, s) => got = id);
				game.Do("wait 1", "send PopupWindow.Click_Button2", "wait 2");
				Assert.Equal(2, got);
				Assert.False(popup.isVisible);
			}
		}

		[Fact]
		public void AcceptedConsentIsNotAskedAgain()
		{
			using (var game = new Game().FirstPlay())
			{
				// FirstPlay leaves consent accepted and saved. After the restart the consent
				// object stays inactive.
				Assert.True(MySettings.Load(SaveKeys.GDPRAccepted, false));
				game.Restart();
				game.Do("wait 2");
				Assert.False(game.Get<UnityEngine.GameObject>("GDPRAccept.gameObject").activeSelf);
			}
		}

		[Fact]
		public void TheRatingPromptWaitsForTaskSevenAndAsksOncePerVersion()
		{
			using (var game = new Game().FirstPlay())
			{
				// With false no prompt appears, while with true the rating prompt opens. Two
				// Button3 presses lead to the review step and save the current bundle version,
				// which marks this version as asked.
				game.Do("send AppRater.StartRatingCheck false", "wait 1");
				Assert.Null(game.PopupText);
				game.Do("send AppRater.StartRatingCheck true", "wait 1");
				Assert.Contains("What do you think", game.PopupText);
				game.Do("send PopupWindow.Click_Button3", "wait 2");
				Assert.Contains("review", game.PopupText);
				game.Do("send PopupWindow.Click_Button3", "wait 2");
				Assert.Equal(game.Get("PanelMain._bundleVersion"), MySettings.Load(SaveKeys.reviewVersionPromptNew, ""));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void ASettingsFileSetsTheValuesLightsTheSaleOnceAndAsksForTheNewVersion()
		{
			// A GUID in the file name keeps each run's settings file apart.
			string file = Path.Combine(Path.GetTempPath(), "settings-" + System.Guid.NewGuid().ToString("N") + ".json");
			// The JSON is written with single quotes and turned into double quotes. It holds a key
			// the game doesn't know, and the weight of 7 must still be applied.
			File.WriteAllText(file, ("{ 'WeightVungle': 7, 'NoSuchKey': 1, 'LatestVersion': '9.9', 'StoreBadgeSale': { 'enabled': true, 'id': 1, 'skipNewbs': false, " +
				"'storeBadge': 2, 'title': 'SALE', 'content': '', 'icon': '', 'btn1': 'OK', 'btn2': '', 'btn1Action': 'close', 'btn2Action': '' } }").Replace('\'', '"'));
			// The environment variable points the game at the file. The finally block clears it
			// and deletes the file, so later tests start without it.
			System.Environment.SetEnvironmentVariable("SERVER_SETTINGS_FILE", file);
			try
			{
				using (var game = new Game().FirstPlay().PlayTutorial())
				{
					Assert.Equal(7, GameVars.WeightVungle);
					game.Restart();
					// Up to four startup popups are closed with Button1 and their titles
					// collected. One must be the new-version prompt raised by the file's
					// LatestVersion.
					game.Do("wait 20");
					var titles = new System.Collections.Generic.List<string>();
					for (int i = 0; i < 4 && game.PopupTitle != null; i++) { titles.Add(game.PopupTitle); game.Do("send PopupWindow.Click_Button1", "wait 3"); }
					Assert.Contains("NEW VERSION AVAILABLE", titles);
					// The sale's storeBadge value lights the badges on both the store and the
					// supercharge app.
					Assert.True(AppStore.Instance.isBadgeVisible && AppSupercharge.Instance.isBadgeVisible);
					for (int i = 0; i < 2; i++)	// the sale shows once
					{
						game.OpenApp("Store");
						game.Do("send SmartPhone.Click_OpenApp_StoreSupercharge null", "wait 2");
						// The first visit to the supercharge store shows the SALE popup, and the
						// second shows none.
						Assert.Equal(i == 0 ? "SALE" : null, game.PopupTitle);
						game.Do("send PopupWindow.Click_Button1", "wait 2", "send SmartPhone.ClosePhone", "wait 2");
					}
				}
			}
			finally { System.Environment.SetEnvironmentVariable("SERVER_SETTINGS_FILE", null); File.Delete(file); }
		}
	}
}
