/*
 * Shows or hides a bundle icon with a countdown label and a hand sprite. SetVisible always records
 * the requested state in active, but applies it only while hideActive is false. VisibleForEvent
 * sets or lifts that suppression and reapplies the recorded state, so an icon requested while
 * hidden appears once suppression is lifted.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class BundleIcon : MonoBehaviour
{
    public GameObject _goParent;
    public UILabel _LabelCountdown;
    public bool active = false;
    public bool hideActive = false;
    [SerializeField] private GameObject hand;

    public void UpdateTime(TimeSpan ts)
    {
        _LabelCountdown.text = ts.TimeSpanStringHoursMinutes();
    }

    public void SpawnIcon()
    {
        SetVisible(true);
        SoundManager.PlaySound(SoundName.newMail);
    }

    public void SetVisible(bool visible)
    {
        active = visible;
        if (!hideActive)
        {
            if (visible)
            {
                hand.GetComponent<UISprite>().alpha = 1.0f;
            }
            else
            {
                hand.GetComponent<UISprite>().alpha = 0.0f;
            }
            _goParent.SetActive(visible);
        }
    }

    public void VisibleForEvent(bool state)
    {
        if (state)
        {
            hideActive = false;
        }
        else
        {
            hideActive = true;
            _goParent.SetActive(false);
            hand.GetComponent<UISprite>().alpha = 0.0f;
        }

        SetVisible(active);
    }

    private void OnPress(bool isDown)
    {
        // A press counts only after the panel's idle timer passes GameVars.MinTimeIgnoreFastTaps,
        // and then it only logs.
        if (isDown && PanelMain.Instance._timeIdleTimer > GameVars.MinTimeIgnoreFastTaps)
        {
            D.Log("BUNDLE PANEL OPENED");
        }
    }
}
