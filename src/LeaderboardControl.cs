using Holoville.HOTween;
using System;
using System.Net.Cache;
using System.Net.Security;
using UnityEngine;

//PlayFab
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using System.Numerics;


public class PlayFabLogin : Singleton<PlayFabLogin>
{
	// Use this for initialization
	public void Start ()
	{
		if (string.IsNullOrEmpty(PlayFabSettings.TitleId)) {
			PlayFabSettings.TitleId = "YOUR_TITLE_ID";
		}
		var request = new LoginWithAndroidDeviceIDRequest { AndroidDeviceId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
		PlayFabClientAPI.LoginWithAndroidDeviceID(request, OnLoginSuccess, OnLoginFailure, null);
	}
	private void OnLoginSuccess(LoginResult result)
	{
		Debug.Log("Congratulations, you made your first successful API call!");
	}
	
	private void OnLoginFailure(PlayFabError error)
	{
		Debug.LogWarning("Something went wrong with your first API call.  :(");
		Debug.LogError("Here's some debug information:");
		Debug.LogError(error.GenerateErrorReport());
	}

}

public class PlayFabManager : Singleton<PlayFabManager>
{
    DateTime dt;
    float dtReceived;

    //called by other scripts
    public DateTime GetOfflineTime()
    {
        // The request is asynchronous; this returns the dt from an earlier reply, moved on by the
        // time since it came, or DateTime's default if none has come yet.
        GetOfflineTime(GetTimeRequestSuccess, GetTimeRequestFailure);
        return dt == DateTime.MinValue ? dt : dt.AddSeconds(Time.realtimeSinceStartup - dtReceived);
    }
    //gets the time from playfab server and relays success or failure messages
    void GetOfflineTime(Action<GetTimeResult> success, Action<PlayFabError> failure)
    {
        GetTimeRequest request = new GetTimeRequest();
        PlayFabClientAPI.GetTime(request, success, failure);

    }
    //if successful this function  gets called and updates the public DateTime dt with value from playfab
    void GetTimeRequestSuccess(GetTimeResult result)
    {
        dt = result.Time;
        // Kept in device local time.
        dt = dt.ToLocalTime();
        dtReceived = Time.realtimeSinceStartup;
    }
    //if there is an error we can get and log it here
    void GetTimeRequestFailure(PlayFabError error)
    {
        print("FAIL");
        print(error.ErrorMessage);
    }
}
