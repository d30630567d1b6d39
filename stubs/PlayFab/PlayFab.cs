// Stand-in for the PlayFab client SDK: there is no PlayFab service here, so the client is never
// logged in and every request ends in its error callback with a PlayFabError.
using System;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleId;
	}

	public class PlayFabError
	{
		internal PlayFabError(string apiEndpoint, string errorMessage)
		{
			ApiEndpoint = apiEndpoint;
			ErrorMessage = errorMessage;
		}

		public string ApiEndpoint { get; }
		public string ErrorMessage { get; }

		public string GenerateErrorReport() => ApiEndpoint + ": " + ErrorMessage;
	}

	public static class PlayFabClientAPI
	{
		const string NoService = "Cannot reach the PlayFab service";

		public static bool IsClientLoggedIn() => false;

		public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback,
			Action<PlayFabError> errorCallback, object customData = null)
		{
			errorCallback?.Invoke(new PlayFabError("/Client/LoginWithAndroidDeviceID", NoService));
		}

		public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback,
			Action<PlayFabError> errorCallback, object customData = null)
		{
			errorCallback?.Invoke(new PlayFabError("/Client/GetTime", IsClientLoggedIn() ? NoService : "Must be logged in to call this method"));
		}
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithAndroidDeviceIDRequest
	{
		public string AndroidDeviceId { get; set; }
		public bool? CreateAccount { get; set; }
	}

	public class LoginResult { }

	public class GetTimeRequest { }

	public class GetTimeResult
	{
		public DateTime Time { get; set; }
	}
}

namespace PlayFab.Json
{
	// Only a `using` of this namespace is in the code (LeaderboardControl.cs); nothing in it is called.
	public static class JsonPlaceholder { }
}
