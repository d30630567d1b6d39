/*
 * Shows the special-bundle page of the phone store. The static bundleAvailable decides which panel
 * UpdateBundles turns on, and whether the bundle icon is hidden or spawned. Opening the page logs
 * an analytics event, fills in the localized store price and pops the bullet points in one by one,
 * while Update refreshes the countdown label about twice a second. Click_Buy does one of three
 * things: shows a disabled notice, opens a debug popup that grants the bundle for free, or starts
 * the real store purchase. Nothing in this class assigns bundleAvailable, so it must be set before
 * Init or UpdateBundles runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

public class AppStoreBundle : AppBase
{
    #region STATIC ===========

    /// <summary>
    /// Set to true by any buy click that gets past the IAP-disabled check, whether or not a
    /// purchase follows; this class never resets it.
    /// </summary>
    public static bool ClickedBuy = false;


    // Instance variables
    public static AppStoreBundle Instance = null;
    /// <summary>
    /// Shared choice of bundle for this page; None hides the bundle panel and icon and also skips
    /// the analytics, price and timer work.
    /// </summary>
    public static WelcomeBundleManager.SpecialBundles bundleAvailable;

    // REFERENCES =====================

    #region REFERENCES

    public GameObject goMenuItem;
    public UIGrid gridMenu;
    public UILabel labelInfo;

    [SerializeField]
    private GameObject noBudleGO;

    [SerializeField]
    private GameObject welcomeBundleGO;

    public GameObject[] goBulletItems;

    public UILabel labelTimer;
    public UILabel labelBundlePrice;

    #endregion

    #endregion

    /// <summary>
    /// Seconds since Update last refreshed the countdown label.
    /// </summary>
    private float fTimerUpdate;

    #region MONOBEHAVIORS =================

    public AppStoreBundle()
    {
    }

    public override void Init()
    {
        base.Init();
        Instance = this;

        UpdateBundles();
    }

    public void UpdateBundles()
    {
        // Both panels are switched off first so that at most one is active after the switch; a
        // value other than None or WelcomeBundle1 leaves both hidden.
        DeactivateAll();

        switch (bundleAvailable)
        {
            case WelcomeBundleManager.SpecialBundles.None:
                noBudleGO.SetActive(true);
                break;

            case WelcomeBundleManager.SpecialBundles.WelcomeBundle1:
                welcomeBundleGO.SetActive(true);
                break;
        }

        // enable/disable the smartphone icon
        if (bundleAvailable == WelcomeBundleManager.SpecialBundles.None)
            WelcomeBundleManager.Instance.BundleIcon.SetVisible(false);
        else
            WelcomeBundleManager.Instance.BundleIcon.SpawnIcon();
    }

    void DeactivateAll()
    {
        welcomeBundleGO.SetActive(false);
        noBudleGO.SetActive(false);
    }

    public override void OnEnable()
    {
        // Until the game database is ready, all of the enable work is skipped, base.OnEnable
        // included.
        if (!GameDB.isReady)
            return;

        base.OnEnable();

        // Starting at 1.0, which is above the 0.5 threshold in Update, makes the first frame after
        // enabling refresh the timer label at once.
        fTimerUpdate = (1.0f);

        if (bundleAvailable == WelcomeBundleManager.SpecialBundles.None)
            return;

        MyFlurry.LogEvent(FlurryEvent.BundleOpened, FlurryParams.Name, bundleAvailable.ToString());

        Product iap = MyUnityIAP.GetItemDetails(IAPsku.Sku_WelcomeBundle1);
        // When the product or its localized price string is missing, the price label keeps
        // whatever text it already had.
        if (iap != null && !String.IsNullOrEmpty(iap.metadata.localizedPriceString))
        {
            labelBundlePrice.text = iap.metadata.localizedPriceString;
        }

        StopCoroutine(PopBulletPointsInCR());
        StartCoroutine(PopBulletPointsInCR());
    }

    IEnumerator PopBulletPointsInCR()
    {
        float fDelay = 0.5f;
        TweenAlpha[] alphas = welcomeBundleGO.GetComponentsInChildren<TweenAlpha>();
        foreach (TweenAlpha a in alphas)
        {
            a.ResetToBeginning();
            a.enabled = true;
            a.PlayForward();
        }

        foreach (GameObject go in goBulletItems)
        {
            HOTween.Kill(go.transform);
            // Any running tween on each bullet is killed and the bullet is shrunk to zero, so
            // reopening the page restarts the pop-in from nothing.
            go.transform.localScale = Vector3.zero;
        }

        foreach (GameObject go in goBulletItems)
        {
            // Each bullet grows to full scale over one second with a bounce ease, and bullets
            // start 0.5 s apart; with three bullets the last one starts at 1.0 s and settles at
            // 2.0 s.
            HOTween.To(go.transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseOutBounce));
            yield return new WaitForSeconds(fDelay);
        }

        yield break;
    }


    #endregion

    public void Click_Buy()
    {
        MyFlurry.LogEvent(FlurryEvent.BundleBuyClicked, FlurryParams.Name, bundleAvailable.ToString());

        if (GameVars.Instance.DebugIAPDisabled == true)
        {
            PopupWindow.Instance.ShowIAPDisabled();
            return;
        }
        else
        {
            ClickedBuy = true;
        }

        if (GameVars.Instance.DebugIAPFree == true)
        {
            string Msg = String.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", "Welcome Bundle 1");
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", Msg, string.Empty, "NO", string.Empty, "YES!", (int btnID, string btn) =>
                {
                    // The callback acts only on button id 3, the third button, which is labelled
                    // YES! here; it grants the bundle through the manager with no store purchase.
                    if (btnID == 3)
                    {
                        WelcomeBundleManager.Instance.OnBundlePurchased();
                    }
                }, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            MyUnityIAP.PurchaseSku(IAPsku.Sku_WelcomeBundle1, IAPSource.WelcomeBundle1);
        }
    }

    void Update()
    {
        // Throttle this since we don't need to update every frame
        if (bundleAvailable != WelcomeBundleManager.SpecialBundles.None)
        {
            fTimerUpdate += Time.deltaTime;
            // At 60 fps deltaTime is about 0.0167 s, so the label updates roughly every 30 frames.
            if (fTimerUpdate >= 0.5f)
            {
                TimeSpan ts = WelcomeBundleManager.Instance.GetTimeLeft();
                labelTimer.text = QuameFen.TimeSpanStringCountdown(ts) + " left";

                fTimerUpdate = 0.0f;
            }
        }
    }
}
