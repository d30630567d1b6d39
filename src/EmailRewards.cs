/*
 * Runs a timed in-game email that offers a prize for a task such as watching a video, viewing an
 * ad, enabling a banner, sharing a selfie or reading a news creative. While no email exists,
 * Update polls and calls SpawnEmail once the scheduled time passes. Tapping the icon (OnPress)
 * fills a popup from a shuffled list of text rows and a drawn prize, and the action button hands
 * off to DoTask. Task callbacks call DoReward(false), which respawns the icon in reward mode with
 * the type and prize kept, and the next tap pays out through DoRewardActual. ResetEmail returns to
 * the none state and schedules the next spawn, and the task and reward paths end there.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Numerics;
using Holoville.HOTween;

public class EmailRewards : MonoBehaviour
{
    public GameObject _goParent;
    /// <summary>
    /// Singleton set in Awake and again in Init; the static SetVisible reaches the component
    /// through it and does nothing while it is null.
    /// </summary>
    public static EmailRewards Instance;

    /// <summary>
    /// Global switch read by Update and SpawnEmail; ToggleEnable flips it and saves it under
    /// settingsEmailRewards.
    /// </summary>
    public static bool isEnabled = true;
    /// <summary>
    /// Base spacing in seconds between emails: ResetEmail schedules 180 plus or minus a quarter, so
    /// 135 to 225 seconds, and blocked spawns retry after a sixth of it, 30 seconds.
    /// </summary>
    float _spawnEmailDelay { get { return 180; } }
    float _spawnEmailDelayFirst { get { return 60; } }
    /// <summary>
    /// Time.time after which Update may call SpawnEmail; written by ResetEmail, by SpawnEmail's
    /// retry branches and by SpawnQueueShare.
    /// </summary>
    float _fSpawnEmailTime = 0;

    /// <summary>
    /// Text rows for the current era, kept shuffled; _currentRow walks through them and the list is
    /// reshuffled when the index wraps.
    /// </summary>
    List<Google2u.DB_MiscLinesRow> _EmailRows = new List<Google2u.DB_MiscLinesRow>();

    /// <summary>
    /// none means no email exists and Update may schedule one; visible means the icon is on screen
    /// awaiting a tap; open means the email popup is showing.
    /// </summary>
    public enum EmailState
    {
        none,
        visible,
        open
    }

    public enum EmailTypes
    {
        none,
        video,
        banner,
        invitefb,
        push,
        noodlenews,
        share,
        interstitial,
        quamefennews
    }

    public enum EmailRewardPrize
    {
        none,
        coinvalue,
        coinblast,
        tapbuff,
        hb1,
        hb2
    }

    /// <summary>
    /// Kept out of Unity serialization, so it always starts as none rather than a value saved with
    /// the scene.
    /// </summary>
    [System.NonSerialized]
    public EmailState _emailState = EmailState.none;

    public UILabel _LabelFrom;
    public UILabel _LabelBody;
    public UILabel _LabelTask;
    public UILabel _LabelReward;
    public UILabel _LabelAction;
    public UISprite _sprCoin;
    public UISprite _sprHb;
    public GameObject _goBadge;

    int _currentRow = 0;

    /// <summary>
    /// View counters compared against the GameVars caps in the offer checks; DoTask and
    /// OnNewBannerVisible increment them and save them through MySettings.
    /// </summary>
    public static int _VideoViewCount = 0;
    public static int _AdViewCount = 0;
    public static int _BannerViewCount = 0;
    public static MyVideoProviders _VideoProviders = MyVideoProviders.UnityAds;
    
    /// <summary>
    /// Set and saved when a push or invite email is opened.
    /// </summary>
    public static bool _EmailPushPrompt = false;
    public static bool _EmailInvitePrompt = false;
    /// <summary>
    /// Pending-work flags read first by GetRandomType: a queued share wins over an available news
    /// creative.
    /// </summary>
    bool isNoodleNewsAvailable = false;
    bool isShareQueued = false;

    /// <summary>
    /// Task, reward amount and prize of the email in progress; reward mode reuses them, so the
    /// payout matches what the opened email advertised.
    /// </summary>
    EmailTypes _currentType;
    BigInteger _biCurrentReward;
    EmailRewardPrize _currentPrize;

    /// <summary>
    /// Prize draw for each opened email; Awake fills it with tapbuff, coinblast and hb1.
    /// </summary>
    URandom.ShuffleBagCollection<EmailRewardPrize> _rewardShuffle;

    bool _isFirstEmail = true;
    bool _isPaused = false;
    bool _didShowNoodleNews = false;
    /// <summary>
    /// Static, so the news creative is queried at most once while the class stays loaded, not once
    /// per instance.
    /// </summary>
    public static bool _didCheckNoodleNews = false;
    bool _didShowQuameFenNews = false;
    /// <summary>
    /// Campaign cached by QuameFenNewsAvailable and shown later by DoTask.
    /// </summary>
    ServerCampaignSettings _fpNews;
    bool _bVerboseLog = false;
    /// <summary>
    /// Slot reserved from PanelMain when the icon spawns; OnPress releases it and sets it to null,
    /// so the slot is released only once.
    /// </summary>
    PanelMain.IconSlotEntry _iconSlotEntry;

    /// <summary>
    /// Colour tags AddMsg puts before a heading and before its contents.
    /// </summary>
    string _clrStatsHeading = "[CCCCCC]";
    string _clrStatsContents = "[FFFFFF]";

    void Awake()
    {
        Instance = this;
        // The collider stays off until SpawnEmail enables it, so the hidden icon can't be tapped.
        GetComponent<Collider>().enabled = false;
        _rewardShuffle = new URandom.ShuffleBagCollection<EmailRewardPrize>();
        _rewardShuffle.Add(EmailRewardPrize.tapbuff, 20);
        _rewardShuffle.Add(EmailRewardPrize.coinblast, 77);
        _rewardShuffle.Add(EmailRewardPrize.hb1, 3);
    }

    /// <summary>
    /// Starts the first cycle with bInit true; OnEraChange reloads rows for the new era and resets
    /// without that flag.
    /// </summary>
    public void Init()
    {
        Instance = this;
        InitLines();
        ResetEmail(true);
    }

    public void OnEraChange()
    {
        InitLines();
        ResetEmail();
    }

    void Start()
    {
        NoodleNewsClient.OnWillShowCreative += NoodleNewsClient_OnWillShowCreative;
        NoodleNewsClient.OnWillShowMoreGames += NoodleNewsClient_OnWillShowMoreGames;
        NoodleNewsClient.OnDidDismissCreative += NoodleNewsClient_OnDidDismissCreative;
        NoodleNewsClient.OnDidDismissMoreGames += NoodleNewsClient_OnDidDismissMoreGames;
    }

    public void OnGDPRDone()
    {
        // Opens the news session only after the consent step, choosing the store label by
        // platform; the editor uses the Android label.
        if ((Application.platform == RuntimePlatform.Android) || Application.isEditor)
        {
            D.LogD("NoodleNews StartSession google");
            NoodleNewsClient.StartSession("google");
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            D.LogD("NoodleNews StartSession ios");
            NoodleNewsClient.StartSession("ios");
        }
    }

    void PauseGame(bool shouldPause)
    {
        // Forwards to PanelMain only when the requested state differs, so repeated calls don't
        // pause or resume twice.
        if (_isPaused == shouldPause)
            return;
        _isPaused = shouldPause;
        PanelMain.Instance.PauseGame(shouldPause);
    }
    
    void NoodleNewsClient_OnDidDismissMoreGames()
    {
        D.LogD("NoodleNewsClient_OnDidDismissMoreGames");
    }

    void NoodleNewsClient_OnDidDismissCreative(bool positiveActionTaken)
    {
        D.LogD("NoodleNewsClient_OnDidDismissCreative, positiveActionTaken = {0}", positiveActionTaken);
        // Dismissing a news creative is what pays for the noodlenews task: it enters reward mode
        // whatever positiveActionTaken is.
        DoReward(false);
    }

    void NoodleNewsClient_OnWillShowMoreGames()
    {
        D.LogD("NoodleNewsClient_OnWillShowMoreGames");
    }

    void NoodleNewsClient_OnWillShowCreative(bool shouldMuteAudio)
    {
        D.LogD("NoodleNewsClient_OnWillShowCreative, shouldMuteAudio = {0}", shouldMuteAudio);
    }

    void DebugEmails()
    {
        D.LogD("_emailState: {0} active: {1}", _emailState, _goParent.activeInHierarchy);
    }

    void InitLines()
    {
        _EmailRows.Clear();
        _currentRow = 0;
        foreach (Google2u.DB_MiscLinesRow row in Google2u.DB_MiscLines.Instance.Rows)
        {
            // Keeps only EmailReward rows of the current era with both lines set, because OnPress
            // shows _Line as the sender and _Line2 as the body.
            if (row._Type != "EmailReward") continue;
            if (string.IsNullOrEmpty(row._Line) || string.IsNullOrEmpty(row._Line2)) continue;
            if (row._Era != (int)EraManager.currentEra) continue;
            _EmailRows.Add(row);
        }
        _EmailRows.Shuffle();
    }

    void ResetEmail(bool bInit=false)
    {
        _emailState = EmailState.none;
        // Tweens on the icon and its parent are stopped before hiding, so no bobbing loop keeps
        // running; setting the state to none lets Update poll again.
        HOTween.Kill(transform);
        HOTween.Kill(_goParent.transform);
        _goParent.gameObject.SetActive(false);

        float fSpawnDelay = _spawnEmailDelay;
        if (bInit)
            fSpawnDelay = _spawnEmailDelayFirst;

        D.LogD("News SpawnEmailDelay: {0}", fSpawnDelay);
        // With a 180-second base the variance is 45, so the next email is due between 135 and 225
        // seconds from now.
        float fVariance = _spawnEmailDelay / 4f;
        _fSpawnEmailTime = Time.time + UnityEngine.Random.Range(_spawnEmailDelay - fVariance, _spawnEmailDelay + fVariance);
    }

    void CheckNoodleNewsAvailableAsync()
    {
        // Asks the news client once whether a creative is pending and stores the answer for
        // GetRandomType; later calls return at once.
        if (_didShowNoodleNews || _didCheckNoodleNews)
            return;
        _didCheckNoodleNews = true;
        isNoodleNewsAvailable = NoodleNewsClient.HasPendingCreative();
        D.LogD("isNoodleNewsAvailable: {0}", isNoodleNewsAvailable);
    }

    bool QuameFenNewsAvailable()
    {
        // Once a campaign email has been shown this session, it reports nothing. Until then it
        // loads the campaign on each call, and a null load means there is no news to offer.
        if (_didShowQuameFenNews)
        {
            if(_bVerboseLog)
                D.LogD("EmailRewards: FPNews already prompted this session, will try next if not shown already");
            return false;
        }
        _fpNews = ServerSettings.ServerCampaignLoad(IAPSource.FPNews);
        if (_fpNews == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// When true, the next spawn shows the REWARD badge, and a tap pays out instead of opening a
    /// new task.
    /// </summary>
    bool _bRewardMode = false;
    public void SpawnEmail()
    {
        // Each guard that blocks the spawn moves _fSpawnEmailTime forward and leaves the state
        // none, so Update tries again later.
        if (_emailState == EmailState.visible)
            return;

        // 30 seconds normally; 1 second in reward mode, so an earned reward shows up soon after a
        // blocker clears.
        float fResetTime = (_spawnEmailDelay / 6f);
        if (_bRewardMode)
            fResetTime = 1f;
        if(_bVerboseLog)
            D.LogD("EmailRewards: TrySpawnEmail");
        if (!isEnabled)
            return;
        if (!PanelMain.Instance.GeneralSpawnItemCheck(false))
        {
            if(_bVerboseLog)
                D.LogD("EmailRewards: Can't spawn email yet, try again in a few");
            _fSpawnEmailTime = Time.time + fResetTime;
            return;
        }
        // No email appears before version 1.5 while there are no stat resets in the Modern era;
        // for example, version 1.4 with zero resets retries every 30 seconds.
        if (PanelMain.Instance._softwareVersion.Version < 1.5f && PanelMain.Instance._StatResets == 0 && EraManager.currentEra == GameEra.Modern)
        {
            if (_bVerboseLog)
                D.LogD("EmailRewards: Not high enough version yet {0}, try again in a few", PanelMain.Instance._softwareVersion.Version);
            _fSpawnEmailTime = Time.time + fResetTime;
            return;
        }
        // Waits a full 180 seconds while a banner request is pending.
        if (AdBannerManager.isRequesting)
        {
            if(_bVerboseLog)
                D.LogD("EmailRewards: Can't spawn while requesting banner ad");
            _fSpawnEmailTime = Time.time + _spawnEmailDelay;
            return;
        }
        // Only a fresh email picks a type; reward mode keeps _currentType from the finished task.
        if (!_bRewardMode)
        {
            _LabelAction.text = "OPEN";
            _currentType = GetRandomType();
            _lastEmailType = _currentType;
            CheckNoodleNewsAvailableAsync();
            if(_bVerboseLog)
                D.LogD("EmailRewards: Got Type {0}", _currentType);
        }
        else
        {
            _LabelAction.text = "REWARD";
        }
        _goBadge.SetActive(_bRewardMode);

        // none means there is no offer, because there is no internet or nothing is available; it
        // retries in 30 seconds.
        if (_currentType == EmailTypes.none)
        {
            if(_bVerboseLog)
                D.LogD("EmailRewards: Got Type none, try again in {0}", (_spawnEmailDelay / 6f));
            _fSpawnEmailTime = Time.time + (_spawnEmailDelay / 6f);
            return;
        }

        // The collider goes on and the state becomes visible before animating; once the state is
        // visible, Update stops polling.
        Instance.GetComponent<Collider>().enabled = true;
        _emailState = EmailState.visible;
        _goParent.gameObject.SetActive(true);
        // Existing tweens are killed first, so the new ones don't stack on an old loop.
        HOTween.Kill(_goParent.transform);
        HOTween.Kill(transform);

        _goParent.transform.localPosition = new Vector3(0,0,0);

        SoundManager.PlaySound(global::SoundName.newMail);

        transform.localPosition = PanelMain.Instance._CoinSpawnPoint;
        transform.localScale = new Vector3(0, 0, 0);

        // Reserves a slot whose yPos is the icon's target height.
        _iconSlotEntry = PanelMain.Instance.IconSlotFindOpen(PanelMain.IconSlotType.email, this.gameObject);

        // Grows from zero scale at the coin spawn point to x -175 at the slot height in half a
        // second.
        HOTween.To(transform, .5f, new TweenParms()
            .Prop("localPosition", new Vector3(-175, _iconSlotEntry.yPos, 0), false).Prop("localScale", new Vector3(1, 1, 1), false)
            .Ease(EaseType.EaseOutSine).OnComplete(delegate()
            {
            }));

        // After that half second, the parent bobs 20 units up from its start and back, looping
        // until a Kill.
        HOTween.To(_goParent.transform, .5f, new TweenParms().Delay(0.5f)
            .Prop("localPosition", new Vector3(0, 20, 0), true)
            .Ease(EaseType.EaseOutSine)
            .Loops(-1, LoopType.Yoyo));
    }

    public static void SetVisible(bool visible)
    {
        if (Instance != null)
        {
            // Showing is refused while no email exists, so callers can restore hidden UI without
            // an empty icon appearing.
            if (visible && Instance._emailState == EmailState.none)
                return;
            Instance.GetComponent<Collider>().enabled = visible;
            Instance._goParent.SetActive(visible);
        }
    }

    bool SelfieShareAllowed()
    {
        //check last prompt time
        long lastPromptTime = MySettings.Load(SaveKeys.lastSelfiePrompt, 0);
        // Allows one selfie prompt per hour; with nothing saved, the default 0 reads back as
        // DateTime.MinValue, so the first prompt passes.
        DateTime past = DateTime.FromBinary(lastPromptTime);
        TimeSpan ts = DateTime.Now.Subtract(past);
        if (ts.TotalHours < 1.0)
            return false;

        return true;
    }

    public void SpawnQueueShare(float fDelay, bool bSkipTimeCheck = false)
    {
        //don't spawn email before version 1.5
        if (PanelMain.Instance._softwareVersion.Version < 1.5f)
            return;
        // The prompt time is saved before the email appears, so the hour limit counts from
        // queuing; bSkipTimeCheck bypasses the hour check but still saves the time.
        if(!bSkipTimeCheck)
        {
            if (!SelfieShareAllowed())
                return;
        }

        //set the prompt time
        MySettings.Save(SaveKeys.lastSelfiePrompt, DateTime.Now.ToBinary());

        //set delay and spawn
        isShareQueued = true;
        // If no email is active, the spawn is pulled to fDelay seconds from now; otherwise the
        // flag waits for the next spawn, where GetRandomType picks share first.
        if (_emailState == EmailState.none)
            _fSpawnEmailTime = Time.time + fDelay;
    }
    void Update()
    {
        // Polls only while enabled and with no email; once the time passes, SpawnEmail either
        // shows an email or pushes the time out.
        if (!isEnabled)
            return;
        if (_emailState != EmailState.none)
            return;
        if (Time.time > _fSpawnEmailTime)
        {
            SpawnEmail();
        }
    }

    void AddMsg(StringBuilder sb, string heading, string contents, params object[] args)
    {
        // Writes one line as heading colour, heading, colon and contents colour, followed by the
        // contents formatted with args.
        sb.AppendLine(_clrStatsHeading + heading + ": " + _clrStatsContents + string.Format(contents, args));
    }

    public void ToggleEnable()
    {
        // Flips and saves the setting, then resets, so any shown email is removed and the timer
        // restarts.
        isEnabled = !isEnabled;
        MySettings.Save(SaveKeys.settingsEmailRewards, isEnabled);
        ResetEmail();
    }
    
    EmailTypes _lastEmailType = EmailTypes.none;
    EmailTypes GetRandomType()
    {
        if (_bVerboseLog)
            D.LogD("EmailRewards: GetRandomType() _isFirstEmail = {0}", _isFirstEmail);

        //don't email when no internet connection
        if(!QuameFen.InternetReachable())
            return EmailTypes.none;

        if (isShareQueued)
            return EmailTypes.share;
        if (isNoodleNewsAvailable)
            return EmailTypes.noodlenews;
        // Skipping campaign news right after a noodlenews email keeps two news emails from
        // following each other.
        if (_lastEmailType != EmailTypes.noodlenews && QuameFenNewsAvailable())
            return EmailTypes.quamefennews;

        EmailTypes theType;

        List<EmailTypes> types = new List<EmailTypes>();
        if (VideoOffersAvailable())
            types.Add(EmailTypes.video);
        if (BannerOffersAvailable())
            types.Add(EmailTypes.banner);
        if (AdOffersAvailable())
            types.Add(EmailTypes.interstitial);

        if (_bVerboseLog)
            D.LogD("Types allowed: {0}", types.ToPrettyString());
        if (types.Count == 0)
            return EmailTypes.none;
        // Re-picks until the type differs from the last one, unless only one is available; for
        // example, with video and banner offered and video last, it repeats until banner, while
        // with only video it returns video.
        do{
            theType = types.PickRandom();
            if (types.Count < 2) break;
        }while(theType == _lastEmailType);
        return theType;
    }

    bool BannerOffersAvailable()
    {
        // Cap rule shared by the three offer checks: a negative maximum disables the offer, zero
        // means no limit, and a positive maximum caps the count, so maximum 3 with count 3 returns
        // false.
        if (GameVars.EmailBannerViewsMax < 0)
        {
            D.Log("EMAIL: Banner Ads Disabled!");
            return false;
        }
        if (GameVars.EmailBannerViewsMax > 0 && _BannerViewCount >= GameVars.EmailBannerViewsMax)
        {
            return false;
        }
        return true;
    }

    bool VideoOffersAvailable()
    {
        if (GameVars.EmailVideoViewsMax < 0)
        {
            D.Log("EMAIL: Video Ads Disabled!");
            return false;
        }
        if (GameVars.EmailVideoViewsMax > 0 && _VideoViewCount >= GameVars.EmailVideoViewsMax)
        {
            return false;
        }
        // After the cap passes, VideoMediation decides whether a video can play at the email
        // location.
        return VideoMediation.VideoOffersAvailable(MyAdLocation.emailReward);
    }

    bool AdOffersAvailable()
    {
        if (GameVars.AdViewsMax < 0)
        {
            D.Log("EMAIL: Interstitial Ads Disabled!");
            return false;
        }
        if (GameVars.AdViewsMax > 0 && _AdViewCount >= GameVars.AdViewsMax)
        {
            return false;
        }
        // Same cap rule with AdViewsMax, then VideoMediation decides whether an interstitial is
        // ready.
        return VideoMediation.AdOffersAvailable(MyAdLocation.emailReward);
    }

    private void OnPress(bool isDown)
    {
        // Acts on press-down only after the idle timer exceeds MinTimeIgnoreFastTaps, so a quick
        // tap meant for the game doesn't open the email.
        if (isDown && PanelMain.Instance._timeIdleTimer > GameVars.MinTimeIgnoreFastTaps)
        {
            if (_iconSlotEntry != null)
            {
                PanelMain.Instance.IconSlotDone(_iconSlotEntry);
                _iconSlotEntry = null;
            }
            SetVisible(false);

            SoundManager.PlaySound(global::SoundName.openMail, 1, 1);

            //stop animations
            HOTween.Kill(_goParent.transform);
            HOTween.Kill(transform);

            // A reward-mode tap pays out and resets here; DoRewardActual shows the reward popup
            // itself.
            if (_bRewardMode)
            {
                _bRewardMode = false;
                DoRewardActual();
                ResetEmail();
                return;
            }

            _biCurrentReward = 0;

            //get email string
            Google2u.DB_MiscLinesRow dbEmail = _EmailRows[_currentRow++];
            if (_currentRow >= _EmailRows.Count)
            {
                _currentRow = 0;
                _EmailRows.Shuffle();
            }
            _LabelFrom.text = string.Format("From:\n{0}", dbEmail._Line);
            _LabelBody.text = dbEmail._Line2;

            // Reward amount is captured now, and DoRewardActual pays coinvalue from this stored
            // figure.
            _biCurrentReward = PanelMain.Instance.GetHyperbitBTCConversion();
            string actionStr = string.Empty;

            // Draws a prize that the task types below may overwrite; banner emails never keep
            // coinvalue.
            _currentPrize = _rewardShuffle.Next();
            if (_currentType == EmailTypes.banner && _currentPrize == EmailRewardPrize.coinvalue)
                _currentPrize = EmailRewardPrize.coinblast;

            switch (_currentType)
            {
                case EmailTypes.push:
                    _LabelTask.text = "Enable Push Notifications";
                    actionStr = "SURE!";
                    _currentPrize = EmailRewardPrize.hb1;
                    _EmailPushPrompt = true;
                    MySettings.Save(SaveKeys.emailPushPrompt, true); //don't need a var for it, if it's true we will prompt again
                    break;
                case EmailTypes.invitefb:
                    _LabelTask.text = "Invite Facebook Friends to Play";
                    actionStr = "SURE!";
                    _currentPrize = EmailRewardPrize.hb2;
                    _EmailInvitePrompt = true;
                    MySettings.Save(SaveKeys.emailInvitePrompt, true); //don't need a var for it, if it's true we will prompt again
                    break;
                case EmailTypes.noodlenews:
                    _didShowNoodleNews = true;
                    _LabelFrom.text = string.Format("From:\nZalmevel Studios");
                    _LabelBody.text = "We've got some exciting news for you!";
                    isNoodleNewsAvailable = false;
                    _LabelTask.text = string.Format("Show Noodle News");
                    actionStr = "SHOW!";
                    _currentPrize = EmailRewardPrize.coinblast;
                    break;
                case EmailTypes.quamefennews:
                    _didShowQuameFenNews = true;
                    _LabelFrom.text = string.Format("From:\nQuameFen Games");
                    _LabelBody.text = "We've got some exciting news for you!";
                    _LabelTask.text = string.Format("Read QuameFen News");
                    actionStr = "READ!";
                    _currentPrize = EmailRewardPrize.coinblast;
                    break;
                case EmailTypes.video:
                    _LabelTask.text = "Watch a Video";
                    actionStr = "WATCH!";
                    break;
                case EmailTypes.interstitial:
                    _LabelTask.text = "View an Ad";
                    actionStr = "VIEW!";
                    break;
                case EmailTypes.banner:
                    _LabelTask.text = string.Format("Enable Banner Ads for {0} Seconds", GameVars.BannerAdSeconds);
                    actionStr = "SURE!";
                    break;
                case EmailTypes.share:
                    _LabelFrom.text = string.Format("From:\nA Friend");
                    _LabelBody.text = "You look amazing and so does your room!";
                    isShareQueued = false;
                    _LabelTask.text = string.Format("Share a Selfie");
                    actionStr = "SURE!";
                    _currentPrize = EmailRewardPrize.coinblast;
                    break;
            }
            _sprHb.gameObject.SetActive(false);
            _sprCoin.gameObject.SetActive(false);
            // Shows one icon: the coin sprite for coin prizes, the other sprite with a chosen
            // image for hyperbit or tap prizes.
            switch(_currentPrize)
            {
                case EmailRewardPrize.coinvalue:
                    _sprCoin.gameObject.SetActive(true);
                    _LabelReward.text = string.Format("Reward:    {0}", QuameFen.SizeSuffixBig(_biCurrentReward, "{0:0.##}"));
                    break;
                case EmailRewardPrize.coinblast:
                    _sprCoin.gameObject.SetActive(true);
                    _LabelReward.text = string.Format("Reward:    {0}x Coin Blast", PanelMain.Instance.GetHyperbitBTCModifier(1));
                    break;
                case EmailRewardPrize.hb1:
                    _sprHb.gameObject.SetActive(true);
                    _sprHb.spriteName = "Hyperbit0000";
                    _LabelReward.text = string.Format("Reward:    {0}", GameVars.EmailHbReward1);
                    break;
                case EmailRewardPrize.hb2:
                    _sprHb.gameObject.SetActive(true);
                    _sprHb.spriteName = "Hyperbit0000";
                    _LabelReward.text = string.Format("Reward:    {0}", GameVars.EmailHbReward2);
                    break;
                case EmailRewardPrize.tapbuff:
                    _sprHb.gameObject.SetActive(true);
                    _sprHb.spriteName = "IconEvent-TapSpeedUp";
                    _LabelReward.text = string.Format("Reward:    {0}x Tap Speed", GameVars.EmailTapX, GameVars.EmailTapSeconds);
                    break;
            }

            // State open keeps Update from spawning while the popup is up.
            _emailState = EmailState.open;
            PanelMain.Instance.EventEnsureTime();
            PopupWindow.Instance.Show(PopupWindowStyle.Email, "NEW EMAIL", string.Empty, string.Empty, "DELETE", string.Empty, actionStr, delegate(int btnID, string btnStr)
            {
                // Logs every close with type, prize, whether it was skipped and the current view
                // counts.
                MyFlurry.LogEvent(FlurryEvent.EmailReward, FlurryParams.Type, _currentType.ToString(), FlurryParams.PrizeType, _currentPrize.ToString(), FlurryParams.Skipped, (btnID != 3).ToYesNoString(), FlurryParams.VideoViews, _VideoViewCount.ToString(), FlurryParams.BannerViews, _BannerViewCount.ToString());
                // Button 3 is the action button labelled actionStr; any other button deletes the
                // email and schedules the next one.
                if (btnID == 3)
                {
                    DoTask(_currentType);
                }
                else
                {
                    ResetEmail();
                }
            });
        }
    }

    public void DoReward(bool bInstant)
    {
        // bInstant waits for a free moment and pays directly; otherwise reward mode shows a REWARD
        // icon the player taps to collect.
        if (bInstant)
        {
            StartCoroutine(DoRewardCR());
        }
        else
        {
            _bRewardMode = true;
            SpawnEmail();
        }
    }

    IEnumerator DoRewardCR()
    {
        // Waits half a second, then polls every half second while a random event, a tap buff or a
        // purchase is active, so the reward popup doesn't collide with them.
        yield return new WaitForSeconds(.5f);
        while (RandomEvent.Instance.isVisible || PanelMain.Instance._currentTapBuff != BuffTapType.none || MyUnityIAP._isProcessing)
        {
            yield return new WaitForSeconds(.5f);
        }
        DoRewardActual();
    }

    void DoRewardActual()
    {
        string rewardHeading = ("REWARD");
        string rewardStr = ("Thank you!\n\nTap OK for reward.");

        // Heading depends on the task type and payout on the prize; each popup's callback resets
        // before paying.
        switch(_currentType)
        {
            case EmailTypes.video:
                rewardHeading = ("VIDEO REWARD");
                break;
            case EmailTypes.interstitial:
                rewardHeading = ("AD REWARD");
                break;
            case EmailTypes.banner:
                rewardHeading = ("BANNER REWARD");
                break;
            case EmailTypes.noodlenews:
            case EmailTypes.quamefennews:
                rewardHeading = "NEWS REWARD";
                break;
            case EmailTypes.share:
                rewardHeading = "SHARE REWARD";
                break;
        }

        PanelMain.Instance.EventEnsureTime();
        SoundManager.PlaySound(global::SoundName.fanfare2);
        // Coin blast pays the conversion read now, not the amount stored when the email was
        // opened.
        BigInteger biReward = PanelMain.Instance.GetHyperbitBTCConversion();
        switch (_currentPrize)
        {
            case EmailRewardPrize.coinblast:
                PopupWindow.Instance.Show(PopupWindowStyle.Reward, rewardHeading, rewardStr, string.Empty, string.Empty, "OK!", string.Empty, delegate(int btnID, string btnStr) 
                {
                    ResetEmail();
                    PanelMain.Instance.SpawnCoin(CoinSourceType.EmailReward, PanelMain.SpawnMode.spawnCoinValue, 0, _sprCoin.gameObject, biReward, true);
                });
                break;
            case EmailRewardPrize.tapbuff:
                // Closes the phone first so the tap buff can be used.
                if (SmartPhone.Instance.isPhoneOpen)
                    SmartPhone.Instance.ClosePhone();
                rewardStr = string.Format("You will receive {0} TIMES your current Per Tap value for the next {1} seconds!", GameVars.EmailTapX, GameVars.EmailTapSeconds);
                PopupWindow.Instance.Show(PopupWindowStyle.NoSkip, rewardHeading, rewardStr, "IconEvent-TapSpeedUp", "SKIP", string.Empty, "START!", delegate(int btnID, string btnStr) 
                {
                    ResetEmail();
                    // Only START, button 3, begins the buff; SKIP just resets.
                    if (btnID == 3)
                        PanelMain.Instance.BuffStartTap(GameVars.EmailTapSeconds, GameVars.EmailTapX);
                });
                break;
            case EmailRewardPrize.coinvalue:
                PopupWindow.Instance.Show(PopupWindowStyle.Reward, rewardHeading, rewardStr, string.Empty, string.Empty, "OK!", string.Empty, delegate(int btnID, string btnStr)
                {
                    ResetEmail();
                    PanelMain.Instance.SpawnCoin(CoinSourceType.EmailReward, PanelMain.SpawnMode.spawnCoinValue, 0, _sprCoin.gameObject, _biCurrentReward, true);
                });
                break;
            case EmailRewardPrize.hb1:
                PopupWindow.Instance.Show(PopupWindowStyle.Reward, rewardHeading, rewardStr, string.Empty, string.Empty, "OK!", string.Empty, delegate(int btnID, string btnStr) 
                {
                    ResetEmail();
                    PanelMain.Instance.SpawnCoin(CoinSourceType.EmailReward, PanelMain.SpawnMode.spawnHyperbit, GameVars.EmailHbReward1, _sprCoin.gameObject);
                });
                break;
            case EmailRewardPrize.hb2:
                PopupWindow.Instance.Show(PopupWindowStyle.Reward, rewardHeading, rewardStr, string.Empty, string.Empty, "OK!", string.Empty, delegate(int btnID, string btnStr) 
                {
                    ResetEmail();
                    PanelMain.Instance.SpawnCoin(CoinSourceType.EmailReward, PanelMain.SpawnMode.spawnHyperbit, GameVars.EmailHbReward2, _sprCoin.gameObject);
                });
                break;
        }

    }

    public void OnBannerComplete(bool gotAd)
    {
        // A delivered banner enters reward mode; a failure shows an error and resets with no
        // reward.
        if(gotAd)
        {
            DoReward(false);
        }
        else
        {
            string errorStr = "Unable to retrieve an ad at this time.\n\nPlease try again later.";
            PopupWindow.Instance.Show(PopupWindowStyle.Reward, "BANNER AD", errorStr, string.Empty, string.Empty, "OK!", string.Empty, delegate (int btnID, string btnStr)
            {
                ResetEmail();
            });
        }
    }

    void ShowNoodleNews(bool bShow)
    {
        // The reward for this task arrives through the creative's dismiss event, not through a
        // callback here.
        PanelMain.Instance.EventEnsureTime(15);
        NoodleNewsClient.ShowCreative();
    }

    void QuameFenNewsClick(int btnNum)
    {
        // Called by the campaign window; waits 1 second before the reward icon appears.
        StartCoroutine(QuameFenNewsClickAwardCR());
    }

    IEnumerator QuameFenNewsClickAwardCR()
    {
        yield return new WaitForSeconds(1f);
        DoReward(false);
    }

    void DoTask(EmailTypes eType)
    {
        // Resets first, so the email is gone while the task runs; each branch's success path later
        // calls DoReward(false).
        ResetEmail();
        switch (eType)
        {
            case EmailTypes.share:
                MySocial.Instance.ShareRoom(MySocial.ShareRoomSource.Email, delegate(int iRes)
                {
                    // A share result of 1 earns reward mode; any other result only resets.
                    if (iRes == 1)
                        DoReward(false);
                    else
                        ResetEmail();
                });
                break;
            case EmailTypes.noodlenews:
                ShowNoodleNews(true);
                break;
            case EmailTypes.quamefennews:
                ServerSettings.ServerCampaignShow(_fpNews, QuameFenNewsClick);
                break;
            case EmailTypes.push:
                ResetEmail();
                AppFreeStuff.Instance.StartPushEnable(null);
                break;
            case EmailTypes.banner:
                AdBannerManager.Instance.ShowBannerAd(false);
                break;
            case EmailTypes.video:
                VideoMediation.ShowVideo(MyAdLocation.emailReward, _VideoProviders, delegate(int result)
                {
                    PanelMain.Instance.EventEnsureTime(5);
                    // Result 1 counts and saves a view and enters reward mode, result 0 shows an
                    // error, and any other result resets without a message.
                    if (result == 1)
                    {
                        _VideoViewCount++;
                        MySettings.Save(SaveKeys.emailVideoCount, _VideoViewCount);
                        DoReward(false);
                    }
                    else
                    {
                        if (result == 0)
                        {
                            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "OOPS", "Either something went wrong or you canceled before finishing the video.", string.Empty, string.Empty, "OK", string.Empty, delegate {});
                        }
                        ResetEmail();
                    }
                });
                break;
            case EmailTypes.interstitial:
                VideoMediation.ShowAd(MyAdLocation.emailReward, MyAdProviders.all, delegate (int result)
                {
                    PanelMain.Instance.EventEnsureTime(5);
                    // Same result handling as video, counting interstitial views in _AdViewCount.
                    if (result == 1)
                    {
                        _AdViewCount++;
                        MySettings.Save(SaveKeys.emailAdCount, _AdViewCount);
                        DoReward(false);
                    }
                    else
                    {
                        if (result == 0)
                        {
                            PopupWindow.Instance.Show(PopupWindowStyle.Phone, "OOPS", "Something went wrong.", string.Empty, string.Empty, "OK", string.Empty, delegate { });
                        }
                        ResetEmail();
                    }
                });
                break;
        }
    }

    public void OnNewBannerVisible()
    {
        // Counts each banner shown and saves it; BannerOffersAvailable compares the count with the
        // cap.
        _BannerViewCount++;
        MySettings.Save(SaveKeys.emailBannerCount, _BannerViewCount);
    }

    void OnApplicationPause(bool pause)
    {
        // called outside of app launch,  ad was probably closed
        if(Time.time >= 2f)
        {
            // Resuming after the first 2 seconds with the popup still open discards the email, so
            // it doesn't stay open after returning to the app.
            if (!pause && _emailState == EmailState.open)
            {
                if(_bVerboseLog)
                    D.LogD("OnApplicationPause: ResetEmail");
                ResetEmail();
            }
        }
    }
}
