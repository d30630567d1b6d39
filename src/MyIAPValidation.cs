/*
 * Checks a store purchase with a remote verification server. ValidatePurchase digs the purchase
 * token out of the receipt's nested JSON and saves the product id and token to encrypted prefs. It
 * then starts ValidatePurchaseCR, which reads only those saved prefs, so OnStartupCheck can resume
 * a check left pending after a restart. A server success calls onPurchasedVerified, and every
 * failure goes through OnFailedToValidate. That method shows a retry/forfeit popup whose buttons
 * either rerun the coroutine or report the purchase as failed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using MyMiniJSON;
using UnityEngine.Purchasing;

//! Validates store purchases in UnityIAP against the verification server
public class MyIAPValidation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if more than one instance exists the last one to wake is the one other code
    /// reaches.
    /// </summary>
    public static MyIAPValidation Instance;

    void Awake()
    {
        Instance = this;
    }

    //! Used to check to see if there are any saved transactions that still require validation
    public void OnStartupCheck()
    {
        // If a token is still stored under ValidateREC, the coroutine submits it again; if not, it
        // just ends processing.
        StartCoroutine(ValidatePurchaseCR());
    }

    /// <summary>
    /// The receipt is parsed in three layers: an outer object with a "Payload" string, a Payload
    /// object with "json" and "signature", and a json object with "purchaseToken". Any missing
    /// layer ends in OnFailedToValidate with "invalid receipt data".
    /// </summary>
    public void ValidatePurchase(PurchaseEventArgs e)
    {
        string receipt = e.purchasedProduct.receipt;
        string pid = e.purchasedProduct.definition.id;

        Product prod = e.purchasedProduct;
        ProductMetadata data = prod.metadata;

        // The real product id is saved before the editor substitution below, so in the editor the
        // saved pid differs from the local pid used for failure reporting.
        PanelMain.Instance.SettingSavePrefsEnc(SaveKeys.ValidatePID, pid);

        // In the editor a fixed product id and a built-in Base64 receipt replace the store's
        // values, so the parsing path runs without a store.
        if (Application.isEditor)
        {
            D.LogD("*** Using Test Receipt!");
            pid = "com.zalmevel.bitcoin.hyperbits1";
            receipt = "eyJTdG9yZSI6Ikdvb2dsZVBsYXkiLCJUcmFuc2FjdGlvbklEIjoiR1BBLjMzNTMtMjczNC0yNTQzLTgzNzI5IiwiUGF5bG9hZCI6IntcImpzb25cIjpcIntcXFwib3JkZXJJZFxcXCI6XFxcIkdQQS4zMzUzLTI3MzQtMjU0My04MzcyOVxcXCIsXFxcInBhY2thZ2VOYW1lXFxcIjpcXFwiY29tLm5vb2RsZWNha2UuYml0Y29pblxcXCIsXFxcInByb2R1Y3RJZFxcXCI6XFxcImNvbS5ub29kbGVjYWtlLmJpdGNvaW4uaHlwZXJiaXRzOFxcXCIsXFxcInB1cmNoYXNlVGltZVxcXCI6MTUzMzI1MjMzMDA0NyxcXFwicHVyY2hhc2VTdGF0ZVxcXCI6MCxcXFwiZGV2ZWxvcGVyUGF5bG9hZFxcXCI6XFxcIntcXFxcXFxcImRldmVsb3BlclBheWxvYWRcXFxcXFxcIjpcXFxcXFxcIlxcXFxcXFwiLFxcXFxcXFwiaXNfZnJlZV90cmlhbFxcXFxcXFwiOmZhbHNlLFxcXFxcXFwiaGFzX2ludHJvZHVjdG9yeV9wcmljZV90cmlhbFxcXFxcXFwiOmZhbHNlLFxcXFxcXFwiaXNfdXBkYXRlZFxcXFxcXFwiOmZhbHNlfVxcXCIsXFxcInB1cmNoYXNlVG9rZW5cXFwiOlxcXCJjbWtuaWZwamFqaWJrcGtubW1hb2VsY2kuQU8tSjFPeGZSbFJvTWlyaFNPdnk3WE0wenhzZHlKdkJIM0JlT3NzTHkta05VNFR0MXhoZHNsYzhPYUFxbHFYUEl6WkdNczdadlJNMUFPSjFlMm9JMmV1VHJ2QkpGVWxnR1NzNGIzMTlxRGxIeEVSLXdNQS1yVmdZODJnYnZSblJuSi1jQUlKRklUSDNVUVFCX2xGNFVDd0hyWFVDa0QxSWpRXFxcIn1cIixcInNpZ25hdHVyZVwiOlwiYXdnSU5yT1FNWXNZR3U0amswNnA2QUdleUw1Mnhzb2RjUUZ3OGpOZVRiK2piVnNCaDdnZ2JIOUVFdGREZXFxeXF1enR6MHdHUDh0SHNnUkI2Vmp1VVxcL0dweGtCNFJSK3RSc3hWUUM0WkpkV1RiWng4dHdvMjFLTTFvcjhtc2ViYTZQRUdYb25UQW5Qbkc4UTZWQmR0cG5iZ21sbUdhVFxcL1JuaDM5dityaVBlMExWZitwV2ZPYndxemZcXC9tM1lwbEY5b3A1U3JQY1dGeVZpZ2xycVlwV3RNb0htZEFGdkJOZjRPQ2VyZjZVM3NZRllFYXpxdis1bHYrb1IxTVRTTTBqOGR4MlV4c1l5S0pWMkdPSkkzR3F1c3dVemNvblI1WGVaZWpHM0x1NUZ5RFV6VktETEN3RVR6V0xsYXZJYldYWVxcL2EzWEIyTHpwTmYxVUYwbVd5K05uYXc9PVwiLFwic2t1RGV0YWlsc1wiOlwie1xcXCJwcm9kdWN0SWRcXFwiOlxcXCJjb20ubm9vZGxlY2FrZS5iaXRjb2luLmh5cGVyYml0czhcXFwiLFxcXCJ0eXBlXFxcIjpcXFwiaW5hcHBcXFwiLFxcXCJwcmljZVxcXCI6XFxcIiQ5Ljk5XFxcIixcXFwicHJpY2VfYW1vdW50X21pY3Jvc1xcXCI6OTk5MDAwMCxcXFwicHJpY2VfY3VycmVuY3lfY29kZVxcXCI6XFxcIlVTRFxcXCIsXFxcInRpdGxlXFxcIjpcXFwiMzUwIEh5cGVyYml0cyAoQml0Y29pbiBCaWxsaW9uYWlyZSlcXFwiLFxcXCJkZXNjcmlwdGlvblxcXCI6XFxcIkdldCAzNTAgSHlwZXJiaXRzIVxcXCJ9XCIsXCJpc1B1cmNoYXNlSGlzdG9yeVN1cHBvcnRlZFwiOnRydWV9In0=";            
            receipt = receipt.Base64Decode();
        }
        
        // BEGIN FORMAT AS EXPECTED IN UNITY 4.3

        var outerObj = JSON.jsonDecode(receipt) as Hashtable;
        if (outerObj != null && outerObj.Contains("Payload"))
        {
            string payloadString = outerObj["Payload"].ToString();
            if (MyUnityIAP._debugLogging) D.LogD("MyUnityIAP: Payload: {0}", payloadString);

            var payloadObj = JSON.jsonDecode(payloadString) as Hashtable;
            if (payloadObj != null && payloadObj.Contains("json"))
            {
                string mainJsonString = payloadObj["json"].ToString();
                if (MyUnityIAP._debugLogging) D.LogD("MyUnityIAP: jsonProperty: {0}", mainJsonString);

                var jsonObj = JSON.jsonDecode(mainJsonString) as Hashtable;
                if (jsonObj != null && jsonObj.Contains("purchaseToken"))
                {
                    string purchaseTokenString = jsonObj["purchaseToken"].ToString();
                    if (MyUnityIAP._debugLogging) D.LogD("MyUnityIAP: purchaseToken: {0}", purchaseTokenString);

                    // A non-empty token under ValidateREC marks a purchase as awaiting
                    // verification, and the coroutine sends it as the "rec" field.
                    PanelMain.Instance.SettingSavePrefsEnc(SaveKeys.ValidateREC, purchaseTokenString);

                    // report the transaction to analytics
                    if (payloadObj.Contains("signature") && !Application.isEditor)
                    {
                        string signatureString = payloadObj["signature"].ToString();
                        if (MyUnityIAP._debugLogging) D.LogD("MyUnityIAP: Signature: {0}", signatureString);

                        MyAnalytics.Instance.Transaction(pid, data.localizedPrice, data.isoCurrencyCode, prod.transactionID, mainJsonString, signatureString, MyUnityIAP._purchaseSource, MyUnityIAP._outOfMoneyPurchase);

                        // The revenue figure comes from the _lookupPrice table for the sku, not
                        // from the store's localized price passed on the line above.
                        IAPsku iapType = MyUnityIAP.SkuLookup(pid);
                        float ammount = MyUnityIAP._lookupPrice[iapType];

                        Singleton<QuamefenAnalytics>.instance.TrackIapRevenue(pid, 1, ammount, mainJsonString, signatureString);
                    }

                    // The return skips the failure call below, so only a receipt that parsed down
                    // to a token reaches the server.
                    StartCoroutine(ValidatePurchaseCR()); // Server Validation

                    return;
                }
            }
        }
        // Reached whenever any layer fails to decode to a Hashtable or lacks its expected key.
        OnFailedToValidate(pid, "invalid receipt data", receipt);
        // END FORMAT AS EXPECTED IN UNITY 4.3
    }

    /// <summary>
    /// Builds a form from the saved pid, tid and token, posts it to the server and reads the reply.
    /// Only a reply with a status of at least 100 counts as verified; transport errors, unparsable
    /// JSON, an "error" field and a missing status all fail.
    /// </summary>
    IEnumerator ValidatePurchaseCR()
    {
        var dic = new Dictionary<string, string>();
        string pid = PanelMain.Instance.SettingLoadPrefsEnc(SaveKeys.ValidatePID, string.Empty);
        string tid = PanelMain.Instance.SettingLoadPrefsEnc(SaveKeys.ValidateTID, string.Empty);
        string rec = PanelMain.Instance.SettingLoadPrefsEnc(SaveKeys.ValidateREC, string.Empty);

        if (string.IsNullOrEmpty(rec))
        {
            D.Log("MyIAPValidation: Empty receipt, nothing to verify");
            MyUnityIAP.EndProcessing();
            yield break;
        }

        MyUnityIAP.StartProcessing("Verifying...");

        // The store field is always "Android", whatever platform is running.
        dic.Add("store", "Android");
        dic.Add("pid", pid);
        dic.Add("tid", tid);
        dic.Add("rec", rec);

        if (MyUnityIAP._debugLogging)
            D.LogD("MyIAPValidation: Verify Receipt:\n{0}", dic.ToPrettyString());

        if (Application.isEditor)
            yield return new WaitForSeconds(0.6f);

        PopupWindow.Instance.LabelContent.text = "Verifying...";

        var form = new WWWForm();
        foreach (string key in dic.Keys)
        {
            form.AddField(key, dic[key]);
        }

        string urlValidate = "https://receipts.example/verify.php";
        if (MyUnityIAP._debugLogging) D.LogD("Contacting: {0}", urlValidate);

        // The skip runs after StartProcessing, so onPurchasedVerified is what has to finish the
        // processing state on this path.
        if (GameVars.Instance.DebugIAPSkipValidation && Application.isEditor)
        {
            MyUnityIAP.Instance.onPurchasedVerified(pid);
            yield break;
        }

        using (var www = new WWW(urlValidate, form))
        {
            yield return www;

            // A null error only means the request completed; the body is still checked below.
            if (www.error == null)
            {
                if (MyUnityIAP._debugLogging) D.LogD("MyIAP: Verify Response: {0}", www.text);
                
                var jsonObj = JSON.jsonDecode(www.text) as Hashtable;
                if (jsonObj == null)
                {
                    OnFailedToValidate(pid, "json invalid", www.text);
                }
                else if (jsonObj.Contains("error"))
                {
                    // The error is expected as an object with a "message"; if it is not a table, a
                    // generic reason is used.
                    var dic2 = jsonObj.GetField<Hashtable>("error");

                    if (dic2 == null)
                        OnFailedToValidate(pid, "resp_error: couldn't parse error", www.text);
                    else
                        OnFailedToValidate(pid, "resp_error: " + dic2.GetField<string>("message"), www.text);
                }
                else if (!jsonObj.Contains("status"))
                {
                    OnFailedToValidate(pid, "json no status", www.text);
                }
                else
                {
                    // Status values under 100 fail: for example 0 or 99 go to OnFailedToValidate,
                    // and 100 or 200 verify the purchase.
                    int status_code = jsonObj.GetField<int>("status");

                    if (status_code < 100)
                        OnFailedToValidate(pid, "invalid status: " + status_code, www.text);
                    else
                        MyUnityIAP.Instance.onPurchasedVerified(pid);
                }
            }
            else
            {
                // The transport error is passed as both reason and text, so debug logging prints
                // it twice.
                OnFailedToValidate(pid, "Verification Server Error: " + www.error, www.error);
            }
        }
    }

    /// <summary>
    /// Logs the reason and sends a Flurry event with the sku and reason. It then holds
    /// _isProcessing true while a popup offers retry or cancel.
    /// </summary>
    void OnFailedToValidate(string pid, string reason, string text)
    {
        if (MyUnityIAP._debugLogging)
            D.LogD("OnFailedToValidate: {0} Reason: {1}", pid, reason);

        if (MyUnityIAP._debugLogging && !string.IsNullOrEmpty(text))
            D.LogD("OnFailedToValidate: Server: {0}", text);

        IAPsku purchasedItem = MyUnityIAP.SkuLookup(pid);
        MyUnityIAP.EndProcessing();
        MyFlurry.LogEvent(FlurryEvent.IAPValidateFail, FlurryParams.Type, purchasedItem.ToString(), FlurryParams.Error, reason);        

        // Set after EndProcessing, so the flag stays raised for as long as the popup is open; each
        // button callback clears it first.
        MyUnityIAP._isProcessing = true;
        PopupWindow.Instance.Show(PopupWindowStyle.Main,
            "PURCHASE ERROR",
            "Sorry, there was a problem verifying your purchase.\n\nMake sure you have a data connection and tap 'RETRY' to try again.",
            string.Empty, "CANCEL", string.Empty, "RETRY",
            (btnID, btnStr) =>
            {
                MyUnityIAP._isProcessing = false;
                // ID 3 matches the fourth label slot, "RETRY". A retry reruns the coroutine from
                // saved prefs, so the original purchase event is not needed.
                if (btnID == 3)
                {
                    StartCoroutine(ValidatePurchaseCR());
                }
                else
                {              
                    // Cancel opens a confirmation instead of giving up right away, and the flag is
                    // raised again while it shows.
                    MyUnityIAP._isProcessing = true;
                    PopupWindow.Instance.Show(PopupWindowStyle.Main,
                        "FORFEIT PURCHASE",
                        "Are you sure you wish to forfeit this purchase?",
                        string.Empty, "NO", string.Empty, "YES!",
                        (btnID2, btnStr2) =>
                        {
                            MyUnityIAP._isProcessing = false;
                            // "YES!" (ID 3) forfeits the purchase with a reason prefixed "RCPT: ".
                            // "NO" starts validation again, so the flow ends only by verifying or
                            // by forfeiting.
                            if (btnID2 == 3)
                            {
                                MyUnityIAP.Instance.onFailedPurchase(pid, "RCPT: " + reason, true);
                            }
                            else
                            {
                                StartCoroutine(ValidatePurchaseCR());
                            }
                        },
                        string.Empty, string.Empty, string.Empty);
                }

            },
            string.Empty, string.Empty, string.Empty);
}
}
