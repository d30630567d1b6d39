/*
 * Scrolls one news label across the screen and cycles it through a pool of lines. Start waits a
 * second, builds the pool and measures the width, then shows a welcome line. TickerScroll puts
 * text at the right edge, and Update moves it left until it passes xEnd. TickerResume then fades
 * it out and either restores a saved line or calls TickerReset, which waits a random delay in
 * crStartNext before scrolling the next pooled line. Announce and TickerInterupt take over the
 * label and save the line in progress for TickerResume to bring back. The last five scrolled texts
 * feed the news popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class NewsTicker : MonoBehaviour
{
    public UILabel Ticker;
    public UISprite TickerBG;

    /// <summary>
    /// True while Update moves the label; cleared when the text passes xEnd or when an announcement
    /// or interrupt takes over.
    /// </summary>
    bool isScrolling = false;
    /// <summary>
    /// Set once in Start; it stays zero until then, which makes WelcomeBack return without showing
    /// anything.
    /// </summary>
    private float tickerWidth;

    public static NewsTicker Instance = null;

    List<string> newsLines = new List<string>();

    /// <summary>
    /// crStartNext compares this with LastRoom and rebuilds the pool when the room has changed
    /// since the last RegenerateList.
    /// </summary>
    [System.NonSerialized]
    public static int CurrentRoom = 1;
    int LastRoom = -1;
    /// <summary>
    /// Index of the next pool line; GetNextLine wraps it to 0 and RegenerateList resets it.
    /// </summary>
    int currentLine;
    float Speed = 100;
    /// <summary>
    /// Bounds in seconds of the random pause between pooled lines.
    /// </summary>
    float fWaitLow = 5.00f;
    float fWaitHigh = 10.00f;

    bool _verboseLog = false;
    /// <summary>
    /// Text and scrolling state of the line that was cut off, read back by TickerResume once the
    /// interruption ends.
    /// </summary>
    string _saveLine;
    bool _saveScrolling = false;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        Ticker.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        RegenerateList();
        // The width is pixel adjustment times screen width times camera size, floored; for example
        // 0.5 * 1920 * 1 gives 960.
        tickerWidth = Mathf.Floor(UIRoot.list[0].pixelSizeAdjustment * Screen.width * PanelMain.Instance._CameraMain.orthographicSize);
        WelcomeBack();
    }

    public void WelcomeBack()
    {
        if (tickerWidth == 0) return;

        if (PanelMain.Instance._isFirstPlay)
        {
            TickerScroll("Welcome to Bitcoin Billionaire!");
        }
        else
        {
            TickerScroll("Welcome back to Bitcoin Billionaire!");
        }
    }

    public void Announce(string text, bool bStart)
    {
        // Cancels any pending crStartNext so a queued line cannot start scrolling over the
        // announcement.
        StopAllCoroutines();

        if (!bStart)
        {
            // While the fade-out from an earlier call is running, the text is left alone, and that
            // fade's completion shows the text it was given.
            if (isFadeOut)
            {
                // do nothing ... screen is already faded out
            }
            else
            {
                AnnounceText(text);
            }
        }
        else
        {
            // Saving only outside an interrupt keeps the interrupted line rather than the
            // interrupting text as the one to restore.
            if (!isInteruptLine)
            {
                _saveScrolling = isScrolling;
                _saveLine = Ticker.text;
            }
            if (isScrolling)
            {
                isScrolling = false;

                HOTween.Kill(Ticker);

                // isFadeOut blocks in-place text updates until this 0.25 s fade finishes and the
                // new text fades in.
                isFadeOut = true;
                HOTween.To(Ticker, 0.25f, new TweenParms()
                                    .Prop("alpha", 0, false)
                                     .Ease(EaseType.Linear)
                                     .OnComplete(() =>
                    {
                        isFadeOut = false;
                        AnnounceFadeOn(text);
                    }));
            }
            else
            {
                AnnounceFadeOn(text);
            }
        }
    }

    /// <summary>
    /// Shows the text standing still and fades it from 0 to 1 alpha over 0.25 s.
    /// </summary>
    void AnnounceFadeOn(string text)
    {
        AnnounceText(text);
        Ticker.alpha = 0;
        HOTween.To(Ticker, 0.25f, new TweenParms()
                            .Prop("alpha", 1, false)
                            .Ease(EaseType.Linear)
                             .OnComplete(() =>
                                {
                                }));
    }

    void AnnounceText(string text)
    {
        if (Ticker.gameObject.activeSelf == false)
        {
            Ticker.gameObject.SetActive(true);
        }

        Ticker.text = text;
        Vector3 p = Ticker.transform.localPosition;
        // Sets x to minus half the label width and z to 0; a 300-wide label goes to x -150.
        // Nothing scrolls it, because isScrolling is not set here.
        Ticker.transform.localPosition = new Vector3(-Ticker.localSize.x / 2, p.y, 0 );
    }


    string GetNextLine()
    {
        if (GameVars.Instance.DebugEditorMode) return string.Empty;  // speed up testing -- prevents all the splits from slowing down.

        if (newsLines.Count == 0)
        {
            D.LogE("NO NEWS LINES TO SHOW. News lines count is at zero, no lines have been added!");
        }

        // Post-increment reads the current index and then advances it; with 3 lines, reading index
        // 2 makes currentLine 3, which the check below resets to 0.
        string r = newsLines[currentLine++];

        if (currentLine >= newsLines.Count)
        {
            currentLine = 0;
        }
        // Game text processing runs each time a line is shown, not when the pool is built.
        r = PanelMain.Instance.ProcessGameText( r );
        return r;
    }

    void Update()
    {
        if (isScrolling)
        {
            // Sleep mode freezes the label where it is, but isScrolling stays true, so movement
            // carries on when sleep ends.
            if (PanelMain.Instance._isSleepMode) return;

            // Frame distance is deltaTime times Speed, so 0.016 s at 100 moves it 1.6 units.
            xMove = Time.deltaTime * Speed;
            pos = Ticker.transform.localPosition;
            Ticker.transform.localPosition = new Vector3(pos.x - xMove, pos.y, pos.z);
            // Tests the position from before this frame's move; once the text is past xEnd,
            // TickerResume starts the fade-out.
            if (pos.x < xEnd)
            {
                isScrolling = false;
                TickerResume();
            }
        }
    }

    IEnumerator crStartNext()
    {
        // Float Random.Range picks a pause from 5 to 10 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(fWaitLow, fWaitHigh));
        // During first play no pooled line is shown; TickerReset hides the label and starts
        // another wait, so the loop repeats until the flag clears.
        if (PanelMain.Instance._isFirstPlay)
        {
            TickerReset();
            yield break;
        }

        if (LastRoom != CurrentRoom)
        {
            RegenerateList();
        }
        TickerScroll(GetNextLine());
    }

    /// <summary>
    /// The first entry with a matching level decides the result; if no entry matches, the answer is
    /// false.
    /// </summary>
    bool isInvestmentOwned(int level)
    {
        foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments)
        {
            if (ie.level == level)
            {
                if (ie.qty > 0) return true;
                return false;
            }
        }
        return false;
    }

    public void OnNewUnlock(UpgradeEntry ue)
    {
        if (_verboseLog) 
            D.Log("NewsTicker: NewUnlock {0}", ue.name);
        // Passing the upgrade row ID makes that upgrade's lines jump to the front of the rebuilt
        // pool.
        RegenerateList(-1, -1, ue.rowID);
    }

    public void OnNewInvestment(InvestmentEntry ie)
    {
        RegenerateList(ie.level, -1, -1);
    }

   
    public void OnNewSoftware(SoftwareEntry se)
    {
        // A value % 1 of 0 picks whole versions, such as 2.0 but not 2.5. Other versions add no
        // lines now; their lines join the pool at the next rebuild.
        if ((se.Version % 1 == 0) || (se.Version == 1.3f))  // all whole versions + 1.3 which had two new lines of info (so was less confusing)
        {
            RegenerateList(-1, se.Version);
        }
    }

    public void OnResetGame(string sMessage)
    {
        // Newlines become spaces so the message fits the single-line ticker. The room is reset to
        // 1 before the pool is rebuilt.
        sMessage = sMessage.Replace("\n", " ");
        CurrentRoom = 1;
        RegenerateList();
        if (!string.IsNullOrEmpty(sMessage))
        {
            TickerScroll(sMessage);
        }
    }

    public void OnEraChange(string sMessage)
    {
        RegenerateList();
        if (!string.IsNullOrEmpty(sMessage))
        {
            TickerScroll(sMessage);
        }
    }

    /// <summary>
    /// Returns the unlock flag of the first upgrade entry whose rowID equals the row ID, or false
    /// when none matches.
    /// </summary>
    bool ItemUnlocked(Google2u.DB_RoomUpgradesRow row)
    {
        foreach (UpgradeEntry ue in GameDB.Instance._dbUpgrade)
        {
            if (ue.rowID == row._ID)
            {
                return ue._isUnlocked;
            }
        }
        return false;
    }


    /// <summary>
    /// Rebuilds the pool in three passes over the room, investment and upgrade tables. A parameter
    /// of -1 means that table injects no line. Matching rows go to the front instead of the
    /// shuffled pool, and reading restarts at index 0.
    /// </summary>
    void RegenerateList( int newLevel = -1, float newVersion = -1, int newRowID = -1 )
    {
        LastRoom = CurrentRoom;
        currentLine = 0;
        newsLines.Clear();

        // for injection a new line, we need to make it high
        string injectLineInvestment = string.Empty;
        // and one for version
        string injectLineVersion1 = string.Empty;
        string injectLineVersion2 = string.Empty;

        Google2u.DB_NewsTicker DB_NewsTicker = Google2u.DB_NewsTicker.Instance;
        foreach (Google2u.DB_NewsTickerRow row in DB_NewsTicker.Rows)
        {
             if (string.IsNullOrEmpty(row._Line)) continue;

            // Room lines are kept only when both the era and the current room match.
            if (row._Era != (int)EraManager.currentEra) continue;

                if (row._Room == CurrentRoom)
                {
                    if ( _verboseLog)
                        D.Log("NewsTicker: Room Line: {0}", row._Line);
                    newsLines.Add(row._Line);
                }
        }

        Google2u.DB_Investments DB_Investments = Google2u.DB_Investments.Instance;
        foreach (Google2u.DB_InvestmentsRow row in DB_Investments.Rows)
        {
            if (string.IsNullOrEmpty(row._NewsLine)) continue;
            if (row._Era != (int)EraManager.currentEra) continue;

            int level = row._Level;
            // The new investment's line is held for injection and not pooled; if several rows
            // share the level, the last one wins.
            if (level == newLevel)
            {
                injectLineInvestment = row._NewsLine;
            }
            else if ( isInvestmentOwned(level))
            {
                if (_verboseLog)
                    D.Log("NewsTicker: Investment Owned Line: {0} - {1}", row._Name, row._NewsLine);
                newsLines.Add(row._NewsLine);
            }
        }

        Google2u.DB_RoomUpgrades DB_RoomUpgrades = Google2u.DB_RoomUpgrades.Instance;
        // Truncates the current version to its whole part, so 3.7 gives 3.
        int iVersion = (int)PanelMain.Instance._softwareVersion.Version;
        foreach (Google2u.DB_RoomUpgradesRow row in DB_RoomUpgrades.Rows)
        {
            if (string.IsNullOrEmpty(row._NewsLineItem)) continue;
            // Rows with era 0 pass in every era, but only when their upgrade is unlocked.
            if (row._Era != (int)EraManager.currentEra && row._Era != 0 ) continue;

            if (row._Era == 0)
            {
                if ( !ItemUnlocked(row) ) continue; // Era 0 is generic tips
            }

            float thisVersion = row._Version;
            int iThisVersion = (int)thisVersion; // gets base version to see if this is a new release (so we include dev tips but not all)

            // A row matching the new version or the new row ID is injected instead of pooled;
            // later matching rows overwrite earlier ones.
            if (newVersion == thisVersion)
            {
                injectLineVersion1 = row._NewsLineItem;
                if (!string.IsNullOrEmpty(row._NewsLineProgress))
                {
                    injectLineVersion2 = row._NewsLineProgress;
                }

            }
            else if ( newRowID == row._ID)
            {
                injectLineVersion1 = row._NewsLineItem;
                if (!string.IsNullOrEmpty(row._NewsLineProgress))
                {
                    injectLineVersion2 = row._NewsLineProgress;
                }
            }
            else if (PanelMain.Instance._softwareVersion.Version >= thisVersion)
            {
                if (_verboseLog)
                    D.Log("NewsTicker: Version Line: {0} - {1}", row._Version, row._NewsLineItem);
                newsLines.Add(row._NewsLineItem);
                if (!string.IsNullOrEmpty(row._NewsLineProgress))
                {
                    // don't add a third line of detail if we are on old version ( except the latest two base versions )
                    if (iThisVersion == iVersion || thisVersion >= 4.0f )
                    {
                        if (_verboseLog)
                            D.Log("New Ticker Progress Line: {0} - {1}", row._Version, row._NewsLineProgress);
                        newsLines.Add(row._NewsLineProgress);
                    }
                }
            }
        }

        // The pool is shuffled before the injections, so the injected lines stay in front.
        newsLines.Shuffle();

        // push injections up to the front of the line
        if (!string.IsNullOrEmpty(injectLineInvestment))
        {
            if (_verboseLog)
                D.Log("NewsTicker: Injected Invest: {0}", injectLineInvestment);
            newsLines.Insert(0, injectLineInvestment);
        }

        if (!string.IsNullOrEmpty(injectLineVersion1))
        {
            if (_verboseLog)
                D.Log("NewsTicker: Injected Version1: {0}", injectLineVersion1);
            // Each Insert(0) pushes the earlier injections back, giving the order: progress line,
            // item line, investment line, then the pool.
            newsLines.Insert(0, injectLineVersion1);
        }
        if (!string.IsNullOrEmpty(injectLineVersion2))
        {
            if (_verboseLog)
                D.Log("NewsTicker: Injected Version2: {0}", injectLineVersion2);
            newsLines.Insert(0, injectLineVersion2);
        }
        if (_verboseLog)
            D.Log("Total news lines: {0}", newsLines.Count);
    }

    void DebugDumpList()
    {
        foreach (string s in newsLines)
        {
            D.Log("News Line: " + s);
        }
    }

    /// <summary>
    /// Hides the label and schedules the next pooled line after a random pause.
    /// </summary>
    void TickerReset()
    {
        isScrolling = false;
        Ticker.gameObject.SetActive(false);
        StartCoroutine(crStartNext());
    }

    /// <summary>
    /// Fades the label out over 0.5 s after the given delay. Completion ends interrupt mode, then
    /// either rescrolls the saved line from the right edge or goes back to the random wait.
    /// </summary>
    public void TickerResume( float delay = 0 )
    {
        HOTween.Kill(Ticker);
        HOTween.To(Ticker, 0.5f, new TweenParms()
                            .Prop("alpha", 0, false)
                             .Ease(EaseType.Linear)
                             .Delay(delay)
                             .OnComplete(() =>
                            {
                                isInteruptLine = false;
                                if ( _saveScrolling )
                                {
                                    _saveScrolling = false;
                                    TickerScroll(_saveLine);
                                    HOTween.To(Ticker, 0.5f, new TweenParms()
                                                        .Prop("alpha", 1, false)
                                                         .Ease(EaseType.Linear)
                                                         .OnComplete(() =>
                                                        {
                                                        }));
                                }
                                else
                                {
                                    TickerReset();
                                }
                            }));

    }

    // Allow an immediate text scroll
    public void TickerInterupt(string text)
    {
        StopAllCoroutines();
        // TickerResume reads this flag after the interrupt to decide whether to restore the saved
        // line.
        _saveScrolling = isScrolling;

        if ( _saveScrolling )
        {
            // In nested interrupts only the first interrupted line is kept.
            if (!isInteruptLine)
            {
                _saveLine = Ticker.text;
            }
            isInteruptLine = true;

            isScrolling = false;
            HOTween.Kill(Ticker);

            HOTween.To(Ticker, 0.5f, new TweenParms()
                            .Prop("alpha", 0, false)
                                .Ease(EaseType.Linear)
                                .OnComplete(() =>
                                {
                                    TickerScroll(text);
                                }));
        }
        else
        {
            // need to know if it's a new line 
            isInteruptLine = true;
            TickerScroll(text);
        }
    }

    /// <summary>
    /// Recent scrolled texts, newest last, at most five and with no duplicates.
    /// </summary>
    List<string> lHistory = new List<string>();
    public void TickerScroll(string text)
    {
        // Remove then Add moves a repeat to the end; history [A,B,C] after scrolling A becomes
        // [B,C,A].
        lHistory.Remove(text);
        lHistory.Add(text);
        if (lHistory.Count > 5)
        {
            lHistory.RemoveAt(0);
        }

        // Stops any pending crStartNext so it cannot replace this text.
        StopAllCoroutines();
        

        Ticker.text = text;
        isScrolling = true;

        // reset position to right edge
        pos = Ticker.transform.localPosition;
        Ticker.transform.localPosition = new Vector3(tickerWidth / 2f, pos.y, pos.z );

        Ticker.gameObject.SetActive(true);
        Ticker.color = Color.white;
        Ticker.alpha = 1f;

        // calc end
        xEnd = -(tickerWidth / 2f) - Ticker.localSize.x;
    }


    bool isFadeOut = false;
    /// <summary>
    /// Per-frame scratch values for Update, with xEnd set by TickerScroll.
    /// </summary>
    float xMove, xEnd;
    Vector3 pos;
    Vector3 posEnd;
    bool isInteruptLine = false;

    /// <summary>
    /// Opens the popup at the newest history entry, but only once the tutorial is complete.
    /// </summary>
    public void Click_Feed()
    {
        if (TaskSystem.Instance.isTutorialComplete())
        {
            // Don't allow while in Hyperbit mode
            if (PanelMain.Instance._currentTapBuff != BuffTapType.none)
            {
                return;
            }

            if (lHistory.Count < 1)
            {
                return;
            }
            else
            {
                _HistoryPos = lHistory.Count - 1;
                PopupWindow.Instance.Show(PopupWindowStyle.News, "LATEST NEWS", lHistory[_HistoryPos], "TB_FizzNews", string.Empty, "SHARE", string.Empty, Click_FeedDirection);
            }
        }
    }


    /// <summary>
    /// Index into lHistory of the entry the popup is showing.
    /// </summary>
    int _HistoryPos = -1;

    public void Click_FeedFromScoreboard()
    {
        // With full debug unlock and the debug menu on, this opens the debug app instead of the
        // news popup.
        if ( AppDebug.isFullUnlocked && GameVars.Instance.DebugMenu )
        {
            SmartPhone.Instance.OpenExternalApp( BBAppSelection.MoreDebug );
        }
        else
        {
             Click_Feed();
        }
    }

    /// <summary>
    /// Button 1 steps to older news, 3 to newer, and 2 shares without moving. The index is then
    /// clamped and the prev/next buttons are enabled to match.
    /// </summary>
    public void Click_FeedDirection(int btnID, string btnStr)
    {
        // Show the next line
        switch(btnID)
        {
            case(2):
                MySocial.Instance.ShareScreen(MySocial.ShareRoomSource.News, null);
                break;
            case (1):
                _HistoryPos--;
                break;
            case (3):
                _HistoryPos++;
                break;
        }
        if (_HistoryPos < 0)
        {
            _HistoryPos = 0;
        }
        // With 5 entries at index 4, pressing 3 gives 5, which is clamped back to 4; Next is then
        // disabled.
        if (_HistoryPos >= lHistory.Count - 1)
        {
            _HistoryPos = lHistory.Count - 1;
        }

        PopupWindow.Instance.SetNewsContent(lHistory[_HistoryPos]);
        PopupWindow.Instance.ButtonPrev.isEnabled = _HistoryPos > 0;
        PopupWindow.Instance.ButtonNext.isEnabled = (_HistoryPos < lHistory.Count-1);
    }

}
