/*
 * Runs a single banner ad through request, display and timeout, with a static Instance set in
 * Awake so other scripts can reach it. ShowBannerAd starts a request, and the plugin events
 * subscribed in OnEnable decide the outcome. A first successful load shows the banner, resizes the
 * offset and starts a timer, while a failure retries up to twice before reporting failure to the
 * reward handler. Update closes the banner once the timer expires and reports success. In the
 * editor the plugin is skipped for a random success or failure.
 */
using UnityEngine;

public class AdAdMobManager : MonoBehaviour
{
    public static AdAdMobManager Instance;
    public static bool isBannerVisible;
    public static bool isRequesting;
    
    private float _ScreenInches;

    /// <summary>
    /// Start sets this to 50, or 90 above six inches, doubles it at 200 dpi or more, then scales
    /// and floors it. For example, 90 at 300 dpi becomes 180, and at a pixelSizeAdjustment of 0.5
    /// it becomes 90.
    /// </summary>
    public static float xAdOffset = 50;

    // banner
    private bool _gotFirstAd;
    private bool _isFirstCreate = true;
    /// <summary>
    /// Reset by a fresh request; with a max of 2, a third failure in a row stops retrying.
    /// </summary>
    private int _retryCount = 0;
    private int _retryMax = 2;
    /// <summary>
    /// A Time.time deadline, set on the first load to BannerAdSeconds plus 5 seconds.
    /// </summary>
    private float _timerAd;


    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        _ScreenInches = QuameFen.ScreenInches();
        if (_ScreenInches > 6)
        {
            xAdOffset = 90;
        }
        if (Screen.dpi >= 200f)
        {
            xAdOffset *= 2;
        }
        xAdOffset = Mathf.Floor(UIRoot.list[0].pixelSizeAdjustment * xAdOffset);
    }

    void SetTestDevices()
    {
        string test1 = "TEST_DEVICE_ID_1";
        string test2 = "TEST_DEVICE_ID_2";
        string test3 = "TEST_DEVICE_ID_3";
        string test4 = "TEST_DEVICE_ID_4";
        string test5 = "TEST_DEVICE_ID_5";

        AdMob.setTestDevices(new string[] { test2, test3, test4, test5, test1 , "TEST_DEVICE_ID_6" });
    }

    #region Ad load

    public void ShowBannerAd(bool bRetry = false)
    {
        isRequesting = true;
        // Cleared so the next received event counts as a new first ad.
        _gotFirstAd = false;
        if (!bRetry)
        {
            _retryCount = 0;
        }
        else
        {
            _retryCount++;
        }
        if (Application.isEditor)
        {
            if (Random.Range(0, 2) == 1)
                receivedAdEvent();
            else
                failedToReceiveAdEvent("editor test fail");

            return;
        }
        // The flag stays true until a load succeeds, so failed attempts create the banner again
        // rather than refreshing it.
        if (_isFirstCreate)
        {
            CreateBanner();
        }
        else
        {
            D.LogD("Refreshing Ad instead of create");
            AdMobAndroid.refreshAd();
        }
    }

    public void CreateBanner()
    {
        AdMobBanner banner = AdMobBanner.SmartBanner;
        AdMob.createBanner("YOUR_ANDROID_BANNER_AD_UNIT_ID", "YOUR_IOS_BANNER_AD_UNIT_ID", banner, AdMobLocation.TopRight);

    }

    public void CloseBannerAd()
    {
        isBannerVisible = false;
        isRequesting = false;
        _gotFirstAd = false;
        PanelMain.Instance.OnBannerVisible(false);
        if (Application.isEditor)
            return;
        D.LogD("Hiding banner");
        // Once a banner has loaded it is hidden, not destroyed, so later requests can refresh it.
        if (!_isFirstCreate)
        {
            AdMobAndroid.hideBanner(true);
        }
        else
        {
            AdMob.destroyBanner();
        }
    }
    #endregion

    private void Update()
    {
        if (!isBannerVisible)
            return;

        // The timeout only counts while a request is active and the banner is shown.
        if (!isRequesting)
            return;

        if (Time.time >= _timerAd)
        {
            CloseBannerAd();
            EmailRewards.Instance.OnBannerComplete(true);
        }
    }

    #region Ad events

    private void receivedAdEvent()
    {
        isBannerVisible = true;
        _isFirstCreate = false;
        D.LogD("AdMob: receivedAdEvent");
        // An ad that arrives after the request was closed, or after the first ad, closes the
        // banner again.
        if (isRequesting && !_gotFirstAd)
        {
            AdMobAndroid.hideBanner(false);
            // The offset is replaced by the real ad height, scaled the same way as in Start.
            xAdOffset = Mathf.Floor(UIRoot.list[0].pixelSizeAdjustment * AdMobAndroid.getAdViewHeight());
            _gotFirstAd = true;
            PanelMain.Instance.OnBannerVisible(true);
            EmailRewards.Instance.OnNewBannerVisible();
            _timerAd = Time.time + (GameVars.BannerAdSeconds + 5f);
        }
        else
        {
            CloseBannerAd();
        }
    }


    private void failedToReceiveAdEvent(string error)
    {
        D.LogD("AdMob: failedToReceiveAdEvent: " + error);
        if (_retryCount < _retryMax && !_gotFirstAd)
        {
            D.LogD("AdMob: Retrying {0}", _retryCount);
            ShowBannerAd(true);
            return;
        }
        
        // Failure is reported only if no close has ended the request first.
        if (isRequesting && !_gotFirstAd)
        {
            EmailRewards.Instance.OnBannerComplete(false);
            CloseBannerAd();
        }
    }


    private void interstitialReceivedAdEvent()
    {
    }


    private void interstitialFailedToReceiveAdEvent(string error)
    {
        D.LogD("AdMob: interstitialFailedToReceiveAdEvent: " + error);
    }



    private void OnEnable()
    {
        // Each handler is removed in OnDisable, so a disabled manager gets no plugin events.
        AdMob.receivedAdEvent += receivedAdEvent;
        AdMob.failedToReceiveAdEvent += failedToReceiveAdEvent;
        AdMob.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
        AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
    }


    private void OnDisable()
    {
        AdMob.receivedAdEvent -= receivedAdEvent;
        AdMob.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        AdMob.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
        AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
    }

    #endregion

}
