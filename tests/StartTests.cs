/*
 * Plays the start of a fresh game: the consent, welcome popup and avatar naming that FirstPlay
 * also runs step by step, a tap that mines, and a restart that must load the saved coins and name
 * from the same folder.
 */
using System.Numerics;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void NewGameLeadsThroughConsentAndWelcomeToTheFirstTask()
		{
			using (var game = new Game())
			{
				game.Do("wait 1", "send GDPRAccept.Click_Accept", "wait 20");
				Assert.Equal("WELCOME NEW PLAYER", game.PopupTitle);
				// Loading is timed from the consent to the disclaimer's end, which closes after seconds.
				Assert.True(QuamefenAnalytics.instance.loadingTime > 1f);
				game.Do("send PopupWindow.Click_Button2", "wait 3");
				Assert.True((bool)game.Get("Avatar.isCustomizerOpen"));
				game.Do("send UIInput.Type Satoshi", "send Avatar.Click_Save", "wait 10");
				Assert.False((bool)game.Get("Avatar.isCustomizerOpen"));
				// A missing name would read as the empty default.
				Assert.Equal("Satoshi", PlayerPrefsName());
				Assert.Contains("Tap", (string)game.Get("SpeechBubble.LabelSpeechBubble.text"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		static string PlayerPrefsName() => MySettings.Load(SaveKeys.charName, "");

		[Fact]
		public void TappingMinesCoins()
		{
			using (var game = new Game().FirstPlay())
			{
				BigInteger before = game.BTC;
				game.Mine(1);
				Assert.True(game.BTC > before);
				// The label shows the coin count as plain digits.
				Assert.Equal(game.BTC.ToString(), game.Get("PanelMain._LabelBTC.text"));
			}
		}

		[Fact]
		public void MinutesOfPlayThenASecondStartContinueTheSavedGame()
		{
			using (var game = new Game().FirstPlay())
			{
				game.Mine(5);
				game.Do("wait 300");
				BigInteger mined = game.BTC;
				Assert.True(mined >= 5);
				Assert.Empty(PlayerLoop.Exceptions);
				game.Restart();
				game.Do("wait 30");
				Assert.Empty(PlayerLoop.Exceptions);
				// Coins may go up during the wait after the restart, so only a drop would fail.
				Assert.True(game.BTC >= mined);
				Assert.Equal("Satoshi", game.Get("Avatar._LabelCharName.text"));
			}
		}
	}
}
