using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives every registered timer once per frame. Timers add themselves when constructed and remove
/// themselves when done.
/// </summary>
public class TimerManager : Singleton<TimerManager> {

    List<DateTimeTimer> activeDateTimeTimers = new List<DateTimeTimer>(); //This will hold all our active timers
    List<FrameTimer> activeFrameTimers = new List<FrameTimer>();

    private void Update()
    {
        //We pull this off the activeDateTimeTimers and put it into a new list in case it is removed when we go through activeDateTimerTimers and call Update
        List<DateTimeTimer> activeCopy = new List<DateTimeTimer>( activeDateTimeTimers);

        // Timers added during this loop are first updated on the next frame.
        foreach (DateTimeTimer t in activeCopy)
        {
            // Null entries are skipped.
            if( t != null)
                t.Update();
        }
        //Used for FrameTimer

        List<FrameTimer> activeCopyFrame = new List<FrameTimer>( activeFrameTimers);

        foreach( FrameTimer t in activeCopyFrame)
        {
            if( t != null)
                t.Update();
        }
    }

    //After we created a timer, we add/remove it from this TimerManager

    #region DateTimeTimer
    public void AddDateTimeTimer( DateTimeTimer timer)
    {
        // Duplicates are rejected, so a timer is never updated twice in one frame.
        if( !activeDateTimeTimers.Contains( timer))
            activeDateTimeTimers.Add( timer);
        else
            Debug.LogError( "Timer already in manager!" );
        
    }

    public void RemoveDateTimeTimer( DateTimeTimer timer)
    {
        // Removing a timer that is not registered only logs.
        if( activeDateTimeTimers.Contains( timer))
            activeDateTimeTimers.Remove( timer);
        else
            Debug.Log( "Timer not in active timers!" );
    }
    #endregion



    #region FrameTimer
    public void AddFrameTimer( FrameTimer timer)
    {
        if( !activeFrameTimers.Contains( timer))
            activeFrameTimers.Add( timer);
        else
            Debug.LogError( "Timer already in manager!");
    }

    public void RemoveFrameTimer( FrameTimer timer)
    {
        if( activeFrameTimers.Contains( timer))
            activeFrameTimers.Remove( timer);
        else
            Debug.Log( "Timer not in active timers!");
    }
    #endregion

    public void SaveTimers()
    {

    }

    public void LoadTimers()
    {
        
    }
}
