// Stand-in for the IronSource ad mediation SDK: a rewarded video is always available and, when shown,
// runs its events as a watched-to-the-end video does; a banner asked for reports itself loaded and
// shows nothing; interstitials show nothing.
using System;

public class IronSourceError
{
	readonly int _code;
	readonly string _description;

	public IronSourceError(int code, string description)
	{
		_code = code;
		_description = description;
	}

	public override string ToString() => _code + " : " + _description;
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition { BOTTOM }

public class IronSourcePlacement
{
	readonly string _placementName;

	public IronSourcePlacement(string placementName) { _placementName = placementName; }

	public override string ToString() => _placementName;
}

/// <summary>The SDK's static events. Shapes follow the handlers the game attaches.</summary>
public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

	public static event Action onInterstitialAdReadyEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action onInterstitialAdClickedEvent;
	public static event Action onInterstitialAdOpenedEvent;
	public static event Action onInterstitialAdClosedEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;

	public static event Action onBannerAdLoadedEvent;
	public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
	public static event Action onBannerAdClickedEvent;
	public static event Action onBannerAdScreenPresentedEvent;
	public static event Action onBannerAdScreenDismissedEvent;
	public static event Action onBannerAdLeftApplicationEvent;

	internal static void RaiseAvailability(bool available) => onRewardedVideoAvailabilityChangedEvent?.Invoke(available);

	// A whole rewarded view, in the order a real one reports it.
	internal static void RaiseRewardedVideoWatched(IronSourcePlacement placement)
	{
		onRewardedVideoAdOpenedEvent?.Invoke();
		onRewardedVideoAdStartedEvent?.Invoke();
		onRewardedVideoAdEndedEvent?.Invoke();
		onRewardedVideoAdRewardedEvent?.Invoke(placement);
		onRewardedVideoAdClosedEvent?.Invoke();
	}

	internal static void RaiseRewardedVideoShowFailed(IronSourceError error) => onRewardedVideoAdShowFailedEvent?.Invoke(error);

	internal static void RaiseBannerLoaded() => onBannerAdLoadedEvent?.Invoke();

	internal static void RaiseInterstitialShowFailed(IronSourceError error) => onInterstitialAdShowFailedEvent?.Invoke(error);
}

public class IronSource
{
	static readonly IronSource _agent = new IronSource();

	IronSource() { }

	public static IronSource Agent => _agent;

	public void init(string appKey)
	{
		// In this stub the availability event fires synchronously inside init, so only handlers
		// attached before init sees it; the IronSource SDK reports availability later, once ads
		// have loaded.
		IronSourceEvents.RaiseAvailability(isRewardedVideoAvailable());
	}

	public void onApplicationPause(bool isPaused) { }

	public void setAdaptersDebug(bool enabled) { }

	public void setConsent(bool consent) { }

	public void validateIntegration() => UnityEngine.Debug.Log("IronSource: stand-in SDK, no ad networks to check.");

	public bool isRewardedVideoAvailable() => true;

	public void showRewardedVideo()
	{
		if (!isRewardedVideoAvailable())
		{
			IronSourceEvents.RaiseRewardedVideoShowFailed(new IronSourceError(509, "No ads to show"));
			return;
		}
		// In this stub every rewarded event, the reward included, runs synchronously inside this
		// call before it returns; in the IronSource SDK they arrive later, as the ad plays and
		// closes.
		IronSourceEvents.RaiseRewardedVideoWatched(new IronSourcePlacement("DefaultRewardedVideo"));
	}

	public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) => IronSourceEvents.RaiseBannerLoaded();

	public void destroyBanner() { }

	public bool isInterstitialReady() => false;

	public void showInterstitial()
	{
		IronSourceEvents.RaiseInterstitialShowFailed(new IronSourceError(509, "No ads to show"));
	}
}
