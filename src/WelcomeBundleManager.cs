/*
 * Runs a one-time welcome bundle offer with a 48-hour expiry and keeps its state in MySettings
 * keys. Init restores that state at start: if the offer was already presented and has not expired,
 * it rebuilds the countdown from the saved offer time. ActivateBundle, once its conditions hold,
 * presents the offer, saves the offer time, starts the timer and makes the player tap the bundle
 * icon through ForceClickCR. The timer's done callback and OnBundlePurchased both save the expired
 * flag, so later Init calls stop early.
 */
using System;
using UnityEngine;

public class WelcomeBundleManager : MonoBehaviour
{
    public enum ClickButton
    {
        BundleIcon
    }
    /// <summary>
    /// Static handle set in both Awake and Init; whichever instance runs last holds it.
    /// </summary>
    public static WelcomeBundleManager Instance;
    private const int bundleDurationInHours = 48;
    private bool offeredBundle;
    private bool initialized;
    [SerializeField]
    private BundleIcon bundleIconButton;
    private DateTimeTimer bundleTimer;
    public bool beingShownBundle;
    [SerializeField]
    private GameObject bundleGO;
    [SerializeField]
    private UISprite _sprHandPoint;
    private bool firstShown;
    private GameObject goClick;
    private TutorialClick _tutClick;
    public enum SpecialBundles
    {
        None,
        WelcomeBundle1,
    }
    public BundleIcon BundleIcon
    {
        get { return bundleIconButton; }
    }
    /// <summary>
    /// Init is public, so the initialized flag keeps Awake from repeating it when Init has already
    /// run on this instance.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        if (!initialized)
        {
            Init();
        }
    }
    public void Init()
    {
        // Availability is reset to None first, so an expired or never-presented offer leaves the
        // store with no welcome bundle.
        AppStoreBundle.bundleAvailable = SpecialBundles.None;
        if (AppStoreBundle.Instance != null)
        {
            AppStoreBundle.Instance.UpdateBundles();
        }

        Instance = this;
        initialized = true;
        bool presentedBundle = MySettings.Load(SaveKeys.presentedWelcomeBundle1, false);
        if (presentedBundle == true)
        {
            AppStoreSpecial.SetEventVisibleState(AppStoreSpecial.SpecialEventID.Arcade, true);
        }

        bundleIconButton.SetVisible(false);

        offeredBundle = false;
        bool bundleTimeExpired = MySettings.Load(SaveKeys.welcomeBundle1Expired, false);
        if (bundleTimeExpired)
        {
            return;
        }
        if (MySettings.Load(SaveKeys.presentedWelcomeBundle1, false))
        {
            // also initializes bundle countdown for expiry
            long binaryTime = MySettings.Load(SaveKeys.offeredWelcomeBundle1DateTime, 0L);
            // Remaining time is the saved offer time plus 48 hours minus now; an offer made 10
            // hours ago restarts the countdown at 38 hours.
            DateTime dt = DateTime.FromBinary(binaryTime);
            DateTime expireDateTime = dt.AddHours(bundleDurationInHours);
            TimeSpan duration = expireDateTime - DateTime.Now;
            ActivateBundleTimer(duration);
            AppStoreBundle.bundleAvailable = SpecialBundles.WelcomeBundle1;
            if (AppStoreBundle.Instance != null)
            {
                AppStoreBundle.Instance.UpdateBundles();
            }
        }
    }

    /// <summary>
    /// Reads the timer built in ActivateBundleTimer; bundleTimer is null until a timer has been
    /// started, so this must not be called before then.
    /// </summary>
    public TimeSpan GetTimeLeft()
    {
        // use a dateTimeTimer
        return bundleTimer.TimeLeft;
    }
    private void CreateBundleCountdownTimer()
    {
        // starts a timer:
        DateTime offeredDateTime = DateTime.Now;
        // The offer moment is saved as a DateTime binary value so Init can rebuild the remaining
        // time after a restart.
        MySettings.Save(SaveKeys.offeredWelcomeBundle1DateTime, offeredDateTime.ToBinary());

        TimeSpan duration = new TimeSpan(bundleDurationInHours, 0, 0); // TimeSpan(int hours, int minutes, int seconds)
        ActivateBundleTimer(duration);
    }
    private void ActivateBundleTimer(TimeSpan duration)
    {
        // The update callback refreshes the icon's time display and the done callback expires the
        // offer.
        bundleTimer = new DateTimeTimer(duration, TimeSpan.Zero);
        bundleTimer.SetOnUpdate(OnBundleTimerUpdate);
        bundleTimer.SetOnDone(OnBundleTimerDone);
        bundleTimer.StartTimer();
    }

    public void ActivateBundle()
    {
        // The offer is shown only when it is not already on screen, was never presented before,
        // the auto-miner IAP level is zero and the tutorial is complete.
        if (!beingShownBundle &&
            MySettings.Load(SaveKeys.presentedWelcomeBundle1, false) == false &&
            PanelMain.Instance._IAPAutoMinerLevel == 0 &&
            TaskSystem.Instance.isTutorialComplete())
        {
            ShowBundlePanel();
        }
    }

    private void ShowBundlePanel()
    {
        // only one bundle currently, Welcome Bundle 1
        if (MySettings.Load(SaveKeys.presentedWelcomeBundle1, false) == false && !firstShown)
        {
            // The presented flag is saved before the forced click, so later runs never present the
            // offer again, even if the player does not tap the icon.
            beingShownBundle = true;
            offeredBundle = true;
            MySettings.Save(SaveKeys.presentedWelcomeBundle1, offeredBundle);
            firstShown = true;
            CreateBundleCountdownTimer();
            AppStoreBundle.bundleAvailable = SpecialBundles.WelcomeBundle1;
            AppStoreBundle.Instance.UpdateBundles();
            AppStoreSpecial.Instance.RecreateUpgradeItems();
            // Once the player taps the icon, the showing flag clears and the bundle store opens.
            ForceClick(ClickButton.BundleIcon, UIBasicSprite.Flip.Horizontally, () =>
            {
                beingShownBundle = false;
                OpenBundleApp();
            });
        }
    }

    public void Click_HUDBundle()
    {
        if (AppStoreBundle.bundleAvailable != SpecialBundles.None)
        {
            MyFlurry.LogEvent(FlurryEvent.BundleHUDOpened, FlurryParams.Name, AppStoreBundle.bundleAvailable.ToString());
        }
        OpenBundleApp();
    }

    public void OpenBundleApp()
    {
        // Both branches open the bundle store and rebuild the special items; only a live welcome
        // bundle also saves the presented flag.
        if (AppStoreBundle.bundleAvailable == SpecialBundles.None)
        {
            SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreBundle);
            AppStoreSpecial.Instance.RecreateUpgradeItems();
        }
        if (AppStoreBundle.bundleAvailable == SpecialBundles.WelcomeBundle1)
        {
            offeredBundle = true;
            MySettings.Save(SaveKeys.presentedWelcomeBundle1, offeredBundle);
            SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreBundle);
            AppStoreSpecial.Instance.RecreateUpgradeItems();
        }
    }

    public void OpenActions()
    {
        // Same as OpenBundleApp, but without opening the store app.
        if (AppStoreBundle.bundleAvailable == SpecialBundles.None)
        {
            AppStoreSpecial.Instance.RecreateUpgradeItems();
        }
        if (AppStoreBundle.bundleAvailable == SpecialBundles.WelcomeBundle1)
        {
            offeredBundle = true;
            MySettings.Save(SaveKeys.presentedWelcomeBundle1, offeredBundle);
            AppStoreSpecial.Instance.RecreateUpgradeItems();
        }
    }

    private void OnBundleTimerUpdate()
    {
        bundleIconButton.UpdateTime(GetTimeLeft());
    }
    private void OnBundleTimerDone()
    {
        // Saving the expired flag makes the next Init return before it rebuilds any timer.
        AppStoreBundle.bundleAvailable = SpecialBundles.None;
        AppStoreBundle.Instance.UpdateBundles();
        MySettings.Save(SaveKeys.welcomeBundle1Expired, true);
    }

    public void OnBundlePurchased()
    {
        D.LogD("Welcome Bundle 1 Purchased!");
        MySettings.Save(SaveKeys.presentedWelcomeBundle1, true);
        MySettings.Save(SaveKeys.welcomeBundle1Expired, true);
        // set up IAP data in PanelMain
        MySettings.Save(SaveKeys.IAPWelcomeBundle1, true);

        // Reads back the flag saved just above, so PanelMain gets true here.
        PanelMain.Instance._IAPWelcomeBundle1 = MySettings.Load(SaveKeys.IAPWelcomeBundle1, false);
        // ClickedBuy separates a fresh purchase, which runs the buy actions and raises the
        // new-items alert, from a restore; it is cleared afterwards, so the next call counts as a
        // restore unless it is set again.
        if (AppStoreBundle.ClickedBuy)
        {
            PanelMain.Instance.WelcomeBundle1BuyActions();
            MySettings.Save(SaveKeys.specialEventNewItems, true);
            AppStoreSpecial.Instance.CheckNewItemsAlert();
        }
        else
        {
            PanelMain.Instance.WelcomeBundle1RestoreActions();
        }
        AppStoreBundle.ClickedBuy = false;
    }

    public void ForceClick(ClickButton clickButton, UIBasicSprite.Flip flip, Action aDone)
    {
        StartCoroutine(ForceClickCR(clickButton, flip, aDone));
    }

    /// <summary>
    /// Any earlier TutorialClick is removed and the hand hidden first, so two pointers never run at
    /// once.
    /// </summary>
    private System.Collections.IEnumerator ForceClickCR(ClickButton clickButton, UIBasicSprite.Flip flip, Action aDone)
    {
        // Shut off autotap (if it's turned on) so that the player is best able to read and follow the tutorial.
        CoinSpawnCollider.StopAutoTap();

        if (_tutClick != null)
        {
            Destroy(_tutClick);
            _tutClick = null;

            TutorialResetButtons();
        }

        switch (clickButton)
        {
            case ClickButton.BundleIcon:
                goClick = bundleGO;
                SmartPhone.Instance.ClosePhone();
                break;
        }
        // goClick is set only by the BundleIcon case, the sole ClickButton value.
        var btnClick = goClick.GetComponent<UIButton>();
        // The button stays disabled and the hand hidden for half a second while the phone closes;
        // then popups close and the hand moves onto the target.
        btnClick.enabled = false;
        _sprHandPoint.transform.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        PopupWindow.Instance.CloseAll();
        btnClick.enabled = true;
        _sprHandPoint.transform.gameObject.SetActive(true);
        _sprHandPoint.transform.position = goClick.transform.position;
        _sprHandPoint.flip = flip;
        // The hand is nudged 0.1 up and 0.1 left when flipped horizontally and 0.1 right when not
        // flipped; other flips get no offset.
        switch (flip)
        {
            case UIBasicSprite.Flip.Horizontally:
                _sprHandPoint.transform.Translate(-0.1f, 0.1f, 0f);
                break;
            case UIBasicSprite.Flip.Nothing:
                _sprHandPoint.transform.Translate(0.1f, 0.1f, 0f);
                break;
        }

        _tutClick = goClick.AddComponent<TutorialClick>();
        // The done handler hides the hand, removes the component and then runs the caller's
        // callback.
        _tutClick.DoneEvent = () =>
        {
            TutorialResetButtons();
            Destroy(_tutClick);
            aDone();
            _tutClick = null;
        };
    }

    private void TutorialResetButtons()
    {
        _sprHandPoint.transform.gameObject.SetActive(false);
    }
}
