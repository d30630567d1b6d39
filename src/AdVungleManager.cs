/*
 * Plays Vungle video ads under a cooldown and reports the result through a completion callback.
 * ShowVideo first calls VideoOfferAvailable, which requires an available ad and enough time since
 * the timestamp that PauseGame saves when an ad ends or is viewed. The callback given to ShowVideo
 * is stored and called once from onAdViewedEvent: 1 for a nearly full view, 0 otherwise.
 */
using UnityEngine;
using System;


public class AdVungleManager : MonoBehaviour
{

    static public AdVungleManager Instance;


    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Holds the caller's callback between ShowVideo and onAdViewedEvent, and is null when no view
    /// is pending.
    /// </summary>
    System.Action<int> aDone;
    private int _DebugVungleCount;

    // Use this for initialization
    void Start() 
    {
        // Initialize with app id and default placement
        
        Vungle.init ("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID");
    }

    public bool VideoOfferAvailable()
    {
        if (_DebugVungleCount >= 5)
        {
            return false;
        }

        bool rbool = Vungle.isAdvertAvailable ();
        // The editor has no Vungle ad, so availability is forced true there, but the cooldown
        // below still applies.
        if (Application.isEditor)
        {
            rbool = true;
        }

        if (!rbool)
        {
            return false;
        }

        // With nothing saved, the default 0 becomes DateTime.MinValue, so the elapsed span is huge
        // and the first ad is never blocked.
        long startTicks = MySettings.Load(SaveKeys.lastVunglePlayedDate, (long)0);
        DateTime vungleStart = DateTime.FromBinary(startTicks);

        TimeSpan myTimespan = DateTime.Now.Subtract(vungleStart);

        if (myTimespan.TotalSeconds < GameVars.VungleTimerSeconds)
        {
            return false;
        }

        return true;
        
    }
    
    public bool ShowVideo(MyAdLocation location, System.Action<int> _aDone)
    {
        // Returns before storing _aDone, so the callback is not called when no offer is available.
        if (!VideoOfferAvailable())
        {
            return false;
        }

        aDone = _aDone;

        if (Application.isEditor)
        {
            // The editor simulates a full view: 5 of 5 seconds gives a ratio of 1, so the callback
            // receives 1 immediately.
            onAdViewedEvent(5, 5);

            return true;
        }

        VungleAndroid.setAdOrientation(VungleAdOrientation.AutoRotate);

        switch (location)
        {
            // Email rewards play an incentivized ad, and card events play a non-incentivized one.
            case MyAdLocation.emailReward:
                Vungle.playAd(incentivized: true, placementId:string.Empty);
                break;

            case MyAdLocation.cardEvent:
                Vungle.playAd(incentivized: false, placementId:string.Empty);
                break;
        }

        return true;
    }


    void OnEnable() 
    {
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdEndedEvent += onAdEndedEvent;
        Vungle.onAdViewedEvent += onAdViewedEvent;
        Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
    }
 
    void onCachedAdAvailableEvent()
    {
        D.LogD("Vungle: onCachedAdAvailableEvent");
    }

    void PauseGame(bool shouldPause)
    {
        PanelMain.Instance.EventEnsureTime(5);

        if (!shouldPause)
        {
            // Only the end of an ad stamps the time, which restarts the VungleTimerSeconds
            // cooldown in VideoOfferAvailable.
            MySettings.Save(SaveKeys.lastVunglePlayedDate, DateTime.Now.ToBinary());
        }
    }

    void onAdStartedEvent()
    {
        PauseGame(true);
    }
    
    void onAdEndedEvent()
    {
        PauseGame(false);
    }
    
    void onAdViewedEvent( double watched, double length)
    {
        PauseGame (false);
        
        D.LogD("Vungle: onAdViewedEvent. watched: " + watched + ", length: " + length);
        if (aDone != null)
        {
            // Example: 27 of 30 seconds is 0.9 and passes 1, while 20 of 30 passes 0.
            if (watched / length >= 0.9f)
            {
                aDone(1);
            }
            else
            {
                aDone(0);
            }

            // Clearing it stops a later viewed event from calling the same callback twice.
            aDone = null;
        }
    }
}
