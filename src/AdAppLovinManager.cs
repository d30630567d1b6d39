/*
 * Manages AppLovin interstitials and rewarded videos as a singleton and tracks whether each kind
 * has finished loading. Event name strings are routed through onAppLovinEventReceived. It sets the
 * ready flags, pauses or resumes the game, fires the pending callback, and reloads an ad after it
 * is hidden. A failed load arms a timer that Update checks each frame to load again. ShowVideo and
 * ShowAd share one stored callback, and in the editor they complete immediately without touching
 * the SDK.
 */
using System;
using UnityEngine;

public class AdAppLovinManager : MonoBehaviour {
    /// <summary>
    /// Seconds to wait after a load failure; a failure at Time.time 10 retries on the first frame
    /// after Time.time passes 190.
    /// </summary>
    private float timeToRetry = 180f;
    private Action<int> aDone;
    public static bool isShowing;

    private bool isAdReady;
    private bool isVideoReady;
    private bool _isRetryCache;
    private float _timeTilCacheAgain;

    public static AdAppLovinManager Instance = null;
    private void Awake() {
        Instance = this;
    }

    private void Start() {
        // The SDK is only initialised and asked to load outside the editor, where the availability
        // checks return true anyway.
        if (!Application.isEditor) {
            AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY"); // SDK Key from the AppLovin website
            AppLovin.InitializeSdk();
            AppLovin.SetUnityAdListener("AdAppLovin");
            AppLovin.LoadRewardedInterstitial();
            AppLovin.PreloadInterstitial();
        }
    }

    private void Update() {
        if (!_isRetryCache)
            return;

        if (Time.time > _timeTilCacheAgain) {
            D.LogD("AppLovin: Trying to cache again after failure");
            // Cleared before reloading, so one failure event yields one retry; a further failure
            // event arms the timer again.
            _isRetryCache = false;
            // Only the kind that is still not loaded is requested again, so a failure of either
            // kind retries whichever ad is missing.
            if (!isAdReady)
                AppLovin.PreloadInterstitial();
            if (!isVideoReady)
                AppLovin.LoadRewardedInterstitial();
        }
    }

    /// <summary>
    /// Unrecognised event names fall through the switch with no effect.
    /// </summary>
    private void onAppLovinEventReceived(string ev) {
        D.LogD("onAppLovinEventReceived: {0}", ev);
        switch (ev) {
        case "REWARDAPPROVED":
            didCompleteRewardedVideo();
            break;
        case "USERCLOSEDEARLY":
            didCloseEarly();
            break;
        case "DISPLAYEDINTER":
        case "VIDEOBEGAN":
            PauseGame(true);
            break;
        case "HIDDENINTER":
            PauseGame(false);
            didViewAd();
            // An interstitial is requested again as soon as one is hidden; isAdReady turns true
            // only once LOADEDINTER arrives.
            AppLovin.PreloadInterstitial();
            break;
        case "HIDDENREWARDED":
            PauseGame(false);
            AppLovin.LoadRewardedInterstitial();
            break;
        case "LOADEDINTER":
            isAdReady = true;
            break;
        case "LOADEDREWARDED":
            isVideoReady = true;
            break;
        case "LOADINTERFAILED":
        case "LOADREWARDEDFAILED":
            // Both failure kinds share one timer, so a second failure before the retry pushes it
            // back by timeToRetry.
            _timeTilCacheAgain = Time.time + timeToRetry;
            _isRetryCache = true;
            break;
        }
    }

    public bool VideoOfferAvailable(MyAdLocation location) {
        if (Application.isEditor)
            return true;
        return isVideoReady;
    }

    public bool AdOfferAvailable(MyAdLocation location) {
        if (Application.isEditor)
            return true;
        return isAdReady;
    }

    public bool ShowVideo(MyAdLocation location, Action<int> _aDone) {
        if (!VideoOfferAvailable(location))
            return false;

        aDone = _aDone;
        isShowing = true;
        // Cleared on show, so VideoOfferAvailable stays false until LOADEDREWARDED reports the
        // reload started on HIDDENREWARDED.
        isVideoReady = false;

        if (Application.isEditor) {
            didCompleteRewardedVideo();
            return true;
        }

        AppLovin.ShowRewardedInterstitial();

        return true;
    }

    public bool ShowAd(MyAdLocation location, Action<int> _aDone) {
        if (!AdOfferAvailable(location))
            return false;

        // Shares aDone with ShowVideo; showing one kind while the other is pending replaces the
        // earlier callback without calling it.
        aDone = _aDone;
        isShowing = true;
        isAdReady = false;

        if (Application.isEditor) {
            didViewAd();
            return true;
        }

        AppLovin.ShowInterstitial();

        return true;
    }

    /// <summary>
    /// Resuming also clears isShowing; pausing leaves it as is. Both cases are passed on to
    /// PanelMain.
    /// </summary>
    private void PauseGame(bool shouldPause) {
        if (!shouldPause) {
            if (isShowing) {
                isShowing = false;
            }
        }
        PanelMain.Instance.PauseGame(shouldPause);
    }

    /// <summary>
    /// Reports 0 for a rewarded video closed before the reward was approved, then clears the
    /// callback so it fires once.
    /// </summary>
    private void didCloseEarly() {
        D.LogD("AdAppLovinManager: didCloseEarly");
        if (aDone != null) {
            aDone(0);
            aDone = null;
        }
    }

    private void didCompleteRewardedVideo() {
        D.LogD("AdAppLovinManager: didCompleteRewardedVideo");
        if (aDone != null) {
            aDone(1);
            aDone = null;
        }
    }

    private void didViewAd() {
        D.LogD("AdAppLovinManager: didViewAd");
        if (aDone != null) {
            aDone(1);
            aDone = null;
        }
    }
}
