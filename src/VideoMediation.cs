/*
 * Wraps the IronSource SDK for interstitial ads and rewarded videos. OnGDPRDone initializes the
 * SDK and subscribes the event handlers. ShowAd and ShowVideo start a coroutine on PanelMain that
 * waits briefly, stores the caller's callback in a static slot and opens the ad. SDK events then
 * pause and resume the game and fire that callback once, then clear it. The callback gets 1 for a
 * closed interstitial or a rewarded video and 0 for a failure or an unrewarded video; the
 * coroutine itself passes -1 when nothing can be shown.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class VideoMediation :MonoBehaviour
{
	public static VideoMediation Instance = null;
	/// <summary>
	/// Weighted bag of video providers, built by RefreshShuffleBag and drawn from by
	/// FindVideoByWeight.
	/// </summary>
	static URandom.ShuffleBagCollection<MyVideoProviders> shuffleVideo;
	/// <summary>
	/// Pending callbacks for the video and the interstitial currently showing; each invoke site
	/// clears its slot, so a callback fires at most once, and a new show replaces it.
	/// </summary>
	static Action<int> _aDoneVideo;
	static Action<int> _aDoneAd;
	/// <summary>
	/// Set by the reward event and read by CheckIfRewarded after the video closes, which then
	/// resets it.
	/// </summary>
	static bool isRewardVideoRewarded = false;

	/// <summary>
	/// Remembers the last state sent to PanelMain so pause and resume are forwarded only on a
	/// change.
	/// </summary>
	private bool _isPaused = false;

	void Awake () {
		Instance = this;
	}

	void OnApplicationPause(bool isPaused) {
		IronSource.Agent.onApplicationPause(isPaused);
	}

	/// <summary>
	/// Editor-only call counter used by VideoOffersAvailable.
	/// </summary>
	static int count = 0;
	public void OnGDPRDone () {
		D.Log( "VideoMediation Initializing...");
		// Consent is set before init so the SDK starts with it.
		IronSource.Agent.setConsent(true);
		if (Application.platform == RuntimePlatform.Android) {
			IronSource.Agent.init("YOUR_IRONSOURCE_ANDROID_APP_KEY");
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IronSource.Agent.init("YOUR_IRONSOURCE_IOS_APP_KEY");
		}

		// Handlers are attached after init; the show paths depend on them to fire the stored
		// callbacks.
		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

		IronSource.Agent.setAdaptersDebug(true); // temp for all testing
	}

	void InterstitialAdLoadFailedEvent (IronSourceError error) {
		D.LogD("Interstital - LoadFailed");
		// A failed load ends the pending interstitial with result 0.
		if (_aDoneAd != null) {
			_aDoneAd(0);
			_aDoneAd = null;
		}
	}

	void InterstitialAdShowSucceededEvent () {
		D.LogD("Interstital - AdShowSucceeded");
		PauseGame(true);
	}	
	
	void InterstitialAdShowFailedEvent (IronSourceError error) {
		D.LogD("Interstital - AdShowFailed");
		if (_aDoneAd != null) {
			_aDoneAd(0);
			_aDoneAd = null;
		}
	}

	void InterstitialAdClickedEvent () {
		D.LogD("Interstital - AdClicked");
	}
	void InterstitialAdClosedEvent () {
		D.LogD ("Interstital - AdClosed");
		PauseGame(false);
		// Closing is the interstitial's success path: the game resumes first, then the caller
		// receives 1.
		if (_aDoneAd != null) {
			_aDoneAd(1);
			_aDoneAd = null;
		}
	}

	void InterstitialAdReadyEvent () {
		D.LogD("Interstital - AdReady");
	}

	void InterstitialAdOpenedEvent(){
		D.LogD("Interstital - AdOpened");
	}	

	// RewardVideo methods
	void RewardedVideoAdOpenedEvent () {
		D.LogD("RewardVideo - AdOpened");
		PauseGame(true);
	}

	void RewardedVideoAdClosedEvent () {
		D.LogD ("RewardVideo - AdClosedEvent");
		PauseGame(false);
		// The reward event can arrive after the close event, so the decision is deferred to
		// CheckIfRewarded instead of reading the flag here.
		StartCoroutine(CheckIfRewarded());
	}

	void RewardedVideoAvailabilityChangedEvent (bool available) {
		D.LogD("RewardVideo - AvailabilityChanged");
	}

	void RewardedVideoAdStartedEvent () {
		D.LogD ("RewardVideo - AdStarted");
	}

	void RewardedVideoAdEndedEvent () {
	}

	void RewardedVideoAdRewardedEvent (IronSourcePlacement placement) {
		D.LogD ("RewardVideo - AdRewarded");
		isRewardVideoRewarded = true;
		// The saved total and the analytics property are both raised by one for each reward.
		MySettings.Save(SaveKeys.totalAdsWatched,MySettings.Load(SaveKeys.totalAdsWatched,0) + 1);
		AmplitudeAnalyticsAdapter instance = AmplitudeAnalyticsAdapter.instance;
		instance.upTotalAdsWatched = instance.upTotalAdsWatched + 1;
		}

	void RewardedVideoAdShowFailedEvent (IronSourceError error) {
		MySettings.Save(SaveKeys.totalAdsFailed,MySettings.Load(SaveKeys.totalAdsFailed,0) + 1);
		AmplitudeAnalyticsAdapter instance = AmplitudeAnalyticsAdapter.instance;
		instance.upTotalAdsFailed = instance.upTotalAdsFailed + 1;
		D.LogD("RewardVideo - Failed");
	}

	private IEnumerator CheckIfRewarded () {
		D.LogD("RewardVideo - Bool value: {0}", isRewardVideoRewarded);
		// A 0.1 second grace period lets a reward event that trails the close event still count as
		// rewarded.
		yield return new WaitForSeconds(0.1f);

		D.LogD("RewardVideo - Bool after wait value: {0}", isRewardVideoRewarded);

		if (isRewardVideoRewarded) {
			if (_aDoneVideo != null) {
				_aDoneVideo(1);
				_aDoneVideo = null;
			} 
		} else {
			if (_aDoneVideo != null) {
				_aDoneVideo(0);
				_aDoneVideo = null;
			} 
		}
		
		// Reset so the next video starts out unrewarded.
		isRewardVideoRewarded = false;
	}

	void PauseGame(bool shouldPause) {
		// Repeated requests for the same state are ignored, so open and show events can both ask
		// to pause.
		if (_isPaused == shouldPause) { return; }
		_isPaused = shouldPause;
		PanelMain.Instance.PauseGame(shouldPause);
	}

	public static void RefreshShuffleBag() {
		shuffleVideo = new URandom.ShuffleBagCollection<MyVideoProviders>();

		// Only providers with a positive weight enter the bag, so a weight of 0 excludes that
		// provider.
		if (GameVars.WeightVungle > 0) { shuffleVideo.Add(MyVideoProviders.Vungle, GameVars.WeightVungle); }
		if (GameVars.WeightChartboost > 0) { shuffleVideo.Add(MyVideoProviders.Chartboost,GameVars.WeightChartboost); }
		if (GameVars.WeightAdColony > 0) { shuffleVideo.Add(MyVideoProviders.AdColony, GameVars.WeightAdColony); }
		if (GameVars.WeightAppLovin > 0) { shuffleVideo.Add(MyVideoProviders.AppLovin, GameVars.WeightAppLovin); }
	}

	private static void NoVideoAdsAvailable () {
		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "NO VIDEO OFFERS", "Sorry, no video offers available at this time." + 
		                          "\n\nPlease check back later!", "","", "OK!","", (btnID, result) => {}, "","","");
	}

	private static void NoAdsAvailable () {
		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "NO AD OFFERS", "Sorry, no ad offers available at this time." + 
		                          "\n\nPlease check back later!", "","", "OK!","", (btnID, result) => {}, "","","");
	}

	public static bool VideoOffersAvailable(MyAdLocation location) {
		if (!GDPRAccept.isAccepted) { return false; }
		if (Application.isEditor) {
			// In the editor every 17th call reports a video: calls that find count at 0 through 15
			// return false, and the call that finds 16 resets it and returns true.
			if (count++ > 15) {
				count = 0;
				return true;
			}
			return false;
		}

		return IronSource.Agent.isRewardedVideoAvailable();	
	}

	public static bool AdOffersAvailable (MyAdLocation location) {
		if (!GDPRAccept.isAccepted) { return false; }
		return IronSource.Agent.isInterstitialReady();
	}

	public static void ShowAd(MyAdLocation location, MyAdProviders providers, Action<int> aDone) {
		PanelMain.Instance.EventEnsureTime(5f); // Adjusting time to compensate for chartboost delay
		// Static callers borrow PanelMain to run the coroutine, because a coroutine needs a
		// MonoBehaviour host.
		PanelMain.Instance.StartCoroutine(ShowAdCR(location, providers, aDone));
	}
	
	public static IEnumerator ShowAdCR(MyAdLocation location, MyAdProviders providers, Action<int> aDone) {
	// give the scene time to draw before blocking it with the ad
		if (location != MyAdLocation.cardEvent) {	// Card event handles its own waiting
			yield return new WaitForSeconds(0.5f);
		}
		
		// The providers argument is not forwarded, and TryOpenAd only logs the one it gets; if no
		// interstitial is ready, the caller sees a popup and then -1.
		if (TryOpenAd(location, MyAdProviders.AppLovin, aDone)) { yield break; }
		NoAdsAvailable();
		aDone(-1);
	}

	private static bool TryOpenAd(MyAdLocation location, MyAdProviders providers, Action<int> aDone) {
		if (!GDPRAccept.isAccepted) { return false; }	// Dont do anything, user has not accepted privacy.	
		D.LogD("TryOpenAd: {0}", providers);

		// The callback is stored before showing so the ad events can report back to it.
		if (IronSource.Agent.isInterstitialReady()) {
			_aDoneAd = aDone;
			IronSource.Agent.showInterstitial();
			return true;		
		}		
		return false;
	}

	public static void ShowVideo(MyAdLocation location, MyVideoProviders providers, Action<int> aDone) {
		PanelMain.Instance.EventEnsureTime(5f); // Adjusting time to compensate for chartboost delay
		PanelMain.Instance.StartCoroutine(ShowVideoCR(location, providers, aDone));
	}

	public static IEnumerator ShowVideoCR(MyAdLocation location, MyVideoProviders providers, Action<int> aDone) {
		// give the scene time to draw before blocking it with the ad
		yield return new WaitForSeconds(0.5f);		
		
		// Custom videos will always play (for testing only)
		if (Application.isEditor) { aDone(1); yield break; }
		
		// -1 tells the caller that no video could be opened; the popup is shown first.
		if (TryOpenVideo(location, providers, aDone)) { yield break; }
		NoVideoAdsAvailable();
		aDone(-1);		
	}
	
	// Used to cancel the popup is the video takes too long to load.
	public void FailVideoNow(int resultCode) {
		// Passes resultCode to the pending video callback, then clears the debug flag and counts
		// an interruption even if no callback was pending.
		if (_aDoneVideo != null) {
			_aDoneVideo(resultCode);
			_aDoneVideo = null;
		} 
		_DebugFailTimeout = false;
		MySettings.Save(SaveKeys.totalAdsInterrupted, MySettings.Load(SaveKeys.totalAdsInterrupted, 0) + 1);
		AmplitudeAnalyticsAdapter instance = AmplitudeAnalyticsAdapter.instance;
		instance.upTotalAdsInterrupted = instance.upTotalAdsInterrupted + 1;
	}
	
	public static bool _DebugFailTimeout = false; // Testing variable to realistically test fail codes.

	private static bool TryOpenVideo(MyAdLocation location, MyVideoProviders providers, Action<int> aDone)  {
		if (!GDPRAccept.isAccepted) { return false; }	// Dont do anything, user has not accepted privacy.	
		D.LogD("TryOpenVideo: {0}", providers);

		// In debug mode the callback is stored but no video is shown, so only FailVideoNow can
		// complete it.
		if (_DebugFailTimeout) {
			_aDoneVideo = aDone;
			return true;		
		}
		
		// providers is only logged; availability and playback are decided by the SDK.
		if (IronSource.Agent.isRewardedVideoAvailable()) {
			_aDoneVideo = aDone;
			IronSource.Agent.showRewardedVideo();
			MyFlurry.LogEvent(FlurryEvent.ShowVideo, FlurryParams.Source, location.ToString());
			return true;				
		}
		
		return false;
	}
	
	static private bool _firstPlayed = false;
	private static bool FindVideoByWeight(MyAdLocation location, Action<int> aDone) {
		// The bag is built lazily on first use.
		if (shuffleVideo == null) { RefreshShuffleBag(); }

		// The first call ever tries MVPFirstVideoView once before any weighted draws.
		if (!_firstPlayed) {
			_firstPlayed = true;
			if (TryOpenVideo(location, GameVars.MVPFirstVideoView, aDone)) { return true; }				
		}

		// Up to 10 weighted draws; returns false if none of them opens a video.
		for (int i = 0; i < 10; i++) {			// Try a max of 10 times
			if (TryOpenVideo(location, shuffleVideo.Next(), aDone)) { return true; }		
		}
		
		return false;
	}
}
