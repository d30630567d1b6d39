/*
 * Sends gameplay and purchase events to GameAnalytics and Unity Analytics. Every sending method
 * first checks GDPRAccept.isAccepted and returns without sending when it is false. Awake stores
 * the component in the static Instance, so static callers such as MyFlurry can reach the instance
 * methods. OnGDPRDone is where GameAnalytics gets initialized.
 */
using System.Linq;
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Analytics;

public class MyAnalytics : MonoBehaviour {

    public static MyAnalytics Instance = null;
    public static bool isKochavaOrganic = false;

    void Awake()
    {
        // If more than one MyAnalytics runs Awake, the last one replaces the reference.
        Instance = this;
    }

    public void OnGDPRDone()
    {
        D.Log("MyAnalytics Initializing...");
        GameAnalytics.Initialize();

        if (!Application.isEditor)
        {

        }
    }

    static void AttributionCallback(string data)
    {
        D.LogD("Kochava AttributionCallback Data = " + data);
    }

    public static void ApplovinEvent(string eventType, string param1 = null, string value1 = null, string param2 = null, string value2 = null)
    {
        if (!GDPRAccept.isAccepted)
            return;

        Dictionary<string, string> customData = null;
        // customData stays null when param1 is null or empty, and param2 is only read when param1
        // is present; for example ("x", null, null, "p2", "v2") yields no data.
        if (!string.IsNullOrEmpty(param1))
        {
			customData = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException if param2 equals param1.
            customData.Add(param1, value1);
            if (!string.IsNullOrEmpty(param2))
            {
                customData.Add(param2, value2);
            }
        }
        D.LogD("ApplovinEvent: {0} - {1}", eventType, customData.ToPrettyString());
    }

    public static void AttributionEvent(QuamefenEventType eventName, float? FBvalue, string eventData, string param2 = "")
    {
        if (!GDPRAccept.isAccepted)
            return;

        D.LogD("AttributionEvent {0} = {1}, {2}, {3}", eventName, FBvalue, eventData, param2);

        var kochavaData = new Dictionary<string, object>();
        kochavaData["param1"] = eventData;
        // param2 defaults to the empty string, so the key is left out unless a value is passed;
        // null is not equal to Empty and would be stored.
        if (param2 != string.Empty)
        {
            kochavaData["param2"] = param2;
        }

        string fbEventName = string.Empty;
        string kochavaEvent = string.Empty;
    }
    
    public void AttributionPurchaseVerified(float amount, string currency, string sku, string source, bool wasOutOfMoney)
    {
        if (!GDPRAccept.isAccepted)
            return;
    }

	public void Transaction(string productId, decimal amount, string currency, string transactionID, string receiptData, string androidSignature, IAPSource source, bool OutOfMoney)
	{
		if (!GDPRAccept.isAccepted)
			return;

		// Converts to integer cents and truncates any fraction: 4.99 gives 499, and 4.999 also
		// gives 499.
		int conversionAmt = (int)(amount * 100.0m);
		IAPsku sku = MyUnityIAP.SkuLookup(productId);
		string itemType = string.Empty;
		// Purchases made while out of money are tagged with an "OOM_" prefix, so Store becomes
		// OOM_Store.
		if (OutOfMoney)
			itemType = "OOM_" + source.ToString();
		else
			itemType = source.ToString();
		// The looked-up sku name is the item type, productId is the item id, and the
		// source-derived tag is the cart type.
		GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(currency, conversionAmt, sku.ToString(), productId, itemType, receiptData, androidSignature);


        var data = new Dictionary<string, string>();
    }
    
    public void UnityCustomEvent(string eventName, Dictionary<string, string> eventData)
	{
        
        if (!GDPRAccept.isAccepted)
            return;

        // Unity's CustomEvent takes object values, so each string value is re-boxed into a new
        // dictionary. A null eventData makes ToDictionary throw.
        var d = eventData.ToDictionary(pair => pair.Key, pair => (object)pair.Value);
        Analytics.CustomEvent(eventName, d);
    }

    //use for things like one-time/rare events, or event start times, such as boss fights
    public static void DesignEvent(string eventName)
	{
        if (!GDPRAccept.isAccepted)
            return;

        GameAnalytics.NewDesignEvent(eventName);
	}

	//use for things like attempts to do something, array index, or other info that isn't as simple boolean isTutorial, etc
	public static void DesignEvent(string eventName, float value)
	{
        if (!GDPRAccept.isAccepted)
            return;

        GameAnalytics.NewDesignEvent(eventName, value);
	}


    public void SetUserInfo(Gender gender, int birthYear)
    {
        if (!GDPRAccept.isAccepted)
            return;

        Analytics.SetUserGender(gender);
        Analytics.SetUserBirthYear(birthYear);
    }
}
