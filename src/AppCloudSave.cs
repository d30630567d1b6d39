/*
 * Drives a cloud save panel that writes, lists, restores and deletes Google Play Games saved
 * games, with a main page and a cloud list page. A save runs from CloudSaveAttempt through
 * PGS_SaveGameData to OnCloudSaveResult, which stores the outcome in MySettings that UpdateStatus
 * reads back for the status label. A restore list is fetched, parsed from the `device__char` style
 * file names, and shown as rows cloned from one template item. Picking a row runs an open, read
 * and load chain that ends in PGS_OnSavedGameLoadFinished. Page switches go through OpenPage,
 * which relies on OnEnable having set the starting page first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class AppCloudSave : AppBase
{
	/// <summary>
	/// Set both in Awake and in Init, so the static back button handler can reach the panel.
	/// </summary>
	public static AppCloudSave Instance = null;
	/// <summary>
	/// One row of the restore list; deviceName and charName come from the second and third `__`
	/// parts of the cloud file name, and game is null for the editor's fake entries.
	/// </summary>
	public class BBCloudSaveFile
	{
		public string cleanFileName;
		public DateTime dtModified;
		public string deviceName;
		public ISavedGameMetadata game;
		public string charName;
	}

	enum PageName
	{
		/// <summary>
		/// OnDeviceBackButtonPressed compares the current page against 0, so Main must keep the
		/// value 0.
		/// </summary>
		Main = 0,
		CloudList
	}
	// objects
	public GameObject _MainPage;
	public GameObject _CloudListPage;
	public GameObject _RestoreMenuItem;
	public UIScrollView _RestoreScrollView;
	public UILabel _LabelRestoreLoading;
	public UILabel _LabelStatus;
	public UIGrid _GridRestore;
	/// <summary>
	/// Holds every shown row, including the template _RestoreMenuItem as its first entry; the list
	/// rebuild destroys all rows except that template.
	/// </summary>
	readonly List<MenuItemCloudSave> _restoreList = new List<MenuItemCloudSave>();


	/// <summary>
	/// Set true when a fetch returns any metadata at all, even files later skipped as non-saves;
	/// nothing shown here sets it back to false.
	/// </summary>
	public static bool HasCloudSavesAvailable = false;

	private PageName _currentPage = PageName.Main;
	private GameObject _goLastPage = null;


	void Awake()
	{
		Instance = this;
	}

	public override void Init()
	{
		base.Init();
		Instance = this;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		// Each enable resets the panel to the main page and makes it the page that OpenPage hides
		// next.
		_MainPage.SetActive(true);
		_CloudListPage.SetActive(false);
		_goLastPage = _MainPage;
		_currentPage = PageName.Main;
		UpdateStatus (true);
	}
	
	public void UpdateStatus(bool onEnable)
	{		
		string lastStamp = "";
		_LabelStatus.text = string.Empty;
		// The date is stored with DateTime.ToBinary, so 0 means no successful save has ever been
		// recorded.
		long lDate = MySettings.Load (SaveKeys.cloudSaveDate, 0L);
		string err = MySettings.Load (SaveKeys.cloudSaveError, string.Empty);
		if (lDate != 0) {
			var dt = DateTime.FromBinary(lDate);
			// A save at 14:05 today reads "Today" plus 14:05 in the time pattern; an older one
			// gets the short date in front instead.
			if (dt.Date == DateTime.Today) lastStamp = "Today " + dt.ToString(QuameFen.GetTimePattern());
			else lastStamp = dt.ToShortDateString() + " " + dt.ToString(QuameFen.GetTimePattern());
		}

		// A stored error shows only when the panel is active and the call did not come from
		// OnEnable, so reopening the panel always shows the last save time rather than an old
		// error.
		if (gameObject.activeInHierarchy && onEnable == false && !string.IsNullOrEmpty(err)) {
			_LabelStatus.text = string.Format("[ffff00]Error:[-]\n{0}", err);
		} else {
			if (string.IsNullOrEmpty (lastStamp)) {
				_LabelStatus.text = string.Format ("[ffff00]Last Cloud Save:[-]\n{0}", "N/A");
			} else {
				_LabelStatus.text = string.Format ("[ffff00]Last Cloud Save:[-]\n{0}", lastStamp);
			}
		}
	}
	
	public void OnCloudSaveResult(bool didSucceed, string error)
	{
		D.LogD("OnCloudSaveResult didSucceed={0} error={1}", didSucceed, error);
		if (didSucceed) {
			// Only success moves the last save date; a failure keeps the previous date.
			MySettings.Save(SaveKeys.cloudSaveDate, DateTime.Now.ToBinary());
		}
		// Saved even on success, where the empty string clears any earlier error so UpdateStatus
		// falls back to the date.
		MySettings.Save (SaveKeys.cloudSaveError, error);
		UpdateStatus (false);
	}
	
	// ======================================================================================
	// UI Buttons
	// ======================================================================================
	
	public void Click_LoadCloud(GameObject sender)
	{
		// Passing true lets the sign-in check prompt the user; on failure the page is not opened.
		if (CloudCheckAvailability (true) == false) {
			return;
		}
		OpenPage (sender, PageName.CloudList);
		CloudLoadFileList ();
	}

    // Called when the user is done interacting with the saved game selection UI.
    private void PGS_OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game) {
        D.LogD("[Play Games] - OnSavedGameSelected {0} - {1}", status, game);
        // Closing the UI is ignored silently; any other status that is not a selection is sent on
        // as an error string.
        if (status == SelectUIStatus.SavedGameSelected) {
            // Handle selected game save
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            // Restores enter here too: CloudList_Restore calls this method directly with
            // SavedGameSelected and the row's metadata.
            savedGameClient.OpenWithAutomaticConflictResolution(game.Filename, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseMostRecentlySaved, PGS_OnSavedGameOpened);
        } else if (SelectUIStatus.UserClosedUI != status) {
            PGS_OnSavedGameLoadFinished(status.ToString());
            // Handle cancel or error
        }
    }
	
	private void PGS_OnSavedGameOpenedForDelete(SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status == SavedGameRequestStatus.Success) {
			// Delete the saved game
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			// The delete call takes no callback here, so the message and list reload follow at
			// once without waiting for a result.
			savedGameClient.Delete(game);
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, string.Empty, "Save Game Deleted!", null);
			CloudLoadFileList ();
		} else {
            PGS_OnSavedGameLoadFinished(status.ToString());
			// Handle error
		}
	}

    // Called after opening a saved game for reading
    private void PGS_OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            // Second step of a restore: reading the opened file's bytes goes to
            // PGS_OnSavedGameDataRead.
            savedGameClient.ReadBinaryData(game, PGS_OnSavedGameDataRead);
        } else {
            // Handle error
            PGS_OnSavedGameLoadFinished(status.ToString());
        }
    }

    // Called after game save data has been read
    private void PGS_OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data) {
        if (status == SavedGameRequestStatus.Success) {
            // With success but null or empty data, no callback runs, so the loading label keeps
            // its last text.
            if (data != null && data.Length > 0) {
                D.LogD("[Play Games] PGS_OnSavedGameDataRead Success! Data Length = {0}", data.Length);
                // MySettings applies the bytes and reports back through
                // PGS_OnSavedGameLoadFinished, where null means success.
                MySettings.OnCloudDataLoaded(data, PGS_OnSavedGameLoadFinished);
            }
        } else {
            // Handle error
            PGS_OnSavedGameLoadFinished(status.ToString());
        }
    }

    private void PGS_OnSavedGameLoadFinished(string error) {
        // Any non-null string, even an empty one, is treated as an error and written to the
        // loading label.
        if (error != null) {
            D.LogW("[Play Games] PGS_OnSavedGameLoadError {0}", error);
            _LabelRestoreLoading.text = string.Format("Error: {0}", error);
        } else {
            // All good, back to main page, close pop up.
			OpenPage (new GameObject(), PageName.Main);
			string pop_msg = "Save Game Restored!";
			PopupWindow.Instance.Show(PopupWindowStyle.Phone,  "Restore Game",  
            	pop_msg, "IconSettings-Cloud",  string.Empty, "OK!", string.Empty, delegate (int btnID2, string btnString2){return;}, 
            	string.Empty, string.Empty, string.Empty);
        }
    }
    private bool CloudCheckAvailability(bool bShowPrompt = false) {
        // The editor always passes, so list and save flows can run there without Play Games.
        if (Application.isEditor) return true;
        return MySocial.PlayGamesLoginCheck (bShowPrompt);
    }
    private void CloudLoadFileList() {
        if (CloudCheckAvailability() == false) {
            return;
        }
        _RestoreScrollView.ResetPosition();
        // The list stays hidden behind the loading label until OnCloudGotSaveList shows it or an
        // error text replaces the label.
        _RestoreScrollView.gameObject.SetActive(false);
        _LabelRestoreLoading.gameObject.SetActive(true);
        _LabelRestoreLoading.text = "Loading List from Cloud...";
        // The coroutine runs on PanelMain's instance rather than on this component.
        PanelMain.Instance.StartCoroutine(CloudLoadFileListCR());
    }

    private IEnumerator CloudLoadFileListCR() {
        yield return new WaitForSeconds(0.5f);
        // clear old list
        foreach (MenuItemCloudSave mi in _restoreList) {
            // The template row is kept because OnCloudGotSaveList reuses it as the first row of
            // the next list.
            if (mi.gameObject != _RestoreMenuItem) {
                Destroy(mi.gameObject);
            }
        }
        _restoreList.Clear();
        // Fetch list and process it.
        PGS_FetchAllSavedGames(false);
    }

    #region Save Game List Management

    // Fetch all saved games
    public void PGS_FetchAllSavedGames(bool bDownloadOnly) {
        if (CloudCheckAvailability () == false) {
            return;
        }
        // The editor gets one fake record added twice, giving two rows that share the same object
        // and a null game.
        if (Application.isEditor) {
			List<BBCloudSaveFile> list = new List<BBCloudSaveFile>();
			BBCloudSaveFile bBCloudSaveFile = new BBCloudSaveFile();
			bBCloudSaveFile.cleanFileName = "fakefile.dat";
			bBCloudSaveFile.dtModified = DateTime.Now;
			bBCloudSaveFile.deviceName = "UnityEditorDevice";
			bBCloudSaveFile.charName = "Surreal";
			bBCloudSaveFile.game = null;
			list.Add(bBCloudSaveFile);
			list.Add(bBCloudSaveFile);
			OnCloudGotSaveList(list);
            return;
        }

        PlayGamesPlatform.Instance.SavedGame.FetchAllSavedGames(DataSource.ReadCacheOrNetwork, 
            (SavedGameRequestStatus status, List<ISavedGameMetadata> list) => {
                // Failures go to the loading label; success is parsed, and the UI is filled only
                // when bDownloadOnly is false.
                if (status != SavedGameRequestStatus.Success) {
                    D.LogW("[Play Games] PGS_OnFetchedAllSavedGames Error: {0}", status);
                    OnCloudGetListError("Could not load saved games list. Error: " + status.ToString());
                } else {
                    PGS_OnFetchedAllSavedGames(bDownloadOnly, status, list);
                }
            });
    }


    void PGS_OnFetchedAllSavedGames(bool bDownloadOnly, SavedGameRequestStatus status, List<ISavedGameMetadata> lSavedGames) {
        // Parse out file list
        List<BBCloudSaveFile> TempList = new List<BBCloudSaveFile>();
        foreach (ISavedGameMetadata game in lSavedGames) {
            HasCloudSavesAvailable = true;

			// Names follow slot, device and character joined by `__`; for example
			// `slotA__Phone__Bob` splits into three parts, while a name with more or fewer `__`
			// separators is skipped.
			string [] SplitName = game.Filename.Split(new string[] { "__" }, System.StringSplitOptions.None);
			if (SplitName.Length != 3) {
				D.LogW("[Play Games] PGS_OnFetchedAllSavedGames - Skipping Non Save File1 {0}", game.Filename);
				continue;
			}
			// The first part must start with MySettings._CloudSavePrefix, which keeps other files
			// under the same account out of the list.
			if (SplitName [0].StartsWith (MySettings._CloudSavePrefix) == false) {
				D.LogW("[Play Games] PGS_OnFetchedAllSavedGames - Skipping Non Save File2 {0}", game.Filename);
				continue;
				
			}

			BBCloudSaveFile OneRecord = new BBCloudSaveFile ();
			
            OneRecord.cleanFileName = game.Filename;
            OneRecord.dtModified = game.LastModifiedTimestamp;
            OneRecord.deviceName = SplitName [1];
			OneRecord.charName = SplitName [2];
            OneRecord.game = game;

            TempList.Add(OneRecord);
            D.LogD("[Play Games] Saved Game Found {0} - {1}", game.Description, game.Filename);
        }

        // With bDownloadOnly true the parse only updates HasCloudSavesAvailable and builds no
        // rows.
        if (bDownloadOnly == false) {
            OnCloudGotSaveList(TempList);
        }
    }

    #endregion


    private void OnCloudGetListError(string error) {
        _LabelRestoreLoading.text = "Error: " + error;
    }
    private void OnCloudGotSaveList(List<BBCloudSaveFile> saveFiles) {
        // With no files the scroll view stays hidden and only the label text changes.
        if (saveFiles.Count < 1) {
            _LabelRestoreLoading.text = "No Cloud Data Found.";
            return;
        }
        _RestoreScrollView.gameObject.SetActive(true);
        _RestoreScrollView.ResetPosition();
        _LabelRestoreLoading.gameObject.SetActive(false);

        // Newest first, so the reused template row always holds the most recent save.
        saveFiles = saveFiles.OrderByDescending(o => o.dtModified).ToList();

        // populate
        int iItemCtr = 0;
        GameObject oMenuItem;
        MenuItemCloudSave oMI;
        foreach (BBCloudSaveFile cloudSaveData in saveFiles) {
            // Row 0 reuses the template and later rows are clones parented to the grid; one file
            // therefore creates no clones at all.
            if (iItemCtr == 0) {
                oMenuItem = _RestoreMenuItem;
            } else {
                oMenuItem = _RestoreMenuItem.ProperClone(_GridRestore.transform);
            }
            // The d3 format gives names like `Restore_Item 007`.
            oMenuItem.name = String.Format("Restore_Item {0:d3}", iItemCtr);

            oMI = oMenuItem.GetComponent<MenuItemCloudSave>();
            

            if (!string.IsNullOrEmpty(cloudSaveData.charName)) {
                oMI.LabelDevice.text = String.Format("{0}\n{1}", cloudSaveData.charName, cloudSaveData.deviceName);
            } else {
                oMI.LabelDevice.text = String.Format("Device:\n{0}", cloudSaveData.deviceName);
            }
            // Writes the local time back into the record, so the row's bbCloudItem also holds
            // local time after this.
            cloudSaveData.dtModified = cloudSaveData.dtModified.ToLocalTime();

            if (cloudSaveData.dtModified.Date == DateTime.Today) {
                oMI.LabelName.text = "Today " + cloudSaveData.dtModified.ToString(QuameFen.GetTimePattern());
            } else {
                oMI.LabelName.text = cloudSaveData.dtModified.ToShortDateString() + " " +
                    cloudSaveData.dtModified.ToString(QuameFen.GetTimePattern());
			}
			if (Application.isEditor) {
				// Range(0, 2) gives 0 or 1, so about half the editor rows get a random play time
				// of 100 to 9999 minutes.
				if (UnityEngine.Random.Range (0, 2) == 1) {
					TimeSpan tt = TimeSpan.FromMinutes(UnityEngine.Random.Range (100, 10000));
					oMI.LabelName.text += string.Format("\nTime Played: {0}", QuameFen.TimeSpanString(tt));
				}
			} else {
                TimeSpan tsPlayed = cloudSaveData.game.TotalTimePlayed;
                // Play time of one minute or less is left off the label.
                if (tsPlayed.TotalMinutes > 1.0) {
					oMI.LabelName.text += string.Format("\nTime Played: {0}", QuameFen.TimeSpanString(tsPlayed));
				}
            }

            oMI.bbCloudItem = cloudSaveData;
            ++iItemCtr;
            _restoreList.Add(oMI);
        }

        // reflow the grid
        _GridRestore.repositionNow = true;

        _RestoreScrollView.ResetPosition();
    }


    // ======================================================================================
    // Cloud Save
    // ======================================================================================

    public void Click_SaveCloud() {
		string msg = string.Empty;
        // Must complete the tutorial to do any cloud save/load operations
        if (!TaskSystem.Instance.isTutorialComplete() ) 
        {
			msg = "Please complete the tutorial tasks before attempting to Cloud Save!";
            PopupWindow.Instance.Show(PopupWindowStyle.Phone,  "Cloud Save",
             	msg, "IconSettings-Cloud",  string.Empty, "OK!", string.Empty, delegate (int btnID, string btnStr){return;}, 
				string.Empty, string.Empty, string.Empty);
        	return;
    	}

        // Unlike the restore list checks, this one lets the sign-in check prompt the user.
        if (CloudCheckAvailability(true) == false) {
            return;
        }

		msg = "Your game is automatically saved to the cloud periodically when possible, but you can attempt to create a new save now.\n\nNote: Depending on your data connection, it can take a little time to be visible on other devices.";
		PopupWindow.Instance.Show(PopupWindowStyle.Phone,  "Cloud Save",
		     	msg, "IconSettings-Cloud",  "NAH", string.Empty, "SAVE!", delegate (int btnID, string btnStr)
            {
                // Only button ID 3 starts a save, passed as user-initiated so the 10 minute gap is
                // skipped; any other response does nothing.
                if (btnID == 3)
                    CloudSaveAttempt(true);
                return;
            }, string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// Runs both for user saves and for automatic calls, with the gap check applying only when both
    /// flags are false.
    /// </summary>
    public void CloudSaveAttempt(bool bUserInitiated = false, bool bSkipTimer = false) {
		// Must complete the tutorial to do any cloud save/load operations
		if (!TaskSystem.Instance.isTutorialComplete() ) 
		{
			// Tutorial blocking shows only on the status label, with no popup, since automatic
			// calls also pass through here.
			_LabelStatus.text = string.Format("Finish Tutorial First");           
			return;
		}
        if (!bUserInitiated && !bSkipTimer) {
            // Test save wait gap:
            long lstLastAttempt = MySettings.Load(SaveKeys.cloudSaveLastAttempt, 0L);
            if (lstLastAttempt != 0) {
                DateTime dtLastAttempt = DateTime.FromBinary(lstLastAttempt);
                TimeSpan sinceLastAttempt = DateTime.Now.Subtract(dtLastAttempt);
                // Wait 10 mins between auto save file create.
                if (sinceLastAttempt.TotalMinutes < 10.0) {
                      return;
                }
            }
        } 
       
        _LabelStatus.text = string.Format("Attempting To Save");
        // The attempt time is stored before the sign-in check, so a failed attempt still restarts
        // the 10 minute gap.
        MySettings.Save (SaveKeys.cloudSaveLastAttempt, DateTime.Now.ToBinary ());

        if (!Social.localUser.authenticated && Application.isEditor == false) {
			string err = "Not signed into Google Play Game Services. Click Save for More Info";
            OnCloudSaveResult(false, err);
            return;
        }
        string CleanFileName = string.Empty;
        byte[] saved_data = MySettings.CloudCreateSave();
		// The description keeps letters, digits, spaces and hyphens, but the file name keeps only
		// letters and digits, so "Sir Bob-2!" becomes "Sir Bob-2" and "SirBob2".
		System.Text.RegularExpressions.Regex rgxAlphaNum = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -]");
		System.Text.RegularExpressions.Regex rgxFilename = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9]");
        string CleanName = rgxAlphaNum.Replace(Avatar.Instance.CharName, string.Empty);
        // Removing underscores here means the character name cannot add its own `__` and break the
        // three-part split when the list is parsed.
        string CleanNameFile = rgxFilename.Replace(Avatar.Instance.CharName, string.Empty);
        string Desc = string.Format("Device: {0} ({1})", PanelMain.Instance._DeviceModelSafe, CleanName);
        CleanFileName = string.Format("{0}__{1}__{2}", MySettings.CloudGetSaveSlotName(true), 
                        PanelMain.Instance._DeviceModelSafeFileName, CleanNameFile);
        if (Application.isEditor) {
            // In the editor the save is reported as failed without writing anything, which also
            // sets the stored error text.
            OnCloudSaveResult(false, "Android Not Functional In Editor");
        } else {
            PGS_SaveGameData(saved_data, CleanFileName, Desc);
   		}
    }

    // After saved game game data is updated locally, write it to the cloud store.
    private void PGS_SaveGameData(byte[] data, string saveFile, string desc) {
        D.LogW("[Play Games] Attempting Save {1} - {0}", saveFile, desc);
        // A save is an open followed by a commit; every failure in either step reaches
        // OnCloudSaveResult with a message naming that step.
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(saveFile, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseMostRecentlySaved, (SavedGameRequestStatus status, ISavedGameMetadata game) => {
                if (status != SavedGameRequestStatus.Success) {
                    D.LogW("[Play Games] PGS_SaveGameData Error {0} - {1}", status, saveFile);
                    OnCloudSaveResult(false, "Failed opening save file: " + status.ToString());
                } else {
                    // _StatTimeOnlinePlayed is read as seconds to set the played time that the
                    // restore list later shows.
                    TimeSpan playtimeSpan = TimeSpan.FromSeconds(PanelMain.Instance._StatTimeOnlinePlayed);
                    SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                    builder = builder.WithUpdatedPlayedTime(playtimeSpan).WithUpdatedDescription(desc);
                    SavedGameMetadataUpdate updatedMetadata = builder.Build();
                    PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, data,
                        (SavedGameRequestStatus commitStatus, ISavedGameMetadata commitGame) => {
                            if (commitStatus == SavedGameRequestStatus.Success) {
                                OnCloudSaveResult(true, string.Empty);
                            } else {
                                D.LogW("[Play Games] PGS_OnSavedGameWritten Error {0} - {1}", commitStatus, commitGame);
                                OnCloudSaveResult(false, "Failed saving data: " + commitStatus.ToString());
                            }
                        });
                }
            });
    }
    // ======================================================================================
    // Cloud Restore / Delete
    // ======================================================================================
    public void CloudList_Restore(object item) {
        D.LogD("[MySocial] CloudList_Restore1 {0}", item);
        if (CloudCheckAvailability() == false) {
            return;
        }

        // MySettings decides whether the per-device restore interval allows a restore now; if not,
        // no popup appears.
        if (MySettings.CloudRestoreTimerCheck() == false) {
            return;
        }
        D.LogD("[MySocial] CloudList_Restore2 {0}", item);
        string restoreMsg = string.Format("This will OVERWRITE your current game." +
            "\n\nNOTE: You can only perform a restore ONCE EVERY {0} HOURS per device.", GameVars.HoursPerCloudRestore);

        PopupWindow.Instance.Show(PopupWindowStyle.Phone,  
        	"Restore Game", 
        	restoreMsg, "IconSettings-Cloud",  "NAH", string.Empty, "RESTORE!", delegate (int btnID, string btnString){
                if (btnID == 3) {
                    // These steps run before any cloud data is read, so they take effect even if
                    // the restore later fails.
                    MySettings.Save(SaveKeys.firstHbCheatCheck, true);
                    _RestoreScrollView.ResetPosition();
                    _RestoreScrollView.gameObject.SetActive(false);
                    _LabelRestoreLoading.gameObject.SetActive(true);
                    _LabelRestoreLoading.text = "Loading Data from Cloud...";
                    TaskSystem.Instance.SkipTutorial(true);
                    if (PanelMain.Instance._hasOfflineBeenCalledFromStartup == false) {
                        PanelMain.Instance.OfflineAward(true, false, "CloudList_Restore");
                    }

					// item must be a MenuItemCloudSave; the cast throws otherwise.
					MenuItemCloudSave itemM = (MenuItemCloudSave)item;
					// Enters the same chain as a picked save: open, read, apply through
					// MySettings, then the finish handler.
					PGS_OnSavedGameSelected(SelectUIStatus.SavedGameSelected, itemM.bbCloudItem.game);

                }
                return;
        }, string.Empty, string.Empty, string.Empty);
    }

    public void Click_Back(GameObject sender) {
        OpenPage(sender, PageName.Main);
    }

    public void CloudList_Delete(object item) {
        // The cast happens before the sign-in check, so a wrong item type throws even when the
        // cloud is unavailable.
        MenuItemCloudSave mi = (MenuItemCloudSave)item;
        if (CloudCheckAvailability() == false) {
            return;
        }
        string restoreMsg = "Are you sure you wish to delete this save game from the cloud?";
        PopupWindow.Instance.Show(PopupWindowStyle.Phone,  
        	"Delete Game", 
        	restoreMsg, "IconSettings-Cloud",  "NAH", string.Empty, "DELETE!", delegate (int btnID, string btnString){
                if (btnID == 3) {
                    _RestoreScrollView.ResetPosition();
                    _RestoreScrollView.gameObject.SetActive(false);
                    _LabelRestoreLoading.gameObject.SetActive(true);
                    _LabelRestoreLoading.text = "Deleting Data from Cloud...";
                    // Only exceptions thrown while starting the open land here; failures reported
                    // later through the callback go to PGS_OnSavedGameOpenedForDelete.
                    try {
                        D.LogD("[Play Games] CloudList_Delete {0}", mi.bbCloudItem.cleanFileName);
                        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                        savedGameClient.OpenWithAutomaticConflictResolution(mi.bbCloudItem.game.Filename, DataSource.ReadCacheOrNetwork,
                            ConflictResolutionStrategy.UseMostRecentlySaved, PGS_OnSavedGameOpenedForDelete);
                    } catch (Exception exDel) {
                        _LabelRestoreLoading.text = string.Format("Error Deleting: {0}", exDel.Message);
                    }
                }
                return;
        }, string.Empty, string.Empty, string.Empty);
    }

    // ======================================================================================
    // Nav Handling
    // ======================================================================================
    public static bool OnDeviceBackButtonPressed() {
        // Returns true only when the back press was used to return from the list page to the main
        // page.
        if(Instance == null) return false;
        if (Instance.gameObject.activeSelf == false) return false;
        if (Instance._currentPage != 0) {
            Instance.OpenPage(new GameObject(), PageName.Main);
            return true;
        }
        return false;
    }

    void OnPageDoneAnimating() {
        if (_currentPage == PageName.CloudList) {
        }
    }
    /// <summary>
    /// Depends on _goLastPage being set by OnEnable, since the old page is hidden before the new
    /// one is checked.
    /// </summary>
    private void OpenPage(GameObject sender, PageName page) {
        _currentPage = page;
        // Stopping any running page tween first keeps a quick second switch from fighting the
        // first animation.
        HOTween.Kill("_SpinPageAnimation");
        GameObject oPageGO = null;
        switch (page) {
        case PageName.Main:
            oPageGO = _MainPage;
            break;
        case PageName.CloudList:
            oPageGO = _CloudListPage;
            break;
        }
        _goLastPage.SetActive(false);
        _goLastPage = oPageGO;
        if (oPageGO == null) return;
        oPageGO.SetActive(true);
        // The page starts at the sender's world position with zero scale, then tweens to the local
        // origin at full scale over 0.5 seconds.
        oPageGO.transform.position = sender.transform.position;
        oPageGO.transform.localScale = new Vector3(0, 0, 0);
        HOTween.To(oPageGO.transform, 0.5f, 
                   new TweenParms()
                   .Prop("localPosition", new Vector3(0, 0, 0))
                   .Prop("localScale", new Vector3(1, 1, 1))
                   .Ease(EaseType.EaseOutQuint)
                   .Id("_SpinPageAnimation")
                   .OnComplete(OnPageDoneAnimating));
    }
}
