// Stand-in for the PlayFab client SDK (the game's own server, not here): the device login succeeds
// and from then on GetTime answers this machine's clock in UTC; before the login it ends in its
// error callback with a PlayFabError.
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
		static bool loggedIn;

		public static bool IsClientLoggedIn() => loggedIn;

		public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback,
			Action<PlayFabError> errorCallback, object customData = null)
		{
			loggedIn = true;
			resultCallback?.Invoke(new LoginResult());
		}

		public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback,
			Action<PlayFabError> errorCallback, object customData = null)
		{
			if (loggedIn)
				resultCallback?.Invoke(new GetTimeResult { Time = DateTime.UtcNow });
			else
				errorCallback?.Invoke(new PlayFabError("/Client/GetTime", "Must be logged in to call this method"));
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
