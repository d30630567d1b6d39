/*
 * Collects offline earnings and offers them to the player in a claim popup. SpawnOffline adds each
 * reward to a static total. If items cannot spawn yet, it queues the claim, and Update retries
 * after a second with a zero amount. Once server time is settled, it shows the pickup and at once
 * calls ShowClaim. ShowClaim takes the total and zeroes it. Button 3 in the popup tries a rewarded
 * video that pays double, and any other button pays the base amount as coins.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class OfflineRewards : MonoBehaviour
{
    public static OfflineRewards Instance;

    public GameObject _goParent;
    public UILabel labelTitle;
    public UISprite sprIconGold;
    public UISprite sprIconEmail;

    /// <summary>
    /// none means idle, queued waits for Update's retry, visible means the pickup is shown, and
    /// open is set while ShowClaim runs.
    /// </summary>
    public enum ThisState { none = 0, queued = 1, visible = 2, open = 3 }
    public static ThisState _state = ThisState.none;

    /// <summary>
    /// The total grows across SpawnOffline calls until ShowClaim takes it or ForfeitClaim clears
    /// it.
    /// </summary>
    public static System.Numerics.BigInteger _biOfflineTotal = 0L;

    static bool bVerboseLog = false;

    /// <summary>
    /// Update calls SpawnOffline again once Time.time passes this value.
    /// </summary>
    public static float _fSpawnTime = 0;

    public static bool _IsDailyDoubleAvailable = false;

    /// <summary>
    /// ForfeitClaim and ShowClaim release this entry through IconSlotDone and then null it, so it
    /// is released at most once.
    /// </summary>
    private PanelMain.IconSlotEntry _iconSlotEntry;


    void Awake()
    {
        Instance = this;
        // The collider stays off until a claim is shown, so taps reach OnPress only then.
        GetComponent<Collider>().enabled = false;

        _biOfflineTotal = 0;

    }


    public void SpawnOffline( System.Numerics.BigInteger biReward, long pausedSecs)
    {
        // Adding before any checks keeps the reward through a queued retry. The retry passes 0, so
        // 500 queued and then retried still totals 500.
        _biOfflineTotal += biReward;
        if (bVerboseLog)
            D.LogW("OfflineRewards: Total Add {0} Total {1} ServerTime {2}", biReward, _biOfflineTotal, !ServerSettings.isCheckingServerTime);

        if (PanelMain.Instance.GeneralSpawnItemCheck(false) == false)
        {
            if (bVerboseLog)
                D.Log("OfflineRewards: Can't spawn offline yet, try again in a few");
            if (_state == ThisState.visible)
            {
                // False keeps the total so the requeued retry can still pay it.
                ForfeitClaim(false);
            }
            _state = ThisState.queued;
            _fSpawnTime = Time.time + 1;
            return;
        }

        // If we aren't sure that we have valid server time, then don't allow the display of the Coin until server time confirms     
        if ( ServerSettings.isCheckingServerTime)
        {
            return;
        }

        // Start hidden
        labelTitle.text= "CLAIM";
        sprIconEmail.gameObject.SetActive(false);
        sprIconGold.gameObject.SetActive(true);
        // Already visible: the new amount just adds to the pending total.
        if (_state == ThisState.visible)
        {
            return;
        }
        if (bVerboseLog)
            D.Log("OfflineRewards: SHOWING");
        _state = ThisState.visible;
        Instance.GetComponent<Collider>().enabled = true;
        _goParent.gameObject.SetActive(true);


        HOTween.Kill(_goParent.transform);
        HOTween.Kill(transform);
        _goParent.transform.localPosition = new Vector3(0f, 0f, 0f); ;

        SoundManager.PlaySound(SoundName.newMail, 1f, 1f);
        transform.localPosition = PanelMain.Instance._CoinSpawnPoint;
        // Starts at the coin spawn point with zero scale.
        transform.localScale = new Vector3(0f, 0f, 0f);

        ShowClaim(pausedSecs);
    }


    /// <summary>
    /// Showing is ignored in the none and queued states, and hiding always applies; both need
    /// Instance to be set.
    /// </summary>
    public static void SetVisible( bool visible )
    {
        if (bVerboseLog)
            D.LogW("OfflineRewards SetVisible: {0} _state: {1}", visible, _state);
        if ( Instance != null)
        {
            if ( visible == true)
            {
                if ((_state == ThisState.none) ||
                   (_state == ThisState.queued))
                  return;
            }

            Instance.GetComponent<Collider>().enabled = visible;
            Instance._goParent.SetActive(visible);
        }
    }

    public void ForfeitClaim(bool bClearTotal = true)
    {
        HOTween.Kill(_goParent.transform);
        HOTween.Kill(transform);

        SetVisible(false);

        _state = ThisState.none;
        if ( bClearTotal)
        {
            _biOfflineTotal = 0;
        }

        if ( _iconSlotEntry != null )
        {
            PanelMain.Instance.IconSlotDone(_iconSlotEntry);
            _iconSlotEntry = null;
        }

    }


    void ShowClaim( long pausedSecs )
    {
        if (_iconSlotEntry != null)
        {
            PanelMain.Instance.IconSlotDone(_iconSlotEntry);
            _iconSlotEntry = null;
        }
        SetVisible(false);
        SoundManager.PlaySound(SoundName.fanfare1_alt, 1f, 1f);
        _state = ThisState.open;

        // Takes the total as a snapshot and zeroes it, so rewards arriving later start a new
        // total.
        System.Numerics.BigInteger biCurrent = _biOfflineTotal;
        _biOfflineTotal = 0;

        string currency = string.Empty;

        string sTitle = "WELCOME BACK!";
        string sCurrent = string.Format("  {0:0.0}{1}", QuameFen.SizeSuffixBig(biCurrent, "{0:0.##}"), currency);
        string sDouble = string.Format("  {0:0.0}{1}", QuameFen.SizeSuffixBig(biCurrent * 2, "{0:0.##}"), currency);
        string sMessage = string.Format("Double your offline\nearnings for free!!!\n\n\n", sCurrent, sDouble);
        string sIcon = "ExchangeCoin4";
        PopupWindowStyle popupType = PopupWindowStyle.Offline;
        // With nothing to award, the popup becomes a connection warning with no amount shown.
        if (biCurrent == 0)
        {
            sTitle = "NO INTERNET/DATA CONNECTION";
            sIcon = "NoSymbolIcon";
            sMessage = "Please ensure you have a working Internet/Data connection to claim your offline earnings and reset your daily hyperbits & spin!";
            popupType = PopupWindowStyle.Main;
            sCurrent = string.Empty;
        }

        // Idle again before the popup opens, so a new SpawnOffline is not treated as visible.
        _state = ThisState.none;

        string adTag = string.Empty;
        adTag = "DailyDouble";

        PopupWindow.Instance.Show(popupType, sTitle, sMessage, sIcon, string.Empty, "OK!", string.Empty,
            (int btnID, string result) => {

                // Button 3 is the video path; any other button takes the base award.
                if (btnID == 3)
                {
                    MyFlurry.LogEvent( FlurryEvent.OfflineDoubler, FlurryParams.Choice, "ShowVideo" );
                    Singleton<QuamefenAnalytics>.instance.TrackAdInteract(EraManager.currentEra, MyAdLocation.dailydouble, MyAdState.started, QuamefenRewardType.DoubleOffline,
                                                                    (float)biCurrent, (int)pausedSecs);
                    TryShowVideo(biCurrent);
                }
                else
                {
                    MyFlurry.LogEvent( FlurryEvent.OfflineDoubler, FlurryParams.Choice, "No" );
                    AwardOffline(biCurrent);
                    Singleton<QuamefenAnalytics>.instance.TrackAdInteract(EraManager.currentEra, MyAdLocation.dailydouble, MyAdState.declined, QuamefenRewardType.DoubleOffline,
                                                                    (float)biCurrent, (int)pausedSecs);
                    WelcomeBundleManager.Instance.ActivateBundle();
                    // Debug message
                    bool bDebugStats = MySettings.Load(SaveKeys.debugShowOfflineInfo, false);
                    if (GameVars.Instance.DebugMenu && bDebugStats && PanelMain._debug_ieOfflineHighest != null)
                    {
                        sMessage = string.Format("Time Paused: {0}\nTime Awarded: {1}\n\nHighest Time Investment:\n{2}\nMax Time Possible: {3}",
                                            QuameFen.TimeSpanString(TimeSpan.FromSeconds(PanelMain._debug_OfflinePausedSecs)),
                                            QuameFen.TimeSpanString(TimeSpan.FromSeconds(PanelMain._debug_OfflineHighestAwardSecs)),
                                            PanelMain._debug_ieOfflineHighest.name, QuameFen.TimeSpanString(TimeSpan.FromSeconds(PanelMain._debug_OfflineHighestSecs)) );

                        PopupWindow.Instance.Show(PopupWindowStyle.Main, "DEBUG",
                                                sMessage, sIcon, string.Empty,
                                                "OK!", string.Empty, (int btnID2, string result2) => { }
                                                );
                    }
                }
            }, sCurrent, adTag, sDouble);

        HOTween.Kill(_goParent.transform);
        HOTween.Kill(transform);

    }

    void TryShowVideo( System.Numerics.BigInteger biAward)
    {
        // Result 1 pays double; any other result still pays the base award.
        VideoMediation.ShowVideo(MyAdLocation.dailydouble, MyVideoProviders.all, (int result) =>
        {
            if (result == 1)
            {
                AwardOffline(biAward * 2);

                Singleton<QuamefenAnalytics>.instance.TrackAdInteract(EraManager.currentEra, MyAdLocation.dailydouble, MyAdState.completed, QuamefenRewardType.DoubleOffline);
                WelcomeBundleManager.Instance.ActivateBundle();
            }
            else
            {
                AwardOffline(biAward );
                Singleton<QuamefenAnalytics>.instance.TrackAdInteract(EraManager.currentEra, MyAdLocation.dailydouble, MyAdState.failed, QuamefenRewardType.DoubleOffline);
            }

            WelcomeBundleManager.Instance.ActivateBundle();
       });
    }

    void AwardOffline( System.Numerics.BigInteger biAward)
    {
        // Zero or negative awards spawn no coin.
        if ( biAward>0)
        {
            PanelMain.Instance.SpawnCoin(CoinSourceType.OfflineEarnings, PanelMain.SpawnMode.spawnCoinValue, 0, Avatar.Instance._CharIdle.gameObject, biAward, true );
        }
    }


    void OnPress(bool isDown)
    {
        // Ignores releases and taps that come too soon after idle; otherwise it opens the claim
        // with zero paused seconds.
        if (!isDown || PanelMain.Instance._timeIdleTimer <= GameVars.MinTimeIgnoreFastTaps)
            return;

        ShowClaim(0);
     }

    void Update()
    {
        if ( _state == ThisState.queued )
        {
            if ( Time.time > _fSpawnTime)
            {
                // Retries with 0 because the amount was already added to the total on the first
                // attempt.
                SpawnOffline(0, 0);
            }
        }
    }


}
