/*
 * Handles offline earnings on resume, the shipping-box reward roll, timed buffs (investment, turbo
 * miner, tap), the stacking of side icons, and text and label presentation for PanelMain.
 * OfflineAward waits for its startup call and for the server-time check, then turns the seconds
 * away into a rounded BTC total. It either hands that total to the offline reward panel or adds it
 * straight to _currentBTC. Box_Click draws from a weighted shuffle bag, may swap the draw for an
 * event item unlock, and clamps hyperbit rewards to the daily cap. Each buff start sets an end
 * time from Time.time and saves its state through MySettings, and each Done method clears that
 * state and restores the HUD.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using URandom;

public partial class PanelMain : MonoBehaviour
{
	#region SAVES

	/// <summary>
	/// Only a call with bCalledFromStartup can open the gate, and later calls return at once until
	/// it has happened. A positive secondsOverride replaces the measured time. Every return on a
	/// startup call still runs TaskSystem.CheckNextTask once, so the task queue keeps moving even
	/// when no award is given.
	/// </summary>
	public void OfflineAward(bool bCalledFromStartup, bool bDebug, string caller, long secondsOverride = 0)
	{
		// When called from the Dictator, we need not act until this has run:
		if (!bCalledFromStartup && !_hasOfflineBeenCalledFromStartup)
		{
			D.LogD("OfflineAward() Skipping because startup call hasn't happened yet");
			return;
		}
		if (bCalledFromStartup)
			_hasOfflineBeenCalledFromStartup = true;

		D.LogD("OfflineAward() bCalledFromStartup {0} Debug {1} Caller {2}", bCalledFromStartup, bDebug, caller);

		if (bDebug)
			GameVars.Instance.DebugStats = true;

		// If we are still trying to receive server time, we can't do offline stuff yet, so wait
		if (ServerSettings.isCheckingServerTime)
		{
			// The award is postponed but not lost: a later non-startup call runs the whole method
			// again once isCheckingServerTime is false.
			if (bCalledFromStartup)
				TaskSystem.Instance.CheckNextTask();
			return;
		}

		long timeoffline = GetTimePassedSeconds(false);
		if (secondsOverride > 0)
			timeoffline = secondsOverride;

		D.LogD("OfflineAward Time: {0}", QuameFen.TimeSpanString(TimeSpan.FromSeconds(timeoffline)));

		// So little time has passed, no need to give anything
		// Also need to ensure that the very first run through, this doesn't count as offline time (_hasOfflineBeenAwarded)
		if (timeoffline < 1)
		{
			// Less than one second still counts as the first award, so the flag is set and the
			// pause timers are saved from this point on.
			_hasOfflineBeenAwarded = true;
			SaveOfflinePauseTimers();

			if (bCalledFromStartup)
				TaskSystem.Instance.CheckNextTask();

			return;
		}

		// Rounding happens before the branch below, so the panel and the direct add both use the
		// same rounded number.
		BigInteger bigtotal = OfflineCalculateTotal(timeoffline, bDebug);
		bigtotal = QuameFen.RoundTo3DigitValue(bigtotal);

		// Do this after we've done the calculation used to show the panel above
		if (!_hasOfflineBeenAwarded)
		{
			_hasOfflineBeenAwarded = true;
			SaveOfflinePauseTimers();
		}

		// If we have enough offline to at least show, then go ahead and show it, otherwise don't show at all and add values now
		if (timeoffline >= GameVars.OfflineMinimumSecondsShow && bigtotal > 0)
		{
			NewsTicker.Instance.WelcomeBack();

			// Close Phone in case we're awarding Piggy on very start
			if (bCalledFromStartup && _ControllerSmartPhone.isPhoneOpen && !bDebug)  // Don't close phone on debug so we can pick between tasks
				_ControllerSmartPhone.ClosePhone();

			if (bCalledFromStartup)
				TaskSystem.Instance.CheckNextTask();

			// In this branch the total goes only to SpawnOffline; _currentBTC is changed only in
			// the else branch.
			OfflineRewards.Instance.SpawnOffline(bigtotal, timeoffline);

			if (bDebug)
				DebugOfflineShowTotals();
		}
		else
		{
			if (bigtotal > 0)
				_currentBTC += bigtotal;

			if (bCalledFromStartup)
				TaskSystem.Instance.CheckNextTask();
		}
	}
	/// <summary>
	/// Each call increases the counter and adds OfflineMaxTimer() seconds to _DebugTimeOffline. The
	/// popup shows the running sum split into days, hours, minutes and seconds.
	/// </summary>
	private void DebugOfflineShowTotals()
	{
		_DebugAwardOfflineCounter += 1;
		_DebugTimeOffline = _DebugTimeOffline.Add(TimeSpan.FromSeconds(OfflineMaxTimer()));
		string body = string.Format("Times Offline Today: {0}\n\nOffline Time Today:\n", _DebugAwardOfflineCounter);
		body += string.Format("{0:D1}d {1:D1}h {2:D1}m {3:D1}s", _DebugTimeOffline.Days, _DebugTimeOffline.Hours, _DebugTimeOffline.Minutes, _DebugTimeOffline.Seconds);

		PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "Debug Offline", body, null);
	}
	#endregion

	#region CLICK EVENTS & MENUS

	// BUTTONS & CLICKS
	public void Click_Scoreboard()
	{
		string body = string.Empty;

		if (_currentPassiveBuff == BuffPassiveType.none)
		{
			body = "Normal";
		}
		else
		{
			// The remaining time is the stored finish time minus Time.time. A mod of 0 is the
			// LosePassive case, so it shows the no-income text instead of a multiplier.
			TimeSpan tsTimeLeft = TimeSpan.FromSeconds(_timeBuffPassiveFinished - Time.time);

			if (_iPassiveBuffMod > 0)
				body = string.Format("{0}x Bonus\n\nTime Remaining: {1}", _iPassiveBuffMod, QuameFen.TimeSpanString(tsTimeLeft));
			else
				body = string.Format("No Investment Income\n\nTime Remaining: {1}", _iPassiveBuffMod, QuameFen.TimeSpanString(tsTimeLeft));
		}

		PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "INVESTMENT STATUS", body, null);
	}

	public void Click_MoneyLegend()
	{
		PopupWindow.Instance.Show(PopupWindowStyle.MoneyLegend, "BITCOIN LEGEND", string.Empty, string.Empty, "STANDARD", string.Empty, "OK!", null, string.Empty, string.Empty, string.Empty);
	}

	#endregion



	#region Internal Functions

	#region UI

	/// <summary>
	/// %name% is replaced first. A line starting with "%%" then skips the gender swaps and has
	/// every leading '%' stripped, so "%%he left" becomes "he left".
	/// </summary>
	public string ProcessGameText(string line)
	{
		line = (string)line.Clone();

		line = line.Replace("%name%", Avatar.Instance.CharName);

		if (line.StartsWith("%%"))
			return line.TrimStart('%');

		// Gender replacements as per the docs.
		if (Avatar.Instance.Gender == AvatarGender.female)
		{
			line = Regex.Replace(line, @"\bman\b", "woman");
			line = Regex.Replace(line, @"\bhe\b", "she");
			line = Regex.Replace(line, @"\bhis\b", "her");
			line = Regex.Replace(line, @"\bguy\b", "girl");
			line = Regex.Replace(line, @"\bhim\b", "her");
			line = Regex.Replace(line, @"\bsir\b", "ma'am");

			line = Regex.Replace(line, @"\bMan\b", "Woman");
			line = Regex.Replace(line, @"\bHe\b", "She");
			line = Regex.Replace(line, @"\bHis\b", "Her");
			line = Regex.Replace(line, @"\bGuy\b", "Girl");
			line = Regex.Replace(line, @"\bHim\b", "Her");
			line = Regex.Replace(line, @"\bSir\b", "Ma'am");
		}

		// Don't  bother with "guys" because most words are contextual to avoid.

		return line;
	}

	/// <summary>
	/// A new entry always goes on top, at index 0, unless the first slot is the offline icon. In
	/// that case it goes at index 1, so [offline, A] becomes [offline, new, A]. The new entry gets
	/// its yPos but is not tweened, because it is passed as the skip entry.
	/// </summary>
	public IconSlotEntry IconSlotFindOpen(IconSlotType type, GameObject go)
	{
		IconSlotEntry ise = new IconSlotEntry();
		ise.go = go;
		ise.type = type;

		int i = 0;

		if (_iconSlots.Count > 0 && _iconSlots[0].type == IconSlotType.offline)
			i = 1;

		_iconSlots.Insert(i, ise);

		IconSlotSetPositions(ise);

		return ise;
	}

	/// <summary>
	/// Passing null as the skip entry lets every remaining icon slide up to close the gap.
	/// </summary>
	public void IconSlotDone(IconSlotEntry ise)
	{
		_iconSlots.Remove(ise);
		IconSlotSetPositions(null);
	}

	/// <summary>
	/// Each slot's height comes from its index: 0 gives 175, 1 gives 25 and 2 gives -125. Icons
	/// already at their target height are left alone. Any other icon has its tweens killed and
	/// slides over 0.5s to x -175 with its scale reset to 1.
	/// </summary>
	public void IconSlotSetPositions(IconSlotEntry iseSkip)
	{
		for (int i = 0; i < _iconSlots.Count; i++)
		{
			IconSlotEntry ise = _iconSlots[i];

			ise.yPos = 175 - (i * 150);

			if (ise == iseSkip)
				continue;

			Vector3 currentPos = ise.go.transform.localPosition;
			if (currentPos.y != ise.yPos)
			{
				HOTween.Kill(ise.go.transform);
				HOTween.To(ise.go.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-175, ise.yPos, currentPos.z)).Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutSine));
			}
		}
	}

	public void Click_Stats()
	{
		SmartPhone.Instance.OpenExternalApp(BBAppSelection.MoreStats, -1, null);
	}

	public void Click_Supercharge()
	{
		SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreSupercharge, -1, null);
	}

	public void Debug_TestEmail()
	{
		// These globals are set before the email spawns and stay changed afterwards.
		GameVars.BannerAdSeconds = 5;
		EmailRewards._VideoProviders = MyVideoProviders.AdColony;
		EmailRewards.Instance.SpawnEmail();
	}

	public void Click_AddHyperbits()
	{
		SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreHyperbits, -1, null);
	}




	private void DebugTestVideo()
	{
		MyVideoProviders videoProvider = MyVideoProviders.AppLovin;
		D.LogD("Showing Ad: " + videoProvider);
		// A result of 1 shows the success popup and 0 shows the failure popup; any other value
		// shows nothing. EventEnsureTime(50) runs for every result.
		VideoMediation.ShowVideo(MyAdLocation.emailReward, videoProvider, result =>
		{
			Instance.EventEnsureTime(50);
			if (result == 1)
				PopupWindow.Instance.Show(PopupWindowStyle.Main, "DEBUG", "Video Reward Completed!", string.Empty, string.Empty, "OK!", string.Empty, (btnID2, result2) => { }, string.Empty, string.Empty, string.Empty);// no text for btn3 = no icon not visible
			else if (result == 0)
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", "Video Reward Failed!", string.Empty, string.Empty, "OK", string.Empty, (btnID3, result3) => { }, string.Empty, string.Empty, string.Empty);// no text for btn3 = no icon not visible
		});
	}

	

	public void Click_Bedroom()
	{
		Debug.Log("Click Bedroom");
	}

	#endregion

	#region Box
	/// <summary>
	/// Runs 140 draws on the same _boxShuffleBag instance that Box_Click builds, so that bag must
	/// already exist. Each draw adds 2–18 seconds plus 2, and a TapBuff draw adds 21 more. Hyper1
	/// to Hyper3 add 1 to 3 hyperbits. The log shows counts per type, total minutes, and the
	/// average hyperbits over all runs so far.
	/// </summary>
	private void BoxSpawnSimulation()
	{
		float time = 0f;
		int iHyperbits = 0;
		_simCount += 1;
		Dictionary<BoxShuffle, int> dictTotals = new Dictionary<BoxShuffle, int>();

		for (int i = 0; i < 140; i++)
		{
			time += UnityEngine.Random.Range(2f, 18f);
			time += 2f;

			BoxShuffle bs = _boxShuffleBag.Next();
			if (bs == BoxShuffle.TapBuff)
				time += 21f;
			if (bs == BoxShuffle.Hyper1)
				iHyperbits += 1;
			if (bs == BoxShuffle.Hyper2)
				iHyperbits += 2;
			if (bs == BoxShuffle.Hyper3)
				iHyperbits += 3;
			if (dictTotals.ContainsKey(bs))
				dictTotals[bs] += 1;
			else
				dictTotals[bs] = 1;
		}

		foreach (KeyValuePair<BoxShuffle, int> kvp in dictTotals)
			Debug.Log(string.Format("{0} = {1}", kvp.Key, kvp.Value));

		_hbSimulationTotal += iHyperbits;

		float fAvg = (float)_hbSimulationTotal / (float)_simCount;
		Debug.Log(string.Format("Time Mins: {0} Hbs: {1}  Avg: {2:0.0}", (time / 60f), iHyperbits, fAvg));
	}

	public void Box_Click(GameObject goSpawnPoint)
	{
		// The next-box timer restarts even when no box is up and the method returns early.
		BoxResetTimer();

		if (!_bBoxUp)
			return;

		_bBoxUp = false;

		// one time setup
		if (_boxShuffleBag == null)
		{
			_boxShuffleBag = new ShuffleBagCollection<BoxShuffle>();
			_boxShuffleBag.Add(BoxShuffle.TapBuff, 10);
			_boxShuffleBag.Add(BoxShuffle.CoinBlastHigh, 22);
			_boxShuffleBag.Add(BoxShuffle.Hyper1, 30);
			_boxShuffleBag.Add(BoxShuffle.Hyper2, 6);
			_boxShuffleBag.Add(BoxShuffle.Hyper3, 2);
			_boxShuffleBag.Add(BoxShuffle.CoinBlastLow, 130);
			_boxShuffleBag.Add(BoxShuffle.EventItem, 3);
		}

		_BoxClicks++;

		_StatBoxesOpen++;
		MySettings.Save(SaveKeys.statBoxOpens, _StatBoxesOpen);

		AchievementSystem.Instance.OnBoxOpen();
		TaskSystem.Instance.CheckTaskComplete();

		// Get random from bag
		BoxShuffle bs = _boxShuffleBag.Next();

		// Check if we can get an event item
		int amount = 0;
		// An unlock needs the current event ID to be in _BoxItemEventIDs and a positive return
		// value. It then happens on an EventItem draw, or when the return equals the out value and
		// Random.Range(0, 10) returns 0 (1 in 10). An unlock returns early, so the Hb save and the
		// fast-mode respawn below are skipped.
		int _totalItemsThisEvent = AppStoreEvents.Instance.CurrentEvent_LockedItemsLeft(out amount);

		// An EventItem that cannot be unlocked is redrawn, and the first other result ends the
		// loop. If all 1000 draws are EventItem, no reward case below matches.
		for (int retry = 0; retry < 1000; retry++) // Try enough times that we're guaranteed to ever get one
		{
			if (AppStoreEvents._BoxItemEventIDs.Contains(AppStoreEvents._CurrentEventID) && _totalItemsThisEvent > 0)
			{
				if (bs == BoxShuffle.EventItem || (_totalItemsThisEvent == amount && UnityEngine.Random.Range(0, 10) == 0))
				{
					D.Log("Box Item Unlocked - Box {0}", _StatBoxesOpen);
					AppStoreEvents.Instance.CurrentEvent_RandomUnlock();
					Singleton<QuamefenAnalytics>.instance.TrackDrone(EraManager.currentEra, ShippingBox.BoxState.opened,  QuamefenRewardType.EventItem, 1);
					return;
				}
			}

			if(bs == BoxShuffle.EventItem)
			{
				bs = _boxShuffleBag.Next();
				D.Log("Skipping BoxShuffle.EventItem - No More Items");
			}
			else
			{
				break;
			}
		}
		

		// If we've already hit our Hb cap, don't do one of the boxes that will grant some
		switch (bs)
		{
			case BoxShuffle.Hyper1:
			case BoxShuffle.Hyper2:
			case BoxShuffle.Hyper3:
				// At or above the daily cap, a hyperbit draw is turned into the most common coin
				// blast.
				if (_lHBCurrent >= _lHBCap)
					bs = BoxShuffle.CoinBlastLow;
				break;
		}

		// Before we can award any Hb, see how close we are to the cap
		long hbLeftToCap = _lHBCap - _lHBCurrent;
		long hbReward = 0;

		switch (bs)
		{
			case BoxShuffle.Hyper1:
				hbReward = 1;
				break;

			case BoxShuffle.Hyper2:
				hbReward = 2;
				break;

			case BoxShuffle.Hyper3:
				hbReward = 3;
				break;
		}

		// Do rewards here
		switch (bs)
		{
			case BoxShuffle.Hyper1:
			case BoxShuffle.Hyper2:
			case BoxShuffle.Hyper3:
				// The check runs before doubling, so a doubled Hyper1 gets no speech response.
				if (hbReward > 1)
					SpeechBubble.Instance.CharEventResponse(true);

				if (_IAPHbDoubler)
					hbReward *= 2;

				hbReward = Math.Min(hbReward, hbLeftToCap);
				HyperbitCapAdd(hbReward);

				SpawnCoin(CoinSourceType.BoxOpen, SpawnMode.spawnHyperbit, hbReward, goSpawnPoint);
				Singleton<QuamefenAnalytics>.instance.TrackDrone(EraManager.currentEra, ShippingBox.BoxState.opened,  QuamefenRewardType.Hyperbit, (int)hbReward);
				break;

			// Outside fast mode the tap buff starts only when button 3 (START!) is pressed, and
			// SKIP grants nothing. In fast mode it starts at once and the popup is still shown.
			case BoxShuffle.TapBuff:
				float tapSeconds = GameVars.BoxTapSeconds;
				float tapX = GameVars.BoxTapX;
				string title = string.Format("{0} X TAP!", tapX);
				string body = string.Format("You will receive {0} TIMES your current Per Tap value for the next {1} seconds!", tapX, tapSeconds);
				SoundManager.PlaySound(SoundName.fanfare2);

				if (_DebugFastMode)
					BuffStartTap(tapSeconds, tapX);
				else
					PanelMain.Instance.EventEnsureTime(10);
				Singleton<QuamefenAnalytics>.instance.TrackDrone(EraManager.currentEra, ShippingBox.BoxState.opened,  QuamefenRewardType.TapBuff, 1);
				
				PopupWindow.Instance.Show(PopupWindowStyle.NoSkip, title, body, "IconEvent-TapSpeedUp", "SKIP", string.Empty, "START!", (btnID, result) => { if (btnID == 3) BuffStartTap(tapSeconds, tapX); }, string.Empty, string.Empty, string.Empty);// no text for btn3 = no icon not visible

				break;

			case BoxShuffle.CoinBlastLow:
				SpawnCoin(CoinSourceType.BoxOpen, SpawnMode.spawnCoins, GameVars.BoxBlastXLow, goSpawnPoint);
				Singleton<QuamefenAnalytics>.instance.TrackDrone(EraManager.currentEra, ShippingBox.BoxState.opened,  QuamefenRewardType.CoinBlast, GameVars.BoxBlastXLow);
		    	break;

			case BoxShuffle.CoinBlastHigh:
				SpeechBubble.Instance.CharEventResponse(true);
				SpawnCoin(CoinSourceType.BoxOpen, SpawnMode.spawnCoins, GameVars.BoxBlastXHigh, goSpawnPoint);
				Singleton<QuamefenAnalytics>.instance.TrackDrone(EraManager.currentEra, ShippingBox.BoxState.opened,  QuamefenRewardType.CoinBlast, GameVars.BoxBlastXHigh);
		    	break;
		}

		// The hyperbit count is saved after every non-event outcome, including coin blasts.
		MySettings.Save(SaveKeys.hbToday, _lHBCurrent);

		// After we give reward, if in debug maybe spawn again
		if (_DebugFastMode)
			BoxSpawnCheck();
	}

	public void BoxClose()
	{
		ShippingBox.DroneSoundLoop(false);
		_bBoxUp = false;

		_BoxParent.gameObject.SetActive(false);
	}
	#endregion Box

	#region Passive Buffs

	/// <summary>
	/// The old type is kept before clearing so that the label reset and CalculatePassiveBTC run
	/// only for Gain or Lose. The fade, the save as none with 0 left, BoxEnsureTime and the
	/// investment alert run on every call.
	/// </summary>
	public void BuffPassiveDone()
	{
		BuffPassiveType passiveTypeLast = _currentPassiveBuff;

		_currentPassiveBuff = BuffPassiveType.none;

		switch (passiveTypeLast)
		{
			case BuffPassiveType.GainPassive:
			case BuffPassiveType.LosePassive:
				HOTween.Kill("PulsatePassive");
				_LabelSpeed.transform.localScale = new Vector3(1, 1, 1);
				_LabelSpeed.color = Color.green;
				CalculatePassiveBTC();
				EventResetTimer(-1);
				break;
		}

		// The invest status label fades to transparent over one second.
		HOTween.Kill(_LabelInvestStatus);
		HOTween.To(_LabelInvestStatus, 1, new TweenParms().Prop("alpha", 0).Ease(EaseType.Linear));

		MySettings.Save(SaveKeys.passiveBuffType, (int)_currentPassiveBuff);
		MySettings.Save(SaveKeys.passiveBuffLeft, 0f);

		BoxEnsureTime(2);
		OnRechargeAlert(RechargeAlertType.Investment);
	}
	#endregion

	#region Turbo Miner

	/// <summary>
	/// The end time comes from the seconds passed in, so a resume must pass the time still
	/// remaining. bResume only appears in the log.
	/// </summary>
	public void BuffTurboMinerStart(float seconds, int iMod, bool bResume = false)
	{
		D.Log("BuffStartMiner: {0}x for {1} (Resume={2})", iMod, seconds, bResume);
		_timeBuffTurboMinerFinished = Time.time + seconds;
		_iBuffTurboMinerMod = iMod;

		MySettings.Save(SaveKeys.buffTurboMinerLeft, seconds);
		MySettings.Save(SaveKeys.buffTurboMinerMod, iMod);
	}

	public void BuffTurboMinerDone()
	{
		// A finish time of 0 marks the buff as inactive, and the saved time left is cleared to
		// match.
		_timeBuffTurboMinerFinished = 0f;
		MySettings.Save(SaveKeys.buffTurboMinerLeft, 0f);
		OnRechargeAlert(RechargeAlertType.TurboMiner);
	}
	#endregion

	#region Supercharges

	public void OnRechargeAlert(RechargeAlertType type)
	{
		// Types other than TurboMiner and Investment get no speech, only the sound and the pulse.
		switch (type)
		{
			case RechargeAlertType.TurboMiner:
				SpeechBubble.Show("Turbo Miner needs recharging!", 0f, false);
				break;

			case RechargeAlertType.Investment:
				SpeechBubble.Show("Uh oh, market is crashing, recharge with a Market Spike supercharge!", 0f, false);
				break;
		}

		SoundManager.PlaySound(SoundName.PowerDown);
		HOTween.Kill(_btnSupercharge.transform);
		// The button starts at 2.5 and pulses by a relative -1 down to 1.5, 25 yoyo loops of 0.2s
		// each. It then settles at 2, which is its resting scale.
		_btnSupercharge.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
		HOTween.To(_btnSupercharge.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(-1f, -1f, 0), true).Ease(EaseType.EaseOutSine).Id("PulsateSupercharge").Loops(25, LoopType.Yoyo).OnComplete(() =>
		{
			_btnSupercharge.transform.localScale = new Vector3(2f, 2f, 1f);
		}));
	}
	#endregion

	#region Market Spike (Cheap Market)

	public void BuffStartPassive(float seconds, int iMod, bool bResume = false)
	{
		// The fanfare plays only for a new, positive buff, not for a resume or a losing buff.
		if (!bResume && iMod > 0)
			SoundManager.PlaySound(SoundName.fanfare1_alt);

		D.Log("BuffStartPassive: {0}x for {1}", iMod, seconds);

		// If we have the same type of buff already, extend the timer as mods don't stack anyway
		if (_currentPassiveBuff == BuffPassiveType.GainPassive && iMod == _iPassiveBuffMod)
		{
			_timeBuffPassiveFinished += seconds;
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "EXTENDED TIME", "Your existing Investment bonus was extended!", null);
		}
		else
		{
			_timeBuffPassiveFinished = Time.time + seconds;

		}

		// While a gain buff is active, the higher mod wins: active 3x plus a new 2x keeps 3x.
		// Otherwise the new mod replaces the old one, including 0.
		if (_currentPassiveBuff == BuffPassiveType.GainPassive && iMod > 0)
		{
			// if we're superchargin and >1x, use the max
			if (iMod > _iPassiveBuffMod)
				_iPassiveBuffMod = iMod;
		}
		else
		{
			_iPassiveBuffMod = iMod;
		}

		// A mod of 0 marks the market as losing, shown in orange. Any positive mod is a gain,
		// shown in yellow.
		if (iMod == 0)
		{
			_LabelSpeed.color = new Color32(241, 134, 0, 255);
			_currentPassiveBuff = BuffPassiveType.LosePassive;
		}
		else
		{
			_LabelSpeed.color = Color.yellow;
			_currentPassiveBuff = BuffPassiveType.GainPassive;
		}

		MySettings.Save(SaveKeys.passiveBuffType, (int)_currentPassiveBuff);
		MySettings.Save(SaveKeys.passiveBuffLeft, seconds);
		MySettings.Save(SaveKeys.passiveBuffMod, iMod);

		// This runs after the type and mod are set, so the passive income uses the new values.
		CalculatePassiveBTC();

		// Change the final status label below upper right coin to alert investment status
		HOTween.Kill(_LabelSpeed.transform);
		// The label pulses between 1.1 and 0.9 with no end. BuffPassiveDone kills the tween by its
		// "PulsatePassive" id.
		_LabelSpeed.transform.localScale = new Vector3(1.1f, 1.1f, 1);
		HOTween.To(_LabelSpeed.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(-0.2f, -0.2f, 0), true).Ease(EaseType.EaseOutSine).Id("PulsatePassive").Loops(-1, LoopType.Yoyo));

		// Update investment status in top text
		_LabelInvestStatus.color = _LabelSpeed.color;
		// The status text stays hidden while the phone is open and fades in only when the phone is
		// closed.
		_LabelInvestStatus.alpha = 0f;

		if (!SmartPhone.Instance.isPhoneOpen)
		{
			HOTween.Kill(_LabelInvestStatus);
			HOTween.To(_LabelInvestStatus, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));
		}

		BuffPassiveUpdate(true);
	}

	public void BuffPassiveUpdate(bool bStart = false)
	{
		if (_currentPassiveBuff == BuffPassiveType.none)
			return;

		// With no buff active the method returns and leaves the label text as it was.
		TimeSpan tsTimeLeft = TimeSpan.FromSeconds(_timeBuffPassiveFinished - Time.time);
		string status = string.Format("{0}x Investment: {1}", _iPassiveBuffMod, QuameFen.TimeSpanString(tsTimeLeft));
		_LabelInvestStatus.text = status;
	}
	#endregion

	#region TAP BUFF

	public void BuffStartTap(float seconds, float modifier)
	{
		D.Log("BuffStartTap: {0}x for {1}", modifier, seconds);

		_currentTapBuffModifier = modifier;
		_currentTapBuff = BuffTapType.Tap;
		_timeBuffTapFinished = Time.time + seconds;

		// Must turn double precisions into integers because dumb (x / y) arbitrary precision
		// Default = 12 taps a second
		if (_fTapValue > 0f)
			_biBuffTapValue = new BigInteger(_fTapValue * modifier);
		else
			_biBuffTapValue = (_biTapValue * ((int)modifier));

		if (_DebugFastMode)
		{
			// The estimate is buff tap value × seconds × 12 taps; a value of 10 over 20s gives
			// 2400. It is added only when the popup is dismissed, and BoxSpawnCheck is then
			// invoked by name after 0.1s.
			BigInteger biDebugTapBonus = ((_biBuffTapValue * ((int)seconds)) * 12);
			_DebugTimePassed += seconds;
			string body1 = string.Format("{0}\n\n{3:0}x Tap Val: {1}\n* 12/sec Taps\n* {2:0} Seconds", QuameFen.SizeSuffixBig(biDebugTapBonus, "{0:0.##}"), QuameFen.SizeSuffixBig(_biBuffTapValue, "{0:0.##}"), seconds, modifier);

			PopupWindow.Instance.Show(PopupWindowStyle.Phone, "TAP BUFF VALUE:", body1, string.Empty, string.Empty, "OK!", string.Empty, (btnID, result) =>
			{
				_currentBTC += biDebugTapBonus;
				Invoke("BoxSpawnCheck", 0.1f);
			}, string.Empty, string.Empty, string.Empty);//no text for btn3 = no icon not visible

			BuffTapDone();
		}
		else
		{
			// Popups close and the avatar, phone, HUD, bundle icon and box are hidden, so taps
			// during the buff reach only the tap area. BuffTapDone turns them back on.
			PopupWindow.Instance.CloseAll();

			// Show TAP partially hidden so we go back to it once done with tapping
			Avatar.Instance.GetComponent<BoxCollider>().enabled = false;
			SmartPhone.Instance.goPhoneButton.SetActive(false);
			SmartPhone.Instance.HUDGO.SetActive(false);
			WelcomeBundleManager.Instance.BundleIcon.VisibleForEvent(false);
			ShippingBox.CloseOrHide();

			_biTapBuffTotal = 0;
			_LabelTopStatus.GetComponent<TweenAlpha>().enabled = false;
			_LabelTopStatus.alpha = 1f;
			SoundManager.MuteMusicAndAmbientTemporarily();
			if (SoundManager.isMusicEnabled)
			{
				// Stopping before playing leaves one copy of the loop running.
				SoundManager.StopSound(SoundName.bonusTapLoop);
				SoundManager.PlaySound(SoundName.bonusTapLoop);
			}
			_LabelTopStatus.text = "TAP FAST NOW!";
			_LabelTopStatus.fontSize = 46;
			_LabelTopStatus.color = Color.green;
			// This kills any scale tween left on the label before the endless pulse below starts.
			OnFinished_LabelMinedHb();
			HOTween.To(_LabelTopStatus.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(-0.2f, -0.2f, 0), true).Ease(EaseType.EaseOutSine).Loops(-1, LoopType.Yoyo));
			BuffTapStatusUpdate(true);
		}
	}

	public void OnFinished_LabelMinedHb()
	{
		HOTween.Kill(_LabelTopStatus.transform);
		_LabelTopStatus.transform.localScale = new Vector3(1f, 1f, 1);
	}

	public void StatusLabelsHideOrEnd(bool bHide)
	{
		if (bHide)
		{
			// While the TweenAlpha fade is running, the label is made transparent and left active.
			// Otherwise the whole label object is deactivated.
			TweenAlpha tween = _LabelTopStatus.GetComponent<TweenAlpha>();
			if (tween.enabled)
			{
				tween.enabled = false;
				_LabelTopStatus.alpha = 0f;
			}
			else
			{
				_LabelTopStatus.gameObject.SetActive(false);
			}

			if (_currentPassiveBuff != BuffPassiveType.none)
			{
				HOTween.Kill(_LabelInvestStatus);
				HOTween.To(_LabelInvestStatus, 0.2f, new TweenParms().Prop("alpha", 0).Ease(EaseType.Linear));
			}

			HOTween.Kill(_WidgetTaskParent);
			HOTween.Kill(_WidgetTaskParent.transform);
			// The position is reset first so that the relative -530 slide always ends at the same
			// place.
			_WidgetTaskParent.transform.localPosition = Vector3.zero;
			HOTween.To(_WidgetTaskParent.transform, 0.7f, new TweenParms().Prop("localPosition", new Vector3(-530, 0, 0), true).Ease(EaseType.EaseOutQuint));

			TapStatusHide(bHide);
		}
		else
		{
			_LabelTopStatus.gameObject.SetActive(true);

			if (_currentPassiveBuff != BuffPassiveType.none)
			{
				HOTween.Kill(_LabelInvestStatus);
				HOTween.To(_LabelInvestStatus, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));
			}

			HOTween.Kill(_WidgetTaskParent);
			HOTween.Kill(_WidgetTaskParent.transform);
			// On show, the task widget snaps back to zero and fades in from transparent.
			_WidgetTaskParent.alpha = 0f;
			_WidgetTaskParent.transform.localPosition = Vector3.zero;
			HOTween.To(_WidgetTaskParent, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));
		}
	}

	private void TapStatusHide(bool hide = true)
	{
		if (hide)
		{
			// The early returns check only the exact end values, so a label partway through a fade
			// is tweened again.
			if (_LabelTapStatus.alpha == 0)
				return;

			HOTween.Kill(_LabelTapStatus);
			HOTween.To(_LabelTapStatus, 0.2f, new TweenParms().Prop("alpha", 0).Ease(EaseType.Linear));
		}
		else
		{
			if (_LabelTapStatus.alpha == 1)
				return;

			HOTween.Kill(_LabelTapStatus);
			HOTween.To(_LabelTapStatus, 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));
		}
	}

	public void BuffTapDone()
	{
		// These lines undo what BuffStartTap hid, in the same order.
		Avatar.Instance.GetComponent<BoxCollider>().enabled = true;
		SmartPhone.Instance.goPhoneButton.SetActive(true);
		SmartPhone.Instance.HUDGO.SetActive(true);
		WelcomeBundleManager.Instance.BundleIcon.VisibleForEvent(true);

		// busy mp3 creates a clip, so stop it before
		SoundManager.FadeStopSound(SoundName.bonusTapLoop);

		SoundManager.MuteMusicAndAmbientReset();

		// Restore labels into top
		string str = string.Format("You mined {0} !", QuameFen.SizeSuffixBig(_biTapBuffTotal, "{0:0.##}"));

		SoundManager.PlaySound(SoundName.fanfare1_alt);

		_LabelTopStatus.text = str;

		// The top label replays its alpha tween from the start to show the mined total.
		_LabelTopStatus.GetComponent<TweenAlpha>().enabled = true;
		_LabelTopStatus.GetComponent<TweenAlpha>().ResetToBeginning();
		_LabelTopStatus.GetComponent<TweenAlpha>().PlayForward();

		// The tap buff is cleared before the box and event timers are pushed out and the next
		// queued popup is shown.
		_currentTapBuff = BuffTapType.none;

		BoxEnsureTime(2);
		EventEnsureTime(5f);
		ShippingBox.SetVisible(true);

		PopupWindow.Instance.ShowNext();
	}

	void BuffTapStatusUpdate(bool bStart = false)
	{
		// Shows the seconds left to two decimals, counted from _timeBuffTapFinished.
		_LabelTopStatus.text = string.Format("TAP FAST NOW!\n{0}x Tap - {1:F2}s", _currentTapBuffModifier, _timeBuffTapFinished - Time.time);
	}

	#endregion

	#region Offline
	public void BoxResetTimer()
	{
		// The next box becomes due 2 to 14 seconds from now.
		_timeTilNextBox = Time.time + UnityEngine.Random.Range(2f, 14f);
	}

	#endregion

	#endregion

}
