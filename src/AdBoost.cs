/*
 * Keeps a timed boost that watching an ad switches on or extends, and stores it so it carries over
 * between sessions. Awake reloads a saved end time: if it is still in the future, the timer
 * restarts with the remaining time; otherwise the boost ends. WatchedAd changes the running
 * timer's duration by four hours, or starts a new four-hour timer. Each change updates the static
 * BoostValue and TimeLeft, asks PanelMain to recalculate passive and tap values, and saves the end
 * time and the active flag. OnUpdate is the timer's update callback and refreshes TimeLeft.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdBoost : Singleton<AdBoost> {

    private bool timerActive;
    private DateTimeTimer timer;  

    public AdBoost() {
    }

    private static float boostValue = 0f;
    public static float BoostValue {
        get {
            return boostValue;
        }
    }

    private static TimeSpan timeLeft = TimeSpan.Zero;
    public static TimeSpan TimeLeft {
        get {
            return timeLeft;
        }
    }

    protected override void Awake() {
        base.Awake();

        if(MySettings.HasKey(SaveKeys.boostTimeActive)) {
            // load time and calculate timeleft
            int savedTime = MySettings.Load(SaveKeys.boostTimeRemaining,0);
            DateTime dt = UnixTimeCalculator.FromUnixTime(savedTime);
            // The saved value is an end time in Unix seconds. An end 3600 seconds from now gives
            // one hour left, and an end in the past gives a negative span.
            TimeSpan calcDiffTime = dt.Subtract(DateTime.Now);
            //   if valid reload timer
            TimeSpan newTimerDuration = new TimeSpan(24, 0, 0);
            // Zero or negative time left means the boost ran out while the app was closed, so the
            // else branch clears it.
            if (calcDiffTime.TotalSeconds > 0.0) {
                timer = new DateTimeTimer(calcDiffTime, newTimerDuration);
                timer.SetOnDone(TimerDone);
                timer.SetOnUpdate(OnUpdate);
                timer.StartTimer();

                timerActive = true;
                boostValue = 1f;
                timeLeft = timer.TimeLeft;

                PanelMain.Instance.CalculatePassiveBTC();
                PanelMain.Instance.Software_SetTapValue();

                // also save it again
                MySettings.Save(SaveKeys.boostTimeRemaining, UnixTimeCalculator.ToUnixTime(timer.EndTime));
                MySettings.Save(SaveKeys.boostTimeActive, true);
            } else {
                TimerDone();
                PanelMain.Instance.CalculatePassiveBTC();
                PanelMain.Instance.Software_SetTapValue();
            }

        }

    }

    public void WatchedAd() {
        // basically using this one function to check it
        if(timerActive) {
            if(timer!=null) {
                // if timer is there then increase it
                TimeSpan watchedAdTime = new TimeSpan(04, 00, 00);
                timer.ChangeDuration(watchedAdTime);

                timeLeft = timer.TimeLeft;
                PanelMain.Instance.CalculatePassiveBTC();
                PanelMain.Instance.Software_SetTapValue();

                MySettings.Save(SaveKeys.boostTimeRemaining, UnixTimeCalculator.ToUnixTime(timer.EndTime));
                MySettings.Save(SaveKeys.boostTimeActive, true);
            }
        } else {
            TimeSpan adBoostTime = new TimeSpan(04, 00,00);
            TimeSpan newTimerDuration = new TimeSpan(24, 0, 0);

            timer = new DateTimeTimer(adBoostTime, newTimerDuration);
            timer.SetOnDone(TimerDone);
            timer.SetOnUpdate(OnUpdate);
            timer.StartTimer();

            timerActive = true;
            boostValue = 1f;
            timeLeft = timer.TimeLeft;
            PanelMain.Instance.CalculatePassiveBTC();
            PanelMain.Instance.Software_SetTapValue();

            MySettings.Save(SaveKeys.boostTimeRemaining, UnixTimeCalculator.ToUnixTime(timer.EndTime));
            MySettings.Save(SaveKeys.boostTimeActive, true);
        }
    }

    /// <summary>
    /// Also registered as the timer's done callback. It sets the boost to zero and saves the
    /// inactive flag, but leaves the stored end time in place.
    /// </summary>
    public void TimerDone() {
        timerActive = false;
        boostValue = 0f;
        PanelMain.Instance.CalculatePassiveBTC();
        PanelMain.Instance.Software_SetTapValue();

        MySettings.Save(SaveKeys.boostTimeActive,false);
    }

    public void OnUpdate() {
        if(timer!=null) {
            timeLeft = timer.TimeLeft;
        } else {
            timeLeft = TimeSpan.Zero;
        }
        // Clamps the value so TimeLeft never reports a negative span.
        if(timeLeft.TotalSeconds < 0) {
            timeLeft = TimeSpan.Zero;
        }
    }
}
