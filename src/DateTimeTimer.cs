using UnityEngine;
using System;

/// <summary>
/// Countdown against the wall clock (DateTime.Now), so time passes even when no frames run. It
/// registers itself with TimerManager on construction.
/// </summary>
public class DateTimeTimer
{
    TimeSpan duration = TimeSpan.Zero;
    DateTime startingTime;
    DateTime endingTime;
    TimeSpan maxDuration = TimeSpan.Zero;
    bool hasMaxDuration;

    TimeSpan timeLeft;

    bool isActive;
    bool isFinished;

    System.Action onDone;
    System.Action onUpdate;

    /// <summary>
    /// A zero newMaxDuration means no cap. The manager updates the timer from construction on, but
    /// it stays inert until StartTimer.
    /// </summary>
    public DateTimeTimer( TimeSpan newDuration, TimeSpan newMaxDuration)
    {
        //We will check for max duration - if these values are zero, then there is not max duration
        if (newMaxDuration == TimeSpan.Zero)
            hasMaxDuration = false;
        else
        {
            hasMaxDuration = true;
            maxDuration = newMaxDuration;
        }

        //Let's creat thise time thingys
        onDone = ActionDefault;
        onUpdate = ActionDefault;

        duration = newDuration;

        //Since this is our own class, we can add it to the timer manager automatically ( seeing as you can't use monobehaviour in this class )
        Singleton<TimerManager>.instance.AddDateTimeTimer( this );

    }

    public bool IsActive
    {
        get { return isActive; }
    }

    public bool IsFinished
    {
        get { return isFinished; }
    }

    public TimeSpan TimeLeft
    {
        get { return timeLeft; }
    }

    public DateTime EndTime
    {
        get { return endingTime; }
    }

    public void Update()
    {
        if( isActive)
        {
            // This tests the value from the previous Update, so finishing is seen one frame after
            // timeLeft drops to zero. timeLeft can end slightly negative.
            if( timeLeft.TotalSeconds > 0)
            {
                timeLeft = endingTime - DateTime.Now;
                onUpdate();
            }
            else
                isFinished = true;
        }

        if( isFinished)
        {
            // onDone runs once. The timer unregisters itself, and the callback is reset to the
            // no-op so a stray extra Update cannot fire it again.
            isActive = false;
            onDone();
            Singleton<TimerManager>.instance.RemoveDateTimeTimer( this );
            onDone = ActionDefault;
        }
    }

    public void StartTimer()
    {
        // A zero duration is refused, which leaves the timer inactive so it never finishes.
        if( duration == TimeSpan.Zero)
        {
            Debug.LogError( "No duration set for your timer!" );
            return;
        }

        isActive = true;
        startingTime = DateTime.Now;
        endingTime = DateTime.Now + duration;
        timeLeft = endingTime - DateTime.Now;
    }

    public void ChangeDuration( TimeSpan durationChange)
    {
        // durationChange may be negative, and only the upper bound is clamped. The new end is
        // measured from now, not from the start: 10 min plus 5 min ends 15 min from this moment,
        // even if 8 min had passed.
        duration += durationChange;

        if (hasMaxDuration && duration > maxDuration)
            duration = maxDuration; //If our new time is addes, it is more than the max - bring it down to the max

        endingTime = DateTime.Now + duration;
        timeLeft = endingTime - DateTime.Now;
    }

    public void SetOnDone( System.Action newOnDone)
    {
        onDone = newOnDone;
    }

    public void SetOnUpdate( System.Action newOnUpdate)
    {
        onUpdate = newOnUpdate;
    }

    private void ActionDefault()
    {
        //Do nothing
    }
}
