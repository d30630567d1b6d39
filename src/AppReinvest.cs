/*
 * Drives the reinvest screen: it builds the current era's unlockable upgrade items, builds a table
 * of cumulative reinvest counts that each earn one unlock, and shows the player's standing against
 * that table. CreateItemList must run before CreateReinvestTable, because the table's length
 * follows menuItems.Count. UpdateReinvest works out the progress labels and bars and picks which
 * unlock button is shown. It also stores hbCurrentUnlockCost and riCurrentNeeded, which
 * Click_UnlockNow and BuyUnlockNow read later. An unlock, whether free or bought with Hyperbits,
 * goes through UnlockNextItem, which picks a locked item with a seeded random generator and then
 * plays a reveal animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;

public class AppReinvest : AppBase
{
    public GameObject goMenuItem;
    public UIGrid gridMenu;
    public UIButton ButtonReinvest;
    public UILabel LabelRIStatus;
    public UILabel LabelCol1;
    public UILabel LabelCol2;
    public UILabel LabelCol3;
    public UILabel LabelHBUnlock;
    public UILabel LabelUnlockStatus;
    public GameObject goButtonHBUnlock;
    public GameObject goButtonUnlock;
    public UILabel LabelButtonUnlock;
    public UIButton ButtonUnlock;
    public GameObject goUnlockProgress;
    public UILabel LabelUnlockProgress;
    public UISprite SpriteUnlockProgress;
    public GameObject goUnlockAllProgress;
    public UILabel LabelUnlockAllProgress;
    public UISprite SpriteUnlockAllProgress;
    public UIPanel _UnlockPanel;
    public UISprite _UnlockIcon;
    public UILabel _UnlockLabel;
    public UISprite SpriteUnlockHb;

    /// <summary>
    /// Set in both Awake and Init; the static helpers and OnDeviceBackButtonPressed read it.
    /// </summary>
    public static AppReinvest Instance;

    /// <summary>
    /// Rows cloned from goMenuItem for the current era; destroyed and rebuilt by OnEraChange.
    /// </summary>
    private List<MenuItemUpgrades> menuItems = new List<MenuItemUpgrades>();
    /// <summary>
    /// Ascending reinvest thresholds; the n-th entry's riTotal is the reinvest count at which the
    /// n-th item unlock is earned.
    /// </summary>
    private List<ReinvestEntry> reList = new List<ReinvestEntry>();
    /// <summary>
    /// Written only by UpdateReinvest's early-unlock branch and read when buying, so it holds the
    /// last value shown on the Hyperbit button.
    /// </summary>
    private long hbCurrentUnlockCost = 250;
    /// <summary>
    /// Reinvests still missing to reach the next threshold; BuyUnlockNow adds exactly this to the
    /// stats.
    /// </summary>
    private int riCurrentNeeded;

    #region Init & Update

    private void Awake()
    {
        Instance = this;
    }

    public override void OnEnable()
    {
        // Until the game database is ready, neither the base enable nor the refresh runs.
        if (!GameDB.isReady) return;

        base.OnEnable();
        UpdateReinvest();

        // Defaults to true, so the notice can show only once per install; the flag is cleared
        // before the popup is shown.
        bool open1st = MySettings.Load(SaveKeys.firstOpenReinvest, true);
        if (open1st)
        {
            MySettings.Save(SaveKeys.firstOpenReinvest, false);

            // Only players who already have reinvests get the renaming notice.
            if (PanelMain.Instance._StatReinvests > 0)
            {
                string msg =
                "Your previous Resets @ v.25.0 are now called Reinvests.\n\n"
                + "Tap Unlock below to reveal items you have already earned!";

                PopupWindow.Instance.Show(PopupWindowStyle.TallPhone,
                    "REINVESTS = RESETS",
                    msg,
                    "App-Icon-ReInvestBig",
                    string.Empty, "OK!", string.Empty,
                    (int btnID, string str) =>
                    {
                        return;
                    });
            }
        }
    }

    public override void Init()
    {
        base.Init();
        Instance = this;

        CreateItemList();
        CreateReinvestTable();

        //MIGRATION - This code will ensure all users have a lastreset
        int lastReinvestTime = MySettings.Load(SaveKeys.lastReinvestTime, 0);
        if (lastReinvestTime == 0)
        {
            MySettings.Save(SaveKeys.lastReinvestTime, UnixTimeCalculator.ToUnixTime(DateTime.Now));
        }
    }

    public static bool OnDeviceBackButtonPressed()
    {
        if (Instance == null) return false;
        if (!Instance.gameObject.activeSelf) return false;
        // Returns false on every path, so the app never consumes the back button.
        return false;
    }

    void CreateItemList()
    {
        GameObject go;
        MenuItemUpgrades mi;
        int idx = 0;
        // Candidates are upgrades of the current era whose _Level is -1.
        List<UpgradeEntry> all = PanelMain.Instance._ControllerGameDB._dbUpgrade;
        // The template is switched on while cloning so the clones start active, then switched off
        // again below.
        goMenuItem.SetActive(true);

        // Items matching Era && Level(-1)
        List<UpgradeEntry> fil = new List<UpgradeEntry>();
        foreach (UpgradeEntry ue in all)
        {
            if (ue.row._Era != (int)EraManager.currentEra) continue;
            if (ue.row._Level != -1) continue;

            fil.Add(ue);
        }

        foreach (UpgradeEntry ue in fil)
        {
            go = QuameFen.ProperClone(goMenuItem, gridMenu.transform);
            // The index is zero-padded to three digits, e.g. "Unlock_Item 007".
            go.name = string.Format("Unlock_Item {0:d3}", idx);

            mi = go.GetComponent<MenuItemUpgrades>();
            menuItems.Add(mi);
            mi.isUnlockItem = true;
            mi.SetEntry(ue);
            // isUnlocked is read only after this load has run for the entry, so the "AZ_" prefix
            // below reflects stored state.
            PanelMain.Instance.SettingsDBLoadUpgrade(ue);

            if (mi.ue.isUnlocked) go.name = "AZ_" + go.name;
            idx++;
        }

        goMenuItem.SetActive(false);
        gridMenu.repositionNow = true;
    }

    public void OnEraChange()
    {
        BadgeEnable(false);
        // Each row is also removed from its entry's own menuItems list, so the entry keeps no
        // reference to a destroyed object.
        foreach (MenuItemUpgrades mi in menuItems)
        {
            GameObject.Destroy(mi.gameObject);
            mi.ue.menuItems.Remove(mi);
        }
        menuItems.Clear();
        uiScrollView.ResetPosition();

        CreateItemList();
        uiScrollView.ResetPosition();
        // Rebuilt after the list because the number of thresholds depends on the new item count.
        CreateReinvestTable();
    }

    public double GetUnlockedBonus()
    {
        double total = 0f;
        foreach (MenuItemUpgrades mi in menuItems)
        {
            // Pet-slot items are left out here, while UpdateReinvest's bonusNow counts every
            // unlocked item.
            if (mi.ue.slot == UpgradeSlot.Pet) continue;

            if (mi.ue.isUnlocked)
            {
                total += mi.ue.unlockBonus;
            }
        }
        return total;
    }

    private void DebugReset(List<UpgradeEntry> ueList)
    {
        // Sets the counter to 1 and clears the active, hidden and unlocked flags on every given
        // entry, saving each one.
        PanelMain.Instance._StatReinvests = 1;
        foreach (UpgradeEntry ue in ueList)
        {
            ue.isActive = false;
            ue.isHidden = false;
            ue.isUnlocked = false;
            PanelMain.Instance.SettingsDBSaveUpgrade(ue);
        }
    }

    private void UpdateReinvest()
    {
        PanelMain gm = PanelMain.Instance;
        if (!GameDB.isReady) return;

        int maxItem = menuItems.Count;
        int nowItem = 0;
        double bonusNow = 0f;

        foreach (MenuItemUpgrades mi in menuItems)
        {
            if (mi.ue.isUnlocked)
            {
                nowItem++;
                bonusNow += mi.ue.unlockBonus;
            }
        }

        // Find the remaining requirement
        int total = 0;
        bool canUnlockEarlyOnly = false;
        ReinvestEntry next = null;
        ReinvestEntry track = null;
        // total counts the thresholds reached. If it grows past the number of unlocked items, an
        // earned item is still hidden, and the loop stops with canUnlockEarlyOnly set. track is
        // the last reached threshold that is already matched by an unlock. next is the entry where
        // the loop stopped, or the last entry if every threshold was reached.
        foreach (ReinvestEntry re in reList)
        {
            next = re;
            if (gm._StatReinvests >= re.riTotal)
            {
                total++;
                if (total > nowItem)
                {
                    canUnlockEarlyOnly = true;
                    break;
                }
                track = re;
                continue;
            }
            break;
        }

        //Hyperbit Unlock
        int tb = gm._StatReinvests;
        // Example with thresholds 1,2,3,4,5,6,8, seven reinvests and six unlocks: track is 6 and
        // next is 8, so tb=7, tc=6, td=8, te=1 (missing), tf=2 (span of this step) and tg=1
        // (done).
        int tc = 0;
        if (track != null) tc = track.riTotal;
        int td = next.riTotal;

        int te = td - tb;
        int tf = td - tc;

        // Progress Bar
        int tg = tb - tc;
        // When the loop stopped on an earned but unrevealed item, td can be at or below tb and tg
        // can exceed tf. Example: five reinvests and two unlocks give tc=2, td=3, tf=1 and tg=3,
        // which is capped to 1 so the bar is full.
        if (tg > tf)
        {
            tg = tf;
        }

        // --- Left Column ----
        if (gm._softwareVersion.Version < 25f)
        {
            LabelRIStatus.color = new Color32(176, 176, 176, 255);
            LabelRIStatus.text = "Unlocks at BitMiner v.25.0";
            ButtonReinvest.normalSprite = "Button-Gray";
            ButtonReinvest.disabledColor = Color.white;
            ButtonReinvest.isEnabled = false;
        }
        else
        {
            LabelRIStatus.color = Color.green;
            LabelRIStatus.text = string.Format("Gain {0}% Coin Bonus", GameVars.ResetBonus);
            ButtonReinvest.normalSprite = "Button-Green";
            ButtonReinvest.isEnabled = true;
        }

        // --- Center Column ----
        LabelCol1.text = string.Format("[cccccc]REINVESTS: [ffffff]{0:N0} (+{1:N0}% Coin)", gm._StatReinvests, gm._StatReinvests * GameVars.ResetBonus);

        // Bonus: %
        float f = 1;
        // The unlock progress bar is only set while some item is still locked.
        if (nowItem < menuItems.Count)
        {
            f = (float)tg / (float)tf;
            goUnlockProgress.gameObject.SetActive(true);
            LabelUnlockProgress.text = string.Format("{0}/{1}", tg, tf);
            SpriteUnlockProgress.fillAmount = f;
            LabelCol2.text = "[cccccc]UNLOCK PROGRESS:";

            bool hm = MySettings.Load(SaveKeys.hintReinvestProgress, false);
            // Shown once, and only for partial progress inside a step wider than one reinvest;
            // with tg=1 and tf=2 the message reads "1 of 2".
            if (!hm && tg != tf && tf > 1 && tg > 0)
            {
                MySettings.Save(SaveKeys.hintReinvestProgress, true);
                string msg = string.Format("You have completed {0} of {1} Reinvests required for next unlock!\n\nSee UNLOCK PROGRESS to track this in the future.", tg, tf);
                PopupWindow.Instance.Show(PopupWindowStyle.Phone,
                        "UNLOCK PROGRESS",
                        msg,
                        "HelpProgressBar",
                        string.Empty, "OK!", string.Empty,
                        null);
            }
        }

        //UPE
        LabelCol3.text = string.Format("[cccccc]UNLOCKED ITEMS: [ffffff]+{0:N0}% Coin", bonusNow);
        LabelUnlockAllProgress.text = string.Format("{0}/{1}", nowItem, maxItem);
        SpriteUnlockAllProgress.fillAmount = ((float)nowItem / (float)maxItem);

        // --- Right Column ----
        if (total == 0)
        {
            goButtonHBUnlock.gameObject.SetActive(false);
            goButtonUnlock.gameObject.SetActive(true);

            LabelButtonUnlock.text = "LOCKED";
            LabelButtonUnlock.GetComponent<TweenScale>().enabled = false;
            ButtonUnlock.normalSprite = "Button-Gray";
            ButtonUnlock.disabledColor = Color.white;
            ButtonUnlock.isEnabled = false;

            LabelUnlockStatus.text = "[cccccc]Reinvest Once To\nUnlock First Item";
        }
        else if (nowItem >= menuItems.Count)
        {
            LabelCol2.text = string.Format("[ffffff]ALL UNLOCKED");
            goUnlockProgress.gameObject.SetActive(false);

            goButtonHBUnlock.gameObject.SetActive(false);
            goButtonUnlock.gameObject.SetActive(false);
            LabelButtonUnlock.text = "N/A";
            ButtonUnlock.normalSprite = "Button-Gray";
            ButtonUnlock.disabledColor = Color.white;
            ButtonUnlock.isEnabled = false;

            LabelUnlockStatus.text = "[00FF00]Everything Unlocked!";
        }
        else if (canUnlockEarlyOnly)
        {
            goButtonHBUnlock.gameObject.SetActive(false);
            goButtonUnlock.gameObject.SetActive(true);

            LabelButtonUnlock.text = "UNLOCK!";
            LabelButtonUnlock.GetComponent<TweenScale>().enabled = true;
            ButtonUnlock.normalSprite = "Button-Green";
            ButtonUnlock.isEnabled = true;

            LabelUnlockStatus.text = "[00ff00]Reveal Next Item!";
        }
        else
        {
            // The cost grows by 25 for each reinvest in the step and shrinks with progress. With
            // tf=2 and f=0.5, maxCost is 175 and remCost is 87.5, which rounds to 88.
            float maxCost = 150 + (tf - 1) * 25f;
            float remCost = maxCost - (maxCost * f);
            hbCurrentUnlockCost = Mathf.RoundToInt((float)remCost);
            riCurrentNeeded = te;
            goButtonHBUnlock.gameObject.SetActive(true);
            goButtonUnlock.gameObject.SetActive(false);
            LabelHBUnlock.text = hbCurrentUnlockCost.ToString();
            LabelUnlockStatus.text = string.Format("[ffff00]Unlock EARLY!\n[00ff00]Gain {0} Reinvests (+{1}%)", te, te * 20);
        }
    }

    public static long ReinvestsToTokens(int ri)
    {
        // Each loop pass raises the increment by one, so 1 reinvest gives 4 tokens, 2 give 10 and
        // 3 give 20. A negative count skips the loop and returns 1.
        if (ri == 0) return 0;

        double tokens = 1;
        double tokladder = 1;
        double tokgain = 2;
        for (int i = 0; i < ri; i++)
        {
            tokladder += tokgain;
            tokgain += 1;

            tokens += tokladder;
        }

        D.Log("RI: {0} = Tokens: {1}", ri, tokens);
        return (long)Math.Round(tokens);
    }
    #endregion

    #region Button Events
    public void Click_UnlockNow()
    {
        // The Hyperbit check runs before any confirmation, so a short balance stops here before
        // the dialog.
        bool bp = PanelMain.Instance.HyperbitCheck(hbCurrentUnlockCost, true, IAPSource.ReinvestUnlock);
        if (!bp) return;

        if (GameVars.Instance.DebugFastUpgrade)
        {
            BuyUnlockNow();
            return;
        }

        string msg = string.Format("Unlock Next Item and\nGain {0} Reinvests?\n\nCost: {1} Hb", riCurrentNeeded, hbCurrentUnlockCost);
        PopupWindow.Instance.Show(PopupWindowStyle.Phone,
                string.Empty,
                msg,
                string.Empty,
                "NO", string.Empty, "BUY!",
                (int btnID, string btn) =>
                {
                    // Button ID 3 is the third label passed, "BUY!"; the other buttons only close
                    // the dialog.
                    if (btnID == 3) BuyUnlockNow();
                    return;
                });
    }

    void BuyUnlockNow()
    {
        // The stats change only after the spend succeeds, and riCurrentNeeded moves _StatReinvests
        // exactly onto the next threshold.
        bool bp = PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.RI_Unlock,
            hbCurrentUnlockCost, 
            true, SpriteUnlockHb.gameObject);
        if (!bp) return;

        PanelMain.Instance._StatReinvests += riCurrentNeeded;
        MySettings.Save(SaveKeys.statResetsWithBonus, PanelMain.Instance._StatReinvests);
        PanelMain.Instance._StatResets += riCurrentNeeded;
        MySettings.Save(SaveKeys.statResets, PanelMain.Instance._StatResets);
        PanelMain.Instance.UpdateCoinBonuses();
        AchievementSystem.Instance.OnResetGame();

        UnlockNextItem();
    }

    bool TryUnlockItem(MenuItemUpgrades mi)
    {
        // Returns true only for an item that was still locked; the flag is saved straight away.
        if (!mi.ue.isUnlocked)
        {
            D.Log("Unlocked: {0}", mi.ue.name);
            mi.ue.isUnlocked = true;
            mi.ue.Save();
            return true;
        }
        return false;
    }

    #endregion

    #region Unlock Code

    public void Click_UnlockItem()
    {
        UnlockNextItem();
    }

    private void UnlockNextItemActual()
    {
        // A new generator with the same seed is built on each call, so every call tries indices in
        // the same order and simply skips items that are already unlocked.
        System.Random rnd = new System.Random(PanelMain.Instance._MainSeed);
        int idx;

        MenuItemUpgrades mi = null;

        // Up to 10000 random picks; if none hits a locked item, mi is null and the method returns
        // without touching bonuses.
        for (int i = 1; i <= 10000; i++)
        {
            idx = rnd.Next(0, menuItems.Count);
            mi = menuItems[idx];
            bool unlocked = TryUnlockItem(mi);
            if (unlocked) break;

            mi = null;
        }

        if (mi == null) return;
        PanelMain.Instance.UpdateCoinBonuses();

        if (GameVars.Instance.DebugFastUpgrade)
        {
            UpdateListAfterUnlock();
            return;
        }
        // The coroutine runs on PanelMain, which ties its lifetime to that object rather than to
        // this app.
        PanelMain.Instance.StartCoroutine(UnlockItemAnimationCR(mi));
    }

    #endregion

    void UnlockNextItem()
    {
        // On the first unlock, the real unlock waits inside the popup callback. The callback
        // ignores which button was pressed, so closing the popup always goes on to unlock.
        bool f1 = MySettings.Load(SaveKeys.firstReinvestUnlock, true);
        if (f1)
        {
            MySettings.Save(SaveKeys.firstReinvestUnlock, false);
            string msg =
                "Item & Pet bonuses are PERMANENT.\n\n" +
                "You do not lose them even when the item is not visible in your room.";

                PopupWindow.Instance.Show(PopupWindowStyle.Phone,
                    string.Empty,
                    msg,
                    string.Empty,
                    string.Empty, "SWEET!", string.Empty,
                    (int btnID, string str) =>
                    {
                        UnlockNextItemActual();
                        return;
                    });
            return;
        }
        UnlockNextItemActual();
    }

    void UpdateListAfterUnlock()
    {
        UpdateReinvest();

        foreach (MenuItemUpgrades mi in menuItems)
        {
            // Adds the "AZ_" prefix that CreateItemList gives items already unlocked; the
            // StartsWith check stops it being added twice.
            if (mi.ue.isUnlocked)
            {
                if (!mi.gameObject.name.StartsWith("AZ_"))
                    mi.gameObject.name = "AZ_" + mi.gameObject.name;
            }
        }
        gridMenu.repositionNow = true;
    }


    IEnumerator UnlockItemAnimationCR(MenuItemUpgrades miUnlocked)
    {
        _UnlockIcon.spriteName = string.Empty;
        _UnlockPanel.gameObject.SetActive(true);
        // The panel starts 800 units to the left and slides to x=0 over 0.7 seconds.
        _UnlockPanel.transform.localPosition = new Vector3(-800, 363, 0f);
        HOTween.Kill(_UnlockPanel.transform);
        HOTween.To(_UnlockPanel.transform, 0.7f, new TweenParms().Prop("localPosition", new Vector3(0f, 363f, 0f))
                .Ease(EaseType.EaseOutQuint)
                .OnComplete(delegate { }));
        SoundManager.PlaySound(SoundName.casino_start, 1f, 1.0f);

        // Fake flipping through them
        float waitPerFlip = 0.1f;
        int flips = 0;
        // 2 seconds at 0.1 seconds per flip gives 20 flips.
        int flipTotal = Mathf.RoundToInt(2f / waitPerFlip);
        // The chosen entry's flag is cleared during the flips and set back after them, so its icon
        // is among those cycled.
        miUnlocked.ue._isUnlocked = false;

        // Wind down
        while (true)
        {
            foreach (MenuItemUpgrades mi in menuItems)
            {
                if (!mi.ue.isUnlocked)
                {
                    _UnlockIcon.spriteName = mi.ue.icon;
                    // Post-increment: the loops end once flips passes 20. If no item is locked,
                    // the outer check alone counts up to the limit without yielding, so the loop
                    // still ends.
                    if (flips++ > flipTotal) break;
                    yield return new WaitForSeconds(waitPerFlip);
                }
            }
            if (flips++ > flipTotal) break;
        }

        miUnlocked.ue._isUnlocked = true;

        _UnlockIcon.spriteName = miUnlocked.ue.icon;
        SoundManager.PlaySound(SoundName.casino_win, 1f, 1.0f);
        yield return new WaitForSeconds(0.5f);

        _UnlockPanel.gameObject.SetActive(true);
        HOTween.Kill(_UnlockPanel.transform);
        // The last argument makes the move relative, so the panel leaves 800 units to the right
        // and is deactivated when the tween finishes.
        HOTween.To(_UnlockPanel.transform, 0.7f, new TweenParms().Prop("localPosition", new Vector3(800, 0f, 0f), true)
                .Ease(EaseType.EaseOutQuint)
                .OnComplete(delegate { _UnlockPanel.gameObject.SetActive(false); }));

        UpdateListAfterUnlock(); //needed because it updates the Empty or Not label

        // Show Popup
        UpgradeEntry ueScroll;
        ueScroll = miUnlocked.ue;

        PopupWindow.Instance.Show(PopupWindowStyle.RoomUpgrade,
            "UNLOCKED UPGRADE",
            "Congratulations!!! You have unlocked a new room upgrade:\n[00FF00]" + miUnlocked.ue.name + "[FFFFFF]\n\nYou can now SWITCH to it from the list below!",
            miUnlocked.ue.icon,
            "BACK", string.Empty, "GO!",
        (int btnID, string result) =>
        {
            if (btnID == 3 && ueScroll != null)
            {
                // Scrolls the list to the unlocked row. Position and clip offset move by opposite
                // amounts; for a row at y=57, cidy is 300, the view moves to y=978 and the clip
                // offset to y=-300.
                float cidy = (357 - miUnlocked.transform.localPosition.y);
                ScrollView.transform.localPosition = new Vector3(0, (678 + cidy), 0);

                Vector2 vcliptar = new Vector2(0, -cidy);
                ScrollView.clipOffset = vcliptar;
            }
            return;
        });


    }

    public void Click_HelpMain()
    {
        string msg =
        "View Reinvest in the Help App?";

        PopupWindow.Instance.Show(PopupWindowStyle.Phone, 
            string.Empty,
            msg,
            string.Empty,
            "NAH", string.Empty,"YES!",
            (int btnId, string btnStr) =>
            {
                // Only the third button, "YES!", opens the help app at index 5.
                if (btnId == 3)
                {
                    SmartPhone.Instance.OpenExternalApp(BBAppSelection.MoreHelp,5);
                }
                return;
            });
    }

    public void Click_Reinvest()
    {
        string msg = string.Empty;
        msg += string.Format("Start this era over and gain bonuses?\n\nYou will 'not' lose any Hyperbits or achievements.", GameVars.ResetBonus);

        PopupWindow.Instance.Show(PopupWindowStyle.TallPhone, 
            "CONFIRM REINVEST",
            msg,
            "App-Icon-ReInvestBig",
            "NAH", string.Empty, "YES!",
            (int btnID, string str) =>
            {
                // The reset runs first, then the time is recorded, and then the screen is
                // refreshed against the new counts.
                if (btnID == 3)
                {
                    PanelMain.Instance.ResetGame(true);
                    MySettings.Save(SaveKeys.lastReinvestTime, UnixTimeCalculator.ToUnixTime(DateTime.Now));
                    UpdateReinvest();
                }
                return;
            });
    }


    public void Click_JumpToTop()
    {
        uiScrollView.ResetPosition();
    }

    public class ReinvestEntry
    {
        public int riTotal;
    }

    /// <summary>
    /// Each pass adds 13 divided by a divisor that starts at 1 and grows by 0.2 per reinvest, plus
    /// 0.2344 more after each threshold. A threshold is recorded when the sum reaches 4, or when 11
    /// reinvests have passed since the last one. Traced, the first thresholds are 1,2,3,4,5,6 and
    /// then 8: at 7 the sum is only about 3.6. Building stops once there are as many entries as
    /// items, so even with no items one entry exists.
    /// </summary>
    private void CreateReinvestTable()
    {
        //Constants
        float hbTotalReinvestUnlockCost = 13; //full
        float hbTotalReinvestPerLevel = 1f; //full
        float hbReinvestCostIncrement = 0.2344f; //percentage that is deducted each level

        float reinvestsPerLevel = 4;
        int reinvestMaxiumumGap = 11; //Only 1 item will be unlocked for these many reinvests

        //Variables
        int items = 0;
        float sum = 0f;
        float hbReinvestCostDec = 0f;

        int lastFullRI = 0;
        long rtRI = 0;
        long rtRIAssumed = 0;
        long rtRIBonus = 25; //First reinvest is 25, next one 27 and so on
        reList.Clear();
        for (int ri = 1; ri <= 100000; ri++)
        {
            hbReinvestCostDec = hbTotalReinvestUnlockCost / hbTotalReinvestPerLevel;//Fraction
            sum += hbReinvestCostDec;

            if (sum >= reinvestsPerLevel || ri - lastFullRI >= reinvestMaxiumumGap)
            {
                items++;
                rtRIAssumed = rtRIBonus + rtRI;
                rtRI += 2;

                ReinvestEntry re = new ReinvestEntry();
                re.riTotal = ri;
                reList.Add(re);

                if (items >= menuItems.Count) break;
                rtRIBonus = rtRIAssumed;
                lastFullRI = ri;
                sum = 0f;
                hbTotalReinvestPerLevel += hbReinvestCostIncrement; //Formula for next level
            }
            hbTotalReinvestPerLevel += 0.2f; //Formula for next level
        }
    }

    public static TimeSpan GetTimeSinceLastReinvest()
    {
        // Despite the name, this holds the stored Unix time of the last reinvest; 0 means none was
        // stored.
        int lastFullRI = MySettings.Load(SaveKeys.lastReinvestTime, 0); //Init or Migrate
        if (lastFullRI != 0)
        {
            DateTime lastReinvest = UnixTimeCalculator.FromUnixTime(lastFullRI);
            return DateTime.Now - lastReinvest;
        }
        return TimeSpan.Zero; //Init or Migrate
    }

    #region Inherit
    /// <summary>
    /// Clicks are forwarded to AppUpgrades after the base handling, so this list shares its click
    /// behaviour.
    /// </summary>
    public override void Clicked(object item)
    {
        base.Clicked(item);
        AppUpgrades.Instance.Clicked(item);
    }

    #endregion

}
