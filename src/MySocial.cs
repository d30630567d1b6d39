/*
 * Connects the game to Google Play Games Services through Unity's Social API. It signs the user
 * in, keeps achievements and leaderboard scores in step with the server, and captures and shares
 * screenshots. Leaderboard and achievement IDs come from rows of the Google2u.DB_GameCenter table.
 * Each row is matched to a game enum by parsing its _TYPEID and filtered by its era. A successful
 * sign-in starts an achievement sync and a saved-game fetch, and Update then pushes stat-based
 * leaderboard scores every minute. Sharing runs through chained coroutine callbacks: popup, hide
 * UI, capture the frame, write a PNG, open the native share sheet, restore the UI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms.GameCenter;
using Prime31;
using System.IO;

public class MySocial : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the static helpers, such as the login prompt callback, can reach the live
    /// component to start coroutines and call Authenticate.
    /// </summary>
    public static MySocial Instance = null;


    /// <summary>
    /// Pairs a leaderboard enum value with the table row that holds its platform IDs.
    /// </summary>
    public class LBItem
    {
        public MyLeaderboards type;
        public Google2u.DB_GameCenterRow row;
    }

	/// <summary>
	/// Next Time.time at which Update pushes leaderboard scores. Start sets it to two seconds after
	/// launch.
	/// </summary>
	private float _timerUpdateLeaderboards = 0;
	/// <summary>
	/// Seconds between leaderboard pushes once the first one has run.
	/// </summary>
	private float _timeUpdateWait = 60f;


    private void Awake()
    {
        Instance = this;
        // Subscribes to the Android prompt-cancelled event from the Etcetera plugin.
        EtceteraAndroidManager.promptCancelledEvent += EtceteraManager_promptCancelledEvent;
    }

    private void EtceteraManager_promptCancelledEvent()
    {
    }

    void Start()
    {
        //https://developers.google.com/games/services/common/concepts/UIChange
        PlayGamesPlatform.DebugLogEnabled = true;
		// Saved games must be enabled in the client configuration before activation, because
		// Authenticate later asks AppCloudSave to fetch them.
		PlayGamesClientConfiguration pConfiguration = new PlayGamesClientConfiguration.Builder()
			.EnableSavedGames()
			.Build();
        PlayGamesPlatform.InitializeInstance(pConfiguration);
        // Activate makes Play Games the active Social platform, so every later Social.localUser
        // and Social.Report* call in this class goes to Play Games.
        PlayGamesPlatform.Activate();


        // On first run the auto-login flag is stored as false before the sign-in attempt. It only
        // becomes true inside the Authenticate success callback, so a failed or dismissed first
        // sign-in does not trigger automatic sign-in on later launches.
        if (!MySettings.HasKey(SaveKeys.GPlayAutoLogin))
        {
            //set to false forever so we don't have a weird messed up
            //1st time experience.
            MySettings.Save(SaveKeys.GPlayAutoLogin, false);
            D.LogD("[My Play Games] First Run : PlayGames Try to auto-login");
            Authenticate();
        }
        else
        {
            bool bAutoLogin = MySettings.Load(SaveKeys.GPlayAutoLogin, false);
            D.LogD("[My Play Games] PlayGamesAutoLogin={0}", bAutoLogin);
            if (bAutoLogin == true) Authenticate();
        }

		// Delays the first leaderboard push by two seconds rather than running it on the first
		// Update.
		_timerUpdateLeaderboards = Time.time + 2;
    }



    /// <summary>
    /// Sign-in is asynchronous, so all follow-up work runs inside the callback. A failed sign-in
    /// leaves the stored auto-login flag as it was.
    /// </summary>
    public void Authenticate()
    {
        Social.localUser.Authenticate( (bool success) =>
        {
            if(success)
            {
                D.LogD("[My Play Games] Authenticated User = {0}", Social.localUser.userName );
                MySettings.Save(SaveKeys.GPlayAutoLogin, true);

                // The coroutine waits two seconds before syncing achievements. The static
                // syncChecked flag limits that sync to once per session unless
                // SyncAchievementsManual clears it.
                StartCoroutine( SyncAchievementsAndroidCR() );
                AppCloudSave.Instance.PGS_FetchAllSavedGames(true);
            }
            else
            {
                D.LogW("[My Play Games] Authentication Failed!");
                //we don't set the AutoLogin = false
                //just in case something happens on google's side.
                //
                //the next time the user opens he'll be prompted with the login,
                //though, and if he's signed into gPlay then that will auto login anyway
            }

        } );
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!Application.isMobilePlatform) return;

        // Returns early during the first two seconds after launch.
        if (Time.time < 2f)
        {
            //app just started, don't sync
            return;
        }
    }


    /// <summary>
    /// Walks every row and pushes scores only for leaderboard rows of the current era.
    /// ReportScoreByGCItem skips rows whose _TYPEID is not a MyLeaderboards name and rows whose
    /// stat is zero.
    /// </summary>
    void UpdateLeaderboards()
    {
        foreach (Google2u.DB_GameCenterRow row in Google2u.DB_GameCenter.Instance.Rows)
        {
            if (row._Type != "Leaderboard") continue;
            if (row._Era != (int)EraManager.currentEra) continue;

            ReportScoreByGCItem(row);
        }
    }

	void Update()
	{
		if(Time.time > _timerUpdateLeaderboards)
		{
			UpdateLeaderboards();
			// Rescheduling from the current time keeps pushes about _timeUpdateWait seconds apart,
			// even if a frame runs late.
			_timerUpdateLeaderboards = Time.time + _timeUpdateWait;
		}
	}

    /// <summary>
    /// Returns the first current-era leaderboard row whose _TYPEID parses to lb, or null. Rows with
    /// unparsable type IDs throw inside Enum.Parse and are skipped by the empty catch.
    /// </summary>
    public static Google2u.DB_GameCenterRow FindGCLeaderboard(MyLeaderboards lb)
    {
        foreach (Google2u.DB_GameCenterRow row in Google2u.DB_GameCenter.Instance.Rows)
        {
            if (row._Era != (int)EraManager.currentEra) continue;
            if (row._Type != "Leaderboard") continue;
            MyLeaderboards lb2;
            try
            {
                lb2 = (MyLeaderboards)Enum.Parse(typeof(MyLeaderboards), row._TYPEID);
                if (lb2 == lb)
                {
                    return row;
                }
            }
            catch { }
        }
        return null;
    }

    /// <summary>
    /// Matches on _GoogleID alone, with no era or type filter, so the first row with that ID wins.
    /// </summary>
    static Google2u.DB_GameCenterRow FindByStoreID(string id)
    {
        foreach (Google2u.DB_GameCenterRow row in Google2u.DB_GameCenter.Instance.Rows)
        {
            if (row._GoogleID == id)
            {
                return row;
            }
        }

        return null;
    }

    /// <summary>
    /// Sets every achievement row to 0 percent. The Enum.Parse result is not used afterwards, but a
    /// row whose _TYPEID does not parse throws and is skipped before any report is sent.
    /// </summary>
    public static void Debug_ResetAllAchievements()
    {
        foreach (Google2u.DB_GameCenterRow row in Google2u.DB_GameCenter.Instance.Rows)
        {
            if (row._Type != "Achievement")
            {
                continue;
            }
            try
            {
                var type = (AchievementType)Enum.Parse(typeof(AchievementType), row._TYPEID);

                // When not signed in, nothing is sent and nothing is queued.
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress(row._GoogleID, 0f, (success) =>
                    {
                        D.LogD("[My Play Games] ReportProgress RESET to 0 - Success = {0}", success);
                    });
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Sends 100 percent progress for the first achievement row whose type matches. Rows with era 0
    /// apply in every era, and other rows must match the current era.
    /// </summary>
    public static void ReportAchievement(AchievementType type)
    {
        foreach (Google2u.DB_GameCenterRow row in Google2u.DB_GameCenter.Instance.Rows)
        {
            if (row._Era != (int)EraManager.currentEra &&
                row._Era != 0)
            {
                continue;
            }

            if (row._Type != "Achievement") continue;
            try
            {
                var type2 = (AchievementType)Enum.Parse(typeof(AchievementType), row._TYPEID);

                if (type2 == type)
                {
                    D.LogD("[MySocial] Reporting Achievement: {0} RowID: {1}", row._Name, row._ID);
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress(row._GoogleID, 100f, (success) =>
                        {
                            D.LogD("[My Play Games] ReportProgress Success = {0}", success);
                        });
                    }
                    // Stops after the first match, so if the table has duplicate rows for one type
                    // in the allowed eras, only the earliest is reported.
                    break;
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Returns the Play Games ID for a leaderboard in the current era, or null with a warning when
    /// no row matches.
    /// </summary>
    public static string GetLeaderboardPlatformID(MyLeaderboards lb)
    {
        Google2u.DB_GameCenterRow row = FindGCLeaderboard(lb);
        if (row == null)
        {
            Debug.LogWarning("[MySocial] Can't Find Leaderboard: " + lb);
            return null;
        }
        return row._GoogleID;
    }

    /// <summary>
    /// Returns the row at once, while the scores arrive later through AppSocial callbacks. The
    /// request is player-centred, up to 100 entries, social collection and all-time span. Each
    /// entry's user ID is then resolved to a profile with Social.LoadUsers before results are
    /// handed on.
    /// </summary>
    public static Google2u.DB_GameCenterRow GetLeaderboardScores(MyLeaderboards lb, bool showFriends, bool bSilent)
    {
        Google2u.DB_GameCenterRow row = FindGCLeaderboard(lb);
        if (row == null)
        {
            Debug.LogWarning("[MySocial] Can't Find Leaderboard: " + lb);
            return null;
        }

        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.LoadScores(row._GoogleID,
                                                LeaderboardStart.PlayerCentered,
                                                100,
                                                LeaderboardCollection.Social,
                                                LeaderboardTimeSpan.AllTime,
                                                (data) =>
                                                {
                                                    if (data != null)
                                                    {
                                                        D.LogD("[My Play Games] Loaded {0} Scores - Loading Users...", data.Scores.Length);
                                                        // With no scores there are no users to load, so
                                                        // success is reported straight away with a null user
                                                        // array.
                                                        if (data.Scores.Length == 0)
                                                        {
                                                            AppSocial.Instance.PGS_OnScoresSucceed(data, null, Social.localUser.id);
                                                            return;
                                                        }

                                                        List<string> list = new List<string>();
                                                        foreach(var pScore in data.Scores)
                                                        {
                                                            list.Add(pScore.userID);    
                                                        }

                                                        Social.LoadUsers(list.ToArray(), (users) =>
                                                        {
                                                            if (users != null)
                                                            {
                                                                D.LogD("[My Play Games] Loaded {0} Users", users.Length);
                                                                AppSocial.Instance.PGS_OnScoresSucceed(data, users, Social.localUser.id);
                                                            }
                                                            else
                                                            {
                                                                AppSocial.Instance.OnScoresFailed(row._GoogleID, "Failed to load users");
                                                            }
                                                        });
                                                    }
                                                    else
                                                    {
                                                        AppSocial.Instance.OnScoresFailed(row._GoogleID, "Failed to load scores");
                                                    }
                                                });
        }
        else if (bSilent == false)
        {
            PlayGamesLoginCheck();
        }

        return row;
    }

    /// <summary>
    /// Reports an explicit score for a leaderboard in the current era. It logs the attempt even
    /// when the user is not signed in, in which case nothing is sent.
    /// </summary>
    public static void ReportScoreByLB(MyLeaderboards lb, long score)
    {
        Google2u.DB_GameCenterRow row = FindGCLeaderboard(lb);
        if (row == null)
        {
            Debug.LogWarning("[MySocial] Can't Find Leaderboard: " + lb);
            return;
        }

        D.LogD("[MySocial] Reporting Score: {0} - {1}", row._Name, score);

        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, row._GoogleID, (success) =>
            {
                D.LogD("[My Play Games] ReportScore Success = {0}", success);
            });
        }
    }

    /// <summary>
    /// Reads the live stat that feeds this row's leaderboard from PanelMain and sends it. Only
    /// BoxesAllTime, MiningAllTime, Resets25 and TasksCompleted map to a stat, so any other
    /// leaderboard keeps val at 0 and is never sent.
    /// </summary>
    public static void ReportScoreByGCItem(Google2u.DB_GameCenterRow row)
    {
        MyLeaderboards lb;
        try
        {
            lb = (MyLeaderboards)Enum.Parse(typeof(MyLeaderboards), row._TYPEID);
        }
        catch
        {
            return;
        }

        long val = 0;
        switch (lb)
        {
            case MyLeaderboards.BoxesAllTime:       val = PanelMain.Instance._StatBoxesOpen; break;
            case MyLeaderboards.MiningAllTime:      val = PanelMain.Instance._StatMiningTapsAllTime; break;
            case MyLeaderboards.Resets25:           val = PanelMain.Instance._StatReinvests; break;
            case MyLeaderboards.TasksCompleted:     val = PanelMain.Instance._StatTasksCompleted; break;

        }

        // Zero is never reported. A row with a stat but no Google ID logs a warning instead of
        // sending.
        if (val > 0)
        {
            if (string.IsNullOrEmpty(row._GoogleID))
            {
                D.LogW("[MySocial] Missing GPlay ID for {0} Era {1}", row._TYPEID, row._Era);
                return;
            }

            if (Social.localUser.authenticated)
            {
                Social.ReportScore(val, row._GoogleID, (success) =>
                {
                    D.LogD("[My Play Games] ReportScore Success = {0}", success);
                });
            }
        }
    }

    /// <summary>
    /// Returns true only if already signed in. Otherwise it returns false at once, and when
    /// bShowPrompt is true it also shows a popup whose callback starts Authenticate for button ID
    /// 3. The popup's outcome never changes the value already returned.
    /// </summary>
    public static bool PlayGamesLoginCheck(bool bShowPrompt = true)
    {
        if (Social.localUser.authenticated) return true;
        if (bShowPrompt == false) return false;

        string body = "You must be signed into Google Play Game Services for this operation.\n\n";
        body += "Would you like to try now?";

        PopupWindow.Instance.Show(PopupWindowStyle.Phone, "Not Signed In", body, string.Empty, "NAH", string.Empty, "YES!", (btnID, btnString) =>
        {
            if (btnID == 3)
            {
                D.LogD("[My Play Games] LoginCheck::Trying to authenticate on GPlay");
                Instance.Authenticate();
            }
        });

        return false;
    }

    public static void OpenLeaderboard(MyLeaderboards lb)
    {
        Google2u.DB_GameCenterRow row = FindGCLeaderboard(lb);
        if (row == null)
        {
            Debug.LogWarning("[MySocial] Can't Find Leaderboard: " + lb);
            return;
        }

        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(row._GoogleID);
        }
    }

    /// <summary>
    /// Maps a Play Games achievement ID to the local menu item. It returns null when the row is
    /// missing, has no type ID, belongs to another era (era 0 counts as every era), or its type ID
    /// is not an AchievementType name.
    /// </summary>
    static MenuItemAchieve FindAchievementMenuItemByStoreId(string id)
    {
        Google2u.DB_GameCenterRow row = FindByStoreID(id);
        if (row == null)
        {
            Debug.LogWarning("[MySocial] FindAchievementByStoreId Can't Find id: " + id);
            return null;
        }

        if (string.IsNullOrEmpty(row._TYPEID))
        {
            Debug.LogWarning("[MySocial] FindAchievementByStoreId no type ID for " + id);
            return null;
        }

        if (row._Era != (int)EraManager.currentEra && row._Era != 0)
        {
            return null;
        }

        try
        {
            var type = (AchievementType)Enum.Parse(typeof(AchievementType), row._TYPEID);
            return AchievementSystem.Instance.FindAchievementByType(type);
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Makes SyncAchievementsAndroid run once. It is shared by the automatic post-login sync and
    /// the manual one.
    /// </summary>
    static bool syncChecked = false;
    /// <summary>
    /// Clears the once-per-session guard so a user-requested sync always goes to the server.
    /// </summary>
    public static void SyncAchievementsManual()
    {
        syncChecked = false;
        SyncAchievementsAndroid();
    }

    /// <summary>
    /// Runs two seconds after a successful sign-in. In the Modern era it also silently loads the
    /// Resets25 scores, with bSilent true so no sign-in prompt can appear.
    /// </summary>
    IEnumerator SyncAchievementsAndroidCR()
    {
        yield return new WaitForSeconds(2);

        SyncAchievementsAndroid();

        if (EraManager.currentEra == GameEra.Modern)
        {
            GetLeaderboardScores(MyLeaderboards.Resets25, true, true);
        }
    }

    static void SyncAchievementsAndroid()
    {
        if (syncChecked) return;
        // The flag is set before the asynchronous load, so a second call while the load is in
        // flight also returns early.
        syncChecked = true;

        Social.LoadAchievements( (list) =>
        {
            if(list == null)
            {
                return;
            }

            D.LogD("[My Play Games] GPG LoadAchievements list = {0} count = {1}", list, list.Length);

            foreach (var item in list)
            {
                SyncCheckItem(item.id, item.completed);
            }
        });
    }


    /// <summary>
    /// Reconciles one server achievement with local progress. The local side counts as complete
    /// when tierUnlocked &gt;= tierTotal (for example 3 of 3). Complete locally but not on the
    /// server: re-report it. Unlocked on the server but not locally: QuietUnlock it. When both
    /// sides agree, nothing happens. The saved syncAchievementDisabled setting turns the whole
    /// check off.
    /// </summary>
    public static void SyncCheckItem(string storeID, bool serverUnlocked)
    {
        if (MySettings.Load(SaveKeys.syncAchievementDisabled, false)) return;

        D.LogD("[MySocial] Achiev SyncCheckItem: storeID={0} serverUnlocked={1}", storeID, serverUnlocked);

        MenuItemAchieve menuItem = FindAchievementMenuItemByStoreId(storeID);

        if (menuItem == null) return;

        bool bTierUnlocked = (menuItem.tierUnlocked >= menuItem.tierTotal);

        if (serverUnlocked == false && bTierUnlocked == true)
        {
            ReportAchievement(menuItem.type);
        }

        if (serverUnlocked && bTierUnlocked == false)
        {
            AchievementSystem.Instance.QuietUnlock(menuItem);
        }
    }

    /// <summary>
    /// Picks the share title and text in ShareScreenshotCR, and whether the camera sound and
    /// one-second pause run.
    /// </summary>
    public enum ShareRoomSource
    {
        Social,
        Email,
        Stats,
        News,
        Reinvest,
        FPNews,
        SBSale,
    }

    /// <summary>
    /// Deletes earlier share images, then captures the screen to a file named from Time.time, for
    /// example shareRoom12.5.png. Sharing starts only from the save callback, so it never runs on
    /// an unwritten file.
    /// </summary>
    public void ShareScreenshot(ShareRoomSource source , ShareToLocations shareLocation, System.Action<int> aComplete)
    {
        ClearOutOldScreenshots();

        StartCoroutine(
                   takeScreenShot("shareRoom" + Time.time + ".png",
                       pathToImage =>
                       {
                           StartCoroutine(ShareScreenshotCR(source, shareLocation, pathToImage, aComplete));
                       })
               );
    }



    //Since this is a monobehaviour then our takeScreenShot will be a Coroutine
	//The fileName string must end in either .jpg or .png and the completionHandler
	//will be called with the path to the new image once the save is complete.
	public IEnumerator takeScreenShot( string filename, System.Action<string> completionHandler )
	{
		// The texture comes from getScreenShotTexture's callback and is encoded to PNG under
		// persistentDataPath. If the write throws, an error popup is shown and the handler is not
		// invoked, so the share step never starts.
		yield return StartCoroutine( getScreenShotTexture( tex =>
        {
            var path = Path.Combine(Application.persistentDataPath, filename);
            try
            {
                File.WriteAllBytes( path, tex.EncodeToPNG() );
            }
            catch (Exception ex)
            {
                PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "SCREENSHOT ERROR", ex.Message, null);
                completionHandler = null;
                return;
            }

			completionHandler?.Invoke( path );

        } ) );
	}


	//this gets called by takeScreenShot and returns a Texture2D via the completionHandler
	public IEnumerator getScreenShotTexture( System.Action<Texture2D> completionHandler )
	{
        // ReadPixels must run after rendering of the frame finishes, or it reads an incomplete
        // buffer. Waiting for end of frame provides that.
        yield return new WaitForEndOfFrame();

        //create a texture to pass to encoding
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        //put buffer into texture
        tex.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
        // Apply uploads the read pixels to the texture. The texture is RGB24 at full screen size
        // with no mipmaps.
        tex.Apply();

        //split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
        completionHandler(tex);
	}

    /// <summary>
    /// Removes every persistentDataPath file that starts with shareRoom and has a .png extension.
    /// Setting attributes to Normal lets read-only files be deleted, and any file that still fails
    /// is skipped silently.
    /// </summary>
    void ClearOutOldScreenshots()
    {
        var di = new DirectoryInfo(Application.persistentDataPath);

        FileInfo[] images = di.GetFiles("shareRoom*").Where(p => p.Extension == ".png").ToArray();

        foreach (FileInfo file in images)
        {
            try
            {
                file.Attributes = FileAttributes.Normal;
                File.Delete(file.FullName);
            }
            catch { }
        }
    }

    /// <summary>
    /// Calls aComplete with 0 if the image file is missing, otherwise with 1. It reports 1 even
    /// when shareLocation is not Chooser and no share sheet opens.
    /// </summary>
    public IEnumerator ShareScreenshotCR(ShareRoomSource source, ShareToLocations shareLocation, string pathToImage, System.Action<int> aComplete)
    {
        // Waits two frame ends before continuing.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Every source except Stats plays the camera shutter sound and pauses one second before
        // sharing.
        if (source != ShareRoomSource.Stats)
        {
            SoundManager.PlaySound(SoundName.CameraFocusShoot, 1);
            yield return new WaitForSeconds(1);
        }

        if (!File.Exists(pathToImage))
        {
            aComplete(0);
            Debug.LogWarning("[MySocial] there is no screenshot avaialable at path: " + pathToImage);
            yield break;
        }

        D.LogD("[MySocial] Screenshot saved to: {0}", pathToImage);

        string url = "http://play.example/game";
        string subject = string.Empty;
        string title = string.Empty;
        string msg;

        // Social, Email and any other unlisted source fall to the default room text. FPNews and
        // SBSale share the sale text.
        switch (source)
        {
            case ShareRoomSource.News:
                title = "Share News";
                msg = "Check out the news in #BitcoinBillionaire!\n\nWant to play? " + url;
                subject = "Check out the news in Bitcoin Billionaire!";
                break;
            case ShareRoomSource.Stats:
                title = "Share Stats";
                msg = "Check out my stats in #BitcoinBillionaire!\n\nWant to play? " + url;
                subject = "Check out my stats in Bitcoin Billionaire!";
                break;
            case ShareRoomSource.FPNews:
            case ShareRoomSource.SBSale:
                title = "Share Sale";
                msg = "Check out the sale in #BitcoinBillionaire!\n\nWant to play? " + url;
                subject = "Check out the sale in Bitcoin Billionaire!";
                break;
            case ShareRoomSource.Reinvest:
                title = "Share Time";
                msg = "Check out my time in #BitcoinBillionaire!\n\nWant to play? " + url;
                subject = "Check out my time in Bitcoin Billionaire!";
                break;
            default:
                title = "Share Room";
                msg = "Check out my room in #BitcoinBillionaire!\n\nWant to play? " + url;
                subject = "Check out my room in Bitcoin Billionaire!";
                break;
        }

        // Only the Chooser location opens the Android native share intent with the saved image and
        // title.
        if (shareLocation == ShareToLocations.Chooser)
        {
            EtceteraAndroid.shareImageWithNativeShareIntent(pathToImage, title);
        }

        aComplete(1);
    }


    /// <summary>
    /// Passes fDelay + 1 to EventEnsureTime before waiting, for example 3 for a 2-second delay. It
    /// then runs the full ShareRoom prompt.
    /// </summary>
    public void ShareRoomDelayed(ShareRoomSource source, float fDelay, System.Action<int> aComplete)
    {
        PanelMain.Instance.EventEnsureTime(fDelay + 1);
        StartCoroutine(ShareRoomDelayedCR(source, fDelay, aComplete));
    }

    IEnumerator ShareRoomDelayedCR(ShareRoomSource source, float fDelay, System.Action<int> aComplete)
    {
        yield return new WaitForSeconds(fDelay);

        ShareRoom(source, aComplete);
    }

    /// <summary>
    /// Logs a share-start event to both analytics helpers, then shares through the native chooser.
    /// Whatever the result, the completion callback restores the hidden UI before passing the
    /// result code on.
    /// </summary>
    public void ShareScreen(ShareRoomSource source, System.Action<int> aComplete = null)
    {
        MyFlurry.LogEvent(FlurryEvent.ShareStart, FlurryParams.Type, source.ToString());
        MyAnalytics.DesignEvent("Share:Start:" + source.ToString());
        ShareScreenshot(source, ShareToLocations.Chooser, (iRes) =>
        {
            OnHideItemsForScreenShot(false);
            aComplete?.Invoke(iRes);
        });
    }

    /// <summary>
    /// isHide true hides the shipping box, the task widget and the invest status label, and false
    /// shows them again. When the smartphone UI is open, nothing is changed.
    /// </summary>
    void OnHideItemsForScreenShot(bool isHide)
    {
        if (SmartPhone.Instance.isPhoneOpen == true)
            return;

        ShippingBox.SetVisible(isHide == false);
        PanelMain.Instance._WidgetTaskParent.gameObject.SetActive(isHide == false);
        PanelMain.Instance._LabelInvestStatus.gameObject.SetActive(isHide == false);
    }

    /// <summary>
    /// Closes the phone and hides overlay UI before asking whether to snap. Both popup branches
    /// restore the UI: button 3 does it through ShareScreen's callback after the share, and any
    /// other button does it immediately and reports 0.
    /// </summary>
    public void ShareRoom(ShareRoomSource source, System.Action<int> aComplete = null)
    {
        SmartPhone.Instance.ClosePhone();

        PanelMain.Instance.EventEnsureTime(10);

        SoundManager.PlaySound(SoundName.CameraBeep, 1);

        OnHideItemsForScreenShot(true);

        PopupWindow.Instance.Show(PopupWindowStyle.Share, string.Empty, "SNAP a picture of your room to share or save!", string.Empty, "NAH", string.Empty, "SNAP!",
        (btnID, btnStr) =>
        {
            if (btnID == 3)
            {
                ShareScreen(source, aComplete);
            }
            else
            {
                OnHideItemsForScreenShot(false);
                aComplete?.Invoke(0);
            }
        });
    }

    void OnEnable()
    {
    }

	/// <summary>
	/// Caps a leaderboard stat against _StatTimeOnlinePlayed and resets it when the stat exceeds
	/// the cap. For example, with hours = 100: boxes cap 11, reset to Random.Range(2, 50), so 2 to
	/// 49. Mining taps cap 8250, reset to 100 to 4999. Reinvests cap 0.083, so any reinvest is cut
	/// to (int)0.083 = 0. Tasks cap 12.33, reset to Random.Range(2, 12), so 2 to 11. Other
	/// leaderboards are left alone.
	/// </summary>
	public static void CheatCheck(MyLeaderboards lb)
    {
        decimal games;
        decimal hours = (decimal)PanelMain.Instance._StatTimeOnlinePlayed;
        switch (lb)
        {
            case MyLeaderboards.BoxesAllTime:
                games = (hours / 10.0m) * 1.1m;
                if (PanelMain.Instance._StatBoxesOpen > games)
                {
                    D.Log("[MySocial] *Box Cheat Detected");
                    PanelMain.Instance._StatBoxesOpen = UnityEngine.Random.Range(2, 50);
                }
                break;
            case MyLeaderboards.MiningAllTime:
                games = (hours * 75.0m) * 1.1m;
                if (PanelMain.Instance._StatMiningTapsAllTime > games)
                {
                    D.Log("[MySocial] *Tap Cheat Detected");
                    PanelMain.Instance._StatMiningTapsAllTime = UnityEngine.Random.Range(100, 5000);
                }
                break;
            case MyLeaderboards.Resets25:
                games = hours / 1200.0m;
                if (PanelMain.Instance._StatReinvests > games)
                {
                    D.Log("[MySocial] *Reset Cheat Detected");
                    PanelMain.Instance._StatReinvests = (int)games;
                }
                break;
            case MyLeaderboards.TasksCompleted:
                games = (hours / 15.0m) * 1.1m;
                games = games + 5m;
                if (PanelMain.Instance._StatTasksCompleted > games)
                {
                    D.Log("[MySocial] *Task Cheat Detected");
                    PanelMain.Instance._StatTasksCompleted = UnityEngine.Random.Range(2, (int)Math.Min(games, 50));
                }
                break;
        }
    }
}
