/*
 * Counts a float duration down by Time.deltaTime and runs a callback when it expires. The
 * constructor registers the timer with the TimerManager singleton, whose Update calls this Update
 * every frame. StartTimer arms it, and on finishing it removes itself from the manager and swaps
 * its callback for the no-op.
 */
using UnityEngine;

public class FrameTimer {
    float duration;
    float timeLeft;

    bool isActive;
    bool isFinished;

    System.Action onDone;

    public FrameTimer( float newDuration)
    {
        duration = newDuration;

        Singleton<TimerManager>.instance.AddFrameTimer( this);
    }

    public bool IsActive
    {
        get { return isActive; }
    }

    public bool IsFinished
    {
        get { return isFinished; }
    }

    public float TimeLeft
    {
        get { return timeLeft; }
    }

    public void Update()
    {
        if( isActive) //if our timer is active do this
        {
            // Expiry is caught on the Update after timeLeft reaches zero or below, so it can end
            // negative, such as 0.01 minus 0.016.
            if( timeLeft > 0)
                timeLeft -= Time.deltaTime;
            else
                isFinished = true;
        }

        if( isFinished)
        {
            isActive = false;
            if( onDone != null) onDone();
            Singleton<TimerManager>.instance.RemoveFrameTimer( this);
            onDone = ActionDefault;
        }
    }

    public void StartTimer()
    {
        if( duration == 0)
        {
            Debug.LogError( "No duration set for your timer!" );
            return;
        }

        isActive = true;
        timeLeft = duration;
    }

    public void SetOnDone( System.Action newOnDone)
    {
        onDone = newOnDone;
    }

    private void ActionDefault()
    {
        //Do Nothing
    }
}
