/*
 * Shows queued pop-up banners for unlocked achievements and completed tasks, and checks game
 * statistics to decide when each achievement tier unlocks. Event handlers and the periodic
 * OnSecondCheck compare counters against a tier's RequiredInts entry and call StandardUnlock or
 * QuietUnlock, which both funnel into UnlockActual. UnlockActual advances the tier, persists it,
 * reports analytics and queues a banner through Show. Banners pass one at a time through lEntries,
 * ShowNext, the popup coroutine and CloseWindow, which share the isVisible flag and currentEntry.
 * Start must run before any banner appears, because it records the on-screen and off-screen
 * positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class AchievementSystem : MonoBehaviour
{
    /// <summary>
    /// One queued banner: its text, an optional callback run when the banner is tapped, and whether
    /// it is styled as a task or as an achievement.
    /// </summary>
    public class AchvEntry
    {
        public string name;
        public Action action;
        /// <summary>
        /// True for entries made by ShowTask; selects the task title and icon and lets a tap open
        /// the Tasks app.
        /// </summary>
        public bool bTask;
    }

    public GameObject _goParent;
    public UILabel    _LabelContents;
    public UISprite   _Icon;
    public UILabel    _LabelTitle;
    public UISprite   _WindowBG;

    public static bool   isBadgeVisible = false;

    /// <summary>
    /// True from the moment a banner starts sliding in until CloseWindow runs; ShowNext uses it so
    /// only one banner is shown at a time.
    /// </summary>
    [NonSerialized]
    public  bool         isVisible      = false;

    /// <summary>
    /// Callback of the banner on screen, invoked by Clicked before the window closes.
    /// </summary>
    private Action         aDone           = null;
    /// <summary>
    /// Kept so CloseWindow(true) can push the shown entry back onto the front of the queue.
    /// </summary>
    private AchvEntry      currentEntry    = null;
    private BoxCollider    boxCollider     = null;
    /// <summary>
    /// Resting position of the banner parent, read in UpdateParentPosition; v3OnScreen is the same
    /// point raised by 150 units.
    /// </summary>
    private Vector3        v3OffScreen     = Vector3.zero;
    private Vector3        v3OnScreen      = Vector3.zero;
    /// <summary>
    /// Counts consecutive OnTapsPerSecond calls at or above the required rate; any slower call
    /// resets it to zero.
    /// </summary>
    private int            _tapFastTimes   = 0;
    /// <summary>
    /// Cached TAPFAST achievement so the lookup runs only until it succeeds.
    /// </summary>
    private MenuItemAchieve miTapFast      = null;

    /// <summary>
    /// Sum of current-tier reward bonuses in percent, refreshed by GetAwardBonuses.
    /// </summary>
    public static double _currentBonusTotal = 0;

    /// <summary>
    /// Pending banners; index 0 is shown next. Show appends, while ShowTask and SaveForLater insert
    /// at the front.
    /// </summary>
    private List<AchvEntry> lEntries = new List<AchvEntry>();

    public static AchievementSystem Instance = null;

    void Awake()
    {
        Instance     = this;
        boxCollider  = GetComponent<BoxCollider>();
        // The tap collider stays off until a banner is shown, so hidden banners do not receive
        // presses.
        boxCollider.enabled = false;
    }

    // Click handler
    void OnPress(bool isDown)
    {
        if (isDown) //click mouse/finger down
        {
            // A press only counts when the idle timer exceeds GameVars.MinTimeIgnoreFastTaps or
            // the phone is open, so a banner sliding under the finger during rapid tapping is not
            // dismissed by accident.
            if (PanelMain.Instance._timeIdleTimer > GameVars.MinTimeIgnoreFastTaps || SmartPhone.Instance.isPhoneOpen)
            {
                Clicked();
            }
        }
    }

    // Initialization
    void Start()
    {
        _goParent.gameObject.SetActive(false);
        // Must run while the parent still sits at its off-screen spot, because that position
        // becomes v3OffScreen.
        UpdateParentPosition();
        AppAchievements.Instance.UpdateBadgeStatus();
    }

    public void UpdateParentPosition()
    {
        v3OffScreen  = _goParent.transform.localPosition;
        // Example: an off-screen local position of (0, -300, 5) gives an on-screen target of (0,
        // -150, 0).
        v3OnScreen   = new Vector3(v3OffScreen.x, v3OffScreen.y + (150f), 0f);
    }

    public void DebugTestUnlock(AchievementType type, bool bQuiet = false, bool bRelock = false)
    {
        // A missing achievement makes this a no-op; bRelock resets it first, so a full achievement
        // can be unlocked again.
        MenuItemAchieve mi = FindAchievementByType(type);
        if (mi == null)
            return;
        if (bRelock)
            mi.DebugLock();
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        if (bQuiet)
            QuietUnlock(mi);
        else
            StandardUnlock(mi);
    }

    // Tests all achievements
    void Debug_UnlockEverything()
    {
        // Unlocks one tier of every locked achievement with a banner for each; Show stops queueing
        // once more than five entries are waiting.
        foreach(MenuItemAchieve mi in AppAchievements.Instance.lItems)
        {
            if (mi.isUnlocked == false)
                StandardUnlock(mi);
        }
    }

    public void Debug_LockEverything()
    {
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lItems)
        {
            if (mi.isUnlocked)
                mi.DebugLock();
        }
    }

    // Used for example when loading saved game to check all unlocked achievements
    public void SyncEverything()
    {
        // Re-runs the event checks against the loaded statistics so tiers already earned are
        // caught up; each check loops until the counter falls short of the next requirement.
        OnSoftwarePurchase();
        OnUpgradeInv();
        OnBoxOpen();
        OnLoseInvestment();
        OnResetGame();
        foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments)
        {
            // Investment tiers go through InvestAchievementUnlock, which only advances
            // tierUnlocked, with no banner, save or analytics.
            CheckUnlockInvestAchievement(ie, true); //bStartup = true - dont show "completed"
        }

        CheckPurchaseCounts();
        // Runs last so coin bonuses reflect all tiers unlocked above.
        PanelMain.Instance.UpdateCoinBonuses();
    }

    // Shows a template message during task completion
    public void ShowTask(string name, Action action = null)
    {
        // During time travel the banner is dropped, not queued.
        if (TimeTravelSequence.isTraveling)
            return;
        
        AchvEntry ae = new AchvEntry();
        ae.name = name;
        ae.action = action;
        ae.bTask = true;
        // Inserted at the front with no queue limit, so a task banner is shown before any waiting
        // achievement banners.
        Instance.lEntries.Insert(0, ae);
        Instance.ShowNext();
    }

    // Window queue manager
    public void Show(string name, Action action=null)
    {
        if (TimeTravelSequence.isTraveling)
            return;
        AchvEntry ae = new AchvEntry();
        ae.name = name;
        ae.action = action;
        // With six or more entries already waiting, the new banner is discarded.
        if (lEntries.Count > 5)
            return;
        Instance.lEntries.Add(ae);
        Instance.ShowNext();
    }

    public void ShowNext()
    {
        // Does nothing while a banner is up; CloseWindow calls this again to continue the queue.
        if (isVisible || lEntries.Count == 0)
            return;
        AchvEntry ae = lEntries[0];
        // Removed before the coroutine starts, so CloseWindow(true) is the only way this entry
        // returns to the queue.
        lEntries.Remove(ae);
        StartCoroutine(crPopupWindowAnimate(ae));
    }

    IEnumerator crPopupWindowAnimate(AchvEntry ae)
    {
        // The background sprite name is suffixed by era so the popup matches the current era's
        // style.
        _WindowBG.spriteName = "Container-PopupSimple"+EraManager.spriteSuffix;

        boxCollider.enabled = true;
        // Moves the collider's centre to where the window lands, so taps register at its on-screen
        // position.
        boxCollider.center = new Vector3(0, v3OnScreen.y, 0);
        aDone = ae.action;
        currentEntry = ae;
        isVisible = true;
        // Snaps to the off-screen spot before sliding in, which also cancels a slide-out still in
        // progress from the previous banner.
        _goParent.transform.localPosition = v3OffScreen;
        _goParent.gameObject.SetActive(true);
        _LabelContents.text = ae.name;

        // task versus achievement - special content - random UI position
        if (ae.bTask)
        {
            _LabelTitle.fontSize                    = 28;
            _LabelTitle.text                        = "TASK COMPLETE!";
            _Icon.spriteName                        = "CheckBox_Check";
            _Icon.transform.localPosition           = new Vector3(-200, 38, 0);
            _Icon.transform.localScale              = new Vector3(3, 3, 1);
        }
        else
        {
            _LabelTitle.fontSize                    = 24;
            _LabelTitle.text                        = "ACHIEVEMENT UNLOCKED!";
            _Icon.spriteName                        = "Icon-Achievement";
            _Icon.transform.localPosition           = new Vector3(-213, 29, 0);
            _Icon.transform.localScale              = new Vector3(2, 2, 1);
            SoundManager.PlaySound(SoundName.fanfare1);
        }

        // Killing earlier tweens on the transform keeps a slide-out and a slide-in from fighting
        // over localPosition.
        HOTween.Kill(_goParent.transform);
        HOTween.To(_goParent.transform, 1.0f, new TweenParms().Prop("localPosition", v3OnScreen, false).Ease(EaseType.EaseOutQuint).
            OnComplete(delegate() { }));

        // The banner stays for four seconds, counted from the start of the one-second slide-in.
        yield return new WaitForSeconds(4);

        // A tap may already have closed the window; CloseWindow's StopAllCoroutines normally ends
        // this coroutine first, so this is the automatic close path.
        if (isVisible)
            CloseWindow(false, true);
    }

    public void ClearQueueAndClose()
    {
        // Closing with bShowNext false stops the next entry from starting before the queue is
        // cleared.
        if (isVisible)
            CloseWindow(false, false);
        lEntries.Clear();
    }

    public void CloseWindow(bool bSave = false, bool bShowNext = true)
    {
        // Repeated calls are ignored once the banner is hidden.
        if (isVisible == false)
            return;

        // Stops the four-second timer so an old popup coroutine cannot close a later banner.
        StopAllCoroutines();            
        boxCollider.enabled = false;
        HOTween.Kill(_goParent.transform);
        // The parent is deactivated only after the one-second slide-out ends.
        HOTween.To(_goParent.transform, 1.0f, new TweenParms().Prop("localPosition", v3OffScreen, false).Ease(EaseType.EaseOutQuint).
            OnComplete(delegate() { _goParent.gameObject.SetActive(false); }));

        isVisible = false;
        // bSave takes precedence: the entry is re-queued and nothing new is shown, even if
        // bShowNext is true.
        if (bSave)
            SaveForLater(currentEntry);
        else if (bShowNext)
            ShowNext();
    }

    private void SaveForLater(AchvEntry ae)
    {
        if (ae != null)
            lEntries.Insert(0, ae);
    }

    // on clicked handler
    public void Clicked()
    {
        // The entry's callback runs before the window closes, whether or not the Tasks app opens
        // afterwards.
        if (aDone != null)
            aDone();
        if (currentEntry != null)
        {
            // Because && binds tighter than ||, the Tasks app opens when all the phone and panel
            // conditions hold or when GeneralSpawnItemCheck(true) returns true, and only for task
            // entries.
            if (SmartPhone.Instance.isPhoneOpen && SmartPhone.Instance.isPreviewMode == false && PopupWindow.Instance.isVisible == false
                && AppReinvest.Instance._UnlockPanel.gameObject.activeInHierarchy == false
                && TaskSystem.Instance.AllowItems() || PanelMain.Instance.GeneralSpawnItemCheck(true))
            {
                if (currentEntry.bTask)
                {
                    SmartPhone.Instance.OpenExternalApp(BBAppSelection.Tasks);
                }               
            }
        }
        CloseWindow(false);
    }

    /// <summary>
    /// Scans all achievements for the first INV entry at this investment's level that is not
    /// finished, unlocks every tier whose requirement ie.qty meets, and stops after that entry.
    /// </summary>
    public void OnPurchase(InvestmentEntry ie, bool bStartup = false)
    {
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lItems)
        {
            if (mi.type != AchievementType.INV)
                continue;
            if (mi.level != ie.level)
                continue;
            if (mi.tierUnlocked >= mi.tierTotal)
                continue;

            // Example: RequiredInts {10, 25, 50}, tierUnlocked 0 and qty 30 unlock two tiers; the
            // loop stops when 30 < 50.
            while (ie.qty >= mi.RequiredInts[mi.tierUnlocked])
            {
                StandardUnlock(mi);
                if (mi.tierUnlocked >= mi.tierTotal)
                    break;
            }
            break;
        }
    }

    /// <summary>
    /// Returns the quantity needed for the next tier of the first unfinished invest achievement at
    /// this level, or 1 when none applies. With RequiredInts {10, 25, 50} and tierUnlocked 1 it
    /// returns 25.
    /// </summary>
    public int GetInvestNumberForNextTier(InvestmentEntry ie)
    {
        if (AppAchievements.Instance == null)
            return 1;
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lInvestItems)
        {
            if (mi.level != ie.level)
                continue;
            if (mi.tierUnlocked >= mi.tierTotal)
                continue;
            return mi.RequiredInts[mi.tierUnlocked];
        }
        return 1;//no achievement for this
    }

    /// <summary>
    /// Requirement of the tier most recently reached, or 0 before the first tier or when no
    /// unfinished achievement matches. With tierUnlocked 1 and RequiredInts {10, 25, 50} it returns
    /// 10; paired with the next-tier value it gives a progress range.
    /// </summary>
    public int GetInvestNumberForLastTier(InvestmentEntry ie)
    {
        if (AppAchievements.Instance == null)
            return 0;
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lInvestItems)
        {
            if (mi.level != ie.level)
                continue;
            if (mi.tierUnlocked >= mi.tierTotal)
                continue;

            if (mi.tierUnlocked == 0)
                return 0;

            return mi.RequiredInts[mi.tierUnlocked - 1];
        }
        return 0;//no achievement for this
    }

    public bool IsInvestAtMax(InvestmentEntry ie)
    {
        if (AppAchievements.Instance == null)
            return false;
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lInvestItems)
        {
            if (mi.level != ie.level)
                continue;
            // True as soon as a matching achievement has all its tiers; unfinished matches are
            // skipped, not treated as false.
            if (mi.tierUnlocked >= mi.tierTotal)
                return true;
        }
        return false;
    }

    // Checks if event accomplished
    public void CheckUnlockInvestAchievement(InvestmentEntry ie, bool bStartup = false)
    {
        if (AppAchievements.Instance != null)
        {
            // Unlike OnPurchase, every unfinished invest achievement at this level is checked, not
            // just the first.
            foreach (MenuItemAchieve mi in AppAchievements.Instance.lInvestItems)
            {
                if (mi.level != ie.level)
                    continue;
                if (mi.tierUnlocked >= mi.tierTotal)
                    continue;

                // The break keeps RequiredInts from being read past the last tier once the
                // achievement is full.
                while (ie.qty >= mi.RequiredInts[mi.tierUnlocked])
                {
                    InvestAchievementUnlock(mi, bStartup);
                    if (mi.tierUnlocked >= mi.tierTotal)
                        break;
                }
            }
        }   
    }

    public void InvestAchievementUnlock(MenuItemAchieve mi, bool bStartup = false)
    {
        // Only advances the tier; bStartup is not used here, and no banner, save or analytics
        // follow.
        mi.tierUnlocked++;
    }

    // Checks if event accomplished
    private void CheckPurchaseCounts()
    {
        // BUYX tiers require every investment to reach the tier's quantity; one short investment
        // ends the check. With an empty investment list, every remaining tier unlocks.
        MenuItemAchieve mi = FindAchievementByType(AchievementType.BUYX);
        if (mi == null)
            return;
        while(mi.tierUnlocked < mi.tierTotal)
        {
            int reqQty = mi.RequiredInts[mi.tierUnlocked];
            foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments)
            {
                if (ie.qty < reqQty)
                    return;
            }
            StandardUnlock(mi);
        }
    }

    public MenuItemAchieve FindAchievementByType(AchievementType type)
    {
        // Returns the first achievement of this type; LOSE5 may legitimately be missing, so only
        // other types log a warning.
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lItems)
        {
            if (mi.type == type)
                return mi;
        }
        if (type != AchievementType.LOSE5)
            D.LogW("FindAchievementByType Missing: {0}", type);
        return null;
    }

    // Checks if event accomplished
    public void OnUpgradeInv()
    {
        // Unlocks one MAXUPGR tier only when every investment has offlineLevel 5 or more.
        MenuItemAchieve mi = FindAchievementByType(AchievementType.MAXUPGR);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments)
        {
            if (ie.offlineLevel < 5)
                return;
        }
        StandardUnlock(mi);
    }

    // (Called when item purchased)
    public void OnSoftwarePurchase()
    {
        // Each of the three checks does its own lookup and tier guard, so their order does not
        // matter.
        Do_MINEVER();
        Do_ULESS50();
        Do_STARTER();
    }

    private void Do_ULESS50()
    {
        // Requires software version 25 or more and no more than 101 mining taps this session.
        if (PanelMain.Instance._softwareVersion.Version < 25f || PanelMain.Instance._StatMiningTapsThisSession > 101)
            return;
        MenuItemAchieve mi = FindAchievementByType(AchievementType.ULESS50);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        StandardUnlock(mi);
    }

    private void Do_STARTER()
    {
        // The saved roomChanged flag defaults to 0 and is set to 1 by OnSwitchRoomItem when a Room
        // upgrade is applied; STARTER needs version 25 or more with the room never changed.
        int roomChanged = MySettings.LoadMigratePP("roomChanged", SaveKeys.roomChanged, 0);
        if (PanelMain.Instance._softwareVersion.Version < 25f || roomChanged != 0)
            return;
        MenuItemAchieve mi = FindAchievementByType(AchievementType.STARTER);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
       
        StandardUnlock(mi);
    }

    private void Do_MINEVER()
    {
        MenuItemAchieve mi = FindAchievementByType(AchievementType.MINEVER);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        // Example: RequiredInts {5, 10, 20} and version 12 unlock the first two tiers and stop at
        // 20.
        while (PanelMain.Instance._softwareVersion.Version >= mi.RequiredInts[mi.tierUnlocked])
        {
            StandardUnlock(mi);
            if (mi.tierUnlocked >= mi.tierTotal)
                return;
        }
    }

    // Checks if event accomplished
    public void OnBoxOpen()
    {
        MenuItemAchieve mi = FindAchievementByType(AchievementType.BOXES);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        // Unlocks a tier for each requirement already met by the all-time box count; logs each
        // comparison.
        while (PanelMain.Instance._StatBoxesOpen >= mi.RequiredInts[mi.tierUnlocked])
        {
            D.Log("Boxes {0} >= {1}", PanelMain.Instance._StatBoxesOpen, mi.RequiredInts[mi.tierUnlocked]);
            StandardUnlock(mi);
            if (mi.tierUnlocked >= mi.tierTotal)
                return;
        }
    }

    // Normal unlock sequence - without notification - used when syncing achievements
    public void QuietUnlock(MenuItemAchieve mi)
    {
        // Same as StandardUnlock but without a banner or a Game Center report; analytics are still
        // recorded.
        D.LogD("Achievement QuietUnlock Synced: {0}", mi.row._Description);
        UnlockActual(mi, false, false);
    }

    // Normal unlock sequence
    public void StandardUnlock(MenuItemAchieve mi)
    {
        UnlockActual(mi, true, true);
    }

    // Achievement send to analytics
    void ReportToAnalytics(MenuItemAchieve mi)
    {
        // The description check only writes a log line and does not affect the report.
        if(mi.row._Description.Contains("Reach Bitcoin"))
        {
            D.Log("temp");
        }
        // report number of achievements completed
        int completed = MySettings.LoadEra(SaveKeys.totalAchievements, 0, EraManager.currentEra);
        ++completed;
        MySettings.Save(SaveKeys.totalAchievements, completed);

        AmplitudeAnalyticsAdapter adapter = AmplitudeAnalyticsAdapter.instance;
        // Era counters on the analytics adapter; an era outside these four cases is not counted.
        switch (EraManager.currentEra)
        {
            case GameEra.Modern      :
                ++adapter.upTotalAchievementsCompletedEra1;
                break;
            case GameEra.Prehistoric :
                ++adapter.upTotalAchievementsCompletedEra2;
                break;
            case GameEra.Futuretopia :
                ++adapter.upTotalAchievementsCompletedEra3;
                break;
            case GameEra.DungeonsBitcoins :
                ++adapter.upTotalAchievementsCompletedEra4;
                break;
        }

        // Placeholders in the description are filled with the requirement of the tier just reached
        // for multi-tier achievements, otherwise with biRequired. Example: "Open {0} boxes" with
        // RequiredInts {10, 50} and tierUnlocked 2 gives "Open 50 boxes".
        string description = mi.row._Description.Contains("{") ? mi.tierTotal > 1 ? string.Format(mi.row._Description, mi.RequiredInts[mi.tierUnlocked-1]) : string.Format(mi.row._Description, mi.biRequired) : mi.row._Description;
        Singleton<QuamefenAnalytics>.instance.TrackAchievement(EraManager.currentEra, description, mi.tierUnlocked, "completed");

        // Don't report: Buy X Upgrades, Updates Installed, Balance (Bitcoins+Investments) X, Upgrade X (6 times)
        if ((mi.type == AchievementType.NUM) || (mi.type == AchievementType.INV))
            return;
        // The event type combines era and achievement type, for example Modern_BOXES, with the
        // tier as a string.
        string sTypeEra    = string.Format("{0}_{1}", EraManager.currentEra.ToString(), mi.type.ToString());
        MyFlurry.LogEvent(FlurryEvent.Achievement, FlurryParams.Type, sTypeEra, FlurryParams.Tier, mi.tierUnlocked.ToString());
    }

    // Moved here for fast changes
    private void UnlockActual(MenuItemAchieve mi, bool bShowBanner, bool bReportToGC)
    {
        // Every unlock path reaches this guard, so tierUnlocked never exceeds tierTotal.
        if (mi.tierUnlocked >= mi.tierTotal)
        {
            D.LogW("StandardUnlock - Trying to unlock more tiers than exist! {0}", mi.row._Description);
            return;
        }

        // The tier is advanced before the calls below, since they read tierUnlocked and the banner
        // uses the name at index tierUnlocked - 1 for the tier just earned.
        mi.tierUnlocked++;
        mi.Unlock();                            // saved unlock state (update sprites)        
        AppAchievements.OnUnlock(mi);           // Tracks achievement progress (24 out of X)
        ReportToAnalytics(mi);                  // Game analytics
        if (bShowBanner)
            Show(mi.Names[mi.tierUnlocked - 1]); // Award unlock popup
        if (bReportToGC)
            MySocial.ReportAchievement(mi.type);        // Game Center achievements
    }

    // Periodic check (for non-event achievements
    public void OnSecondCheck()
    {
        // Called once per second; each achievement unlocks at most one tier per call, so several
        // missed tiers are caught up over several seconds.
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lItems)
        {
            // Finished achievements are skipped, so RequiredInts is only indexed with a valid
            // tier.
            if (mi.isUnlocked && mi.tierUnlocked >= mi.tierTotal)
                continue;

            switch (mi.type)
            {
                case AchievementType.MINETAPS:
                    if (PanelMain.Instance._StatMiningTapsAllTime >= mi.RequiredInts[mi.tierUnlocked])
                        StandardUnlock(mi);
                    break;
                case AchievementType.MAXBAL:
                    // The default threshold is the game's largest number; the listed eras replace
                    // it with their own value, and any other era keeps the default.
                    System.Numerics.BigInteger nameBI = PanelMain.Instance._biBiggestNumberInGame;
                    switch (EraManager.currentEra)
                    {
                        case GameEra.Modern:
                            nameBI = PanelMain.Instance._biOneBrontoBit;
                            break;
                        case GameEra.Prehistoric:
                        case GameEra.Futuretopia:
                            nameBI = PanelMain.Instance._biTenBrontoBit;
                            break;
                        case GameEra.DungeonsBitcoins:
                            nameBI = PanelMain.Instance._bi20BrontoBit;
                            break;
                    }
                    if (PanelMain.Instance._currentBTC >= nameBI)
                        StandardUnlock(mi);
                    break;
                case AchievementType.MAXBAL99:
                    if (PanelMain.Instance._currentBTC >= PanelMain.Instance._biBiggestNumberInGame)
                        StandardUnlock(mi);
                    break;
                case AchievementType.NUM:
                    if (PanelMain.Instance._currentBTC >= mi.biRequired)
                        StandardUnlock(mi);
                    break;
                // Unlocks either by a 1 in 20000 draw per check (Range with integers excludes
                // 20000) or once 20 hours of online play are recorded.
                case AchievementType.LUCKY:
                    TimeSpan ts = TimeSpan.FromSeconds(PanelMain.Instance._StatTimeOnlinePlayed);
                    if (UnityEngine.Random.Range(0, 20000) == 1 || ts.TotalHours >= 20)
                        StandardUnlock(mi);
                    break;
            }
        }
    }

    // Checks if event accomplished
    public void OnLoseInvestment()
    {
        MenuItemAchieve mi = FindAchievementByType(AchievementType.LOSE5);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        // Same tier-by-tier pattern as OnBoxOpen, driven by the count of lost investments.
        while (PanelMain.Instance._StatLoseInvestment >= mi.RequiredInts[mi.tierUnlocked])
        {
            StandardUnlock(mi);
            if (mi.tierUnlocked >= mi.tierTotal)
                return;
        }
    }

    // Checks if event accomplished
    public void OnResetGame()
    {
        MenuItemAchieve mi = FindAchievementByType(AchievementType.RESETX);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        // Tiers depend on the reinvest count, though the log label names resets with bonus.
        while (PanelMain.Instance._StatReinvests >= mi.RequiredInts[mi.tierUnlocked])
        {
            D.Log("_StatResetsWithBonus {0} >= {1}", PanelMain.Instance._StatReinvests, mi.RequiredInts[mi.tierUnlocked]);
            StandardUnlock(mi);
            if (mi.tierUnlocked >= mi.tierTotal)
                return;
        }
    }

    // Checks if event accomplished
    public void OnSwitchRoomItem(UpgradeEntry ue)
    {
        // Recording a Room change here is what blocks the STARTER achievement checked in
        // Do_STARTER.
        switch (ue.slot)
        {
            case UpgradeSlot.Room:
                MySettings.Save(SaveKeys.roomChanged, 1);
                D.Log("Room Changed!");
                break;
        }
        
        // Each listed era needs its own upgrade icon to count; in any other era the icon is not
        // checked.
        switch (EraManager.currentEra)
        {
            case GameEra.Modern:
                if (ue.icon != "IconUp-MoveToCity")
                    return;
                break;
            case GameEra.Prehistoric:
                if (ue.icon != "IU_Era2_TreetopEstates")
                    return;
                break;
            case GameEra.Futuretopia:
                if (ue.icon != "IU_Era3_AsteroidEstate")
                    return;
                break;
            case GameEra.DungeonsBitcoins:
                if (ue.icon != "IU_Era4_RoyalBeanstalkHeights")
                    return;
                break;
        }

        MenuItemAchieve mi = FindAchievementByType(AchievementType.MOVEDT);
        if (mi == null)
            return;
        if (mi.tierUnlocked >= mi.tierTotal)
            return;
        // MOVEDT needs the move to happen while no investment is owned; the first owned one is
        // logged and ends the check.
        foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments)
        {
            if (ie.qty > 0)
            {
                D.Log("owns {0} > 0", ie.name);
                return;
            }
        }
        StandardUnlock(mi);
    }

    // Checks if event accomplished
    public void OnTapsPerSecond(float tapsPerSec)
    {
        // optimize access status
        if (miTapFast == null)
            miTapFast = FindAchievementByType(AchievementType.TAPFAST);
        if (miTapFast == null)
            return;
        if (miTapFast.tierUnlocked >= miTapFast.tierTotal)
            return;

        // Five consecutive fast readings are required; the counter is not reset after an unlock,
        // but the tier check above stops further unlocks once the achievement is full.
        float tapsNeeded = GameVars.TapFastPerSec;
        if (tapsPerSec >= tapsNeeded)
        {
            ++_tapFastTimes;
            if (_tapFastTimes >= 5)
                StandardUnlock(miTapFast);
        }
        else
        {
            _tapFastTimes = 0;
        }
    }

    // Show badge as flashing icon til user finds out
    public static void BadgeEnable(bool enable)
    {
        // Turning the badge on is ignored while the achievements app is active in the hierarchy;
        // turning it off always applies. The main panel is told only when the state changes.
        if (enable != isBadgeVisible)
        {
            if (AppAchievements.Instance.gameObject.activeInHierarchy && enable)
                return;
            isBadgeVisible = enable;
            PanelMain.Instance.BadgeSetStatus();
        }
    }

    /// <summary>
    /// Returns the sum of each achievement's bonus for its current tier as a fraction, and stores
    /// the same total in percent. Example: RewardBonuses {5, 10} with tierUnlocked 2 adds 0.1, so
    /// _currentBonusTotal becomes 10.
    /// </summary>
    public double GetAwardBonuses()
    {
        if (AppAchievements.Instance == null || AppAchievements.Instance.lItems == null)
            return 0;
        double fTotal = 0;
        foreach (MenuItemAchieve mi in AppAchievements.Instance.lItems)
        {
            if(mi.tierUnlocked > 0 && mi.hasBonus)
            {
                // Only the current tier's bonus counts, not a sum of earlier tiers; zero or
                // negative entries add nothing.
                float fCount = mi.RewardBonuses[mi.tierUnlocked-1];
                if (fCount > 0)
                    fTotal += mi.RewardBonuses[mi.tierUnlocked - 1] / 100f;
            }
        }
        _currentBonusTotal = fTotal * 100;
        return fTotal;
    }
}
