/*
 * Shows a bottom banner ad through IronSource for a limited time and reports the outcome to
 * EmailRewards. ShowBannerAd starts a request. The IronSource load callback feeds onAdLoadedEvent,
 * and the failure callback feeds the error path of OnHeyzapBannerCallback. Update closes the
 * banner once its timer runs out. State lives in the static flags isBannerVisible and isRequesting
 * plus private retry and reward fields, and CloseBannerAd clears the request so pending retries
 * and the timer stop. In the editor no SDK call is made, and a load is simulated instead.
 */
using UnityEngine;
using System.Collections;

public class AdBannerManager : MonoBehaviour {
    public static AdBannerManager Instance;

    public static bool isBannerVisible = false;
    public static bool isRequesting = false;
    private bool _gotFirstAd = false;
    private int _retryCount = 0;
    private int _retryMax = 2;
    private bool _bDisableReward = false;
    private float _timerAd;

    /// <summary>
    /// Each Awake overwrites Instance, so it points at the most recently woken manager.
    /// </summary>
    private void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start() {
        //Listen for ad events
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
    }

    void BannerAdLoadedEvent()
    {
        // IronSource reports no height, so the default offset stays.
        onAdLoadedEvent(0f);
    }

    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        OnHeyzapBannerCallback("error", error.ToString());
    }

    void BannerAdClickedEvent()
    {
        onAdClickedEvent();
    }

    void BannerAdScreenPresentedEvent()
    {

    }

    void BannerAdScreenDismissedEvent()
    {

    }

    void BannerAdLeftApplicationEvent()
    {

    }

    //--------------
    //Public API Methods
    //--------------
    public void ShowBannerAd(bool bRetry = false, bool bDisableReward = false)
    {
        D.LogD("HeyzapBannerManager: ShowBannerAd(bRetry={0}, bDisableReward={1})", bRetry, bDisableReward);
        isRequesting = true;
        _gotFirstAd = false;
        _bDisableReward = bDisableReward;
        // A fresh request resets the retry counter, and each retry from RetryAd adds one.
        // onAdFailedEvent stops retrying once the counter reaches _retryMax.
        if (!bRetry)
        {
            _retryCount = 0;
        } else {
            _retryCount++;
        }

        // The editor has no SDK, so it simulates a banner 300 pixels high having loaded.
        if (Application.isEditor)
        {
            onAdLoadedEvent(300f);
            return;
        }

        CreateBanner();
    }

    public void CreateBanner()
    {
        D.LogD("HeyzapBannerManager: CreateBanner()");
        IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
    }

    public void CloseBannerAd()
    {
        D.LogD("HeyzapBannerManager: CloseBannerAd()");
        isBannerVisible = false;
        isRequesting = false;
        _gotFirstAd = false;
        PanelMain.Instance.OnBannerVisible(false);

        if (Application.isEditor)
        {
            return;
        }

        IronSource.Agent.destroyBanner();
    }

    private void Update()
    {
        // The timer is set only when the first ad of a request loads. When it expires the banner
        // closes, and EmailRewards is told it completed unless the request disabled rewards.
        if (isBannerVisible && isRequesting)
        {
            if (Time.time >= _timerAd)
            {
                CloseBannerAd();
                if (!_bDisableReward) EmailRewards.Instance.OnBannerComplete(true);
                _bDisableReward = false;
            }
        }
    }
    //--------------
    //Banner Callbacks
    //--------------
    private void onAdLoadedEvent(float height)
    {
        D.LogD("HeyzapBannerManager: onAdLoadedEvent(height={0})", height);
        isBannerVisible = true;
        // Later loads in the same request only mark the banner visible; the offset, notifications
        // and timer are set just once per request.
        if (isRequesting && !_gotFirstAd)
        {
            // Worked example: height 300, pixelSizeAdjustment 1.5 and orthographicSize 1 give
            // ceil(450) + 1 = 451. A height of 0 leaves the previous offset in place.
            if (height > 0f)
            {
                xAdOffset = height;
                xAdOffset = Mathf.Ceil(xAdOffset * UIRoot.list[0].pixelSizeAdjustment * PanelMain.Instance._CameraMain.orthographicSize);
                xAdOffset = xAdOffset + 1;
            }

            D.LogD("HeyzapBannerManager: height={0} xAddOffset={1} PixelSize={2}", height, xAdOffset, UIRoot.list[0].pixelSizeAdjustment);
            _gotFirstAd = true;
            PanelMain.Instance.OnBannerVisible(true);
            EmailRewards.Instance.OnNewBannerVisible();
            // The banner stays up for BannerAdSeconds plus 5 extra seconds before Update closes
            // it.
            _timerAd = Time.time + (GameVars.BannerAdSeconds + 5f);
        }
    }

    private IEnumerator RetryAd()
    {
        D.LogD("HeyzapBannerManager: Retrying in 10 Seconds");
        yield return new WaitForSeconds(10f);
        // If the banner was closed during the wait, the retry is dropped.
        if (isRequesting == false) yield break;
        D.LogD("HeyzapBannerManager: Retrying Attempt={0}", _retryCount);
        ShowBannerAd(true, _bDisableReward);
    }

    private void onAdFailedEvent()
    {
        D.LogW("HeyzapBannerManager: onAdFailedEvent");
        // With _retryMax at 2, a request makes up to three load attempts: the first, then retries
        // at counts 1 and 2. The third failure reports an incomplete banner and closes it.
        if (_retryCount < _retryMax && !_gotFirstAd)
        {
            StartCoroutine(RetryAd());
        }
        else
        {
            if (isRequesting && !_gotFirstAd)
            {
                _bDisableReward = false;
                EmailRewards.Instance.OnBannerComplete(false);
                CloseBannerAd();
            }
        }
    }

    private void onAdClickedEvent()
    {
        Debug.Log("HeyzapBannerManager: onAdClickedEvent");
    }

    private void OnHeyzapBannerCallback(string adState, string adTag)
    {
        D.LogD("HeyzapBannerManager: OnBannerCallback(adState={0} adTag={1})", adState, adTag);
        // The load-failure callback reaches only the error case here, and the adTag text is only
        // logged.
        switch (adState)
        {
            case "loaded":
                break;
            case "click":
                onAdClickedEvent();
                break;
            case "error":
                PanelMain.Instance.OnBannerVisible(false);
                isBannerVisible = false;
                onAdFailedEvent();
                break;
        }
    }


    public static float xAdOffset = 91f;
}
