/*
 * Shows a bottom-centred MoPub banner or leaderboard, retries failed loads, and closes the banner
 * on its own after a timed display. ShowBannerAd starts a request. The MoPub load and fail events
 * then either size the UI offset and notify PanelMain and EmailRewards, or schedule RetryAd, which
 * calls ShowBannerAd again. These event handlers are subscribed only while the component is
 * enabled. The static flags isRequesting and isBannerVisible are shared with Update, and its
 * timeout or CloseBannerAd ends the cycle. Instance is assigned in Awake, so callers depend on
 * Awake having run.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdMoPubManager : MonoBehaviour
{
    static public bool useLeaderboard;    //Switch from Banner to Leaderboard depending on screen
    static public AdMoPubManager Instance;
    static public bool isBannerVisible;
    static public bool isRequesting;    //currently waiting on advertisement
    /// <summary>
    /// Starts as a logical height. Start rescales it by the UI root's pixelSizeAdjustment, and the
    /// first load of each request replaces it with the reported banner height.
    /// </summary>
    static public float xAdOffset = 50; //How much to scale the panel by to make room for the ad
    static public float xLogicalWidth;  //Logical Pixel Width of Screen

    private bool _gotFirstAd;       //called on ad success already
    private float _ScreenLogicalPixel = 1;
    private int _retryCount;     //how many retries we attempted
    private int _retryMax = 2;   //how many retries we'd like to attempt
    private float _timerAd;         //hide banner automatically if it stays for too long

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start() 
    {
        MoPub.reportApplicationOpen(AppRater.AppBitcoinBillionaireID);

        // The scale is dpi divided by 160, clamped to at least 1. A 320-dpi screen gives 2, while
        // low-density screens or a reported dpi of 0 stay at 1.
        _ScreenLogicalPixel = Screen.dpi / 160;
        if (_ScreenLogicalPixel < 1)
        {
            _ScreenLogicalPixel = 1;
        }

        xLogicalWidth = Screen.width / _ScreenLogicalPixel;
        // Example: 1536 px wide at scale 2 is 768 logical pixels, so the leaderboard is used; 1440
        // px gives 720 and keeps the banner. useLeaderboard is only set to true here.
        if (xLogicalWidth >= 728)
        {
            useLeaderboard = true;
        }

        // UIRoot.list needs at least one root when Start runs. The scaled offset is floored to
        // whole units.
        float height = Mathf.Floor(UIRoot.list[0].pixelSizeAdjustment * xAdOffset);
        xAdOffset = height; 
	}

    void OnEnable() 
    {
        MoPubManager.onAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.onAdFailedEvent += onAdFailedEvent;
        MoPubManager.onAdClickedEvent += onAdClickedEvent;
        MoPubManager.onAdExpandedEvent += onAdExpandedEvent;
        MoPubManager.onAdCollapsedEvent += onAdCollapsedEvent;
    }

    void OnDisable() 
    {
        // After unsubscribing, a disabled manager ignores MoPub callbacks, including those for a
        // request already in flight.
        MoPubManager.onAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.onAdFailedEvent -= onAdFailedEvent;
        MoPubManager.onAdClickedEvent -= onAdClickedEvent;
        MoPubManager.onAdExpandedEvent -= onAdExpandedEvent;
        MoPubManager.onAdCollapsedEvent -= onAdCollapsedEvent;
    }

    public void ShowBannerAd(bool bRetry = false)
    {

        // A retry keeps and increments the count that onAdFailedEvent compares with _retryMax,
        // while a fresh request resets it to 0.
        isRequesting = true;
        _gotFirstAd = false;
        if (!bRetry)
        {
            _retryCount = 0;
        }
        else
        {
            _retryCount++;
        }

        // The editor creates no banner. A coin flip calls the load handler with a height of 180 or
        // the fail handler, so both paths run synchronously.
        if (Application.isEditor)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                onAdLoadedEvent(180);
            }
            else
            {
                onAdFailedEvent();
            }
            return;

        }

        CreateBanner();
    }

    public void CreateBanner()
    {
        D.LogD("MoPub: CreateBanner()");

        string bannerID = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
        string leaderBoardID = "YOUR_MOPUB_LEADERBOARD_AD_UNIT_ID";

        // Picks the ad unit from the size decided in Start. Both are anchored at the bottom
        // centre.
        if (useLeaderboard)
        {
            MoPub.createBanner(leaderBoardID, MoPubAdPosition.BottomCenter);
        }
        else
        {
            MoPub.createBanner(bannerID, MoPubAdPosition.BottomCenter);
        }
    }


    public void CloseBannerAd()
    {
        // Clearing isRequesting also stops a pending RetryAd from requesting again and stops
        // Update's timeout from firing again.
        isBannerVisible = false;
        isRequesting = false;
        _gotFirstAd = false;

        PanelMain.Instance.OnBannerVisible(false);

        if (Application.isEditor)
        {
            return;
        }

        MoPub.destroyBanner();
    }

    void Update()
    {
        // The timeout applies only while a request is still active. Expiry counts as a successful
        // completion for EmailRewards.
        if (isBannerVisible && isRequesting)
        {
            if (Time.time >= _timerAd)
            {
                CloseBannerAd();
                EmailRewards.Instance.OnBannerComplete(true);
            }
        }
    }

    void onAdLoadedEvent(float height)
    {
        Debug.Log("MoPub: onAdLoadedEvent");

        isBannerVisible = true;

        // Only the first load of a request adjusts layout and starts the timer; later load events
        // just keep isBannerVisible true.
        if (isRequesting && !_gotFirstAd)
        {

            // Example: height 50 at scale 2 with pixelSizeAdjustment 1.5 gives 50*2=100, then
            // ceil(150)=150, plus 1 = 151. A non-positive height keeps the offset from Start.
            if (height > 0)
            {
                xAdOffset = height;
                xAdOffset *= _ScreenLogicalPixel;
                xAdOffset = Mathf.Ceil (xAdOffset * UIRoot.list[0].pixelSizeAdjustment);

                xAdOffset += 1;
            }
            

            D.LogD("MoPub height: {0} xAddOffset: {1} Pixel Size: {2}", height, xAdOffset, UIRoot.list[0].pixelSizeAdjustment);

            _gotFirstAd = true;

            PanelMain.Instance.OnBannerVisible(true);
            EmailRewards.Instance.OnNewBannerVisible();

            // The banner gets BannerAdSeconds plus 5 seconds before Update closes it.
            _timerAd = Time.time + (GameVars.BannerAdSeconds + 5);
        }
    }

    IEnumerator RetryAd()
    {
        D.LogD("MoPub: Retrying (Sleep for a bit)");

        // Each retry waits 10 seconds.
        yield return new WaitForSeconds(10);

        //As long as something else didn't abort us;
        if (isRequesting)
        {
            D.LogD("MoPub: Retrying {0}", _retryCount);
            ShowBannerAd(true);
        }
    }

    // We'll Retry Max of 2 times
    void onAdFailedEvent()
    {
        Debug.Log("MoPub: onAdFailedEvent");

        // Trace: the first failure has count 0, so it retries with count 1; the second failure
        // retries with count 2; the third has 2 < 2 false and ends the request. That makes three
        // attempts in total.
        if (_retryCount < _retryMax && !_gotFirstAd)
        {
            StartCoroutine(RetryAd());            
        }
        else
        {

            //only handle close if we were requesting
            if (isRequesting && !_gotFirstAd)
            {

                // Failure is reported before closing. A failure that arrives after a banner
                // loaded, or after the request was closed, is ignored.
                EmailRewards.Instance.OnBannerComplete(false);

                CloseBannerAd();
            }
        }
    }

    void onAdClickedEvent()
    {
        Debug.Log("MoPub: onAdClickedEvent");
    }

    void onAdExpandedEvent()
    {
        Debug.Log("MoPub: onAdExpandedEvent");
    }
    
    void onAdCollapsedEvent()
    {
        Debug.Log("MoPub: onAdCollapsedEvent");
    }
}
