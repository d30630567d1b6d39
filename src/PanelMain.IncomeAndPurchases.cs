/*
 * Runs the game's income loop and the purchase, reset and hyperbit paths that feed it.
 * UpdateSpeedDisplay credits passive income into _currentBTC at a fixed interval, expires buffs,
 * and does its periodic saves and once-per-second label work. CalculatePassiveBTC and
 * Software_SetTapValue both scale their base amounts by GetBonusModifier, and that call also
 * records _lastBonusLogged for the reinvest popup. Buying software or investments deducts through
 * BitcoinCheck and BitcoinChange, then recomputes the tap value or the passive rate. ResetGame
 * clears the bank, investments, current-era upgrades and software level before recomputing
 * everything. The hyperbit helpers test the balance and route a shortfall into the store or an
 * upsell popup.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using PathologicalGames;
using UnityEngine.UI;
using BigNum2;
using UnityEngine.Purchasing;
using Holoville.HOTween;
using GameAnalyticsSDK;
using UnityEngine.iOS;

public partial class PanelMain : MonoBehaviour
{
    #region Updates

    /// <summary>
    /// Per-call driver with several independent timers, each keyed to its own timestamp field:
    /// income every _speedFPSTime, then the 10-second, one-second and one-minute blocks. A block
    /// that is not yet due just skips its work until a later call.
    /// </summary>
    void UpdateSpeedDisplay()
    {
        // In sleep mode nothing advances. That includes the online-time stats, buff expiry and the
        // periodic saves.
        if (_isSleepMode) {
            return;
        }

        _StatTimeOnlinePlayed += Time.deltaTime;
        _StatTimeOnlineThisEra += Time.deltaTime;
        _StatTimeOnlineThisEraReinvest += Time.deltaTime;

        // Income is credited at most once per _speedFPSTime interval. Calls in between only run
        // the buff and timer checks below.
        if (Time.time > (_timeLastPassiveUpdate + _speedFPSTime)) {
            // Large rates are paid in whole BigInteger steps of _biPassiveBTCAdjusted / _speedFPS.
            // The loop catches up every step that elapsed, so one slow frame can grant several
            // steps. BigInteger division truncates: 10001 at a _speedFPS of 30 gives 333 per step.
            if (_biPassiveBTCAdjusted > 10000L) {
                // very large PassivePerSec
                // calculate incremental idle loops changed with FPS
                while (Time.time > _timeSinceLastCoinUpdate) {
                    // fix up timing if this is the 1st time
                    if (_timeSinceLastCoinUpdate == 0) {
                        // On the first run the step clock starts now. The loop then grants one
                        // step instead of replaying every step since time zero.
                        _timeSinceLastCoinUpdate = Time.time;
                    }
                    _currentBTC += _biPassiveBTCAdjusted / _speedFPS;
                    _timeSinceLastCoinUpdate += _speedFPSTime;
                }
            } else {
                // normal speed method
                _newPassiveBTC = (decimal) _biPassiveBTCAdjusted * (decimal) (Time.time - _timeLastPassiveUpdate);
                // Small rates accumulate exact elapsed income in decimal, and only whole coins
                // move into _currentBTC. For example, a rate of 3 over 0.2 s adds 0.6; the next
                // such slice brings the total to 1.2, so 1 is credited and 0.2 carries over.
                _passiveLeftover += _newPassiveBTC;
                if (_passiveLeftover >= 1) {
                    _passiveLeftoverFloor = Math.Floor(_passiveLeftover);
                    _currentBTC += new BigInteger(_passiveLeftoverFloor);
                    _passiveLeftover -= _passiveLeftoverFloor;
                }
            }
            // batch based on framerate for offline giving...
            if (_biAddValues.Count > 0) {
                // Queued amounts in _biAddValues are paid one entry per income interval, not all
                // at once.
                _currentBTC += _biAddValues[0];
                _biAddValues.RemoveAt(0);
            }

            UpdateBTC();
            // The next small-rate slice is measured from here, so the timestamp must be reset only
            // after crediting.
            _timeLastPassiveUpdate = Time.time;

            // check task completions
            TaskSystem.Instance.SetMainTaskStatus();
        }

        // see if we should hide the "tap status" display
        if (((Time.time - _timeLastTap) > 0.5f)) {
            // This check runs on every call. Half a second without a tap keeps forcing the avatar
            // to idle and the tap label hidden.
            Avatar.Instance.CharacterTypingSetSpeed(CharacterTypingSpeed.idle);
            TapStatusHide();
        }

        // see if we should turn off the BUFF display
        if (_timeBuffTurboMinerFinished > 0 && Time.time > _timeBuffTurboMinerFinished) {
            // A _timeBuffTurboMinerFinished of 0 means no turbo buff is running, so this check is
            // skipped.
            BuffTurboMinerDone();
        }
        // An expired passive buff is ended; otherwise its display is refreshed. The tap buff below
        // follows the same pattern.
        if (_currentPassiveBuff != BuffPassiveType.none) {
            if (Time.time > _timeBuffPassiveFinished) {
                BuffPassiveDone();
            } else {
                BuffPassiveUpdate();
            }
        }
        if (_currentTapBuff != BuffTapType.none) {
            if (Time.time > _timeBuffTapFinished) {
                BuffTapDone();
            } else {
                BuffTapStatusUpdate();
            }
        }

        // every 10 seconds, save offline pause timers
        if (Time.time > _timePeriodicUpdate + 10f) {
            // Offline pause timers are saved every 10 seconds.
            SaveOfflinePauseTimers();
            _timePeriodicUpdate = Time.time;
        }

        // every minute, update battery status
        if (Time.time > _timeMinuteUpdate + 60f) {
            StatusBarUpdateBattery();
            _timeMinuteUpdate = Time.time;
        }

        // every second, update coins and time
        if (Time.time > (_timeLastSpeedUpdate + 1f)) {
            // Once-per-second block: clock, hyperbit cap, achievements, tasks, buff persistence,
            // tap rate, speed label and coin spawning.
            StatusBarUpdateTime();
            HyperbitCapCheck();

            // check for new achievement and task unlocks
            AchievementSystem.Instance.OnSecondCheck();
            TaskSystem.Instance.CheckTaskComplete();

            // The seconds left on the passive buff are saved so the buff can be restored after a
            // crash. The turbo buff is handled the same way below.
            if (_currentPassiveBuff != BuffPassiveType.none) {
                // save the time remaining so we can restart the timer if the app crashed
                MySettings.Save(SaveKeys.passiveBuffLeft, _timeBuffPassiveFinished - Time.time);
            }

            if (_timeBuffTurboMinerFinished > 0) {
                MySettings.Save(SaveKeys.buffTurboMinerLeft, _timeBuffTurboMinerFinished - Time.time);
            }

            // _currentBTC is clamped to _biBiggestNumberInGame, so the balance can never exceed
            // that cap.
            if (_currentBTC > _biBiggestNumberInGame) {
                _currentBTC = _biBiggestNumberInGame;
            }

            // check/update Taps for the last second (how many times the USER tapped!)
            _currentTapsPerSec = _realTapsSinceLast / (Time.time - _timeLastSpeedUpdate);
            // _realTapsSinceLast holds the real taps in this window. Dividing by the actual
            // elapsed time, which is usually slightly over 1 s, gives the rate. The counter is
            // then cleared for the next window.
            _realTapsSinceLast = 0;
            AchievementSystem.Instance.OnTapsPerSecond(_currentTapsPerSec);

            // The tap label shows only at 2 or more taps per second. It turns green at
            // GameVars.TapFastPerSec and above, and is hidden below 2.
            if (_currentTapsPerSec >= 2) {
                if (!SmartPhone.Instance.isPhoneOpen && Avatar._CurrentCharacterTypingSpeed != CharacterTypingSpeed.idle) {
                        TapStatusHide(false);
                }
                // if tapping is highway to the danger zone... change the color!
                if (_currentTapsPerSec >= GameVars.TapFastPerSec) {
                    _LabelTapStatus.color = Color.green;
                } else {
                    _LabelTapStatus.color = Color.white;
                }
                string tempS = String.Empty;
                // The rate is rounded before formatting, so 3.6 taps per second displays as "4
                // tap/s".
                tempS = string.Format("{0:0} tap/s", Mathf.Round(_currentTapsPerSec));
                _LabelTapStatus.text = tempS;
            } else {
                TapStatusHide();
            }

            // With float tap income this second and a passive rate under 1000, the label sums in
            // decimal through SizeSuffix. Otherwise it sums the BigInteger tap total through
            // SizeSuffixBig. Each branch clears only the accumulator it displayed.
            if (_fTapTotalSinceLast > 0 && _biPassiveBTCAdjusted < 1000) {
                // small passive
                var tempVal = (decimal) _biPassiveBTCAdjusted + (decimal) _fTapTotalSinceLast;
                _LabelSpeed.text = String.Format("{0} / second", QuameFen.SizeSuffix(tempVal));
                _fTapTotalSinceLast = 0f;
            } else {
                // big passive
                var tempVal = _biPassiveBTCAdjusted + _biTapTotalSinceLast;
                _LabelSpeed.text = String.Format("{0} / second", QuameFen.SizeSuffixBig(tempVal));
                _biTapTotalSinceLast = 0;
            }

            // Coin visuals and box or event spawn checks run only while the phone UI is closed, at
            // most once per second.
            if (!_ControllerSmartPhone.isPhoneOpen) {
                // Spawn coins everywhere!!!
                if (_biPassiveBTCAdjusted > 0) {
                    SpawnCoin(CoinSourceType.PassiveEarnings, SpawnMode.showPassive);
                }

                BoxSpawnCheck();
                EventSpawnCheck();
            }
            _timeLastSpeedUpdate = Time.time;
        }

        // every minute, update balance save
        if (Time.time > (_timeSinceLastSave + 60f)) {
            // The balance is saved once a minute, independently of the other timers.
            SettingsBalanceSave();
            _timeSinceLastSave = Time.time;
        }
    }

    /// <summary>
    /// Rebuilds the passive rate from scratch. It sums qty × value over owned investments into
    /// _biPassiveBTCBase and scales that by the bonus modifier. The adjusted rate starts from the
    /// base and is then zeroed or multiplied by the active passive buff. Example: 3 × 50 plus 1 ×
    /// 200 gives 350; a bonus of 1.5 makes the base 525; GainPassive with a mod of 2 makes the
    /// adjusted rate 1050 while the base stays 525.
    /// </summary>
    public void CalculatePassiveBTC()
    {
        // gather up our BTC passively earned:
        _biPassiveBTCBase = 0;
        _biPassiveBTCAdjusted = 0;

        foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments) {
            // Entries with a quantity below 1 contribute nothing.
            if (ie.qty < 1) {
                continue;
            }
     
            _biPassiveBTCBase += ie.qty * ie.value;
        }
            
        // Modify ALL coin speed by bonus...
        double bonusModPermanent = GetBonusModifier();
        if (bonusModPermanent > 1) {
            // The multiply goes through BF's floating type, because BigInteger cannot be
            // multiplied by a fractional double. A modifier of 1 or less leaves the base
            // unchanged.
            _biPassiveBTCBase = BF.ToBigInt(BF.FromBigInt(_biPassiveBTCBase) * BF.num(bonusModPermanent));
        }

        // The base keeps the bonus but no buff. GetHyperbitBTCConversion and Inv_Buy's
        // first-purchase test both read this base.
        _biPassiveBTCAdjusted = _biPassiveBTCBase;

        if (_currentPassiveBuff == BuffPassiveType.LosePassive) {
            _biPassiveBTCAdjusted = 0;
        }
        if (_currentPassiveBuff == BuffPassiveType.GainPassive) {
            _biPassiveBTCAdjusted *= _iPassiveBuffMod;
        }
    }

    /// <summary>
    /// Chooses the tap value source. A software version with a positive fValue uses the float path;
    /// otherwise biValue is used as a BigInteger. The bonus portion alone is kept in _fTapBonusOnly
    /// or _bfTapBonusOnly. Example: fValue 2 with a modifier of 1.5 gives a bonus of 1 and a tap
    /// value of 3. The float branch leaves _biTapValue as it was.
    /// </summary>
    public void Software_SetTapValue()
    {
        // passive BTC (income from buildings) is calculated elsewhere...
        // figure the current passiveBTC & tapValue (cost to mine BTC/hit Action Box)
        if (_softwareVersion.fValue > 0) {
            _fTapValue = _softwareVersion.fValue;
        } else {
            _fTapValue = 0;
            _biTapValue = _softwareVersion.biValue;
        }

        // Both bonus-only values are cleared on every call, so a lower or removed bonus leaves no
        // stale amount.
        _bfTapBonusOnly = BF.num(0);
        _fTapBonusOnly = 0;

        double bonusModPermanent = GetBonusModifier();
        if (bonusModPermanent > 1) {
            if (_fTapValue > 0) {
                _fTapBonusOnly = _fTapValue * (float) (bonusModPermanent - 1);
                _fTapValue += _fTapBonusOnly;
            } else {
                _bfTapBonusOnly = BF.FromBigInt(_biTapValue) * BF.num(bonusModPermanent - 1);
                _biTapValue += BF.ToBigInt(_bfTapBonusOnly);
            }
        }
    }

    /// <summary>
    /// Builds one multiplier from additive bonuses, then applies the coin doublers last. Example:
    /// if ResetBonus were 10, 4 reinvests add 0.4 for 1.4; an achievement bonus of 0.1 makes 1.5;
    /// _IAPCoinDoubler then makes 3.0, or _IAPCoinDoubler2 makes 6.0. Pass bOffline to leave out
    /// the banner-ad bonus. Every call also overwrites _lastBonusLogged.
    /// </summary>
    public double GetBonusModifier(bool bOffline = false)
    {
        // Modify coin speed by resets bonus...
        double bonusModPermanent = 1.0;
        if (_StatReinvests > 0) {
            // The reinvest count is cast to double and treated as a percentage per reinvest.
            bonusModPermanent += ((double) _StatReinvests * GameVars.ResetBonus) / 100;
        }

        // Modify ALL coin speed by bonus...
        if (!bOffline && AppFreeStuff.isBannerAdEnabled) {
            // Dividing by 100d keeps this a double division.
            bonusModPermanent += GameVars.BannerAdBonusPercent / 100d;
        }

        // AdBoost and achievement values are added as fractions directly, unlike the reinvest, pet
        // and store bonuses, which are divided by 100.
        if (AdBoost.BoostValue > 0f) {
            bonusModPermanent += AdBoost.BoostValue;
        }

        double AchvBonus = 0;
        if (AchievementSystem.Instance != null) {
            AchvBonus = AchievementSystem.Instance.GetAwardBonuses();
            bonusModPermanent += AchvBonus;
        }

        // Each singleton is used only when its Instance is non-null, so early calls simply get a
        // smaller modifier.
        if (AppReinvest.Instance != null) {
            double itemBonus = AppReinvest.Instance.GetUnlockedBonus();
            bonusModPermanent += itemBonus / 100;
        }

        if (AppStorePets.Instance != null) {
            double itemBonus = AppStorePets.Instance.GetUnlockedBonus();
            bonusModPermanent += itemBonus / 100;
        }

        if (GameVars.Instance.DebugMenu) {
            bonusModPermanent += GameVars.ResetBonusDebug / 100f;
        }

        // The doublers multiply the summed total, so they scale every other bonus. The else-if
        // means only the stronger one applies, never both.
        if (_IAPCoinDoubler2)
            bonusModPermanent *= 4;
        else if (_IAPCoinDoubler)
            bonusModPermanent *= 2;
        
        // ResetGame's popup reads this stored value to show the new coin bonus.
        _lastBonusLogged = bonusModPermanent;
        return bonusModPermanent;
    }

    #endregion

    #region Software

    /// <summary>
    /// Runs when version 25 is bought, which unlocks reinvesting. It badges the reinvest app and
    /// shows the unlock popup. Only before the first reinvest, it sends a tag: a fixed key in the
    /// Modern era, and an era-named key elsewhere.
    /// </summary>
    private void OnVersion25(SoftwareEntry se) {
        AppReinvest.Instance.BadgeEnable(true);

        // Popup.
        string desc = string.Empty;
        desc += "-> Reinvest to unlock new items and gain huge speed bonuses!\n\n";
        PopupWindow.Instance.Show(PopupWindowStyle.TallPhone,
            "UNLOCKED!", desc,
            "Icon-Achievement", string.Empty, "OK!");

        if (_StatReinvests == 0) {
            // unlocked reinvest
            if (EraManager.currentEra == GameEra.Modern) {
                OneSignal.SendTag("Reached25", "true");
            } else {
                OneSignal.SendTag("R25_" + EraManager.currentEra, "true");
            }
        }
    }

    /// <summary>
    /// Returns false with no changes when BitcoinCheck fails; that method handles the error sound.
    /// Otherwise the price is deducted before any other step, and the new version becomes current
    /// and is saved by id.
    /// </summary>
    public bool Software_Buy(SoftwareEntry se)
    {
        // I have enough BTC for this?
        if (!BitcoinCheck(se.price)) {
            // I guess not... (sound handled in BitcoinCheck)
            return false;
        }
            
        // decrement price!
        BitcoinChange(-se.price);

        // log statistics
        MyFlurry.LogEvent(FlurryEvent.SoftwareBuy, FlurryParams.Version, se.Version.ToString("F1"));

        // The progression event is logged only for runs before any reinvest.
        if (_StatReinvests == 0) {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, EraManager.currentEra.ToString(), se.Version.ToString("0.0"));
        }

        SoundManager.PlaySound(SoundName.CashRegister, 1, 1);

        // all is well, buy it!
        _softwareVersion = se;
        // This must follow the assignment above, because Software_SetTapValue reads
        // _softwareVersion.
        Software_SetTapValue();

        // save amplitude
        var amplitude = AmplitudeAnalyticsAdapter.instance;
        // Eras outside these four update no property.
        switch (EraManager.currentEra) {
            case GameEra.Modern:
                amplitude.upCurrentBitminerLevelEra1 = _softwareVersion.id.ToString();
                break;
            case GameEra.Prehistoric:
                amplitude.upCurrentBitminerLevelEra2 = _softwareVersion.id.ToString();
                break;
            case GameEra.Futuretopia:
                amplitude.upCurrentBitminerLevelEra3 = _softwareVersion.id.ToString();
                break;
            case GameEra.DungeonsBitcoins:
                amplitude.upCurrentBitminerLevelEra4 = _softwareVersion.id.ToString();
                break;
        }

        // save game value
        MySettings.Save(SaveKeys.softwareVersion, _softwareVersion.id);
            
        // pets
        if (se.Version > 1.6f) {
            // Any version above 1.6 unlocks the Android pet. Calling this on every later purchase
            // simply repeats the unlock.
            AppStorePets.Instance.UnlockPet(AppStorePets.PetIDs.Android);
        }

        // Only a version exactly equal to 25 triggers the unlock popup; later versions do not.
        if (se.Version == 25) {
            OnVersion25(se);
        }

        // check for complete/next tasks!
        TaskSystem.Instance.CheckTaskComplete();
            
        // achievements!
        AchievementSystem.Instance.OnSoftwarePurchase();

        NewsTicker.Instance.OnNewSoftware(se);
        return true;
    }

    #endregion

    #region Tutorial

    /// <summary>
    /// Shows the all-eras-unlocked popup at most once, and only after the tutorial is complete. The
    /// flag is saved before the popup, so closing the app while it is open does not bring it back.
    /// Any button press badges the time travel app.
    /// </summary>
    public void TimeTravelShowAllUnlocked()
    {
        if (!TaskSystem.Instance.isTutorialComplete()) {
            return;
        }
        if (MySettings.Load(SaveKeys.timeTravelAllUnlockPrompt, false)) {
            return;
        }
        MySettings.Save(SaveKeys.timeTravelAllUnlockPrompt, true);

        SoundManager.PlaySound(SoundName.fanfare2, 1f, 1f);
        string desc = "\n\nGood News!!!\n\nAll time eras are now available to you in the Time Travel app!\n";

        PopupWindow.Instance.Show(
            PopupWindowStyle.Phone,
            string.Empty, desc,
            "App-Icon-TimeTravelBig",
            string.Empty, "SWEET!", string.Empty,
            // done
            (btnID, str) => { 
                AppTimeTravel.Instance.BadgeEnable(true);
            }
        );
    }

    public void OnClosePhone()
    {
        // Box and event timing is nudged on close so spawns can follow shortly after the phone UI
        // goes away.
        BoxEnsureTime(2f);

        SoundManager.Instance.OnClosePhone();
        SpeechBubble.Instance.ShowNext();

        if (_DebugFastMode) {
            // Debug fast mode also runs BoxSpawnCheck by name after 0.1 s.
            Invoke("BoxSpawnCheck", 0.1f);
        }
        EventEnsureTime(3);
        AppCloudSave.Instance.CloudSaveAttempt(false, false);

        // The snow check is skipped during time travel, and is started each time the phone closes.
        if (!TimeTravelSequence.isTraveling) {
            // no snow while time traveling
            StartCoroutine(OnEventSnowCheckCR());
        }
    }

    /// <summary>
    /// Deactivating the particle object hides any snow that is showing.
    /// </summary>
    public void OnSnowStop() {
        StopCoroutine(OnEventSnowCheckCR());
        _particleSnow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits one second, then exits unless the current event is a snow event, both singletons
    /// exist, the phone is closed, no time travel is running and no random event is visible. It
    /// then looks for the first active upgrade whose level matches a snow event ID and starts the
    /// snow particles.
    /// </summary>
    IEnumerator OnEventSnowCheckCR()
    {
        yield return new WaitForSeconds(1);
        if (!AppStoreEvents._SnowEventIDs.Contains(AppStoreEvents._CurrentEventID)) {
            yield break;
        }
        if (SmartPhone.Instance == null) {
            yield break;
        }
        if (RandomEvent.Instance == null) {
            yield break;
        }
        if (SmartPhone.Instance.isPhoneOpen) {
            yield break;
        }
        if (TimeTravelSequence.isTraveling) {
            yield break;
        }
        if (RandomEvent.Instance.isVisible) {
            yield break;
        }

        // are we in a snow event?
        foreach (UpgradeEntry ue in GameDB.Instance._dbUpgrade) {
            if (AppStoreEvents._SnowEventIDs.Contains((AppStoreEvents.EventID) ue.level) && ue.isActive) {
                // SNOW!!!
                _particleSnow.gameObject.SetActive(true);
                // The particles start at local y -30 and are moved to 30 one frame later, after
                // Play has begun.
                _particleSnow.transform.SetLocalY(-30);
                _particleSnow.Play();
                yield return new WaitForEndOfFrame();
                _particleSnow.transform.SetLocalY(30);
                yield return new WaitForSeconds(1);
                    
                D.LogD("Starting Snow! duration={0} isPlaying={1} time={2}", _particleSnow.main.duration, _particleSnow.isPlaying, _particleSnow.time);
                if (!SpeechBubble.Instance.isVisible) {
                    // firstEventSnow defaults to true, so the first snow always shows the bubble.
                    // After that, Random.Range(0, 10) returns 0–9, which gives a 1-in-10 chance.
                    if (MySettings.Load(SaveKeys.firstEventSnow, true) || UnityEngine.Random.Range(0, 10) == 1) {
                        yield return new WaitForSeconds(4);
                        MySettings.Save(SaveKeys.firstEventSnow, false);
                        SpeechBubble.Show("How is it snowing in here?!");
                    }
                }
                // Only the first matching upgrade is used, so snow is started once per check.
                break;
            }
        }
    }
    #endregion

    #region Investments

    /// <summary>
    /// Returns false with no changes when the balance is short. On success it deducts the price,
    /// raises qty through Inv_BuyMath, recomputes the passive rate, and then fires the
    /// first-purchase, task and achievement hooks.
    /// </summary>
    public bool Inv_Buy(InvestmentEntry ie)
    {
        // I have enough BTC for this?
        if (!BitcoinCheck(ie.price)) {
            // I guess not... (sound handled in BitcoinCheck)
            return false;
        }

        // decrement price!
        BitcoinChange(-ie.price);

        // Amplitude
        var amplitude = AmplitudeAnalyticsAdapter.instance;
        // The era comes from the investment's own row, not from EraManager.currentEra.
        switch ((GameEra)ie.row._Era) {
            case GameEra.Modern:
                amplitude.upTotalInvestmentCountEra1++;
                break;
            case GameEra.Prehistoric:
                amplitude.upTotalInvestmentCountEra2++;
                break;
            case GameEra.Futuretopia:
                amplitude.upTotalInvestmentCountEra3++;
                break;
            case GameEra.DungeonsBitcoins:
                amplitude.upTotalInvestmentCountEra4++;
                break;
        }

        // investment buy sound
        SoundManager.PlaySound(SoundName.CashRegister, 1f, 1);

        // The base rate is captured before CalculatePassiveBTC. A zero here means this purchase is
        // the first that produces income, which triggers OnFirstPurchase.
        BigInteger passiveBefore = _biPassiveBTCBase;

        // flavor line & news ?
        if (ie.qty == 0) {
            // The flavor line and news item appear only on the first unit, while qty is still 0.
            SpeechBubble.Show(ie.row._FlavorLine);
            NewsTicker.Instance.OnNewInvestment(ie);
        }

        // make new price based on qty
        Inv_BuyMath(ie);

        // qty has already been incremented by Inv_BuyMath, so 1 here means the first unit owned.
        // Only these milestone counts are logged.
        switch (ie.qty) {
        case 1: 
        case 5:
        case 10:
        case 25:
        case 50:
        case 100:
        case 200:
                if (_StatReinvests == 0) {
                    MyFlurry.LogEvent(FlurryEvent.InvestBuy, 
                    FlurryParams.Name, ie.name, 
                    FlurryParams.Qty, ie.qty.ToString(),
                    FlurryParams.Era, EraManager.currentEra.ToString()
                    );
                }
                Singleton<QuamefenAnalytics>.instance.BuyInvestment(EraManager.currentEra, ie.name, ie.qty);
            break;
        }

        CalculatePassiveBTC();

        // reset local notifications
        AppNotifications.Instance.ResetLocalNotifications();

        // first purchase?
        if (passiveBefore == 0) {
            // first purchase!
            OnFirstPurchase();
        }

        // check for next tasks!
        TaskSystem.Instance.CheckTaskComplete();

        // acheivement check (also unlocks next achievement if it exists!)
        AchievementSystem.Instance.OnPurchase(ie);
        AchievementSystem.Instance.CheckUnlockInvestAchievement(ie);
        return true;
    }

    void SaveAllInvestments()
    {
        foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments) {
            ie.Save();
        }
    }

    /// <summary>
    /// Adds one unit and multiplies the current price by a factor that falls with quantity, down to
    /// a floor. The increase compounds from the last price. Example, if High were 1.2, Step 0.01
    /// and Low 1.07: the first unit uses 1.2, the fifth 1.16, and the twentieth would compute 1.01
    /// and be raised to 1.07. The result is then passed through RoundTo3DigitValue.
    /// </summary>
    void Inv_BuyMath(InvestmentEntry ie)
    {
        ie.qty += 1;
        BigFloat bfPrice = BF.FromBigInt(ie.price);
        float factor = GameVars.InvestmentMultiplierHigh - ((ie.qty - 1) * GameVars.InvestmentMultiplierStep);
        if (factor < GameVars.InvestmentMultiplierLow) {
            factor = GameVars.InvestmentMultiplierLow;
        }
        ie.price = BF.ToBigInt(bfPrice * BF.num(factor));
        ie.price = QuameFen.RoundTo3DigitValue(ie.price);
        // A price of exactly 666 after rounding becomes 667.
        if (ie.price == 666) {
            ie.price = 667;
        }
    }

    /// <summary>
    /// Spends hyperbits to raise offlineLevel by one. The cost is upgradeCost, plus
    /// OfflineCostAddAfter25 once the level reaches OfflineLevelMax. At CurrentOfflineLevelMax it
    /// refuses with an error sound before any spend.
    /// </summary>
    public bool Inv_Uprade(InvestmentEntry ie, GameObject spawnPoint)
    {
        ushort upgradeCost = ie.upgradeCost;
        if (ie.offlineLevel >= GameVars.OfflineLevelMax) {
            upgradeCost += GameVars.OfflineCostAddAfter25;
        }

        if (ie.offlineLevel >= GameVars.CurrentOfflineLevelMax) {
            SoundManager.PlaySound(SoundName.UIError);
            return false;
        }

        // A shortfall makes HyperbitCheck show the get-more popup itself; here the method just
        // returns false.
        if (!Instance.HyperbitCheck(upgradeCost, true, IAPSource.OfflineUpgrade)) {
            return false;
        }

        if (!Instance.HyperbitSpend(HyperbitSpendType.InvestUpgrade, upgradeCost, true, spawnPoint)) {
            return false;
        }

        SoundManager.PlaySound(SoundName.HyperbitSuccess);
        // The level is raised and saved only after HyperbitSpend succeeds.
        ie.offlineLevel += 1;
        ie.Save();
        MyFlurry.LogEvent(FlurryEvent.InvestUpgrade, FlurryParams.Name, ie.name, FlurryParams.Level, ie.offlineLevel.ToString());

        AppNotifications.Instance.ResetLocalNotifications();

        // check for next tasks!
        TaskSystem.Instance.CheckTaskComplete();

        // achievements!
        AchievementSystem.Instance.OnUpgradeInv(); 

        return true;
    }


    /// <summary>
    /// Removes one unit by rebuilding the investment from its base values. Quantity, price and
    /// value are reset, then Inv_BuyMath is replayed qty−1 times, leaving the price as if those
    /// units were bought fresh. Example: qty 4 gives three replays, ending at qty 3. With qty 0 or
    /// 1 the loop does not run and qty stays 0.
    /// </summary>
    public void Inv_Lose(InvestmentEntry ie)
    {
        // user lost his investments
        MySettings.Save(SaveKeys.statLoseInvestment, ++_StatLoseInvestment);

        // achievements!
        AchievementSystem.Instance.OnLoseInvestment();

        // we need to re-calculate its price...
        int tempVal = ie.qty - 1;
        // value returns to baseVal and Inv_BuyMath does not change it, so value stays at its base
        // after the replay.
        ie.qty = 0;
        ie.price = ie.basePrice;
        ie.value = ie.baseVal;
        for (int i = 0; i < tempVal; i++) {
            Inv_BuyMath(ie);
        }
        ie.menuItem.UpdateItem();

        // The passive rate is recomputed so the lost unit stops earning immediately.
        CalculatePassiveBTC();
        ie.Save();
    }

    #endregion

    #region Reset Game

    /// <summary>
    /// Attempts a cloud save first, then clears the bank, all investments, the current era's
    /// upgrades and the software level. It counts as a reinvest only when the software version is
    /// at least 25. A popup then reports the result, with a share button on reinvest.
    /// </summary>
    public void ResetGame(bool bReinvest)
    {
        AppCloudSave.Instance.CloudSaveAttempt(false, true);

        // multi-reset code
        TimeSpan tsReinvestEra = TimeSpan.FromSeconds(_StatTimeOnlineThisEraReinvest);
        // Both play-time strings are built before _StatTimeOnlineThisEraReinvest is zeroed, so the
        // popup reports the run that just ended.
        string stringReinvestEra = QuameFen.TimeSpanString(tsReinvestEra);

        TimeSpan tsEra = TimeSpan.FromSeconds(_StatTimeOnlineThisEra);
        string stringEra = QuameFen.TimeSpanString(tsEra);

        MySettings.Save(SaveKeys.roomChanged, 0);
        MySettings.Save(SaveKeys.statResets, ++_StatResets);
        MySettings.Save(SaveKeys.investLastScrollY, 0);
        AppInvestments.Instance._haveScrolledToSaved = false;

        // Build stats...
        float minutesPlayedSinceMultiResetAlready = (float) (_StatTimeOnlineThisEraReinvest / 60);
        _StatMiningTapsThisSession = 0;
        _StatTimeOnlineThisEraReinvest = 0;

        // reset bank
        _currentBTC = 0;

        // The reinvest count is raised here, before CalculatePassiveBTC and Software_SetTapValue
        // run below. Their GetBonusModifier calls include the new reinvest bonus and set the
        // _lastBonusLogged shown in the popup. For example, 1.25 displays as 25%.
        if (_softwareVersion.Version >= 25) {
            MySettings.Save(SaveKeys.statResetsWithBonus, ++_StatReinvests);
            SpinDaily(true);

            MyAnalytics.DesignEvent(string.Format("{0}:Reinvests", EraManager.currentEra), _StatReinvests);
            // Play time since the previous reinvest is logged only at these milestone counts.
            switch (_StatReinvests) {
                case 1: case 5: case 10: case 25: case 50:
                case 100: case 250: case 500: case 1000:
                    MyAnalytics.DesignEvent(string.Format("{0}:RITime{1}", EraManager.currentEra, _StatReinvests), minutesPlayedSinceMultiResetAlready);
                    break;
            }

            OneSignal.SendTag("ResetsAt25", _StatReinvests.ToString());
            MyFlurry.LogEvent(FlurryEvent.ResetGame, FlurryParams.ResetAt25, "Yes", FlurryParams.CountAt25, _StatReinvests.ToString());
            string minutes = string.Format("{0:0.00}", minutesPlayedSinceMultiResetAlready);
            MyFlurry.LogEvent(FlurryEvent.Reinvest, FlurryParams.Era, EraManager.currentEra.ToString(), FlurryParams.Minutes, minutes, FlurryParams.Total, _StatReinvests.ToString());

            Singleton<QuamefenAnalytics>.instance.CompleteReinvest(EraManager.currentEra, _StatResets);
        } else {
            MyFlurry.LogEvent(FlurryEvent.ResetGame, FlurryParams.ResetAt25, "No", FlurryParams.CountAt25, _StatReinvests.ToString());
        }

        // cancel all animations
        LeanTween.cancelAll();

        // remove any coins left floating about...
        SpawnPool spawnPool = PoolManager.Pools["Coins"];
        // Floating coins and the queued _biAddValues are cleared, so nothing from the old run is
        // paid into the fresh bank.
        spawnPool.DespawnAll();
        _biAddValues.Clear();

        // remove claimable offline coins on reset
        OfflineRewards.Instance.ForfeitClaim(true);
    
        // reset all investments
        bool superchargerIsBought = MenuItemStoreSupercharge.OfflinePermIsOwned();
        foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments) {
            ie.qty = 0;
            ie.value = ie.baseVal;
            ie.price = ie.basePrice;
            // Offline levels are kept when the offline supercharger is owned, and cleared
            // otherwise.
            if (!superchargerIsBought) {
                ie.offlineLevel = 0;
            }
            // update menu item
            ie.menuItem.UpdateItem();
        }

        // reset upgrades
        foreach (UpgradeEntry ue in GameDB.Instance._dbUpgrade) {
            // A level of -1 marks a booster, which survives the reset. Upgrades from other eras
            // and pet-slot upgrades are also left untouched.
            if (ue.row._Level == -1) {
                // booster
                continue;
            }
            if (ue.row._Era != (int) EraManager.currentEra) {
                continue;
            }
            if (ue.slot == UpgradeSlot.Pet) {
                continue;
            }
                
            ue._isActive = false;
            ue._isHidden = false;
            ue._isUnlocked = false;

            ue.UpdateMenuItems();
        }

        // Runs after all quantities are zeroed, so the passive rate drops accordingly.
        CalculatePassiveBTC();

        // reset software back to beginning
        _softwareVersion = _ControllerGameDB._dbVersions[0];
        // The software level returns to the first version entry, is saved, and the tap value is
        // recomputed from it.
        MySettings.Save(SaveKeys.softwareVersion, _softwareVersion.id);
        Software_SetTapValue();

        SettingsDBSaveAll();

        // save balance values!
        SettingsBalanceSave();

        AppUpgrades.Instance.UpdateSoftwareDisplay();

        // update room
        AppUpgrades.Instance.ReloadRoom(true, true);

        // update achievements
        AchievementSystem.Instance.OnResetGame();

        // task done?
        if (TaskSystem._goalType != TaskGoalType.Reinvest || !bReinvest) {
            // check for the NEXT TASK if not coming from reinvest
            TaskSystem.Instance.OnResetGame();
        }
        SoundManager.Instance.OnRoomChange();
            
        string sMsg;
        string topBanner;
        string leftButton;
        string rightButton;
        string thirdButton;
        string iconBadge;
        // A plain reset offers a single OK as the right button. A reinvest puts SHARE on the left
        // and OK as the third button; the callback treats btnID 1 as share.
        if (!bReinvest) {
            leftButton = String.Empty;
            rightButton = "OK!";
            thirdButton = String.Empty;
            sMsg = "This time era has been Reset!";
            iconBadge = "Achiev-Reset";
            topBanner = "TIME ERA RESET";
        } else {
            leftButton = "SHARE";
            rightButton = String.Empty;
            thirdButton = "OK!";
            // The first reinvest omits the count. The format places the era name at index 3 and
            // the bonus percent, with no decimals, at index 2.
            if (_StatReinvests < 2) {
                sMsg = string.Format("You have Reinvested!\n\nTIME PLAYED\n{3} era: {0}\nThis game: {1}\n\nNew Total Coin Bonus:\n{2:N0}%",
                    stringEra, 
                    stringReinvestEra,
                    (_lastBonusLogged - 1) * 100,
                    EraManager.GetFriendlyName(GameEra.none)
                );
            } else {
                sMsg = string.Format("You have Reinvested {4} times!\n\nTIME PLAYED\n{3} era: {0}\nThis game: {1}\n\nNew Total Coin Bonus:\n{2:N0}%",
                    stringEra, 
                    stringReinvestEra,
                    (_lastBonusLogged - 1) * 100,
                    EraManager.GetFriendlyName(GameEra.none),
                    _StatReinvests
                );
            }
            iconBadge = "App-Icon-ReInvestBig";
            topBanner = "REINVESTED";
        }

        NewsTicker.Instance.OnResetGame(sMsg);
        PopupWindow.Instance.Show(PopupWindowStyle.Phone,
            topBanner, sMsg,
            iconBadge, leftButton, rightButton, thirdButton,
            // done
            (btnID, str) => { 
                if (btnID == 1) {
                    MySocial.Instance.ShareScreen(MySocial.ShareRoomSource.Reinvest);
                } else {
                    // Closing after a reinvest shows the skip-unlocked popup once, guarded by the
                    // firstResetWithBonus flag.
                    if (_StatReinvests > 0 && !MySettings.Load(SaveKeys.firstResetWithBonus, false)) {
                        PopupWindow.Instance.ShowMsg(
                            PopupWindowStyle.Phone,  "SKIP UNLOCKED", "You can now SKIP more kinds of tasks in the Tasks App!", (btnID2, str2) => { }
                        );
                        MySettings.Save(SaveKeys.firstResetWithBonus, true);
                    }

                    if (TaskSystem._goalType != TaskGoalType.Reinvest || !bReinvest) {
                        // check for the NEXT TASK if not coming from reinvest
                        TaskSystem.Instance.CheckNextTask();
                    }
                }
            }
        );

        // update inventories
        Singleton<BadgeSelectorInvestments>.instance.OnReset();
        Singleton<BadgeSelectorUpgrades>.instance.OnReset();

        // update achievements and investments
        AppAchievements.Instance.OnEraChange();
        AppInvestments.Instance.OnEraChange();

        SettingsDBSaveAll();

        // user properties
        AmplitudeAnalyticsAdapter.instance.InitUserProperties();
    }

    /// <summary>
    /// Only a positive reward spawns a hyperbit coin, at the avatar's idle position.
    /// </summary>
    private void ResetGameTaskReward(long taskHbReward)
    {
        if (taskHbReward > 0) {
            SpawnCoin(CoinSourceType.TaskComplete, SpawnMode.spawnHyperbit, taskHbReward, Avatar.Instance._CharIdle);
        }
    }

    /// <summary>
    /// Shows or hides the bottom ad bar and tweens the popup parent over one second to
    /// AdBannerManager.xAdOffset or back to zero. The phone position jumps immediately instead.
    /// </summary>
    public void OnBannerVisible(bool visible) {
        Vector3 toHere;
        if(visible) {
            _BottomAdBar.SetActive(true);
            toHere = new Vector3(0f, AdBannerManager.xAdOffset ,0f);
            SmartPhone.Instance.transform.localPosition = new Vector3(0f, -2f, 0f);
            MyAnalytics.DesignEvent("Ads:ShowBanner");
        } else {
            _BottomAdBar.SetActive(false);
            toHere = new Vector3(0f, 0f ,0f);
            SmartPhone.Instance.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        // Any running tween on the popup parent is killed first, so the two directions do not
        // fight.
        HOTween.Kill(_AllPopupParent.transform);
        HOTween.To(_AllPopupParent.transform, 1, 
            new TweenParms()
            .Ease(EaseType.EaseOutQuint)
            .Prop("localPosition", toHere, false) 
        );

        // On the tall-screen layout the phone positions are updated, and the tall bottom piece
        // shows only while no banner is visible.
        if(_isiPhoneX)
        {
            SmartPhone.Instance.UpdateTallScreenPositions(true, visible);
           _goTallBottom.SetActive(!visible);
        }
    }

    /// <summary>
    /// Banner opt-in changes the banner bonus inside GetBonusModifier, so both rates must be
    /// rebuilt.
    /// </summary>
    public void OnBannerAdPermOptInChange() {
        UpdateCoinBonuses();
    }

    /// <summary>
    /// Recomputes the passive rate and then the tap value, each with the current bonus modifier.
    /// </summary>
    public void UpdateCoinBonuses() {
        CalculatePassiveBTC();
        Software_SetTapValue();
    }

    #endregion

    #region Hyperbits

    /// <summary>
    /// Values hyperbits against the bonus-scaled base rate, without buffs, floored at 1. The base
    /// is multiplied by 60 × HbMinuteWorth, truncated to an int. Example: an HbMinuteWorth of 2
    /// gives 120 × base; a base of 0 still returns 120.
    /// </summary>
    public BigInteger GetHyperbitBTCConversion() {
        BigInteger tempVal = _biPassiveBTCBase;
        if (tempVal < 1) {
            tempVal = 1;   
        }
        int convertedAmount = (int) (60f * GameVars.HbMinuteWorth);
        return tempVal * convertedAmount;
    }

    /// <summary>
    /// Uses the same per-hyperbit factor as GetHyperbitBTCConversion, scaled by hb and independent
    /// of income.
    /// </summary>
    public int GetHyperbitBTCModifier(int hb)
    {
        return ((int) (60f * GameVars.HbMinuteWorth)) * hb;
    }

    /// <summary>
    /// Only checks the balance and never spends. The debug all-free flag passes everything. A
    /// shortfall plays the error sound and shows the missing count, then returns false at once,
    /// whatever the player picks.
    /// </summary>
    public bool HyperbitCheck(long hb, bool playErrorSound, IAPSource source)
    {
        if (GameVars.Instance.DebugAllFree) {
            return true;
        }
            
        if (_currentHyperbit < hb) {
            if (playErrorSound) {
                SoundManager.PlaySound(SoundName.UIError);
            }

            long temp = hb - _currentHyperbit;
            SoundManager.PlaySound(SoundName.UIError);

            string sMsg = string.Empty;
            sMsg = string.Format("You need {0} more hyperbits for that.\n\nGet more?", temp);

            PopupWindow.Instance.Show(PopupWindowStyle.Phone,
                string.Empty, sMsg, string.Empty, "NAH", string.Empty, "YES!",
                (btnID, btnStr) =>  {
                    // YES is button 3. It opens the upsell when a random event is visible, and the
                    // hyperbit store app otherwise.
                    if (btnID == 3) {
                        if (RandomEvent.Instance.isVisible) {
                            HyperbitUpsellPrompt(source);
                        } else {
                            SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreHyperbits);
                        }
                    }
                }
            );

            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows a two-pack deal using localized store prices. When either price is unavailable, it
    /// starts the 50-hyperbit purchase directly with no popup.
    /// </summary>
    public void HyperbitUpsellPrompt(IAPSource source) {
        string price50 = string.Empty;
        Product temp1 = MyUnityIAP.GetItemDetails(IAPsku.Sku_Hb50);
        if (temp1 != null && !string.IsNullOrEmpty(temp1.metadata.localizedPriceString)) {
            price50 = temp1.metadata.localizedPriceString;
        }
        string price350 = string.Empty;
        Product temp2 = MyUnityIAP.GetItemDetails(IAPsku.Sku_Hb350);
        if (temp2 != null && !string.IsNullOrEmpty(temp2.metadata.localizedPriceString)) {
            price350 = temp2.metadata.localizedPriceString;
        }

        if (string.IsNullOrEmpty(price50) || string.IsNullOrEmpty(price350)) {
            MyUnityIAP.PurchaseSku(IAPsku.Sku_Hb50, source);
            return;
        }

        string sMsg = string.Format("\nGet 350 Hyperbits for only {0}\nThat's 39% more Hyperbits!\n\nAlso includes FREE Bling Bot pet!\n\n\nOr get 50 Hyperbits for {1}", price350, price50);
        PopupWindow.Instance.Show(PopupWindowStyle.Main,
            "[X]BEST DEAL!!", sMsg, "IconStore_BBot",
            "[blue]Get 50 Hb", string.Empty, "GET DEAL!",
            (btnID, btnStr) =>  {
                // Button 1 buys the 50 pack and button 3 buys the 350 pack; closing any other way
                // buys nothing.
                if (btnID == 1) {
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_Hb50, source);
                }
                if (btnID == 3) {
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_Hb350, source);
                }
            }
        );
    }
    #endregion
}
