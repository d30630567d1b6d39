/*
 * Runs the supercharge store screen. Init builds one menu row per store item from a single
 * template, OnEnable refreshes the rows' prices, and Clicked routes a tap to one of two paths: a
 * hyperbit-paid effect that is spent at once through PanelMain, or a real-money purchase flow.
 * Every Buy…Start method follows one pattern: debug flags may block the flow, or skip straight to
 * the matching On…Purchased handler after a confirm popup; otherwise MyUnityIAP.PurchaseSku is
 * called. Most handlers ignore a repeat through a PanelMain ownership flag and persist the flag
 * with MySettings. During first play, several of them append to MyUnityIAP.RestoredList instead of
 * showing a popup. Shared state lives mostly on PanelMain. This class keeps only its static
 * Instance, its row lists and the windfall animation guard.
 */
using GameConfig;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Numerics;
using BigNum2;

using UnityEngine.Purchasing;

public class AppSupercharge : AppBase
{
    #region Singleton:
    /// <summary>
    /// Assigned in Init, not in Awake, so it stays null until Init has run. BuyCardMasterStart's
    /// debug callback reaches the handler through it.
    /// </summary>
    public static AppSupercharge Instance;

    #endregion //Singleton

    /// <summary>
    /// Row template. Init uses this object itself as the first row and clones it for every later
    /// row.
    /// </summary>
    public GameObject goMenuItem;
    public UIGrid gridMenu;

    public UILabel LabelTitle;

    /// <summary>
    /// Item types in display-creation order. Init fills it, and its index drives the row names.
    /// </summary>
    private List<StoreSuperchargeItem> lItems = new List<StoreSuperchargeItem>();
    /// <summary>
    /// Rows built from lItems, at the same indices. UpdateList and UpdateItem walk this list, so
    /// both do nothing for rows until Init has filled it.
    /// </summary>
    private List<MenuItemStoreSupercharge> lMenuItems = new List<MenuItemStoreSupercharge>();

    /// <summary>
    /// Set by PerformWindfallCR for about two seconds (20 spawns, 0.1s apart). Clicked refuses a
    /// new Windfall while it is true, so hyperbits are not spent on an overlapping animation.
    /// </summary>
    private bool _isWindfallAnimating = false;

    public override void OnEnable()
    {
        // UpdateList only touches rows in lMenuItems. If this runs before Init, the loop is empty
        // and only the scroll coroutine is started.
        base.OnEnable();

        //Update IAPs in case they were renamed or something changed...
        UpdateList();

        MyAnalytics.DesignEvent("UI:Store:Supercharge");
    }

    public override void Init()
    {
        base.Init();
        // Set before any row is built, so anything reached through Instance during row setup
        // already sees this object.
        Instance = this;

        lItems.Add(StoreSuperchargeItem.Windfall);
        lItems.Add(StoreSuperchargeItem.TurboMiner);
        lItems.Add(StoreSuperchargeItem.SpecialDelivery);
        lItems.Add(StoreSuperchargeItem.TapBuff);
        lItems.Add(StoreSuperchargeItem.InvestBuff);

        lItems.Add(StoreSuperchargeItem.AutoClicker1);
        lItems.Add(StoreSuperchargeItem.AutoClicker2);
        lItems.Add(StoreSuperchargeItem.AutoClicker3);
        lItems.Add(StoreSuperchargeItem.AutoClicker4);
        lItems.Add(StoreSuperchargeItem.AutoClicker5);
        lItems.Add(StoreSuperchargeItem.AutoClicker6);
        lItems.Add(StoreSuperchargeItem.CoinDoubler);
        lItems.Add(StoreSuperchargeItem.CoinDoubler2);
        lItems.Add(StoreSuperchargeItem.HbDoubler);

        
        MenuItemStoreSupercharge mi;
        GameObject goMenys;

        int i = 0;
        // The first item reuses goMenuItem itself, and the others are cloned under the grid. This
        // way the template never stays as an extra empty row, and N items produce exactly N rows.
        foreach (StoreSuperchargeItem t in lItems)
        {
            if (i == 0)
            { goMenys = goMenuItem; }
            else
            { goMenys = QuameFen.ProperClone(goMenuItem, gridMenu.transform); }

            // The d3 format zero-pads the index, so the row at i = 7 is named "StoreSCharge_Item
            // 007". That keeps names sorting in creation order.
            goMenys.name = $"StoreSCharge_Item {i:d3}";

            mi = goMenys.GetComponent<MenuItemStoreSupercharge>();
            mi.SetItem(t);

            lMenuItems.Add(mi);

            i++;

            //Makes sure the value stored in the file is correct.
            PanelMain.Instance.VerifyLinkedIAPs();
        }


        // Asks the NGUI grid to lay out the new children on its next update, rather than leaving
        // them stacked at the template position.
        gridMenu.repositionNow = true;
    }

    /// <summary>
    /// Entry point for a row tap. Owned items only toggle the auto miner on and off. Unowned items
    /// go either to a hyperbit effect that is spent immediately or to a Buy…Start purchase flow.
    /// Any type not matched falls to a debug popup.
    /// </summary>
    public override void Clicked(object item)
    {
        base.Clicked(item);

        MenuItemStoreSupercharge mi = (MenuItemStoreSupercharge)item;

        // Owned rows never purchase again. For auto clickers a tap flips the enabled flag, saves
        // it and redraws the row. Any other owned type returns without doing anything.
        if (mi.isOwned)
        {
            switch (mi.type)
            {
                case StoreSuperchargeItem.AutoClicker1:
                case StoreSuperchargeItem.AutoClicker2:
                case StoreSuperchargeItem.AutoClicker3:
                case StoreSuperchargeItem.AutoClicker4:
                case StoreSuperchargeItem.AutoClicker5:
                case StoreSuperchargeItem.AutoClicker6:
                    // The enabled flag is a single static shared by all six auto clicker levels.
                    // Tapping any owned level toggles the same setting.
                    PanelMain._IAPAutoMinerEnabled = !PanelMain._IAPAutoMinerEnabled;
                    MySettings.Save(SaveKeys.IAPAutoMinerEnabled, PanelMain._IAPAutoMinerEnabled);
                    mi.UpdateItem();
                    break;
            }
            return;
        }

        // A turbo miner buff still running (finish time above zero) blocks a second purchase. The
        // check comes before HyperbitCheck, so no hyperbit prompt appears.
        if (mi.type == StoreSuperchargeItem.TurboMiner)
        {
            //Cancel any purchases, something is already running for this effect.
            if (PanelMain._timeBuffTurboMinerFinished > 0) { return; }
        }

        // The outer switch splits hyperbit-paid effects from store purchases. The inner switch
        // then does each effect's own guards, spend and start.
        switch (mi.type)
        {
            case StoreSuperchargeItem.InvestBuff:
            case StoreSuperchargeItem.TapBuff:
            case StoreSuperchargeItem.TurboMiner:
            case StoreSuperchargeItem.Windfall:
            case StoreSuperchargeItem.SpecialDelivery:
                //Check Hbs: (first..)
                if (!PanelMain.Instance.HyperbitCheck(mi.Hyperbits, true, IAPSource.SuperchargeStore))
                { return; }

                // In every inner case the spend comes after that effect's own blocking checks. A
                // refused Windfall or SpecialDelivery therefore costs nothing.
                switch (mi.type)
                {
                    case StoreSuperchargeItem.Windfall:
                        if (_isWindfallAnimating) { return; }

                        // At or above the game's largest number a windfall could add nothing, so
                        // the player is told and nothing is spent.
                        if (PanelMain.Instance._currentBTC >= PanelMain.Instance._biBiggestNumberInGame)
                        {
                            PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "MAX BALANCE",
                                "You are currently at the max game balance.", null);
                            return;
                        }

                        //Spend the hbs:
                        if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.SC_Windfall, mi.Hyperbits, true, mi.ButtonPrice.gameObject))
                        { return; }

                        // The coroutine runs on PanelMain rather than on this object. The coin
                        // spawning then is tied to PanelMain's lifetime, not to this store screen
                        // being active.
                        PanelMain.Instance.StartCoroutine(PerformWindfallCR(mi));
                        break;

                    case StoreSuperchargeItem.SpecialDelivery:
                        // Already in fast auto mode means the effect is running. Return before
                        // spending.
                        if (ShippingBox.isFastAutoMode) { return; }

                        if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.SC_SpecialDelivery, mi.Hyperbits, true, mi.ButtonPrice.gameObject))
                        { return; }

                        // Order matters here: the current box is closed, then fast mode is set,
                        // and the value 20 is saved under FastModeBoxes before the phone closes.
                        PanelMain.Instance.BoxClose();

                        ShippingBox.isFastAutoMode = true;
                        MySettings.Save(SaveKeys.FastModeBoxes, 20);

                        SmartPhone.Instance.ClosePhone();
                        break;

                    case StoreSuperchargeItem.TurboMiner:

                        //Spend the hbs:
                        if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.SC_TurboMiner, mi.Hyperbits, true, mi.ButtonPrice.gameObject))
                        { return; }

                        // The duration is passed in seconds. For example, a BUFF_AutoTapMinutes of
                        // 5 gives 300.
                        PanelMain.Instance.BuffTurboMinerStart(GameVars.BUFF_AutoTapMinutes * 60, GameVars.BUFF_AutoTapSpeed);

                        break;

                    case StoreSuperchargeItem.InvestBuff:
                        //Spend the hbs:
                        if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.SC_InvestBuff, mi.Hyperbits, true, mi.ButtonPrice.gameObject))
                        { return; }

                        PanelMain.Instance.BuffStartPassive(GameVars.SpinPassiveMins * 60, GameVars.SpinPassiveX);

                        break;

                    case StoreSuperchargeItem.TapBuff:
                        // The spend is deferred into the popup callback. Closing or cancelling the
                        // popup costs nothing, because only btnID 3 reaches HyperbitSpend.
                        PopupWindow.Instance.Show(PopupWindowStyle.NoSkip, "FINGERS READY?", "Tap START when ready!", string.Empty, "CANCEL", string.Empty, "START!",
                            delegate (int btnID, string result)
                            {
                                if (btnID == 3)
                                {
                                    //Check Hbs first:
                                    if (!PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.SC_TapBuff, mi.Hyperbits, true, mi.ButtonPrice.gameObject))
                                    { return; }

                                    SmartPhone.Instance.ClosePhone();

                                    //Perform the buff:
                                    PanelMain.Instance.BuffStartTap(GameVars.SpinTapSeconds, GameVars.SpinTapX);
                                }
                            }
                        );

                        break;
                }

                break;

            case StoreSuperchargeItem.AutoClicker1:
            case StoreSuperchargeItem.AutoClicker2:
            case StoreSuperchargeItem.AutoClicker3:
            case StoreSuperchargeItem.AutoClicker4:
            case StoreSuperchargeItem.AutoClicker5:
            case StoreSuperchargeItem.AutoClicker6:
                BuyAutoClickerStart(mi);
                break;

            case StoreSuperchargeItem.HbDoubler:
                BuyHbDoublerStart(mi);
                break;

            case StoreSuperchargeItem.OfflinePerm:
                BuyOfflinePermStart(mi);
                break;

            case StoreSuperchargeItem.CoinDoubler:
            case StoreSuperchargeItem.CoinDoubler2:
                BuyCoinDoublerStart(mi);
                break;

            case StoreSuperchargeItem.CardMaster:
                BuyCardMasterStart(mi);
                break;



            default:
                D.Log("Clicked: " + mi.type);
                PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG", "Not yet implemented.", null);
                break;
        }
    }

    /// <summary>
    /// Pays mi.biValue out as 20 coins, 0.1s apart. BigInteger division truncates, so a value of
    /// 1007 gives 50 per coin, 1000 in total. The guard flag is cleared only after the last spawn.
    /// </summary>
    IEnumerator PerformWindfallCR(MenuItemStoreSupercharge mi)
    {
        _isWindfallAnimating = true;

        int spawns = 20;
        BigInteger biPerSpawn = mi.biValue / spawns;

        for (int i = 0; i < spawns; i++)
        {
            PanelMain.Instance.SpawnCoin(CoinSourceType.SC_Windfall, PanelMain.SpawnMode.spawnCoinValue, 0, Avatar.Instance._CharIdle.gameObject,
                biPerSpawn, true);

            yield return new WaitForSeconds(0.1f);
        }

        _isWindfallAnimating = false;
    }

    /// <summary>
    /// Picks the offline-permanence SKU for the current era only, one SKU per era. Any era not
    /// listed returns IAPsku.none.
    /// </summary>
    public static IAPsku OfflinePermSkuFromEra()
    {
        IAPsku sku = IAPsku.none;

        switch (EraManager.currentEra)
        {
            case GameEra.Modern:
                sku = IAPsku.Sku_OfflinePerm1;
                break;

            case GameEra.Prehistoric:
                sku = IAPsku.Sku_OfflinePerm2;
                break;

            case GameEra.Futuretopia:
                sku = IAPsku.Sku_OfflinePerm3;
                break;

            case GameEra.DungeonsBitcoins:
                sku = IAPsku.Sku_OfflinePerm4;
                break;
        }

        return sku;
    }

    /// <summary>
    /// The SKU is taken from the era active at the time of the tap, not from the row. The
    /// free-debug path then passes that same SKU to OnOfflinePermPurchased.
    /// </summary>
    private void BuyOfflinePermStart(MenuItemStoreSupercharge mi)
    {
        IAPsku sku = OfflinePermSkuFromEra();

        // Disabled wins over free: when both debug flags are set, only the disabled popup shows.
        if (GameVars.Instance.DebugIAPDisabled)
        { PopupWindow.Instance.ShowIAPDisabled(); return; }

        if (GameVars.Instance.DebugIAPFree)
        {
            // Free-build path: the YES! button calls the grant handler directly, with no store
            // round trip.
            string msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", mi.Name.text);
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!",
                delegate (int btnID, string btn)
                {
                    if (btnID == 3)
                    { OnOfflinePermPurchased(sku); }
                }
            );
        }
        else
        {
            MyUnityIAP.PurchaseSku(sku, IAPSource.SuperchargeStore);
        }
    }

    private void BuyHbDoublerStart(MenuItemStoreSupercharge mi)
    {
        if (GameVars.Instance.DebugIAPDisabled)
        { PopupWindow.Instance.ShowIAPDisabled(); return; }

        if (GameVars.Instance.DebugIAPFree)
        {
            string msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", mi.Name.text);
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!",
                delegate (int btnID, string btn)
                {
                    if (btnID == 3)
                    {
                        OnHbDoublerPurchased();
                    }
                }
            );
        }
        else
        {
            // Unlike the other flows, this one passes a fixed SKU instead of mi.sku.
            MyUnityIAP.PurchaseSku(IAPsku.Sku_HbDoubler, IAPSource.SuperchargeStore);
        }
    }

    #region IAPs:

    /// <summary>
    /// Redraws only the first row whose type matches and stops there. A type with no row does
    /// nothing.
    /// </summary>
    void UpdateItem(StoreSuperchargeItem type)
        {
            foreach (MenuItemStoreSupercharge mi in lMenuItems)
            {
                if (mi.type == type)
                {
                    mi.UpdateItem();
                    break;
                }
            }
        }

    /// <summary>
    /// Grants permanence for the era tied to the SKU, using that SKU's own flag and save key. A
    /// repeat of an owned SKU returns early, before the row redraw. An SKU with no case leaves era
    /// as none and still redraws the OfflinePerm row.
    /// </summary>
    public void OnOfflinePermPurchased(IAPsku sku)
    {
        GameEra era = GameEra.none;

        switch (sku)
        {
            case IAPsku.Sku_OfflinePerm1:
                if (PanelMain.Instance._IAPPermOffline1) { return; }
                MySettings.Save(SaveKeys.IAPOfflinePerm1, true);
                PanelMain.Instance._IAPPermOffline1 = true;
                era = GameEra.Modern;
                break;

            case IAPsku.Sku_OfflinePerm2:
                if (PanelMain.Instance._IAPPermOffline2) { return; }
                MySettings.Save(SaveKeys.IAPOfflinePerm2, true);
                PanelMain.Instance._IAPPermOffline2 = true;
                era = GameEra.Prehistoric;
                break;

            case IAPsku.Sku_OfflinePerm3:
                if (PanelMain.Instance._IAPPermOffline3) { return; }
                MySettings.Save(SaveKeys.IAPOfflinePerm3, true);
                PanelMain.Instance._IAPPermOffline3 = true;
                era = GameEra.Futuretopia;
                break;

            case IAPsku.Sku_OfflinePerm4:
                if (PanelMain.Instance._IAPPermOffline4) { return; }
                MySettings.Save(SaveKeys.IAPOfflinePerm4, true);
                PanelMain.Instance._IAPPermOffline4 = true;
                era = GameEra.DungeonsBitcoins;
                break;
        }

        string msg = string.Format("Offline investment levels are now permanent in {0} Era!\n\nThey will no longer reset when you Reinvest or Reset this era.",
            EraManager.GetFriendlyName(era));

        UpdateItem(StoreSuperchargeItem.OfflinePerm);
    }


    /// <summary>
    /// A repeat returns before anything is saved or shown. The first grant saves the flag and
    /// raises PanelMain's hyperbit cap to the IAP value before redrawing the row.
    /// </summary>
    public void OnHbDoublerPurchased()
    {
        if (PanelMain.Instance._IAPHbDoubler) { return; }
        MySettings.Save(SaveKeys.IAPHbDoubler, true);
        PanelMain.Instance._IAPHbDoubler = true;
        PanelMain.Instance._lHBCap = GameVars.HyperbitCapIAP;

        //Update display:
        UpdateItem(StoreSuperchargeItem.HbDoubler);

        // During first play the grant is only added to the restored-purchases text, so no popup
        // interrupts. Later grants show the purchase popup.
        if (PanelMain.Instance._isFirstPlay)
        { MyUnityIAP.RestoredList += "Hyperbit Doubler\n"; }
        else
        {
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Daily box hyperbits are now doubled to 50 forever!", "IconSC_HbDoublerBig",
                string.Empty, "OK!", string.Empty, null);
        }
    }

    /// <summary>
    /// Same grant pattern as the other handlers, but no row is redrawn. It also calls
    /// SkipOrDoubleNow on a random event when one is visible at that moment.
    /// </summary>
    public void OnCardMasterPurchased() {
        if (PanelMain.Instance._IAPCardMaster) { return; }

        MySettings.Save(SaveKeys.IAPCardMaster, true);
        PanelMain.Instance._IAPCardMaster = true;

        if (PanelMain.Instance._isFirstPlay)
        { MyUnityIAP.RestoredList += "Card Master\n"; }
        else
        {
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "\nCards can now be DOUBLED forever!", "CardsIcon",
                string.Empty, "OK!", string.Empty, null);
        }

        if (RandomEvent.Instance.isVisible)
        { RandomEvent.Instance.SkipOrDoubleNow(); }
    }

    private void BuyCardMasterStart(MenuItemStoreSupercharge mi) {
        if (GameVars.Instance.DebugIAPDisabled)
        { PopupWindow.Instance.ShowIAPDisabled(); return; }
        
        if (GameVars.Instance.DebugIAPFree)
        {
            // The popup names the product with fixed text instead of reading the row's label, as
            // the other flows do.
            string msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", "Card Master");
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!",
                delegate (int btnID, string btnStr2)
                {
                    if (btnID == 3) {
                        // Reaches the handler through the static Instance, which Init assigned.
                        Instance.OnCardMasterPurchased();
                    }
                }
            );
        }
        else
        {
            MyUnityIAP.PurchaseSku(mi.sku, IAPSource.SuperchargeStore);
        }
    }

    /// <summary>
    /// Shared by both coin doubler rows. The row's own sku decides which tier
    /// OnCoinDoublerPurchased grants.
    /// </summary>
    private void BuyCoinDoublerStart(MenuItemStoreSupercharge mi)
    {
        if (GameVars.Instance.DebugIAPDisabled)
        { PopupWindow.Instance.ShowIAPDisabled(); return; }

        if (GameVars.Instance.DebugIAPFree)
        {
            string msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", mi.Name.text);
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!",
                delegate (int btnID, string btn)
                {
                    if (btnID == 3)
                    { OnCoinDoublerPurchased(mi.sku); }
                }
            );
        }
        else
        {
            MyUnityIAP.PurchaseSku(mi.sku, IAPSource.SuperchargeStore);
        }
    }

    /// <summary>
    /// Each tier has its own flag, so owning the 2x tier does not block granting the 4x tier. An
    /// owned tier returns before UpdateList. An SKU with no case skips the switch but still
    /// refreshes the list.
    /// </summary>
    public void OnCoinDoublerPurchased(IAPsku sku)
    {
        switch (sku)
        {
            case IAPsku.Sku_CoinDoubler:
                if (PanelMain.Instance._IAPCoinDoubler) { return; }
                MySettings.Save(SaveKeys.IAPCoinDoubler, true);
                // The flag is set before UpdateCoinBonuses runs, so the recompute happens with
                // ownership already recorded.
                PanelMain.Instance._IAPCoinDoubler = true;

                //Update the bonus for dedicated/coin rate, etc:
                PanelMain.Instance.UpdateCoinBonuses();

                if (PanelMain.Instance._isFirstPlay)
                { MyUnityIAP.RestoredList += "Coin Doubler 2x\n"; }
                else
                {
                    PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Coin earning is doubled forever!", "IconSC_CoinDoublerBig",
                        string.Empty, "OK!", string.Empty, null);
                }
                break;

            case IAPsku.Sku_CoinDoubler2:
                if (PanelMain.Instance._IAPCoinDoubler2) { return; }
                MySettings.Save(SaveKeys.IAPCoinDoubler2, true);
                PanelMain.Instance._IAPCoinDoubler2 = true;

                //Update the bonus for dedicated/coin rate, etc:
                PanelMain.Instance.UpdateCoinBonuses();

                if (PanelMain.Instance._isFirstPlay)
                { MyUnityIAP.RestoredList += "Coin Doubler 4x\n"; }
                else
                {
                    PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Coin earning is quadrupled forever!", "IconSC_CoinDoubler2Big",
                        string.Empty, "OK!", string.Empty, null);
                }
                break;
        }

        UpdateList();
    }

    /// <summary>
    /// The free-debug path grants mi.sku. The real path maps the row type to an AutoMiner SKU
    /// explicitly, so a row type missing from that switch starts no purchase.
    /// </summary>
    private void BuyAutoClickerStart(MenuItemStoreSupercharge mi)
    {
        if (GameVars.Instance.DebugIAPDisabled)
        { PopupWindow.Instance.ShowIAPDisabled(); return; }

        if (GameVars.Instance.DebugIAPFree)
        {
            string msg = string.Format("Buy {0}?\n\nNOTE: IAP is free in this build.", mi.Name.text);
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "DEBUG", msg, string.Empty, "NO", string.Empty, "YES!",
                delegate (int btnID, string btn)
                {
                    if (btnID == 3)
                    { OnAutoClickerPurchased(mi.sku); }
                }
            );
        }
        else
        {
            switch (mi.type)
            {
                case StoreSuperchargeItem.AutoClicker1:
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_AutoMiner1, IAPSource.SuperchargeStore);
                    break;

                case StoreSuperchargeItem.AutoClicker2:
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_AutoMiner2, IAPSource.SuperchargeStore);
                    break;

                case StoreSuperchargeItem.AutoClicker3:
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_AutoMiner3, IAPSource.SuperchargeStore);
                    break;

                case StoreSuperchargeItem.AutoClicker4:
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_AutoMiner4, IAPSource.SuperchargeStore);
                    break;

                case StoreSuperchargeItem.AutoClicker5:
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_AutoMiner5, IAPSource.SuperchargeStore);
                    break;

                case StoreSuperchargeItem.AutoClicker6:
                    MyUnityIAP.PurchaseSku(IAPsku.Sku_AutoMiner6, IAPSource.SuperchargeStore);
                    break;
            }
        }
    }

    /// <summary>
    /// Maps a level from 1 to 6 to its SKU and auto-tap speed. For example, level 3 gives
    /// Sku_AutoMiner3 with IAP_AutoTapSpeed3. Any other level, including 0, gives IAPsku.none with
    /// a speed of 0.
    /// </summary>
    public static IAPsku GetAutoMinerSkuSpeed(int level, out int iSpeed)
    {
        switch (level)
        {
            case 1:
                iSpeed = GameVars.IAP_AutoTapSpeed1;
                return IAPsku.Sku_AutoMiner1;

            case 2:
                iSpeed = GameVars.IAP_AutoTapSpeed2;
                return IAPsku.Sku_AutoMiner2;

            case 3:
                iSpeed = GameVars.IAP_AutoTapSpeed3;
                return IAPsku.Sku_AutoMiner3;

            case 4:
                iSpeed = GameVars.IAP_AutoTapSpeed4;
                return IAPsku.Sku_AutoMiner4;

            case 5:
                iSpeed = GameVars.IAP_AutoTapSpeed5;
                return IAPsku.Sku_AutoMiner5;

            case 6:
                iSpeed = GameVars.IAP_AutoTapSpeed6;
                return IAPsku.Sku_AutoMiner6;
        }

        iSpeed = 0;
        return IAPsku.none;
    }

    /// <summary>
    /// The level only rises. Each case raises it to that SKU's level only when the current level is
    /// lower. A restore of Sku_AutoMiner2 while at level 4 leaves 4. After the switch, whatever the
    /// SKU, the level is saved, the miner is switched on and the list is refreshed.
    /// </summary>
    public void OnAutoClickerPurchased(IAPsku sku)
    {
        switch (sku)
        {
            case IAPsku.Sku_AutoMiner1:
                if (PanelMain.Instance._IAPAutoMinerLevel < 1)
                {
                    PanelMain.Instance._IAPAutoMinerLevel = 1;

                    if (PanelMain.Instance._isFirstPlay)
                    { MyUnityIAP.RestoredList += "Auto Miner 1.0\n"; }
                    else
                    {
                        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Auto Miner 1.0 Installed!\n\nYou can now hold one finger down to auto-mine!" +
                            "\n\nNOTE: Auto Miner 2.0 is now available for purchase.", "IconSC_AutoMinerBig",
                            string.Empty, "OK!", string.Empty, null);
                    }
                }
                break;
            case IAPsku.Sku_AutoMiner2:
                if (PanelMain.Instance._IAPAutoMinerLevel < 2)
                {
                    PanelMain.Instance._IAPAutoMinerLevel = 2;

                    if (PanelMain.Instance._isFirstPlay)
                    { MyUnityIAP.RestoredList += "Auto Miner 2.0\n"; }
                    else
                    {
                        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Upgraded to Auto Miner 2.0!" +
                            "\n\nNOTE: Auto Miner 3.0 is now available for purchase.", "IconSC_AutoMinerBig",
                            string.Empty, "OK!", string.Empty, null);
                    }
                }
                break;
            case IAPsku.Sku_AutoMiner3:
                if (PanelMain.Instance._IAPAutoMinerLevel < 3)
                {
                    PanelMain.Instance._IAPAutoMinerLevel = 3;

                    if (PanelMain.Instance._isFirstPlay)
                    { MyUnityIAP.RestoredList += "Auto Miner 3.0\n"; }
                    else
                    {
                        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Upgraded to Auto Miner 3.0!" +
                            "\n\nNOTE: Auto Miner 4.0 is now available for purchase.", "IconSC_AutoMinerBig",
                            string.Empty, "OK!", string.Empty, null);
                    }
                }
                break;
            case IAPsku.Sku_AutoMiner4:
                if (PanelMain.Instance._IAPAutoMinerLevel < 4)
                {
                    PanelMain.Instance._IAPAutoMinerLevel = 4;

                    if (PanelMain.Instance._isFirstPlay)
                    { MyUnityIAP.RestoredList += "Auto Miner 4.0\n"; }
                    else
                    {
                        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Upgraded to Auto Miner 4.0!" +
                            "\n\nNOTE: Auto Miner 5.0 is now available for purchase.", "IconSC_AutoMinerBig",
                            string.Empty, "OK!", string.Empty, null);
                    }
                }
                break;
            case IAPsku.Sku_AutoMiner5:
                if (PanelMain.Instance._IAPAutoMinerLevel < 5)
                {
                    PanelMain.Instance._IAPAutoMinerLevel = 5;

                    if (PanelMain.Instance._isFirstPlay)
                    { MyUnityIAP.RestoredList += "Auto Miner 5.0\n"; }
                    else
                    {
                        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Upgraded to Auto Miner 5.0!" +
                            "\n\nNOTE: Auto Miner 6.0 is now available for purchase.", "IconSC_AutoMinerBig",
                            string.Empty, "OK!", string.Empty, null);
                    }
                }
                break;
            case IAPsku.Sku_AutoMiner6:
                if (PanelMain.Instance._IAPAutoMinerLevel < 6)
                {
                    PanelMain.Instance._IAPAutoMinerLevel = 6;

                    if (PanelMain.Instance._isFirstPlay)
                    { MyUnityIAP.RestoredList += "Auto Miner 6.0\n"; }
                    else
                    {
                        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "PURCHASED", "Upgraded to Auto Miner 6.0!",
                            "IconSC_AutoMinerBig", string.Empty, "OK!", string.Empty, null);
                    }
                }
                break;
        }
        
        // Saved even when no case changed the level, so the stored value stays equal to the
        // in-memory one.
        MySettings.Save(SaveKeys.IAPAutoMinerLevel, PanelMain.Instance._IAPAutoMinerLevel);

        // Each grant forces the miner on, which overrides a player's earlier toggle-off in
        // Clicked.
        PanelMain._IAPAutoMinerEnabled = true;
        MySettings.Save(SaveKeys.IAPAutoMinerEnabled, PanelMain._IAPAutoMinerEnabled);

        UpdateList();

        //update if we are in the upgrades - software section visible:
        if (AppUpgrades.Instance.gameObject.activeInHierarchy)
        { AppUpgrades.Instance.UpdateSoftwareDisplay(); }
    }



    #endregion

    /// <summary>
    /// For each row it shows the store's localized price when the store returned a product with a
    /// non-empty price string. Otherwise the row redraws itself with UpdateItem. Rows with no SKU,
    /// such as hyperbit effects, always take the UpdateItem path.
    /// </summary>
    private void UpdateList(bool bResetPos = false)
    {
        foreach (MenuItemStoreSupercharge m in lMenuItems)
        {
            //Get price:
            if (m.sku == IAPsku.none)
            { m.UpdateItem(); continue; }

            Product prod = MyUnityIAP.GetItemDetails(m.sku);
            if (prod == null)
            { m.UpdateItem(); continue; }

            if (string.IsNullOrEmpty(prod.metadata.localizedPriceString))
            { m.UpdateItem(); continue; }

            m.SetPrice(prod.metadata.localizedPriceString);
        }

        // Unity cannot start a coroutine on an inactive object, so the scroll reset is skipped
        // while the screen is hidden.
        if (gameObject.activeInHierarchy)
        { StartCoroutine(ResetScrollViewCR(bResetPos)); }
    }

    /// <summary>
    /// The first two frame waits let row changes from UpdateList land before the grid is told to
    /// reposition. The next two give that reposition time to apply before the scroll view is reset
    /// to its start or only re-clamped.
    /// </summary>
    IEnumerator ResetScrollViewCR(bool bResetPos = false)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        gridMenu.repositionNow = true;

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (bResetPos)
        { uiScrollView.ResetPosition(); }
        else
        { uiScrollView.UpdatePosition(); }
    }

    #region "The actual game functions:"

    /// <summary>
    /// Converts a hyperbit count to a coin amount: the per-hyperbit BTC value times the count,
    /// times 1.5. The 1.5 multiply goes through BF, because BigInteger cannot hold the fraction.
    /// For example, a conversion of 200 and 10 hyperbits gives 2000, then 3000, before rounding.
    /// The result is rounded, then capped at the game's largest number, so the returned amount
    /// never exceeds that cap.
    /// </summary>
    public BigInteger CalculateWindfallAmountOnHB(int hbValue)
    {
        //New formula: 1.5x hb value (in btc), which gets multipled by the current hb bonus in the game!
        BigInteger biWf;
        float flExtra = 1.5f;

        BigInteger hbVal = PanelMain.Instance.GetHyperbitBTCConversion();
        biWf = hbVal * hbValue;
        biWf = BF.ToBigInt(BF.FromBigInt(biWf) * BF.num(flExtra));

        // Rounding happens before the cap, so a value clamped at the maximum is returned exactly
        // as the maximum.
        biWf = QuameFen.RoundTo3DigitValue(biWf);

        //Don't allow it to give over the game max balance
        if (biWf >= PanelMain.Instance._biBiggestNumberInGame){ biWf = PanelMain.Instance._biBiggestNumberInGame;}

        return biWf;
    }

    #endregion
}
