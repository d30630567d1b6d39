/*
 * Logs events to Flurry through the Prime31 FlurryAnalytics wrapper. The LogEvent overloads pack
 * one to five enum-named parameters into a dictionary and pass it to LogEventWithParams. That
 * method checks consent and writes optional debug output. It also mirrors a fixed set of event
 * types to MyAnalytics' Unity custom events, and then logs every event to Flurry. OnGDPRDone
 * starts the Flurry session. Awake publishes the component through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using System;

/// <summary>
/// The false argument makes uses of this class a compiler warning, not an error.
/// </summary>
[ObsoleteAttribute("This class is deprecated, use the event firers and enums from QuamefenAnalytics.cs instead!!!", false)]
public class MyFlurry : MonoBehaviour {

	public static MyFlurry Instance = null;
	
	void Awake () {
		Instance = this;
	}

	public void OnGDPRDone () {
        D.Log("Flurry Initializing");
		FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false); // start the session
	}

	/// <summary>
	/// Controls only local debug output, not whether events are sent.
	/// </summary>
	public static bool _EnableLogging = false;
	public static void LogEvent(FlurryEvent eventName)
	{
        if (!GDPRAccept.isAccepted)
            return;

		if(_EnableLogging)
			D.LogD ("Flurry Logging: {0}", eventName);
		// Events without parameters go to Flurry alone and are never mirrored to Unity Analytics.
		FlurryAnalytics.logEvent(eventName.ToString(), false);
	}

	public static void LogEvent(FlurryEvent eventName, FlurryParams param1, string value1)
	{
		// These overloads check no consent themselves and rely on LogEventWithParams to do it.
		// Passing the same FlurryParams value twice makes Add throw.
		Dictionary<string, string> newParams = new Dictionary<string, string>();
		newParams.Add(param1.ToString(), value1);
		
		LogEventWithParams(eventName, newParams);
	}

	public static void LogEvent(FlurryEvent eventName, FlurryParams param1, string value1, FlurryParams param2, string value2)
	{
		Dictionary<string, string> newParams = new Dictionary<string, string>();
		newParams.Add(param1.ToString(), value1);
		newParams.Add(param2.ToString(), value2);
		
		LogEventWithParams(eventName, newParams);
	}

	public static void LogEvent(FlurryEvent eventName, FlurryParams param1, string value1, FlurryParams param2, string value2, FlurryParams param3, string value3)
	{
		Dictionary<string, string> newParams = new Dictionary<string, string>();
		newParams.Add(param1.ToString(), value1);
		newParams.Add(param2.ToString(), value2);
		newParams.Add(param3.ToString(), value3);
		
		LogEventWithParams(eventName, newParams);
	}

	public static void LogEvent(FlurryEvent eventName, FlurryParams param1, string value1, FlurryParams param2, string value2, FlurryParams param3, string value3, FlurryParams param4, string value4)
	{
		Dictionary<string, string> newParams = new Dictionary<string, string>();
		newParams.Add(param1.ToString(), value1);
		newParams.Add(param2.ToString(), value2);
		newParams.Add(param3.ToString(), value3);
		newParams.Add(param4.ToString(), value4);
		
		LogEventWithParams(eventName, newParams);
	}

	public static void LogEvent(FlurryEvent eventName, FlurryParams param1, string value1, FlurryParams param2, string value2, FlurryParams param3, string value3, FlurryParams param4, string value4, FlurryParams param5, string value5)
	{
		Dictionary<string, string> newParams = new Dictionary<string, string>();
		newParams.Add(param1.ToString(), value1);
		newParams.Add(param2.ToString(), value2);
		newParams.Add(param3.ToString(), value3);
		newParams.Add(param4.ToString(), value4);
		newParams.Add(param5.ToString(), value5);
		
		LogEventWithParams(eventName, newParams);
	}

	/// <summary>
	/// Single funnel for every parameterized Flurry event, so a consent or mirroring change made
	/// here covers all the overloads.
	/// </summary>
	static void LogEventWithParams(FlurryEvent eventName, Dictionary<string, string> parameters)
	{
        if (!GDPRAccept.isAccepted)
            return;

		if(_EnableLogging)
			D.LogD ("Flurry Logging: {0} {1}", eventName.ToString(), parameters.ToPrettyString());

        // Only the event types listed below are also sent as Unity custom events, with the same
        // name and parameters; any other type falls through to Flurry only.
        switch (eventName)
        {
            case FlurryEvent.Achievement:
            case FlurryEvent.Reinvest:
            case FlurryEvent.BundleHUDOpened:
            case FlurryEvent.BundleOpened:
            case FlurryEvent.BundleBuyClicked:
            case FlurryEvent.OfflineDoubler:
            case FlurryEvent.RandomCardEvent:
            case FlurryEvent.ShowVideo:
            case FlurryEvent.ResetGame:
            case FlurryEvent.FreeStuff:
            case FlurryEvent.ShareStart:
            case FlurryEvent.ShareResult:
            case FlurryEvent.HbSpend:
                // This needs a MyAnalytics component to have run Awake first, because Instance is
                // read without a null check.
                MyAnalytics.Instance.UnityCustomEvent(eventName.ToString(), parameters);
                break;
        }

        // Runs for every event that passes consent, including the ones already mirrored above.
        FlurryAnalytics.logEvent(eventName.ToString(), parameters, false);
	}
}
