/*
 * Runs a time-travel transition as a chain of HOTween callbacks and coroutines started by
 * OnEnable, changing the game era midway and deactivating itself at the end. The leave half fades
 * the panel in and grows and spins a cloud while spawnBolt flashes random bolts. Phase5 then
 * switches the era, hides non-Room upgrades and strips the avatar before fading uiLeaveParent out.
 * The enter half grows and fades a ball and bolt, and OnFinish restores the avatar and pops the
 * hidden upgrades back in.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TimeTravelSequence : MonoBehaviour {

    public UIPanel panel;
    public UISprite sprCloud;
    public UISprite sprBolt;
    public GameObject goAvatar;
    public GameObject goBGTint;

    public UIWidget uiEnterParent;
    public UIWidget uiLeaveParent;

    //Enter Vars
    public UISprite sprBall;
    public UISprite sprBolt2;

    public UILabel lblSkip;
    public UILabel lblLoading;

    private bool isSpawningBolts;

    public GameEra era;
    /// <summary>
    /// Set only by OnClick, and read only in Phase4's wait loop and Phase5's fade callback, where
    /// it cuts the wait short and sends the sequence straight to OnFinish.
    /// </summary>
    bool _isSkipTriggered = false;

    /// <summary>
    /// Static, so it is shared by every instance; true from OnEnable until OnDisable, which
    /// OnFinish triggers by deactivating this object.
    /// </summary>
    public static bool isTraveling = false;
    void OnEnable()
    {
        isTraveling = true;
        _isSkipTriggered = false;
        // Kills tweens from an earlier run, such as the endless cloud spin, before the values
        // below are reset, so none of them keeps overwriting the new start state.
        KillAllAnimations();
        panel.alpha = 0f;
        sprCloud.alpha = 0f;
        sprCloud.transform.localScale = Vector3.zero;
        sprCloud.transform.localEulerAngles = Vector3.zero;
        sprBolt.gameObject.SetActive(false);

        lblSkip.alpha = 0f;
        lblLoading.alpha = 0f;

        uiLeaveParent.gameObject.SetActive(true);
        uiLeaveParent.alpha = 1f;

        CancelInvoke();
        Phase1();

        SoundManager.MuteMusicAndAmbientTemporarily();

        PanelMain.Instance.BoxClose();
        PanelMain.Instance.BoxResetTimer();
        SpeechBubble.Instance.ClearQueueAndClose();
        PanelMain.Instance.OnSnowStop();
        PanelMain.Instance.EventEnsureTime();
        AchievementSystem.Instance.ClearQueueAndClose();

        // The first travel reads the default true, saves false and hides the skip label, so only
        // later travels offer skipping unless debug mode shows it.
        if (MySettings.Load(SaveKeys.firstTimeTravel, def: true))
        {
            MySettings.Save(SaveKeys.firstTimeTravel, false);
            lblSkip.gameObject.SetActive(false);
        }
        else
        {
            lblSkip.gameObject.SetActive(true);
        }

        if (GameVars.Instance.DebugMode)
        {
            lblSkip.gameObject.SetActive(true);
        }

        SoundManager.StopSound(SoundName.TimeTravelPart1);
        SoundManager.PlaySound(SoundName.TimeTravelPart1);
    }

    void OnDisable()
    {
        isTraveling = false;
    }

    public void OnClick()
    {
        // Only lblSkip's active state is checked, not its alpha, so a skip works while the label
        // is still faded out; the debug menu editor bypasses this check.
        if (!lblSkip.gameObject.activeSelf && !GameVars.Instance.DebugMenuEditor)
            return;

        _isSkipTriggered = true;
        lblSkip.gameObject.SetActive(false);

        SoundManager.FadeStopSound(SoundName.TimeTravelPart1);
    }

    void KillAllAnimations()
    {
        Holoville.HOTween.HOTween.Kill(panel);
        Holoville.HOTween.HOTween.Kill(sprCloud);
        Holoville.HOTween.HOTween.Kill(sprCloud.transform);
        Holoville.HOTween.HOTween.Kill(sprBall);
        Holoville.HOTween.HOTween.Kill(sprBall.transform);
        Holoville.HOTween.HOTween.Kill(sprBolt2);
        Holoville.HOTween.HOTween.Kill(uiLeaveParent);
        Holoville.HOTween.HOTween.Kill(lblSkip);
        Holoville.HOTween.HOTween.Kill(lblLoading);
    }

    void Phase1()
    {
        Phase2();
    }

    void Phase2()
    {
        HOTween.To(panel, 0.25f, new TweenParms()
            .Prop("alpha", 1)
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
                Phase3();
            }));
    }

    void Phase3()
    {
        isSpawningBolts = true;
        // The first bolt comes 0.5 s in; spawnBolt then reschedules itself until isSpawningBolts
        // is cleared.
        Invoke("spawnBolt", 0.5f);

        HOTween.To(lblSkip, 1f, new TweenParms()
            .Prop("alpha", 1)
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(delegate
            {
            }));

        HOTween.To(sprCloud.transform, 1f, new TweenParms()
            .Prop("localScale", new Vector3(3, 3, 1))
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(delegate
            {
            }));

        HOTween.To(sprCloud, 1f, new TweenParms()
            .Prop("alpha", 1)
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(delegate
            {
            }));

        // With isRelative false the target is the absolute angle 360; Loops(-1) repeats the 1.5 s
        // turn until Phase4 kills the tweens on sprCloud.transform.
        HOTween.To(sprCloud.transform, 1.5f, new TweenParms()
            .Prop("localEulerAngles", new Vector3(0, 0, 360), false)
            .Ease(EaseType.Linear)
            .Loops(-1)
            .OnComplete(delegate
            {
            }));

        StartCoroutine(Phase4());
    }

    IEnumerator Phase4()
    {
        // Waits up to 20 × 0.1 s = 2 s, checking the skip flag after each step, so a skip ends the
        // wait within about 0.1 s.
        for (int i=0;i<20;i++)
        {
            yield return new WaitForSeconds(0.1f);

            if (_isSkipTriggered)
                break;
        }

        // Clearing the flag stops a spawnBolt already running from rescheduling itself, and
        // CancelInvoke drops the call already queued.
        isSpawningBolts = false;

        CancelInvoke();

        // Killing before each new tween stops an unfinished Phase3 tween on that target, such as
        // the 1 s fade-in after an early skip, from fighting the new one.
        HOTween.Kill(sprCloud);
        HOTween.To(sprCloud, 0.5f, new TweenParms()
            .Prop("alpha", 0)
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
                StartCoroutine(Phase5());
            }));

        HOTween.Kill(sprCloud.transform);
        HOTween.To(sprCloud.transform, 0.5f, new TweenParms()
            .Prop("localScale", new Vector3(6, 6, 1))
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
            }));

        HOTween.Kill(lblSkip);
        HOTween.To(lblSkip, 0.5f, new TweenParms()
            .Prop("alpha", 0)
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(delegate
            {

            }));

        HOTween.To(lblLoading, 1f, new TweenParms()
            .Prop("alpha", 1)
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(delegate
            {

            }));
    }

    IEnumerator Phase5()
    {
        HOTween.Kill(sprCloud.transform);

        EraManager.Instance.ChangeEra(era);

        foreach (UpgradeEntry entry in GameDB.Instance._dbUpgrade)
        {
            if (entry.goPrimary != null && entry.slot != UpgradeSlot.Room)
            {
                entry.goPrimary.SetActive(false);
            }
        }

        Avatar avatar = Avatar.Instance;
        Avatar.AvatarGroup ava = avatar.Avatars[0];

        avatar.CharacterTypingSetSpeed(CharacterTypingSpeed.idle);

        UISprite naked;
        
        if (avatar.Gender == AvatarGender.male)
            naked = avatar._NakedMan;
        else
            naked = avatar._NakedWoman;

        naked.gameObject.SetActive(true);
        // Clothing is hidden by alpha 0 rather than deactivated, so OnFinish restores it by
        // setting alpha back to 1; the naked sprite copies the body colour.
        naked.color = ava.Body.color;
        ava.Shirt.alpha = 0;
        ava.Hat.alpha = 0;
        ava.Glasses.alpha = 0;
        ava.Mask.alpha = 0;
        avatar._CharIdle.gameObject.SetActive(false);

        // Eight end-of-frame waits let the era change and avatar swap show for several frames
        // while uiLeaveParent is still at alpha 1.
        for (int i = 0; i < 8; i++)
            yield return new WaitForEndOfFrame();

        HOTween.To(uiLeaveParent, 0.5f, new TweenParms()
            .Prop("alpha", 0)
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
                // On skip the enter half is bypassed; uiLeaveParent stays active at alpha 0, and
                // OnEnable reactivates it at full alpha next time.
                if (_isSkipTriggered)
                {
                    OnFinish();
                    return;
                }
                uiLeaveParent.gameObject.SetActive(false);
                EnterPhase1();
            }));
    }

    void EnterPhase1()
    {
        sprBall.alpha = 1f;
        sprBolt2.alpha = 1f;
        sprBall.transform.localScale = Vector3.zero;
        uiEnterParent.gameObject.SetActive(true);
        sprBolt2.gameObject.SetActive(true);

        SoundManager.PlaySound(SoundName.TimeTravelPart2);

        // Enter timing: a 0.5 s delay plus a 0.5 s grow, the same for the ball fade, 0.1 s plus
        // 0.5 s for the bolt fade, then 1 s, about 3.6 s to OnFinish.
        HOTween.To(sprBall.transform, 0.5f, new TweenParms()
            .Delay(0.5f)
            .Prop("localScale", new Vector3(1, 1, 1))
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(delegate
            {
                EnterPhase2();
            }));
    }

    void EnterPhase2()
    {
        Avatar.Instance._CharIdle.gameObject.SetActive(true);

        HOTween.To(sprBall, 0.5f, new TweenParms()
            .Delay(0.5f)
            .Prop("alpha", 0)
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
                EnterPhase3();
            }));
    }

    void EnterPhase3()
    {
        HOTween.To(sprBolt2, 0.5f, new TweenParms()
            .Delay(0.1f)
            .Prop("alpha", 0)
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
                sprBolt2.gameObject.SetActive(false);
                StartCoroutine(EnterPhase4());
            }));
    }

    IEnumerator EnterPhase4()
    {
        yield return new WaitForSeconds(1f);
        OnFinish();
    }

    void OnFinish()
    {
        Avatar avatar = Avatar.Instance;
        Avatar.AvatarGroup ava = avatar.Avatars[0];

        avatar._CharIdle.gameObject.SetActive(true);
        ava.Shirt.alpha = 1;
        ava.Hat.alpha = 1;
        ava.Glasses.alpha = 1;
        ava.Mask.alpha = 1;

        // Pops in every upgrade whose primary is inactive at this point, which includes those
        // Phase5 hid.
        foreach (UpgradeEntry entry in GameDB.Instance._dbUpgrade)
        {
            if (entry.goPrimary != null && !entry.goPrimary.activeSelf)
            {
                PopInItem(entry.goPrimary);
            }
        }

        SoundManager.PlaySound(SoundName.POPMouth1);

        avatar._NakedWoman.gameObject.SetActive(false);
        avatar._NakedMan.gameObject.SetActive(false);
        KillAllAnimations();
        // Deactivating runs OnDisable, so isTraveling is already false when the calls below run.
        this.gameObject.SetActive(false);

        SpeechBubble.Instance.ClearQueueAndClose();
        SpeechBubble.Instance.CharTimeTravelResponse();
        SoundManager.Instance.OnEraChangeAnimationComplete();
        AppStoreSpecial.Instance.UpdateUpgradeItems();
    }

    void PopInItem(GameObject go)
    {
        go.transform.localScale = new Vector3(0, 0, 0);
        go.SetActive(true);

        Holoville.HOTween.HOTween.To(go.transform, 1f, new TweenParms()
            .Prop("localScale", new Vector3(1, 1, 1))
            .Ease(EaseType.EaseOutElastic)
            .OnComplete(delegate
            {

            }));
    }

    void spawnBolt()
    {
        if (!isSpawningBolts)
            return;

        string prefix = "TTS1_Bolt_";
        // The int overload of Random.Range excludes its upper bound, so 0 to 4 picks one of five
        // suffixes; 2 gives frames TTS1_Bolt_c1 and TTS1_Bolt_c2.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0: prefix += "a"; break;
            case 1: prefix += "b"; break;
            case 2: prefix += "c"; break;
            case 3: prefix += "d"; break;
            case 4: prefix += "e"; break;
        }

        sprBolt.spriteName = string.Format("{0}1", prefix);

        float x = UnityEngine.Random.Range(-80f, 80f);
        float y = UnityEngine.Random.Range(-80f, 80f);
        sprBolt.transform.localPosition = new Vector3(x, y, 1f);

        CustomFrameAnimation anim = sprBolt.GetComponent<CustomFrameAnimation>();
        // The animation is rebuilt on each call as two non-looping frames with frameTime 0.05,
        // about 0.1 s in all, before the next spawn 0.1 to 0.3 s later.
        anim.Frames.Clear();
        anim.loop = false;
        CustomFrameAttributes attr = null;

        attr = new CustomFrameAttributes();
        attr.spriteName = string.Format("{0}1", prefix);
        attr.frameTime = 0.05f;
        anim.Frames.Add(attr);

        attr = new CustomFrameAttributes();
        attr.spriteName = string.Format("{0}2", prefix);
        attr.frameTime = 0.05f;
        anim.Frames.Add(attr);

        anim.Reset();

        sprBolt.gameObject.SetActive(true);
        Invoke("spawnBolt", UnityEngine.Random.Range(0.1f, 0.3f));
    }
}
