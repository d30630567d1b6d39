/*
 * Drives a pop-up that shows the remaining AdBoost time and offers a rewarded video to extend it.
 * OpenWindow and CloseWindow set the static isActive flag and play scale, position and rotation
 * tweens. While the panel is active, Update refreshes the countdown, progress bar and watch button
 * about once a second. A video that reports result 1 calls AdBoost.instance.WatchedAd.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using System;

public class BoostPanel : MonoBehaviour
{
    [SerializeField] private UIPanel Panel;
    [SerializeField] private GameObject window;

    [SerializeField] private UILabel timeLeftLabel;
    [SerializeField] private UIButton watchButton;
    [SerializeField] private GameObject noAdAnim;
    [SerializeField] private UIProgressBar progressBar;
    [SerializeField] private GameObject backgroundTint;

    private Vector3 defaultPosition;
    private float updateTimer = 0.0f;
    public static bool isActive = false;
    private void Awake()
    {
        defaultPosition = window.transform.localPosition;
    }
    private void Update()
    {
        // Refreshes once updateTimer reaches one second; the frame that refreshes resets the timer
        // without adding its own delta.
        if(Panel.gameObject.activeInHierarchy && updateTimer >= 1.0f)
        {
            updateTimer = 0.0f;
            UpdateIfAd();
        }
        else if (Panel.gameObject.activeInHierarchy)
        {
            updateTimer += Time.deltaTime;
        }

    }
    public void PressedWatchButton()
    {

        if (VideoMediation.VideoOffersAvailable(MyAdLocation.adBoost))
        {
            VideoMediation.ShowVideo(MyAdLocation.adBoost, MyVideoProviders.all, new Action<int>(delegate (int result)
            {
                if (result == 1)
                {
                    //reward
                    AdBoost.instance.WatchedAd();
                }
            }));
        }
    }
    public void PressedExitButton()
    {
        CloseWindow();
    }

    public void OpenWindow()
    {
        isActive = true;
        UpdateIfAd();
        AnimateOpenWindow();
    }
    public void CloseWindow()
    {
        isActive = false;
        AnimateCloseWindow();
    }
    private void UpdateIfAd()
    {
        // Hours come from TotalHours truncated, so 26 h 5 m 3 s reads "26H 5M 3S" rather than
        // wrapping at a day.
        timeLeftLabel.text = String.Format("{0}H {1}M {2}S", (int)AdBoost.TimeLeft.TotalHours, AdBoost.TimeLeft.Minutes, AdBoost.TimeLeft.Seconds);
        // Fraction of a 86400-second day left: 12 hours gives 0.5, and more than a day computes a
        // value above 1.
        progressBar.value = (float)AdBoost.TimeLeft.TotalSeconds / 86400.0f;
        // The watch button and the no-ad animation are always set opposite to each other, based on
        // whether an adBoost video is available right now.
        if (VideoMediation.VideoOffersAvailable(MyAdLocation.adBoost))
        {
            watchButton.isEnabled = true;
            noAdAnim.SetActive(false);
        }
        else
        {
            
            watchButton.isEnabled = false;
            noAdAnim.SetActive(true);
        }
    }
    private void AnimateOpenWindow()
    {
        Holoville.HOTween.HOTween.Kill(window.transform);

        Panel.gameObject.SetActive(true);
        backgroundTint.SetActive(true);
        float duration = 0.75f;

        EaseType ease = EaseType.EaseOutBounce;
        // Resets scale, rotation and position because the close tween leaves the window shrunk,
        // spun and shifted 800 units left.
        window.transform.localScale = new Vector3(0,0,0);
        window.transform.localEulerAngles = new Vector3(0,0,0);
        window.transform.localPosition = defaultPosition;

        HOTween.To(window.transform, duration, new TweenParms()
            .Prop("localScale", new Vector3(1, 1, 1), false)
            .Ease(ease)
            .OnComplete(delegate
            {
            }));
    }
    private void AnimateCloseWindow()
    {
        backgroundTint.SetActive(false);
        Holoville.HOTween.HOTween.Kill(window.transform);
        // Position and rotation are relative moves from wherever the window is, while scale is
        // absolute; the panel is deactivated only when the tween completes.
        HOTween.To(window.transform, 0.5f, new TweenParms()
            .Prop("localPosition", new Vector3(-800, 0, 0), true)
            .Prop("localScale", new Vector3(0, 0, 0), false)
            .Prop("localEulerAngles", new Vector3(0, 0, -360), true)
            .Ease(EaseType.Linear)
            .OnComplete(delegate
            {
                Panel.gameObject.SetActive(false);
            }));
    }
}
