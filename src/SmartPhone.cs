/*
 * Drives an in-game phone overlay. It slides the phone panel in and out with HOTween, shows one
 * app panel at a time under goAppsParent, and hides or restores the HUD and the top bar around it.
 * Awake collects the app panels into lAppParents, sorted by name, and AppOpen picks a panel by
 * enum value minus one. Entry points (phone button, HUD buttons, external callers, click handlers)
 * run through OpenPhone, OpenExternalApp and ExternalOpenNext into AppOpen. Click_Home,
 * Click_Android_Home and ClosePhone unwind the state. The flags bAppOpen, bAppFolderOpen,
 * bAppOpening, isPhoneOpen and isPreviewMode, together with currentApp and currentFolder, record
 * where navigation stands.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class SmartPhone : MonoBehaviour {
    #region Public Variables
    public UIGrid gridMenu;
    public Camera cameraMain;
    public GameDB gameDB;
    public GameObject goAppsParent;
    public GameObject goBadgeCasino;
    public GameObject goBadgeTasks;
    public GameObject goBadgeAchievements;
    public GameObject goBadgeReinvest;
    public GameObject goBadgeStore;
    public GameObject goBadgeStorePets;
    public GameObject goBadgeTimeTravel;
    public GameObject goBadgeInvest;
    public GameObject goBadgeUpgrades;
    public UISprite sprPhoneHome;
    public GameObject goPhoneParent;
    public GameObject goPhoneButton;
    public GameObject goAndroidButtons;

    public GameObject goTimeTravelApp;
    #endregion
    #region G/S Variables
    /// <summary>
    /// bAppOpen is set at the end of AppOpen and cleared by AppClose. While it is false, AppOpen
    /// runs its open animation for the new panel.
    /// </summary>
    [System.NonSerialized]
    public bool bAppOpen;
    /// <summary>
    /// Set when the app being left is a folder app (TimeTravel, More or Store), so Click_Home
    /// reopens currentFolder instead of going to the home screen.
    /// </summary>
    [System.NonSerialized]
    public bool bAppFolderOpen;
    /// <summary>
    /// Set while a slow open from a folder is still tweening; Click_Home ignores presses until the
    /// tween's OnComplete clears it.
    /// </summary>
    [System.NonSerialized]
    public bool bAppOpening;
    /// <summary>
    /// OpenExternalApp uses this to choose between opening the phone and swapping apps;
    /// UpdateTallScreenPositions moves the panel only while it is set.
    /// </summary>
    [System.NonSerialized]
    public bool isPhoneOpen;
    /// <summary>
    /// While set, UpdateTallScreenPositions leaves v3SaveTopBar alone, because preview has pushed
    /// the top bar up 1000 units and saving then would store the offset spot.
    /// </summary>
    [System.NonSerialized]
    public bool isPreviewMode;
    #endregion
    #region Private Variables
    /// <summary>
    /// Children of goAppsParent in name order. AppOpen reads index (int)app - 1, so panel names
    /// must sort in the same order as the enum values, starting at value 1.
    /// </summary>
    List<GameObject> lAppParents = new List<GameObject>();
    private BBAppSelection currentApp;
    /// <summary>
    /// The folder app to return to when Click_Home is pressed inside one of its sub-pages.
    /// </summary>
    private BBAppSelection currentFolder;
    float updateTimeInterval = 1.0f;
    private AppBase currentAppBase;
    private float timeLastUpdateTime;
    #endregion
    #region Singleton
    /// <summary>
    /// Cache filled by the Instance getter on first use.
    /// </summary>
    public static SmartPhone _instance;
    #endregion
    #region App Senders
    public GameObject SenderStore;
    public GameObject SenderStoreHb;
    public GameObject SenderStoreExchange;
    public GameObject SenderStoreHelp;
    public GameObject SenderAchievements;
    public GameObject SenderTasks;
    public GameObject SenderMore;
    public GameObject SenderReinvest;
    public GameObject SenderStats;
    public GameObject SenderStoreSupercharge;
    public GameObject SenderStorePets;
    public GameObject SenderDebug;
    public GameObject SenderStoreEvents;
    public GameObject SenderCloudSave;
    #endregion
    #region Top Bar
    public UISprite sprPhoneBG;

    /// <summary>
    /// Top bar position before preview. PreviewMode lifts the bar 1000 units above it, and
    /// ClosePhone and Click_PreviewBack put the bar back here.
    /// </summary>
    Vector3 v3SaveTopBar = Vector3.zero;
    public UILabel LabelBattery;
    public UILabel LabelTime;
    public UISprite sprBatteryLevel;
    public UILabel LabelDebugVersion;
    #endregion
    #region OS
    public GameObject goAndroidTopBar;
    public GameObject goiOSTopBar;
    #endregion
    #region HUD 
    /// <summary>
    /// Slid down out of view when the phone opens and back up when it closes, using the positions
    /// computed in Awake.
    /// </summary>
    [SerializeField]
    public GameObject HUDGO;
    #endregion
    #region Awake / Game Logic
    void Awake()
    {
        // Android-style chrome is chosen here: Android buttons and top bar on, iOS top bar and the
        // phone home sprite off.
        sprPhoneBG.spriteName = "PhoneBackdrop-Droid";
        var sprHomeButton = goPhoneButton.GetComponent<UISprite>();
        goAndroidButtons.SetActive(true);
        sprPhoneHome.gameObject.SetActive(false);
        goAndroidTopBar.SetActive(true);
        goiOSTopBar.SetActive(false);

        PanelMain.Instance.SettingsInit();
        // Each child of goAppsParent is recorded, and its AppBase, where present, gets Init once
        // here, before any panel is hidden.
        foreach (Transform appPar in goAppsParent.transform) {
            lAppParents.Add(appPar.gameObject);
            var appBase = appPar.gameObject.GetComponent<AppBase>();
            if (appBase != null) {
                appBase.Init();
            }
        }

        // Sorting after collection makes list index follow name order, not hierarchy order, which
        // the index arithmetic in AppOpen depends on.
        lAppParents.Sort(delegate (GameObject x, GameObject y) {
            return x.name.CompareTo(y.name);
        });

        // The phone, the app container and the listed badges start hidden; OpenPhone and AppOpen
        // turn the phone and the panels on.
        goAppsParent.SetActive(false);
        goPhoneParent.SetActive(false);
        goBadgeCasino.SetActive(false);
        goBadgeTasks.SetActive(false);
        goBadgeAchievements.SetActive(false);
        goBadgeReinvest.SetActive(false);
        goBadgeStore.SetActive(false);
        goBadgeStorePets.SetActive(false);
        goBadgeTimeTravel.SetActive(false);
        // Captured after PanelMain.SettingsInit so the saved top bar position reflects the
        // initialised layout.
        v3SaveTopBar = PanelMain.Instance._goTopBar.transform.localPosition;

        // These positions are computed at runtime and replace any inspector values. For example, a
        // show position of (0, -300, 0) gives a hide position of (0, -500, 0).
        hudShowPosition = HUDGO.transform.localPosition;
        hudHidePosition = hudShowPosition - new Vector3(0f, 200f, 0f);

        // When the first-play setting reads true, the phone button and the HUD are switched off a
        // few frames later rather than at once.
        if (MySettings.Load(SaveKeys.firstPlay, true)) {
            StartCoroutine(TurnOffButtonCR());
        }
    }


    IEnumerator TurnOffButtonCR()
    {
        // wait for the anchors to settle
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        // Goes through Instance, so it acts on whichever SmartPhone the singleton lookup returns.
        Instance.goPhoneButton.SetActive(false);
        Instance.HUDGO.SetActive(false);
    }

    public Vector3 hudShowPosition;
    public Vector3 hudHidePosition;

    /// <summary>
    /// Recomputes the phone's home position. With isiPhoneX the home y is -540, or -611 when a
    /// banner ad is up; without it, _v3Home keeps its previous value.
    /// </summary>
    public void UpdateTallScreenPositions(bool isiPhoneX, bool isBannerAdUp = false)
    {
        // Outside preview the current top bar position is saved again, so later restores use the
        // layout after any tall-screen adjustment.
        if (!isPreviewMode) {
            v3SaveTopBar = PanelMain.Instance._goTopBar.transform.localPosition;
        }


        if (isiPhoneX) { 
            _v3Home = new Vector3(0, -540, 0);

            if (isBannerAdUp) {

                _v3Home = new Vector3(0, -611, 0);
            }

            // A closed phone is not moved; the next OpenPhone animates to the new _v3Home anyway.
            if (isPhoneOpen) {
                goPhoneParent.transform.SetLocalY(_v3Home.y);
            }
        }
    }


    /// <summary>
    /// Lazy singleton: on a null cache it searches the scene with FindObjectOfType and logs an
    /// error in play mode if none exists. The setter ignores the assigned value and just clears the
    /// cache, so the next get searches again.
    /// </summary>
    public static SmartPhone Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SmartPhone>();
                if (_instance == null && Application.isPlaying) {
                    Debug.LogError("There is no SmartPhone in this Scene. Subsequent method calls will fail.");
                }
            }
            return _instance;
        }
        set {
            _instance = null;
        }
    }
    #endregion
    #region Props and Methods
    /// <summary>
    /// Counts apps flagged for the phone badge rollup whose badge is visible, skipping group
    /// parents even when their badge shows. For example, with a visible group parent, one visible
    /// child and one hidden child, the result is 1.
    /// </summary>
    public int GetBadgeCount() {
        int iCount = 0;
        foreach (var app in lAppParents) {
            AppBase curAppBase = app.GetComponent<AppBase>();
            if (curAppBase != null && curAppBase.isPartOfPhoneBadgeRollup) {
                if (curAppBase.isGroupParent)
                    continue;
                if (curAppBase.isBadgeVisible) {
                    iCount++;
                }
            }
        }
        return iCount;
    }

    public void PreviewMode() {
        isPreviewMode = true;
        // Lifts the top bar 1000 units above its saved spot so it leaves the screen while the
        // preview bar takes its place.
        PanelMain.Instance._goTopBar.transform.localPosition = new Vector3(v3SaveTopBar.x, v3SaveTopBar.y + 1000f, v3SaveTopBar.z);
        PanelMain.Instance._goTopBarPreview.gameObject.SetActive(true);
        if (PanelMain.Instance._isTallScreen) {
            StartCoroutine(PanelMain.Instance.TallscreenAdjustPreviewCR());
        }
        // Killing first stops any open or close tween from fighting this one. The true argument
        // makes the target relative, so the phone slides 800 units left of where it is now.
        HOTween.Kill(goPhoneParent.transform);
        HOTween.To(goPhoneParent.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-800, 0, 0), true).Ease(EaseType.EaseOutQuint).OnComplete(() => { }));
    }

    /// <summary>
    /// Resets navigation flags, restores the top bar and the other overlays, slides the HUD back
    /// up, and slides the phone 800 units left before deactivating it. Closing takes 0.7 seconds
    /// against 0.5 for opening.
    /// </summary>
    public void ClosePhone() {
        isPhoneOpen = false;
        AppClose();
        bAppFolderOpen = false;
        bAppOpening = false;
        goPhoneButton.SetActive(true);
        isPreviewMode = false;
        PanelMain.Instance._goTopBar.transform.localPosition = v3SaveTopBar;
        PanelMain.Instance._goTopBarPreview.gameObject.SetActive(false);

        ShippingBox.SetVisible(true);
        WelcomeBundleManager.Instance.BundleIcon.VisibleForEvent(true);

        float fSpeed = 0.7f;
        // show hud
        // these were added to md/iphone/ipad
        var showHud = hudShowPosition;
        // The bottom bar delta shifts the HUD target down. For example, a show y of -300 and a
        // delta of 20 give -320; OpenPhone applies the same shift to the hide position.
        showHud -= new Vector3(0, PanelMain.Instance.bottomBarYDelta, 0);

        HOTween.Kill(HUDGO.transform);
        HOTween.To(HUDGO.transform, fSpeed, new TweenParms().Prop("localPosition", showHud
        ).Ease(EaseType.EaseOutQuint).OnComplete(() => {}));


        PanelMain.Instance.OnClosePhone();
        PanelMain.Instance.StatusLabelsHideOrEnd(false);

        HOTween.Kill(goPhoneParent.transform);
        // The phone panel is deactivated only when the slide finishes, so it stays visible while
        // moving off screen.
        HOTween.To(goPhoneParent.transform, fSpeed, new TweenParms().Prop("localPosition", new Vector3(-800, 0, 0), true).Ease(EaseType.EaseOutQuint).OnComplete(() => {
            goPhoneParent.SetActive(false);
        }));
    }
    #endregion
    #region OpenPhone
    /// <summary>
    /// While an app is open, each app's static back handler gets the press in turn, and the first
    /// that returns true consumes it. Otherwise the press acts as the phone's home button.
    /// </summary>
    public void OnDeviceBackButtonPressed()
    {
        if (bAppOpen) {
            if (AppInvestments.OnDeviceBackButtonPressed()) {
                return;
            }
            if (AppUpgrades.OnDeviceBackButtonPressed()) {
                return;
            }
            if (AppCasino.OnDeviceBackButtonPressed()) {
                return;
            }
            if (AppSocial.OnDeviceBackButtonPressed()) {
                return;
            }
            if (AppSettings.OnDeviceBackButtonPressed()) {
                return;
            }
        }

        Click_Home();
    }


    public void OnClick_TasksLabel()
    {
        // Tasks is opened with param1 1, which ExternalOpenNext turns into AppTasks.AutoCollect
        // being true.
        if (PanelMain.Instance.GeneralSpawnItemCheck(true)) {
            OpenExternalApp(BBAppSelection.Tasks, 1);
        }
    }
    #endregion
    #region Open Phone!
    public void OnClick_PhoneButton()
    {
        OpenPhone();
    }

    /// <summary>
    /// Marks that the phone was opened straight into an app from outside. OpenPhone and AppOpen
    /// clear it at their start, so OpenExternalApp sets it only after OpenPhone returns.
    /// ShouldClosePhoneImmediately reads it.
    /// </summary>
    bool _didOpenPhoneExternal = false;



    public void OpenPhone(BBAppSelection openApp = BBAppSelection.none, int param1 = -1, bool bFastAnim = false, GameObject appSender = null, bool fromHUD = false)
    {
        // The home position is refreshed before any tween so that the open animation targets the
        // right spot on tall screens.
        if (PanelMain.Instance._isTallScreen || PanelMain.Instance._isiPhoneX) {
            UpdateTallScreenPositions(PanelMain.Instance._isiPhoneX);
        }

        _didOpenPhoneExternal = false;
        LabelDebugVersion.gameObject.SetActive(false);

        // A visible popup or random event blocks opening, but the external flag and the debug
        // label are already reset at this point.
        if (PopupWindow.Instance.isVisible || RandomEvent.Instance.isVisible) {
            return;
        }

        if (SpeechBubble.Instance.isVisible) {
            SpeechBubble.Instance.CloseWindow(false, false);
        }


        CoinSpawnCollider.StopAutoTap();

        ShippingBox.SetVisible(false);

        PanelMain.Instance.StatusLabelsHideOrEnd(true);
        WelcomeBundleManager.Instance.BundleIcon.VisibleForEvent(false);

        SoundManager.Instance.OnOpenPhone();
        PanelMain.Instance.OnSnowStop();

        float fSpeed = 0.5f;


        // hide hud
        // these were added to md/iphone/ipad
        var hideHud = hudHidePosition;
        // The HUD is slid down to its hide position with the same bottom-bar shift that ClosePhone
        // uses, so the two stay symmetric.
        hideHud -= new Vector3(0, PanelMain.Instance.bottomBarYDelta, 0);

        HOTween.Kill(HUDGO.transform);
        HOTween.To(HUDGO.transform, fSpeed, new TweenParms().Prop("localPosition", hideHud
        ).Ease(EaseType.EaseOutQuint).OnComplete(() => { }));



        // The close sprite is set first; any app opened below may replace it through AppOpen.
        ChangeHomeButton(sprPhoneHome, "PhoneButtonClose");
        isPhoneOpen = true;
        PanelMain.Instance.StatusBarUpdateTime();
        PanelMain.Instance.StatusBarUpdateBattery();
        OnAppsVisibleUpdate();

        Vector3 v3Default = new Vector3(1, 1, 1);
        // Open Phone Anim
        HOTween.Kill(goPhoneParent.transform);
        // Fast path: full scale, placed 800 units right of home, the requested app opened at once,
        // then a 0.5 second slide in. ExternalOpenNext runs here for any openApp value, including
        // none.
        if (bFastAnim) {
            goPhoneParent.transform.localScale = new Vector3(1, 1, 1);

            goPhoneParent.transform.localPosition = _v3Home;
            goPhoneParent.SetActive(true);
            goPhoneParent.transform.localPosition = new Vector3(_v3Home.x + 800, _v3Home.y, _v3Home.z);
            ExternalOpenNext(openApp, param1, appSender, fromHUD);
            HOTween.Kill(goPhoneParent.transform);
            HOTween.To(goPhoneParent.transform, 0.5f, new TweenParms().Prop("localPosition", _v3Home).Ease(EaseType.EaseOutQuint).OnComplete(() => { }));
        }
        else {


            // Slow path: the phone grows from zero scale at the phone button's world position to
            // full scale at _v3Home, and an app is opened only when one was requested.
            goPhoneParent.transform.localScale = new Vector3(0, 0, 0);
            goPhoneParent.transform.position = goPhoneButton.transform.position;
            goPhoneParent.SetActive(true);

            if (openApp != BBAppSelection.none) {
                ExternalOpenNext(openApp, param1, appSender, fromHUD);
            }

            HOTween.To(goPhoneParent.transform, fSpeed, new TweenParms().Prop("localScale", v3Default).Prop("localPosition", _v3Home).Ease(EaseType.EaseOutQuint).OnComplete(() => { }));
        }
    }

    /// <summary>
    /// Waits two end-of-frame yields and then routes the selection through ExternalOpenNext with no
    /// sender.
    /// </summary>
    IEnumerator OpenPhoneCR(BBAppSelection openApp, int param1)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ExternalOpenNext(openApp, param1);
    }

    /// <summary>
    /// Default local home position of the phone panel; UpdateTallScreenPositions replaces it with
    /// -540 or -611 on tall screens.
    /// </summary>
    private Vector3 _v3Home = new Vector3(0, -485, 0);


    public void OpenExternalApp(BBAppSelection openApp, int param1 = -1, GameObject appSender = null, bool fromHUD = false)
    {
        // No app can be opened this way while a tap buff is active.
        if (PanelMain.Instance._currentTapBuff != BuffTapType.none) {
            return;
        }

        if (!isPhoneOpen) {
            OpenPhone(openApp, param1, false, appSender, fromHUD);
            _didOpenPhoneExternal = true;

            // if we add more buttons, add them here as well
            if (ShouldClosePhoneImmediately()) {
                ChangeHomeButton(sprPhoneHome, "PhoneButtonClose");
            }
        }
        else {
            // Asking for the app already shown does nothing. Any other app is closed first, then
            // the new one opens without reopening the phone.
            if (currentApp == openApp) {
                return;
            }
            _didOpenPhoneExternal = false;
            AppClose();

            ExternalOpenNext(openApp, param1, appSender, fromHUD);
        }
    }
    #endregion

    #region Post-phone Open Branching
    /// <summary>
    /// Maps a selection to an AppOpen call. Store sub-pages open Store first so that currentApp is
    /// Store, which sends the second AppOpen through the folder branch: it sets the back button,
    /// returns to Store on home, and runs the server campaign check.
    /// </summary>
    void ExternalOpenNext(BBAppSelection openApp, int param1, GameObject appSender = null, bool fromHUD = false)
    {
        D.Log("ExternalOpenNext: {0}", openApp);
        switch (openApp) {
            case BBAppSelection.Achievements:
                AppOpen(openApp, SenderAchievements, true, true);
                break;
            case BBAppSelection.Tasks:
                // Only param1 equal to 1 turns auto-collect on; the default -1 and every other
                // value turn it off.
                AppTasks.AutoCollect = param1 == 1 ? true : false;
                AppOpen(openApp, SenderTasks, true, true, fromHUD);
                break;
            case BBAppSelection.Store:
                AppOpen(openApp, SenderStore, true, true, fromHUD);
                break;
            case BBAppSelection.StoreHyperbits:
                AppOpen(BBAppSelection.Store, SenderStore, true, true);
                AppOpen(openApp, SenderStoreHb, true, true);
                break;
            case BBAppSelection.StorePets:
                AppOpen(BBAppSelection.Store, SenderStore, true, true);
                AppOpen(openApp, SenderStorePets, true, true);
                break;
            case BBAppSelection.StoreEvents:
                AppOpen(BBAppSelection.Store, SenderStore, true, true);
                AppOpen(openApp, SenderStoreEvents, true, true);
                break;
            case BBAppSelection.StoreExchange:
                AppOpen(BBAppSelection.Store, SenderStore, true, true);
                AppOpen(openApp, SenderStoreExchange, true, true);
                break;
            case BBAppSelection.StoreSupercharge:
                AppOpen(BBAppSelection.Store, SenderStore, true, true);
                AppOpen(openApp, SenderStoreSupercharge, true, true);
                break;
            case BBAppSelection.MoreHelp:
                // param1 passes straight through as the help page's starting item, so the default
                // gives -1.
                AppHelp.StartingItem = param1;
                AppOpen(openApp, SenderStoreHelp, true, true);
                break;
            case BBAppSelection.MoreStats:
                AppOpen(openApp, SenderStats, true, true);
                break;
            case BBAppSelection.MoreDebug:
                AppOpen(openApp, SenderDebug, true, true);
                break;
            case BBAppSelection.Reinvest:
                AppOpen(openApp, SenderReinvest, true, true);
                break;
            case BBAppSelection.CloudSave:
                AppOpen(openApp, SenderCloudSave, true, true);
                break;
            case BBAppSelection.StoreSpecial:
                // With no sender, AppOpen skips its animation block and the panel appears where it
                // already is.
                AppOpen(openApp, null, false, false);
                break;
			case BBAppSelection.Investments:
                // Investments and Upgrades animate from the caller's sender, which the HUD
                // handlers supply, using the fast snap.
                AppOpen(openApp, appSender, false, true, fromHUD);
                break;
            case BBAppSelection.Upgrades:
                AppOpen(openApp, appSender, false, true, fromHUD);
                break;
            default:
                // Other selections use the slow grow animation, and only when a sender was given.
                AppOpen(openApp, appSender, false, false, fromHUD);
                break;
        }
    }
    #endregion
    #region AppOpening
    /// <summary>
    /// Only the container is hidden. The individual app panel stays active until a later AppOpen
    /// deactivates it in its non-folder branch.
    /// </summary>
    public void AppClose()
    {
        goAppsParent.SetActive(false);
        bAppOpen = false;
        currentApp = BBAppSelection.none;
    }

    // Show the server sale campaign when the opened store app matches its store badge
    void CheckServerCampaign()
    {
        var sbsale = ServerSettings._SBSale;
        // No campaign is shown when the sale settings are missing or disabled for this session.
        if (sbsale == null || !sbsale.sessionEnabled) {
            return;
        }

        var storeBadge = ServerSettings.SmartphoneAppToStoreBadgeID(currentApp);
        if (storeBadge == sbsale.storeBadge) {
            ServerSettings.ServerCampaignShow(sbsale);
        }
    }

    /// <summary>
    /// Shows the panel for newApp. It first decides, from the app being left, whether this is a
    /// folder descent (keep the old panel until the new one covers it) or a fresh open (hide all
    /// panels). It then activates the new panel and animates it from animFrom when no app was open.
    /// </summary>
    public void AppOpen(BBAppSelection newApp,
                        GameObject animFrom = null, 
                        bool bSkipSound = false, 
                        bool bFastAnim = false,
                        bool fromHUD = false)
    {
        _didOpenPhoneExternal = false;
        AppBase oldAppBase = null;

        if (!bSkipSound) {
            SoundManager.PlaySound(SoundName.UIClickTap2);
        }

        // Leaving TimeTravel, More or Store counts as entering a sub-page. bAppOpen is cleared so
        // the animation block below runs, and the old panel is kept to hide once the new one is in
        // place.
        switch (currentApp) {
            case BBAppSelection.TimeTravel:
            case BBAppSelection.More:
            case BBAppSelection.Store:
                currentFolder = currentApp;
                ChangeHomeButton(sprPhoneHome, "PhoneButtonBack");
                bAppFolderOpen = true;
                bAppOpening = true;
                bAppOpen = false;
                oldAppBase = currentAppBase;
                break;
            default:
                bAppFolderOpen = false;
                bAppOpening = false;
                ChangeHomeButton(sprPhoneHome, "PhoneButtonHome");
                // For any other previous app, every panel is switched off, so only the one
                // activated below is visible.
                foreach (GameObject curGO in lAppParents) {
                    curGO.SetActive(false);
                }
                break;
        }

        // A HUD request with an app still open hides the container before the new app takes over.
        if (fromHUD && bAppOpen) {
            AppClose();
        }

        currentApp = newApp;

        // Sale campaigns are checked only for sub-pages entered from the Store folder, not for
        // Store itself.
        if (bAppFolderOpen && currentFolder == BBAppSelection.Store && currentApp != BBAppSelection.Store) {
            CheckServerCampaign();
        }

        goAppsParent.SetActive(true);
        // Enum value minus one must be a valid list index. For example, value 3 selects index 2,
        // the third panel in name order; the null check does not cover indices out of range.
        var id = (int)newApp - 1;
        if (lAppParents[id] != null) {
            lAppParents[id].SetActive(true);
            currentAppBase = lAppParents[id].GetComponent<AppBase>();
        }
        // The animation needs no app open, a sender to grow from, and an AppBase on the target
        // panel; otherwise the panel just appears.
        if (!bAppOpen) {
            if (animFrom != null) {
                if (currentAppBase != null) {
                    bAppOpen = true;
                    GameObject animTo = currentAppBase.gameObject;
                    Vector3 v3Position = Vector3.zero;
                    HOTween.Kill(animTo.transform);
                    // The fast path snaps the panel to the local origin at full scale and hides
                    // the previous folder panel immediately.
                    if (bFastAnim) {
                        animTo.transform.localScale = new Vector3(1, 1, 1);
                        animTo.transform.localPosition = v3Position;
                        bAppOpening = false;
                        if (oldAppBase != null) {
                            oldAppBase.gameObject.SetActive(false);
                        }
                    } else {
                        // The slow path starts at zero scale on the sender's world position and
                        // tweens for 0.45 seconds. bAppOpening and the old panel are cleared only
                        // in OnComplete.
                        animTo.transform.localScale = new Vector3(0, 0, 0);
                        animTo.transform.position = animFrom.transform.position;
                        HOTween.To(animTo.transform, 0.45f, new TweenParms().Prop("localPosition", v3Position)
                            .Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutQuint).OnComplete(() => {
                                bAppOpening = false;
                                if (oldAppBase != null) {
                                    oldAppBase.gameObject.SetActive(false);
                                }
                            }));
                    }

                    // The scroll view coroutine runs on this component for both speeds, with the
                    // speed flag passed on.
                    StartCoroutine(
                        currentAppBase.crShowScrollView(bFastAnim)
                    );
                }
            }
        }
        // Set after the animation block so that the block saw the earlier state.
        bAppOpen = true;
    }
    #endregion
    #region OpenAppFunctions
    /// <summary>
    /// Button handlers: each opens its app inside an already open phone and animates from the
    /// clicked button.
    /// </summary>
    public void Click_OpenApp_Investments(GameObject sender)
    {
        AppOpen(BBAppSelection.Investments, sender);
    }
    public void Click_OpenApp_MoreReddit(GameObject sender)
    {
        PanelMain.Instance.OpenExternalLinkPrompt("http://links.example/community");
    }
    public void Click_OpenApp_MoreMerch(GameObject sender)
    {
        PanelMain.Instance.OpenExternalLinkPrompt("http://links.example/merch");
    }
    public void Click_OpenApp_MoreFeedback(GameObject sender)
    {
    }
    public void Click_OpenApp_MoreStats(GameObject sender)
    {
        AppOpen(BBAppSelection.MoreStats, sender);
    }
    public void Click_OpenApp_Upgrades(GameObject sender)
    {
        AppOpen(BBAppSelection.Upgrades, sender);
    }
    public void Click_OpenApp_Reinvest(GameObject sender)
    {
        AppOpen(BBAppSelection.Reinvest, sender);
    }
    public void Click_OpenApp_Store(GameObject sender)
    {
        AppOpen(BBAppSelection.Store, sender);
    }
    public void Click_OpenApp_Achievements(GameObject sender)
    {
        AppOpen(BBAppSelection.Achievements, sender);
    }
    public void Click_OpenApp_StoreGetHyperbits(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreHyperbits, sender);
    }
    public void Click_OpenApp_StoreSupercharge(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreSupercharge, sender);
    }
    public void Click_OpenApp_StoreExchange(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreExchange, sender);
    }
    public void Click_OpenApp_StoreRoom(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreRoom, sender);
    }
    public void Click_OpenApp_StorePets(GameObject sender)
    {
        AppOpen(BBAppSelection.StorePets, sender);
    }
    public void Click_OpenApp_StoreEvents(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreEvents, sender);
    }
    public void Click_OpenApp_StoreSpecial(GameObject sender)
    {
        // Special store items are refreshed before the panel is shown, so it opens with current
        // data.
        AppStoreSpecial.Instance.UpdateUpgradeItems();
        AppOpen(BBAppSelection.StoreSpecial, sender);
    }
    public void Click_OpenApp_StoreBundles(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreBundle, sender);

        // Bundle actions run only after the panel is open, and only when some special bundle is
        // available.
        if (AppStoreBundle.bundleAvailable != WelcomeBundleManager.SpecialBundles.None) { 
            WelcomeBundleManager.Instance.OpenActions();
        }
    }
    public void Click_OpenApp_StoreCharacter(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreCharacter, sender);
    }
    public void Click_OpenApp_StoreFreeStuff(GameObject sender)
    {
        AppOpen(BBAppSelection.StoreFreeStuff, sender);
    }
    public void Click_OpenApp_TimeTravel(GameObject sender)
    {
        AppOpen(BBAppSelection.TimeTravel, sender);
    }
    public void Click_OpenApp_Social(GameObject sender)
    {
        AppOpen(BBAppSelection.Social, sender);
    }
    public void Click_OpenApp_Tasks(GameObject sender)
    {
        AppOpen(BBAppSelection.Tasks, sender);
    }
    public void Click_OpenApp_CloudSave(GameObject sender)
    {
        AppOpen(BBAppSelection.CloudSave, sender);
    }
    public void Click_OpenApp_Casino(GameObject sender)
    {
        AppOpen(BBAppSelection.Casino, sender);
    }
    public void Click_OpenApp_More(GameObject sender)
    {
        AppOpen(BBAppSelection.More, sender);
    }
    public void Click_OpenApp_MoreSettings(GameObject sender)
    {
        AppOpen(BBAppSelection.MoreSettings, sender);
    }
    public void Click_OpenApp_MoreHelp(GameObject sender)
    {
        AppOpen(BBAppSelection.MoreHelp, sender);
    }
	public void Click_OpenApp_MoreDebug(GameObject sender)
    {
        AppOpen(BBAppSelection.MoreDebug, sender);
    }

    // These are from HUD 
    public void HUDOpenApp_Ivestments(GameObject sender)
    {
        // HUD buttons go through OpenExternalApp with fromHUD true, so they can open the phone
        // directly into the app, with any open app closed first.
        OpenExternalApp(BBAppSelection.Investments, -1, sender, true);
    }

    public void HUDOpenApp_Upgrades(GameObject sender)
    {
        OpenExternalApp(BBAppSelection.Upgrades, -1, sender, true);
    }

    public void HUDOpenApp_Tasks(GameObject sender)
    {
        OpenExternalApp(BBAppSelection.Tasks, -1, sender, true);
    }

    public void HUDOpenApp_Store(GameObject sender)
    {
        OpenExternalApp(BBAppSelection.Store, -1, sender, true);
    }
    #endregion
    #region Android Button Actions
    /// <summary>
    /// Updates both the sprite and the button's normal sprite on sprPhoneHome, so the button's
    /// normal state keeps the new look.
    /// </summary>
    private void ChangeHomeButton(UISprite spr, string name)
    {
        spr.spriteName = name;
        var btn = sprPhoneHome.GetComponent<UIButton>();
        btn.normalSprite = name;
    }

    public void Click_PreviewBack()
    {
        // Leaves preview while keeping the phone open: the top bar is restored and the phone
        // slides back to _v3Home over 0.7 seconds.
        isPreviewMode = false;
        if (SpeechBubble.Instance.isVisible) {
            SpeechBubble.Instance.CloseWindow(false, false);
        }


        PanelMain.Instance._goTopBar.transform.localPosition = v3SaveTopBar;
        PanelMain.Instance._goTopBarPreview.gameObject.SetActive(false);
        HOTween.Kill(goPhoneParent.transform);
        HOTween.To(goPhoneParent.transform, 0.7f, new TweenParms().Prop("localPosition", _v3Home).Ease(EaseType.EaseOutQuint).OnComplete(() => { }));
    }

    public void Click_PreviewDone()
    {
        ClosePhone();
    }

    public void Click_PreviewChange_Bookcase()
    {
        AppUpgrades.Instance.CreateSlotItemList(UpgradeSlot.Bookcase);
    }

    /// <summary>
    /// Store, Investments, Upgrades and Tasks always close the phone from home. MoreStats,
    /// StoreHyperbits, StoreSupercharge, StoreBundle and MoreDebug also close it, but only while
    /// _didOpenPhoneExternal is set. For example, MoreStats opened from the phone's home screen
    /// returns false, while opened through OpenExternalApp on a closed phone it returns true.
    /// </summary>
    bool ShouldClosePhoneImmediately()
    {
        if (_didOpenPhoneExternal) {
            if (currentApp == BBAppSelection.Tasks ||
                currentApp == BBAppSelection.MoreStats ||
                currentApp == BBAppSelection.StoreHyperbits ||
                currentApp == BBAppSelection.StoreSupercharge ||
                currentApp == BBAppSelection.StoreBundle ||
                currentApp == BBAppSelection.MoreDebug ||
                currentApp == BBAppSelection.Store ||
                currentApp == BBAppSelection.Investments ||
                currentApp == BBAppSelection.Upgrades
            ) {
                return true;
            }
        }

        if (currentApp == BBAppSelection.Store ||
            currentApp == BBAppSelection.Investments ||
            currentApp == BBAppSelection.Upgrades ||
            currentApp == BBAppSelection.Tasks
        ) {
            return true;
        }

        return false;
    }

    #region Android Button
    /// <summary>
    /// Unlike Click_Home, there is no bAppOpening guard and no return to a folder: an open app goes
    /// straight back to the home screen.
    /// </summary>
    public void Click_Android_Home()
    {
        if (ShouldClosePhoneImmediately()) {
            ClosePhone();
            return;
        }

        if (bAppOpen) {
            AppClose();
            ChangeHomeButton(sprPhoneHome, "PhoneButtonClose");
        }
        else {
            ClosePhone();
        }
    }
    #endregion
    #region iOS Button
    public void Click_Home()
    {
        // Presses are ignored during a slow folder descent so that state is not changed mid-tween.
        if (bAppOpening) {
            return;
        }

        if (ShouldClosePhoneImmediately()) {
            ClosePhone();
            return;
        }

        if (bAppFolderOpen) {
            AppClose();
            // AppClose has set currentApp to none, so this AppOpen takes the non-folder branch:
            // all panels are hidden and the folder panel is shown with no sound and no animation,
            // because there is no sender.
            AppOpen(currentFolder, null, true);
        }
        // going back to home
        else if (bAppOpen) {
            AppClose();
            ChangeHomeButton(sprPhoneHome, "PhoneButtonClose");

        }
        else {
            ClosePhone();
        }
    }
    #endregion
    #endregion
    #region Badges
    public void OnAppsVisibleUpdate()
    {
    }
    #endregion
}
