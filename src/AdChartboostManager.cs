/*
 * Drives Chartboost rewarded videos through a singleton and uses the global location whatever
 * location a caller passes. OnEnable and OnDisable add and remove the same set of SDK event
 * handlers. Start turns on auto-caching and caches a video after a two-second wait. A load failure
 * arms a timer that Update uses to cache again after timeToRetry seconds. ShowVideo stores the
 * caller's callback, which didCompleteRewardedVideo invokes with 1 and clears; willDisplayVideo
 * pauses the game and dismiss or close resumes it.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class AdChartboostManager : MonoBehaviour {
    private float timeToRetry = 180f;
    private Action<int> aDone;
    public static bool isShowingVideo;

    private bool _isRetryCache;
    private float _timeTilCacheAgain;

    public static AdChartboostManager Instance = null;
    private void Awake() {
        Instance = this;
    }

    private IEnumerator Start() {
        ChartboostSDK.Chartboost.setAutoCacheAds(true);
        // Start runs as a coroutine, so this waits two seconds of scaled game time before the
        // first cache request.
        yield return new WaitForSeconds(2f);
        CacheVideo(MyAdLocation.global);
    }

    private void OnEnable() {
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        ChartboostSDK.Chartboost.willDisplayVideo += willDisplayVideo;
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added, so disabling and re-enabling the component
    /// leaves a single registration of each.
    /// </summary>
    private void OnDisable() {
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        ChartboostSDK.Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        ChartboostSDK.Chartboost.willDisplayVideo -= willDisplayVideo;
    }

    private void CacheVideo(MyAdLocation location) {
        // The argument is overwritten, so every call caches the global location;
        // location.ToString() gives the enum member name used to look up the CBLocation.
        location = MyAdLocation.global;
        var cbLocation = ChartboostSDK.CBLocation.locationFromName(location.ToString());
        // A cache request is made only when no video is already held for the location.
        if (!ChartboostSDK.Chartboost.hasRewardedVideo(cbLocation))
            ChartboostSDK.Chartboost.cacheRewardedVideo(cbLocation);
    }

    public bool VideoOfferAvailable(MyAdLocation location) {
        // Any location is checked as global, so the answer is the same for every caller.
        location = MyAdLocation.global;
        if (Application.isEditor)
            return true;
        var cbLocation = ChartboostSDK.CBLocation.locationFromName(location.ToString());
        return ChartboostSDK.Chartboost.hasRewardedVideo(cbLocation);
    }

    public bool ShowVideo(MyAdLocation location, Action<int> _aDone) {
        location = MyAdLocation.global;
        if (!VideoOfferAvailable(location))
            return false;

        // A callback still pending from an earlier show is replaced here without being called.
        aDone = _aDone;
        isShowingVideo = true;

        var cbLocation = ChartboostSDK.CBLocation.locationFromName(location.ToString());
        if (Application.isEditor) {
            // In the editor, completion is simulated with reward 1, so the callback gets 1 before
            // ShowVideo returns.
            didCompleteRewardedVideo(cbLocation, 1);
            return true;
        }

        ChartboostSDK.Chartboost.showRewardedVideo(cbLocation);
        return true;
    }

    private void Update() {
        if (!_isRetryCache)
            return;

        // Checked every frame once armed; a failure at Time.time 30 triggers the cache on the
        // first frame after 210.
        if (Time.time > _timeTilCacheAgain) {
            D.LogD("Chartboost: Trying to cache again after failure");
            _isRetryCache = false;
            CacheVideo(MyAdLocation.global);
        }
    }

    /// <summary>
    /// Resuming also clears isShowingVideo; pausing leaves it unchanged. Both cases go to
    /// PanelMain.
    /// </summary>
    private void PauseGame(bool shouldPause) {
        if (!shouldPause) {
            if (isShowingVideo) {
                isShowingVideo = false;
            }
        }
        PanelMain.Instance.PauseGame(shouldPause);
    }

    void didFailToLoadRewardedVideo(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
        D.LogD("Chartboost: didFailToLoadRewardedVideo: {0} at location {1}", error, location);
        // A further failure before the retry fires moves the retry time later instead of queuing
        // another one.
        _timeTilCacheAgain = Time.time + timeToRetry;
        _isRetryCache = true;
    }

    void didDismissRewardedVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: didDismissRewardedVideo: " + location);
        PauseGame(false);
    }

    void didCloseRewardedVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: didCloseRewardedVideo: " + location);
        PauseGame(false);
    }

    void didClickRewardedVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: didClickRewardedVideo: " + location);
    }

    void didCacheRewardedVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: didCacheRewardedVideo: " + location);
    }

    /// <summary>
    /// Returning true lets every display request go ahead.
    /// </summary>
    bool shouldDisplayRewardedVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: shouldDisplayRewardedVideo: " + location);
        return true;
    }

    /// <summary>
    /// The callback is reached only here, from the SDK or from the editor path in ShowVideo;
    /// dismiss and close events only resume the game.
    /// </summary>
    void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
        D.LogD("Chartboost: didCompleteRewardedVideo: reward {0} at location {1}", reward, location);
        if (aDone != null) {
            aDone(1);
            aDone = null;
        }
    }

    void didDisplayRewardedVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: didDisplayRewardedVideo: " + location);
    }

    void willDisplayVideo(ChartboostSDK.CBLocation location) {
        D.LogD("Chartboost: willDisplayVideo: " + location);
        PauseGame(true);
    }
}
