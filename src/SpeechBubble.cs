/*
 * Shows short messages one at a time in a popup bubble that types its text out with talking sounds
 * and closes on a click or after 10 seconds. Show drops whatever is showing or pending and queues
 * the new entry, ShowNext hands the head of lEntries to the crPopupWindowAnimate coroutine, and
 * CloseWindow either shows the next entry or puts the current one back at the front. Entries are
 * held back while the phone is open outside preview mode. The Character region loads comment lines
 * from the DB_MiscLines rows and passes them to Show.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class SpeechBubble : MonoBehaviour
{
    public GameObject SpeechBubbleParent;
    public UILabel LabelSpeechBubble;
    public GameObject BlockSpeechInput;
    public static SpeechBubble Instance;

    [System.NonSerialized]
    public bool isVisible = false;

    List<SpeechEntry> lEntries = new List<SpeechEntry>();

    void Awake()
    {
        Instance = this;
        SpeechBubbleParent.SetActive(false);
        BlockSpeechInput.SetActive(false);
        // Loaded here so the character comment methods have lists to read.
        CharInitLines();
    }

    public static void Show(string msg, float delay = 0f, bool popToFront = false, System.Action<int, string> action = null)
    {
        if (PanelMain.Instance._DebugFastMode)//this bypasses all speechbubbles 
        {
            return;
        }
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }

        SpeechEntry we = new SpeechEntry();
        we.msg = msg;
        we.action = action;
        we.delay = delay;

        // Stops a coroutine still waiting on its delay or typing; an entry it had already taken
        // off the queue is dropped.
        if (Instance.crCurrent != null)
        {
            Instance.StopCoroutine(Instance.crCurrent);
            Instance.crCurrent = null;
        }

        if (Instance.lEntries.Count > 0 || Instance.isVisible)
        {
            // Closes without showing the next entry and clears the queue, so the new entry is the
            // only one held.
            Instance.ClearQueueAndClose();
        }

        if (popToFront)
        {
            Instance.lEntries.Insert(0, we);
        }
        else
        {
            Instance.lEntries.Add(we);
        }

        Instance.ShowNext();
    }

    public void ShowNext()
    {
        // Nothing starts while a bubble is showing; CloseWindow calls back here to continue the
        // queue.
        if (isVisible || lEntries.Count == 0)
            return;

        SpeechEntry we = lEntries[0];
        lEntries.Remove(we);

        crCurrent = StartCoroutine(crPopupWindowAnimate(we));
    }

    //only one coroutine can ever run. To show multiples we'll forcefully close the first
    System.Action<int, string> aDone;
    Coroutine crCurrent;

    IEnumerator crPopupWindowAnimate(SpeechEntry we)
    {
        // With the phone open outside preview mode, the entry goes back to the front of the queue
        // and the coroutine ends.
        if (SmartPhone.Instance.isPhoneOpen && !SmartPhone.Instance.isPreviewMode)
        {
            SaveForLater(we);
            yield break;
        }

        if (we.delay > 0f)//wait for an object to animate or whatever
        {
            yield return new WaitForSeconds(we.delay);
        }

        // Checked again because the phone may have opened during the delay.
        if (SmartPhone.Instance.isPhoneOpen && !SmartPhone.Instance.isPreviewMode)
        {
            SaveForLater(we);
            yield break;
        }


        aDone = we.action;
        currentEntry = we;

        isVisible = true;

        LabelSpeechBubble.text = string.Empty;
        SpeechBubbleParent.SetActive(true);

        UISprite sprBubble = SpeechBubbleParent.GetComponentInChildren<UISprite>();

        HOTween.Kill(sprBubble.transform);
        // The bubble starts at zero scale and grows to full size over 0.4 seconds below.
        sprBubble.transform.localScale = new Vector3(0f, 0f, 0f);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        LabelSpeechBubble.text = PanelMain.Instance.ProcessGameText(we.msg);

        // Size is the label's printed size at a quarter scale plus padding. Example: printed 200
        // by 40 gives 65 by 26; a printed width of 400 gives 115, cut to 93 by the limit below.
        float bubbleWidth = 15f + LabelSpeechBubble.printedSize.x * .25f;
        float bubbleHeight = 16f + LabelSpeechBubble.printedSize.y * .25f;

        bubbleWidth = Mathf.Min(93f, bubbleWidth);//limits it to the texture width but it's the texture itself is an issue if we have too much text

        sprBubble.SetDimensions((int)bubbleWidth, (int)bubbleHeight);

        HOTween.To(sprBubble.transform, .4f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutQuint).OnComplete(() =>
        {
            sprBubble.ResizeCollider();
        }));

        _bAnimating = true;
        // The processed text is kept, then the label is emptied and rebuilt one character at a
        // time.
        string pText = LabelSpeechBubble.processedText;
        LabelSpeechBubble.text = string.Empty;
        yield return new WaitForSeconds(.2f);
        // odd is incremented before the test, so the wait falls on the first character and every
        // second one after it: 1/30 second per two characters, about 60 characters a second, with
        // no waits in DebugEditorMode.
        int odd = 1;

        float timeSinceLastPlay = Time.time;
        bool bRandomSound = false;
        SoundName snd = SoundName.talkingSounds_3;

        foreach (char aChar in pText)
        {
            LabelSpeechBubble.text = LabelSpeechBubble.text + aChar;
            odd++;
            if (odd % 2 == 0 && !GameVars.Instance.DebugEditorMode)
            {
                yield return new WaitForSeconds(.033333335f);
            }

            // A talking sound plays once Time.time passes the mark, which then moves 0.12 seconds
            // ahead, so sounds come at most about every 0.12 seconds; in DebugEditorMode the mark
            // stays fixed.
            if (Time.time > timeSinceLastPlay)
            {
                if (!GameVars.Instance.DebugEditorMode)
                {
                    timeSinceLastPlay = timeSinceLastPlay + .12f;
                }
                if (bRandomSound)
                {
                    snd = (SoundName)UnityEngine.Random.Range((int)SoundName.talkingSounds_8, (int)SoundName.talkingSounds_13);
                }
                SoundManager.PlaySound(snd, .5f);
            }

            // Click_Bubble clears _bAnimating, which puts the full text in place at once.
            if (!_bAnimating)
            {
                LabelSpeechBubble.text = pText;
                break;
            }
        }

        _bAnimating = false;
        SoundManager.StopSound(SoundName.talkingSounds_1);
        yield return new WaitForSeconds(10);
        // Comparing entries keeps this timer from closing a later message shown in the meantime.
        if (isVisible && currentEntry == we)
        {
            CloseWindow(false, true);
        }
    }

    bool _bAnimating;

    public void ClearQueueAndClose()
    {
        if (isVisible)
        {
            CloseWindow(false, false);
        }
        lEntries.Clear();
    }

    SpeechEntry currentEntry;
    /// <summary>
    /// With bSave the current entry goes back to the front and nothing else shows; otherwise
    /// bShowNext decides whether the queue continues.
    /// </summary>
    public void CloseWindow(bool bSave = false, bool bShowNext = true)
    {
        if (!isVisible)
            return;

        _bAnimating = false;
        SpeechBubbleParent.SetActive(false);
        isVisible = false;

        if (bSave)
        {
            SaveForLater(currentEntry);
            return;
        }

        if (bShowNext)
        {
            ShowNext();
        }
    }

    void SaveForLater(SpeechEntry we)
    {
        if (we != null)
        {
            lEntries.Insert(0, we);
        }
    }


    string currentText = string.Empty;

    public void Click_Bubble()
    {
        // The first click while typing only completes the text; the next click runs the entry's
        // callback with 0 and an empty string, then closes and shows the next entry.
        if(_bAnimating)//first we'll stop the animation
        {
            _bAnimating=false;
            return;
        }
        if (aDone != null)
            aDone(0, string.Empty);

        CloseWindow(false);
    }

    public class SpeechEntry
    {
        public string msg;
        public System.Action<int, string> action;
        public float delay;
    }


    #region Character
    int _currentCharIdleLine = 0;
    int _currentCharClickLine = 0;
    List<string> charIdleLines = new List<string>();//loops through randomly
    List<string> charClickLines = new List<string>();//loops through randomly
    List<string> charGoodEventLines = new List<string>();//picks random each time, never appears more than once in a row
    List<string> charBadEventLines = new List<string>();//picks random each time, never appears more than once in a row
    List<string> charTimeTravel = new List<string>();//picks random each time, never appears more than once in a row
    public void CharIdleComment()
    {
        // Skipped while any bubble, phone, popup, random event or the avatar customizer is
        // showing, or when the task system disallows random events.
        if (isVisible || SmartPhone.Instance.isPhoneOpen || PopupWindow.Instance.isVisible || RandomEvent.Instance.isVisible || Avatar.Instance.isCustomizerOpen || !TaskSystem.Instance.AllowRandomEvents())
            return;

        // Walked in shuffled order and reshuffled after the last line. Example with 4 lines:
        // indices 0 to 3 are used, then the list is shuffled and the index returns to 0.
        string sWords = charIdleLines[_currentCharIdleLine++];
        if (_currentCharIdleLine >= charIdleLines.Count)
        {
            charIdleLines.Shuffle();
            _currentCharIdleLine = 0;
        }

        sWords = PanelMain.Instance.ProcessGameText(sWords);
        Show(sWords);
    }

    public void CharClickComment()
    {
        if (isVisible || SmartPhone.Instance.isPhoneOpen || PopupWindow.Instance.isVisible || RandomEvent.Instance.isVisible)
            return;

        string sWords = charClickLines[_currentCharClickLine++];
        if (_currentCharClickLine >= charClickLines.Count)
        {
            charClickLines.Shuffle();
            _currentCharClickLine = 0;
        }

        sWords = PanelMain.Instance.ProcessGameText(sWords);
        Show(sWords);
    }

    public void CharEventResponse(bool bPositive, string sOption = null)
    {
        string sWords = string.Empty;

        List<string> lTemp = null;
        if (bPositive)
        {
            // Copies the list so that adding sOption leaves the stored lines unchanged; the option
            // becomes one more candidate.
            lTemp = new List<string>(charGoodEventLines);
        }
        else
        {
            lTemp = new List<string>(charBadEventLines);
        }

        if (!string.IsNullOrEmpty(sOption))
        {
            lTemp.Add(sOption);
        }

        sWords = lTemp.PickRandom();

        Show(sWords);
    }

    public void CharTimeTravelResponse()
    {
        string msg = charTimeTravel.PickRandom();
        Show(msg);
    }

    /// <summary>
    /// Reloads the lines that depend on the era.
    /// </summary>
    public void OnEraChange()
    {
        CharInitLines();
    }

    void CharInitLines()
    {
        charIdleLines.Clear();
        charClickLines.Clear();
        charGoodEventLines.Clear();
        charBadEventLines.Clear();
        charTimeTravel.Clear();

        // Idle and click lines come from every era; event and time-travel lines only from rows
        // whose _Era equals the current era's integer value. Empty lines are skipped.
        foreach (Google2u.DB_MiscLinesRow aRow in Google2u.DB_MiscLines.Instance.Rows)
        {
            if (string.IsNullOrEmpty(aRow._Line))
                continue;

            switch (aRow._Type)
            {
                case "Idle":
                    charIdleLines.Add(aRow._Line);
                    break;
                case "ClickChar":
                    charClickLines.Add(aRow._Line);
                    break;
                case "CharGoodEvent":
                    if (aRow._Era == (int)EraManager.currentEra)
                    {
                        charGoodEventLines.Add(aRow._Line);
                    }
                    break;
                case "CharBadEvent":
                    if (aRow._Era == (int)EraManager.currentEra)
                    {
                        charBadEventLines.Add(aRow._Line);
                    }                    
                    break;
                case "CharTimeTravel":
                    if (aRow._Era == (int)EraManager.currentEra)
                    {
                        charTimeTravel.Add(aRow._Line);
                    }
                    break;
            }
        }
        // Only the two lists that are walked in order are shuffled.
        charIdleLines.Shuffle();
        charClickLines.Shuffle();
    }
    #endregion
}
