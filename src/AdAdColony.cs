/*
 * Wraps AdColony rewarded video behind a singleton that reports the outcome of one video through a
 * stored callback. Start configures the SDK with two zone ids and subscribes to its events.
 * ShowVideo stores the callback and asks the SDK to play. OnV4VCResult later invokes the callback
 * with 1 for success or 0 otherwise, then clears it. In the editor, availability is forced true
 * and a success result is reported at once.
 */
using System;
using AdColonyUnity;
using UnityEngine;

public class AdAdColony : MonoBehaviour {

    public static AdAdColony Instance;
    private Action<int> aDone;

    public AdAdColony() {
    }

    private void Awake() {
        // The static reference points at whichever instance ran Awake last.
        Instance = this;
    }

    private void Start() {
        AdColony.Configure(
            "version:1.0,store:google",
            "YOUR_ADCOLONY_APP_ID",
            LocationToZoneID(MyAdLocation.emailReward),
            LocationToZoneID(MyAdLocation.cardEvent));

        AdColony.OnVideoStarted += OnVideoStarted;
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnV4VCResult += OnV4VCResult;
        AdColony.OnVideoFinishedWithInfo += OnVideoFinishedWithInfo;
    }

    /// <summary>
    /// Locations other than the two passed to Configure map to "unknown".
    /// </summary>
    private string LocationToZoneID(MyAdLocation location) {
        switch (location) {
        case MyAdLocation.emailReward:
            return "YOUR_ADCOLONY_ZONE_ID_EMAIL_REWARD";
        case MyAdLocation.cardEvent:
            return "YOUR_ADCOLONY_ZONE_ID_CARD_EVENT";
        default:
            return "unknown";
        }
    }

    public bool VideoOfferAvailable(MyAdLocation location) {
        var available = AdColony.IsV4VCAvailable(LocationToZoneID(location));
        // In the editor the SDK's answer is discarded and true is returned for any location.
        if (Application.isEditor)
            available = true;
        return available;
    }

    public bool ShowVideo(MyAdLocation location, Action<int> _aDone) {
        if (!VideoOfferAvailable(location))
            return false;

        // Stored before showing so the later result handler can answer this request; a callback
        // still pending from an earlier request is replaced without being called.
        aDone = _aDone;

        if (Application.isEditor) {
            // Calls the caller's callback with 1 before ShowVideo returns.
            OnV4VCResult(true, "test", 1);
            return true;
        }

        AdColony.ShowV4VC(false, LocationToZoneID(location));
        return true;
    }
    private void OnVideoStarted() {
        D.LogD("AdColony: OnVideoStarted");
        PauseGame(true);
    }

    private void OnVideoFinished(bool ad_shown) {
        D.LogD("AdColony: OnVideoFinished: " + ad_shown);
        PauseGame(false);
        // A video that ended without being shown while a request is pending becomes a failure
        // result: the popup appears and the callback gets 0. If a result has already cleared
        // aDone, nothing happens.
        if (aDone != null && !ad_shown)
            OnV4VCResult(false, string.Empty, 1);
    }

    private void OnVideoFinishedWithInfo(AdColonyAd ad_shown) {
        D.LogD("AdColony: OnVideoFinishedWithInfo: {0}", ad_shown.toString());
    }

    private void OnV4VCResult(bool success, string name, int amount) {
        PauseGame(false);
        D.LogD("AdColony: OnV4VCResult. success: {0} name: {1} amount: {2}", success, name, amount);
        if (aDone != null) {
            if (success) {
                aDone(1);
            }
            else {
                PopupWindow.Instance.Show(PopupWindowStyle.Phone,
                    "OOPS",
                    "Either something went wrong or you canceled before finishing the video.",
                    string.Empty,
                    string.Empty,
                    "OK",
                    string.Empty,
                    (btnID, result) => { });
                aDone(0);
            }
            // Cleared so a later OnVideoFinished or a repeated result cannot call the same
            // callback twice.
            aDone = null;
        }
    }
    private void PauseGame(bool shouldPause) {
    }


}
