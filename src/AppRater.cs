/*
 * Decides when to ask the player for a rating and routes the answer either to the Play Store
 * review page or to a free-text feedback prompt that is posted to a Google Form. StartRatingCheck
 * gates the prompt on task progress, the last prompted version and a once-per-day flag, all held
 * in MySettings, and bForce skips these gates. Each follow-up step runs in PanelMain's coroutines
 * after a half-second delay, and feedback submission retries until the post succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class AppRater {

    public static string AppBitcoinBillionaireID = "YOUR_APP_STORE_ID";
    //New Bitcoin Billionaire
    [NonSerialized]
	public static string AppID = AppBitcoinBillionaireID;

    /// <summary>
    /// StartRatingCheck forces this on in the editor. It controls only the logs that explain why a
    /// prompt was skipped.
    /// </summary>
    static bool _debugLogging = false;

    public static void StartRatingCheck(bool bForce = false) {

        if (Application.isEditor) {
            _debugLogging = true;
        }

        // no rating below 7
        if (TaskSystem._highestTaskCompleted < 7 && !bForce) {
            if (_debugLogging)
                D.LogD("AppRater: skipping _highestTaskCompleted < 7 is {0}", TaskSystem._highestTaskCompleted);
            return;
        }

        // If the saved or current version string fails to parse, it falls back to 1.0, so a bad
        // string never throws.
        string sVersion = MySettings.Load(SaveKeys.reviewVersionPromptNew, "1.0");
        System.Version verLast;
        System.Version verCurr;
        try {
            verLast = new System.Version(sVersion);
        }
        catch {
            verLast = new System.Version(1, 0);
        }
        try {
            verCurr = new System.Version(PanelMain.Instance._bundleVersion);
        }
        catch {
            verCurr = new System.Version(1, 0);
        }

        bool askedToday = MySettings.Load(SaveKeys.reviewPromptToday, false);
        int lastBuild = MySettings.Load(SaveKeys.reviewBuildPrompt, 0);

        if (_debugLogging) {
            D.LogD("AppRater: askedToday: {1} lastReviewPrompt: {0} lastBundleCode: {2} bundleVersion={3} bundleCode={4}", verLast, askedToday, lastBuild, verCurr, PanelMain.Instance._bundleCode);
        }

        if (!bForce) {
            
            // Prompts only when the current major or minor is above the saved one. Saved 1.2
            // against current 1.3 passes because 2 < 3, but saved 1.3 against current 1.3.5
            // returns, since build and revision are not compared.
            if (verLast.Major >= verCurr.Major && verLast.Minor >= verCurr.Minor) {
                if (_debugLogging)
                    D.LogD("AppRater: already prompted this major/minor or higher: {0} >= {1}", verLast, verCurr);
                return;
            }

            if (askedToday && !bForce) {
                if (_debugLogging)
                    D.LogD("AppRater: already asked today: {0}", verLast);
                return;
            }
        }

        // The flag is saved before the popup shows, so a second call today is blocked even if the
        // popup is dismissed; ResetTodayPrompt clears it.
        DontAskAgainToday();

        PanelMain.Instance.EventEnsureTime(20f);

        PopupWindow.Instance.Show(PopupWindowStyle.Rating, string.Empty, 
            "What do you think about\nBitcoin Billionaire?", 
            string.Empty, "MEH", string.Empty, "LOVE IT!", 
            (btnId, btnStr) => {
				PanelMain.Instance.EventEnsureTime(20f);
                // user clicked advertisement, don't open store
                if (btnId == 4) {                   
                    return;
                }

                // Every answer except 4 stores the current version and build code, which blocks
                // later prompts until major or minor rises.
                DontAskAgainThisVersion();

				// Button 3 leads to the review request; any other id leads to the feedback
				// request.
				if (btnId == 3) {

					PopupWindow.Instance.Show(PopupWindowStyle.Main, string.Empty, 
						"Great! Could you leave\nus a nice review?\n\nIt really helps.", string.Empty, "NO THANKS", string.Empty, "SURE!", (btnId2, btnStr2) => {
							if (btnId2 == 3) {
								PanelMain.Instance.StartCoroutine(OpenReviewPageCR());
							}
						});
				}
				else {

					PopupWindow.Instance.Show(PopupWindowStyle.Main, string.Empty, 
						"Could you tell us how\nwe could improve?", string.Empty, "NO THANKS", string.Empty, "SURE!", (btnId2, btnStr2) => {
							if (btnId2 == 3) {
								PanelMain.Instance.StartCoroutine(StartFeedbackCR());
							}
						});
				}
			});
    }

	static IEnumerator OpenReviewPageCR() {
		yield return new WaitForSeconds (0.5f);

		OpenReviewPage();
	}

	static IEnumerator StartFeedbackCR() {
		yield return new WaitForSeconds (0.5f);

		StartFeedback();
	}

    static void DontAskAgainThisVersion() {
        MySettings.Save (SaveKeys.reviewVersionPromptNew, PanelMain.Instance._bundleVersion);
        MySettings.Save (SaveKeys.reviewBuildPrompt, PanelMain.Instance._bundleCode);
    }

    static void DontAskAgainToday() {
        MySettings.Save (SaveKeys.reviewPromptToday, true);
    }

    public static void ResetTodayPrompt() {
        MySettings.Save (SaveKeys.reviewPromptToday, false);
    }

    static void OpenReviewPage()
	{
		EtceteraAndroid.openReviewPageInPlayStore (false);
    }

    static void StartFeedback()
	{
		if (Application.isEditor) {
			// In the editor the handler runs directly with fixed text, so the thank-you popup and
			// the form post can be tested without the native prompt.
			EtceteraManager_singleFieldPromptTextEnteredEvent ("Editor Test Feedback");
			return;
		}

		// Removing the handler before adding it keeps exactly one subscription across repeated
		// prompts. The handler also unsubscribes itself once text arrives.
		EtceteraAndroidManager.promptFinishedWithTextEvent -= EtceteraManager_singleFieldPromptTextEnteredEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent += EtceteraManager_singleFieldPromptTextEnteredEvent;

		EtceteraAndroid.showAlertPrompt( "Enter Feedback", string.Empty, string.Empty, string.Empty,"Submit", "Cancel" );
	}

	static void EtceteraManager_singleFieldPromptTextEnteredEvent( string txt )
    {
		EtceteraAndroidManager.promptFinishedWithTextEvent -= EtceteraManager_singleFieldPromptTextEnteredEvent;

		PanelMain.Instance.EventEnsureTime(10f);

        PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, string.Empty, "Thank you for your feedback!", null);

        PanelMain.Instance.StartCoroutine(SubmitGoogleFormCR(txt));
    }

    /// <summary>
    /// Posts the feedback text with the version, formatted as bundle version then build code, plus
    /// the OS, device model and device id.
    /// </summary>
    static IEnumerator SubmitGoogleFormCR(string txt) {
        WWWForm formData = new WWWForm();

        formData.AddField("entry.931643323", txt);

        formData.AddField("entry.1054560271", string.Format ("{0:0.###}.{1}", PanelMain.Instance._bundleVersion, PanelMain.Instance._bundleCode));

        formData.AddField("entry.208626514", SystemInfo.operatingSystem); //Phone OS

        formData.AddField("entry.1309049013",SystemInfo.deviceModel); //Phone Model
        
        formData.AddField("entry.119091990",SystemInfo.deviceUniqueIdentifier); //Phone Unique ID

        string googleFormURL = "https://docs.google.com/forms/d/YOUR_FORM_ID/formResponse";

        // Retries every 10 seconds, with no attempt limit, until a post returns no error.
        while (true) {
            using (WWW www = new WWW(googleFormURL, formData)) {
                yield return www;

                if (www.error != null) {
                    D.LogD("WWWSendFeedbackCR - Error: {0}", www.error);
                }
                else {
                    D.LogD("WWWSendFeedbackCR - Success");

                    break;
                }
            }
            yield return new WaitForSeconds(10f);
        }
    }
}
