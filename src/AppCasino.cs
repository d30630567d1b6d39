/*
 * Runs a slot-machine phone app with a main menu, one spin page shared by standard and premium
 * modes, and an odds info page; OpenPage moves between them and records the current and previous
 * page. Click_Spin or a banked premium spin leads to StartSpin, which charges the player, blocks
 * input and sets _bSpinning. Update then ticks DoNextIcon every _spinFPS seconds, and once the
 * tick count passes _spinsTilDone the result is drawn from the mode's shuffle bag and paid out.
 * The shuffle bags are built lazily on the first spin, and Instance is only valid after Init.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using Holoville.HOTween;
using BigInteger = System.Numerics.BigInteger;

#region AppCasino

public class AppCasino : AppBase
{
    /// <summary>
    /// _currentPage decides which mode Click_Spin, Update and DoNextIcon act on. _lastPage is where
    /// the info page and the back button return to.
    /// </summary>
    private PageName _currentPage;
    private PageName _lastPage;

    /// <summary>
    /// Assigned in Init, not Awake; the static back-button handler reports "not handled" while it
    /// is still null.
    /// </summary>
    public static AppCasino Instance;

    /// <summary>
    /// Only the standard table uses these. Coin1 to Coin3 pay SpinBlastHb1 to SpinBlastHb3 blasts,
    /// Passive and Tap1 start timed buffs, and Hb1 pays GameVars.SpinHb hyperbits.
    /// </summary>
    public enum RewardType
    {
        Coin1, Coin2, Coin3,
        Passive, Tap1,
        Hb1,
    }

    public GameObject _MainPage;
    public GameObject _SpinPage;
    public GameObject _InfoPage;

    public UISprite _IconSpin;
    public UISprite _SlotMachine;
    public UILabel _LabelCost;
    public UISprite _Hyperbit;

    public GameObject _BlockInput;
    public UILabel _LabelReward;

    public GameObject _ButtonOddsParent;
    public UILabel _LabelOdds3;
    public UILabel _LabelOdds3Title;

    // Used to count through spin results
    private float _spinFPS = 0.1f;           // time in seconds between icon updates
    /// <summary>
    /// _spins is pre-incremented, so the result lands on the 21st tick, where 21 &gt; 20. At 0.1 s
    /// per tick that is a little over 2.1 seconds after the spin starts.
    /// </summary>
    private int _spinsTilDone = 20;      // the spinner ends when _spins goes over this number
    /// <summary>
    /// Cycles 1, 2, 3, 1 to build the sprite names "GetHyperbits1" to "GetHyperbits3" for the
    /// premium animation.
    /// </summary>
    private int _iconCnt = 1;

    // during spin
    private bool _bSpinning;
    /// <summary>
    /// An absolute Time.time deadline, not a countdown.
    /// </summary>
    private float _timeTilNextIcon;
    private int _spins;
    private int _Random;

    /// <summary>
    /// Premium entries use icon and reward (the hyperbit payout). Standard entries use icon and
    /// rewardType.
    /// </summary>
    public class SpinEntry
    {
        public string icon;
        public int reward;
        public RewardType rewardType;
    }
    /// <summary>
    /// These stay null until the first StartSpin calls SetupShuffleBags.
    /// </summary>
    private URandom.ShuffleBagCollection<SpinEntry> _shuffleStandard;
    private URandom.ShuffleBagCollection<SpinEntry> _shufflePremium;
    /// <summary>
    /// Feeds only the flickering icons shown during a standard spin. The prize comes from
    /// _shuffleStandard.
    /// </summary>
    private URandom.ShuffleBagCollection<string> _shuffleStdIcons;

    public UILabel _LabelStandardSpin;
    public GameObject _goStandardSpinParent;

    /// <summary>
    /// The lines are listed in the same order as the standard entries in SetupShuffleBags: blast 1,
    /// blast 2, invest, tap, blast 3, hyperbits.
    /// </summary>
    void Awake()
    {
        string sLabel = "\n\n\n";
        // The "#,###0" format adds thousands separators, so a modifier of 12500 prints as "12,500x
        // Blast".
        sLabel += string.Format("{0:#,###0}x Blast\n", PanelMain.Instance.GetHyperbitBTCModifier(GameVars.SpinBlastHb1)); ;
        sLabel += string.Format("{0:#,###0}x Blast\n", PanelMain.Instance.GetHyperbitBTCModifier(GameVars.SpinBlastHb2)); ;
        sLabel += string.Format("Invest {0}x\n", GameVars.SpinPassiveX);
        sLabel += string.Format("Tap {0}x\n", GameVars.SpinTapX);
        sLabel += string.Format("{0:#,###0}x Blast\n", PanelMain.Instance.GetHyperbitBTCModifier(GameVars.SpinBlastHb3)); ;
        sLabel += string.Format("{0} Hb\n", GameVars.SpinHb);
        _LabelOdds3.text = sLabel;

        _LabelOdds3Title.text = string.Format("STANDARD\n{0} Hb", GameVars.SpinStandardCost);
    }

    public override void Init()
    {
        base.Init();
        Instance = this;
    }
    /// <summary>
    /// Returns true when the back press is consumed. While _BlockInput is up during a spin, the
    /// press is swallowed. From Info it returns to the previous page, and from a spin page it
    /// returns to Main. Pages animate in from the odds button.
    /// </summary>
    public static bool OnDeviceBackButtonPressed()
    {
        if (Instance == null) return false;
        if (!Instance.gameObject.activeSelf) return false;
        if (Instance._BlockInput.gameObject.activeSelf) return true;
        if (Instance._currentPage != PageName.Main)
        {
            if (Instance._currentPage == PageName.Info)
            {
                Instance.OpenPage(Instance._ButtonOddsParent, Instance._lastPage);
            }
            else
            {
                Instance.OpenPage(Instance._ButtonOddsParent, PageName.Main);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// In both tables the numbers passed with the entries add up to 100 (33+33+20+10+3+1). For
    /// example, the 500 Hb premium entry holds 1 of those 100.
    /// </summary>
    private void SetupShuffleBags()
    {
        _shuffleStandard = new URandom.ShuffleBagCollection<SpinEntry>();
        _shufflePremium = new URandom.ShuffleBagCollection<SpinEntry>();
        _shuffleStdIcons = new URandom.ShuffleBagCollection<string>();

        // shuffle bag, small number of entires so it's easier to test probablility
        SpinEntry se;

        se = new SpinEntry();
        se.icon = "GetHyperbits1";
        se.reward = 25;
        // Entries can share an icon and differ only in reward: GetHyperbits1 pays either 25 or 35.
        _shufflePremium.Add(se, 33);

        se = new SpinEntry();
        se.icon = "GetHyperbits1";
        se.reward = 35;
        _shufflePremium.Add(se, 33);

        se = new SpinEntry();
        se.icon = "GetHyperbits2";
        se.reward = 50;
        _shufflePremium.Add(se, 20);

        se = new SpinEntry();
        se.icon = "GetHyperbits2";
        se.reward = 80;
        _shufflePremium.Add(se, 10);

        se = new SpinEntry();
        se.icon = "GetHyperbits3";
        se.reward = 250;
        _shufflePremium.Add(se, 3);

        se = new SpinEntry();
        se.icon = "GetHyperbits3";
        se.reward = 500;
        _shufflePremium.Add(se, 1);

        //
        // Standard Spin Table
        //
        _shuffleStdIcons.Add("ExchangeCoin2");
        _shuffleStdIcons.Add("ExchangeCoin3");
        _shuffleStdIcons.Add("ExchangeCoin4");
        _shuffleStdIcons.Add("IconEvent-InvestUp");
        _shuffleStdIcons.Add("IconEvent-TapSpeedUp");

        se = new SpinEntry();
        se.icon = "ExchangeCoin2";
        se.rewardType = RewardType.Coin1;
        _shuffleStandard.Add(se, 33);

        se = new SpinEntry();
        se.icon = "ExchangeCoin3";
        se.rewardType = RewardType.Coin2;
        _shuffleStandard.Add(se, 33);

        se = new SpinEntry();
        se.icon = "IconEvent-InvestUp";
        se.rewardType = RewardType.Passive;
        _shuffleStandard.Add(se, 20);

        se = new SpinEntry();
        se.icon = "IconEvent-TapSpeedUp";
        se.rewardType = RewardType.Tap1;
        _shuffleStandard.Add(se, 10);

        se = new SpinEntry();
        se.icon = "ExchangeCoin4";
        se.rewardType = RewardType.Coin3;
        _shuffleStandard.Add(se, 3);

        se = new SpinEntry();
        // Hb1 shows a GetHyperbits sprite, so SetStandardIcon draws it at 2x rather than the coin
        // scale.
        se.icon = "GetHyperbits1";
        se.rewardType = RewardType.Hb1;
        _shuffleStandard.Add(se, 1);
    }

    /// <summary>
    /// The base call hides the scroll view and badge first. When no spin is running, the app resets
    /// to the main page and then offers any banked premium spin.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();

        // A spin interrupted by closing the phone resumes on its own page.
        if (_bSpinning) return;

        _MainPage.SetActive(true);
        _SpinPage.SetActive(false);
        _InfoPage.SetActive(false);

        // OpenPage deactivates _goLastPage, so it must point at the page that is actually visible.
        _goLastPage = _MainPage;
        _currentPage = PageName.Main;

        UpdateMainPage();

        CheckOwnedSpins();
    }
    /// <summary>
    /// Counts above 3 are reset to 0 and saved. Any positive count offers one spin. A finished
    /// premium spin calls this again, so 2 banked spins produce popup, save 1, spin, popup, save 0,
    /// spin.
    /// </summary>
    public void CheckOwnedSpins()
    {
        int spins = PanelMain.Instance.SettingLoadPrefsEnc<int>(SaveKeys.premiumSpinOwned, 0);
        if (spins > 3)
        {
            spins = 0;
            PanelMain.Instance.SettingSavePrefsEnc<int>(SaveKeys.premiumSpinOwned, 0);
        }

        if (spins > 0)
        {
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, "You have purchased a premium spin!",
                string.Empty, string.Empty, "SPIN!", string.Empty, delegate (int btnID, string result)
                {
                    // The saved count drops before the spin starts, so closing mid-spin does not
                    // refund it.
                    PanelMain.Instance.SettingSavePrefsEnc<int>(SaveKeys.premiumSpinOwned, --spins);
                    StartPremiumSpin();
                }, string.Empty, string.Empty, string.Empty);
        }
    }
    // called to autosart a premium spin when created from an IAP
    public void StartPremiumSpin()
    {
        // The premium page is opened first, because StartSpin refuses to run unless a spin page is
        // current.
        if (_currentPage != PageName.Premium)
        {
            Click_PremiumSpin(_ButtonOddsParent);
        }

        StartSpin();
    }
    public void OnDisable()
    {
        // The page is kept while spinning, so OnEnable can return early and the spin resumes on
        // its page.
        if (!_bSpinning) _currentPage = PageName.Main;
    }

    private void UpdateMainPage()
    {
        _LabelStandardSpin.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The old scale and tween are cleared first, so repeated calls don't stack pulses.
        HOTween.Kill(_LabelStandardSpin.transform);

        if (PanelMain.Instance._SpinDailyEnabled)
        {
            _LabelStandardSpin.text = "FREE DAILY SPIN!";

            TweenParms tp = new TweenParms();
            // The change is relative (true), so the label yoyos between scale 1.0 and 0.8 every
            // 0.5 s, forever.
            tp.Prop("localScale", new Vector3(-0.2f, -0.2f, 0.0f), true);
            tp.Ease(EaseType.EaseOutSine);
            tp.Loops(-1, LoopType.Yoyo);
            HOTween.To(_LabelStandardSpin.transform, 0.5f, tp);
        }
        else
        {
            _LabelStandardSpin.text = "STANDARD SPIN";
        }
    } // UpdateMainPage
    /// <summary>
    /// Called again after a standard result, because a free daily spin has been used up by then and
    /// the real cost must show.
    /// </summary>
    private void UpdateStandardSpinCost()
    {
        if (PanelMain.Instance._SpinDailyEnabled)
        {
            // [00FF00] and [FFFFFF] are NGUI colour tags that make only "FREE" green.
            _LabelCost.text = string.Format("Cost: [00FF00]FREE[FFFFFF]");
            _Hyperbit.gameObject.SetActive(false);
        }
        else
        {
            _LabelCost.text = string.Format("Cost: {0}  ", GameVars.SpinStandardCost);
            _Hyperbit.gameObject.SetActive(true);
        }
    }
    public void Click_StandardSpin(GameObject sender)
    {
        _SlotMachine.spriteName = "SlotMachineBlue";

        UpdateStandardSpinCost();

        // y -249 is the idle position for standard spins. Premium spins and coin or Hb results use
        // -233.
        _IconSpin.transform.localPosition = new Vector3(0.0f, -249.0f, 0.0f);
        SetStandardIcon("ExchangeCoin2");

        HOTween.Kill(_LabelReward.transform);
        _LabelReward.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _LabelReward.gameObject.SetActive(true);
        _LabelReward.text = string.Empty;

        OpenPage(sender, PageName.Standard);
    }
    public void Click_PremiumSpin(GameObject sender)
    {
        _SlotMachine.spriteName = "SlotMachineGold";

        string sPrice = "N/A";
        // Shows "N/A" when the store has no product or no localized price.
        Product product = MyUnityIAP.GetItemDetails(IAPsku.Sku_PremiumSpin);
        if ((product != null) && (!string.IsNullOrEmpty(product.metadata.localizedPriceString)))
        {
            sPrice = product.metadata.localizedPriceString;
        }

        _LabelCost.text = string.Format("Cost: {0}", sPrice);
        _Hyperbit.gameObject.SetActive(false);

        _LabelReward.text = string.Empty;

        _IconSpin.transform.localPosition = new Vector3(0.0f, -249.0f, 0.0f);
        SetPremiumIcon("GetHyperbits1");

        HOTween.Kill(_LabelReward.transform);
        _LabelReward.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _LabelReward.gameObject.SetActive(true);

        OpenPage(sender, PageName.Premium);
    }
    public void Click_Info(GameObject sender)
    {
        OpenPage(sender, PageName.Info);
    }

    // When Spin button is presssed
    public void Click_Spin()
    {
        // Standard mode spins at once when the daily free spin is available. Otherwise it checks
        // the balance, then asks for confirmation.
        if (_currentPage == PageName.Standard)
        {
            if (PanelMain.Instance._SpinDailyEnabled)
            {
                StartSpin();
                return;
            }

            # region DEAL WITH HYPERBIT CHECKS
            // This only checks the balance. The hyperbits are spent in StartSpin after the player
            // confirms, so choosing NO costs nothing.
            if (!PanelMain.Instance.HyperbitCheck(GameVars.SpinStandardCost, true, IAPSource.StandardSpin))
            {
                return;
            }
            # endregion

            string miningStatus = string.Format("Spend {0} Hb on Spin?", GameVars.SpinStandardCost);
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, miningStatus,
                string.Empty, "NO", string.Empty, "YES!", delegate (int btnID, string btn)
                {
                    // btnID 3 is the button slot titled "YES!".
                    if (btnID == 3)
                    {
                        StartSpin();
                    }
                }, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            if (GameVars.Instance.DebugIAPDisabled)
            {
                PopupWindow.Instance.ShowIAPDisabled();
                return;
            }

            if (GameVars.Instance.DebugIAPFree)
            {
                string miningStatus = string.Format(
                    "Buy Premium Spin?\n" +
                    "\n" +
                    "NOTE: IAP is free in this build."
                );
                PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", miningStatus,
                    string.Empty, "NO", string.Empty, "YES!", delegate (int btnID, string btn)
                    {
                        if (btnID == 3)
                        {
                            OnPurchaseSpin();
                        }

                    }, string.Empty, string.Empty, string.Empty);

                return;
            }

            // The real purchase path starts no spin here; spins come through OnPurchaseSpin.
            MyUnityIAP.PurchaseSku(IAPsku.Sku_PremiumSpin, IAPSource.Casino);
            return;
        }

    } // Click_Spin

    public void OnPurchaseSpin()
    {
        // When the app isn't showing, the spin is banked in encrypted prefs. CheckOwnedSpins
        // offers it on the next OnEnable.
        if (!this.gameObject.activeInHierarchy)
        {
            int spins = PanelMain.Instance.SettingLoadPrefsEnc<int>(SaveKeys.premiumSpinOwned, 0);
            PanelMain.Instance.SettingSavePrefsEnc<int>(SaveKeys.premiumSpinOwned, ++spins);

            if (PanelMain.Instance._isFirstPlay)
            {
                // On first play, the spin is added to the restored-purchases text instead of
                // showing a popup.
                MyUnityIAP.RestoredList += "Premium Spin\n";
            }
            else
            {
                PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, "You have purchased a premium spin, open Casino app to use it!",
                    string.Empty, string.Empty, "OK!", string.Empty, delegate (int btnID, string result)
                    {

                    }, string.Empty, string.Empty, string.Empty);
            }
            return;
        }

        StartPremiumSpin();
    }

    private void StartSpin()
    {
        // A spin needs the open phone, because the animation runs in this object's Update.
        if (!SmartPhone.Instance.isPhoneOpen)
        {
            D.Log("Phone Closed, Ignoring Spin");
            return;
        }

        if (_currentPage != PageName.Standard && _currentPage != PageName.Premium)
        {
            return;
        }

        if (_currentPage == PageName.Standard)
        {
            if (!PanelMain.Instance._SpinDailyEnabled)
            {
                // Returns without spinning if the spend fails.
                if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.Casino, GameVars.SpinStandardCost, false, _LabelCost.gameObject))
                {
                    return;
                }
            }

            _IconSpin.transform.localPosition = new Vector3(0.0f, -249.0f, 0.0f);
            _LabelReward.text = string.Empty;

            // The daily flag is cleared only after the checks pass, so a refused spin keeps the
            // free spin.
            if(PanelMain.Instance._SpinDailyEnabled) PanelMain.Instance.SpinDaily(false);
        }
        else
        {
            _IconSpin.transform.localPosition = new Vector3(0.0f, -233.0f, 0.0f);
        }

        SoundManager.PlaySound(SoundName.casino_start);

        _BlockInput.SetActive(true);
        _bSpinning = true;
        // The first icon change comes one _spinFPS after the start.
        _timeTilNextIcon = Time.time + _spinFPS;
        _iconCnt = 1;
        _spins = 0;
        HOTween.Kill(_LabelReward.transform);
        _LabelReward.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (_shuffleStandard == null)
        {
            SetupShuffleBags();
        }
    }

    /// <summary>
    /// Drives the spin animation one tick at a time. _bSpinning is cleared before DoNextIcon on the
    /// last tick, so that same call resolves the prize.
    /// </summary>
    private void Update()
    {
        if (!_bSpinning) return;

        // always pick a new random number during premium spin
        if (_currentPage == PageName.Premium)
        {
            // Random.Range with ints excludes the upper bound, so this shows 25 to 500, the same
            // span as the premium rewards.
            _LabelReward.text = Random.Range(25, 501).ToString();
        }

        if (Time.time > _timeTilNextIcon)
        {
            _timeTilNextIcon = Time.time + _spinFPS;

            if (++_spins > _spinsTilDone)
            {
                _bSpinning = false;
            }

            DoNextIcon();
        }
    }

    /// <summary>
    /// Advances the animation by one frame, and on the final tick draws and pays the result. In
    /// standard mode the random frame icon is immediately replaced by the prize icon.
    /// </summary>
    private void DoNextIcon()
    {
        if (_currentPage == PageName.Premium)
        {
            SetPremiumIcon("GetHyperbits" + _iconCnt);
            if (++_iconCnt > 3)
            {
                _iconCnt = 1;
            }
        }

        if (_currentPage == PageName.Standard)
        {
            SetStandardIcon(_shuffleStdIcons.Next());
        }

        // finished
        if (!_bSpinning)
        {
            SpinEntry se = null;
            if (_currentPage == PageName.Premium)
            {
                se = _shufflePremium.Next();
            }
            else
            {
                se = _shuffleStandard.Next();
            }
            
            _BlockInput.SetActive(false);

            if (_currentPage == PageName.Standard)
            {
                SetStandardIcon(se.icon);
                DoStandardRewards(se);
                UpdateStandardSpinCost();
            }

            if (_currentPage == PageName.Premium)
            {
                SetPremiumIcon(se.icon);
                _LabelReward.text = se.reward.ToString();

                // Only the 80, 250 and 500 entries play the big-win sound.
                if (se.reward > 50)
                {
                    SoundManager.PlaySound(SoundName.casino_bigwin);
                }
                else
                {
                    SoundManager.PlaySound(SoundName.casino_win);
                }

                PanelMain.Instance.SpawnCoin(CoinSourceType.PremiumSpin, PanelMain.SpawnMode.spawnHyperbit, se.reward, _IconSpin.gameObject);

                // Chains straight into the next banked premium spin, if there is one.
                CheckOwnedSpins();
            }

            // Passive and Tap results leave the label empty, so only numeric rewards pulse. The
            // pulse goes from 1.0 to 1.2 every 0.25 s until a page change or a new spin kills it.
            if (_LabelReward.text != string.Empty)
            {
                TweenParms tp = new TweenParms();
                tp.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f), false);
                tp.Ease(EaseType.Linear);
                tp.Loops(-1, LoopType.Yoyo);
                HOTween.To(_LabelReward.transform, 0.25f, tp);
            }
        }
    }
    // util function so I don't have to load correct atlas over and over
    private void SetStandardIcon(string icon)
    {
        _IconSpin.spriteName = icon;
        _IconSpin.MakePixelPerfect();

        if (_IconSpin.spriteName.StartsWith("GetHyperbits"))
        {
            _IconSpin.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
        }
        else if (!_IconSpin.spriteName.StartsWith("ExchangeCoin"))
        {
            _IconSpin.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
        }
        else
        {
            _IconSpin.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }
    }
    /// <summary>
    /// Premium frames are always GetHyperbits sprites, so a fixed 2x scale is used.
    /// </summary>
    private void SetPremiumIcon(string icon)
    {
        _IconSpin.spriteName = icon;
        _IconSpin.MakePixelPerfect();

        _IconSpin.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
    }
    /// <summary>
    /// The sound is chosen before the debug downgrade, so a downgraded Coin3 or Hb1 still plays the
    /// big-win sound.
    /// </summary>
    private void DoStandardRewards(SpinEntry se)
    {
        BigInteger btc_conversion = PanelMain.Instance.GetHyperbitBTCConversion();
        _LabelReward.text = string.Empty;
        _IconSpin.transform.localPosition = new Vector3(0f, -233f, 0);

        RewardType rt = se.rewardType;

        switch (rt)
        {
            case RewardType.Coin3:
            case RewardType.Hb1:
                SoundManager.PlaySound(SoundName.casino_bigwin);
                break;
            default:
                SoundManager.PlaySound(SoundName.casino_win);
                break;
        }

        // Debug->Fast Mo0de: Downgrade Blast 3 to Blast 2
        if (PanelMain.Instance._DebugFastMode)
        {
            if (rt == RewardType.Coin3)
            {
                PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG DOWNGRADE",
                    "You actually won Coin Blast III, but downgraded to II while in debug mode.", null);

                rt = RewardType.Coin2;
            }
            if (rt == RewardType.Hb1)
            {
                PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG DOWNGRADE",
                    "You actually won 35 Hb, but downgraded to Tap Buff while in debug mode.", null);
                rt = RewardType.Tap1;
            }
        } // if PanelMain ... Debug->FastMode

        switch (rt)
        {
            case RewardType.Coin1:
            case RewardType.Coin2:
            case RewardType.Coin3:
                int blastHyperbits = 0;
                if (rt == RewardType.Coin1)
                {
                    blastHyperbits = GameVars.SpinBlastHb1;
                }
                if (rt == RewardType.Coin2)
                {
                    blastHyperbits = GameVars.SpinBlastHb2;
                }
                if (rt == RewardType.Coin3)
                {
                    blastHyperbits = GameVars.SpinBlastHb3;
                }

                // The int blast count is multiplied as a BigInteger. A conversion of 1000 with a
                // blast of 5 spawns a coin value of 5000.
                PanelMain.Instance.SpawnCoin(CoinSourceType.StandardSpin, PanelMain.SpawnMode.spawnCoinValue, 0, _IconSpin.gameObject, btc_conversion * blastHyperbits);
                _LabelReward.text = string.Format("{0:#,###0}x", PanelMain.Instance.GetHyperbitBTCModifier(blastHyperbits));
                break;

            case RewardType.Hb1:
                PanelMain.Instance.SpawnCoin(CoinSourceType.StandardSpin, PanelMain.SpawnMode.spawnHyperbit, GameVars.SpinHb, _IconSpin.gameObject);
                _LabelReward.text = string.Format("{0}", GameVars.SpinHb);
                break;

            case RewardType.Passive:
            case RewardType.Tap1:
                // Buff results are popups, not spawned coins, so the icon goes back to the idle y
                // of -249.
                _IconSpin.transform.localPosition = new Vector3(0f, -249f, 0);

                string sMsg = string.Empty;
                PopupWindowStyle pws = PopupWindowStyle.Phone;
                string btnOkTitle = "YAY!";
                if (rt == RewardType.Passive)
                {
                    sMsg = string.Format("Investment Income increased by {0}x for {1} Minutes!", GameVars.SpinPassiveX, GameVars.SpinPassiveMins);
                    pws = PopupWindowStyle.Phone;
                }
                if (rt == RewardType.Tap1)
                {
                    sMsg = string.Format("Per Tap value increased by {0}x for {1} seconds!", GameVars.SpinTapX, GameVars.SpinTapSeconds);
                    btnOkTitle = "START!";
                    pws = PopupWindowStyle.NoSkip;
                }

                // Buffs start only when the popup button is pressed. The tap buff closes the phone
                // first so the player can tap at once.
                PopupWindow.Instance.Show(pws, "YOU WON!!!", sMsg, se.icon,
                    string.Empty, btnOkTitle, string.Empty, delegate (int btnID, string result)
                    {
                        if (rt == RewardType.Passive)
                        {
                            // Minutes are converted to seconds, so 10 becomes 600.
                            PanelMain.Instance.BuffStartPassive(GameVars.SpinPassiveMins * 60, GameVars.SpinPassiveX);
                        }

                        if (rt == RewardType.Tap1)
                        {
                            SmartPhone.Instance.ClosePhone();

                            PanelMain.Instance.BuffStartTap(GameVars.SpinTapSeconds, GameVars.SpinTapX);
                        }

                    }, string.Empty, string.Empty, string.Empty);
                break;
        }
    }
    IEnumerator DoSpinCR()
    {
        yield break;
    }
    public void Click_BackToMain(GameObject sender)
    {
        OpenPage(sender, PageName.Main);
    }
    public void Click_InfoOK(GameObject sender)
    {
        // If Info was opened from a spin page, this returns to that spin page with its mode still
        // set.
        OpenPage(sender, _lastPage);
    }

    /// <summary>
    /// Standard and Premium share one page object. Only _currentPage tells them apart.
    /// </summary>
    private enum PageName
    {
        Main, Info,
        Standard, Premium
    }
    private GameObject _goLastPage;
    /// <summary>
    /// Assumes _goLastPage is set, which OnEnable does. Any page animation still running is killed
    /// by id, so rapid clicks don't fight.
    /// </summary>
    private void OpenPage(GameObject sender, PageName page)
    {
        _lastPage = _currentPage;
        _currentPage = page;

        // kill any in-process move animations
        HOTween.Kill("_SpinPageAnimation");
        GameObject go = null;
        switch (page)
        {
            case PageName.Main:
                go = _MainPage;
                UpdateMainPage();
                break;

            case PageName.Standard:
            case PageName.Premium:
                go = _SpinPage;
                break;

            case PageName.Info:
                go = _InfoPage;
                break;
        }

        _goLastPage.SetActive(false);
        _goLastPage = go;
        go.SetActive(true);

        // The page starts at the sender's world position at zero scale. It then grows to full size
        // at its local origin, so it appears to open out of the button.
        go.transform.position = sender.transform.position;
        go.transform.localScale = new Vector3(0f, 0f, 0f);

        _BlockInput.SetActive(false);
        HOTween.To(go.transform, 0.5f,
            new TweenParms().
            Prop("localPosition", new Vector3(0f, 0f, 0f)).
            Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutQuint).
            Id("_SpinPageAnimation").OnComplete( (delegate ()
            {

            })
                )
        );
    }

} // class AppCasino
#endregion
