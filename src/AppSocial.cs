using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

/// <summary>
/// The phone's Social app: the game's leaderboards. The first page lists them; picking one asks
/// Play Games for the scores around the player (MySocial.GetLeaderboardScores), which come back
/// through PGS_OnScoresSucceed or OnScoresFailed and are listed on the second page. From there the
/// player can open the Play Games leaderboard itself.
/// </summary>
public class AppSocial : AppBase
{
	public static AppSocial Instance = null;

	public GameObject _goListPage;
	public GameObject _goScoresPage;
	public UILabel _LabelTitle;
	public UILabel _LabelScores;

	private MyLeaderboards _currentLb = MyLeaderboards.BoxesAllTime;
	private string _currentID;
	private string _currentSuffix = string.Empty;

	public override void Init()
	{
		base.Init();
		Instance = this;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		ShowList();
	}

	public static bool OnDeviceBackButtonPressed()
	{
		if (Instance == null)
		{
			return false;
		}

		if (!Instance.gameObject.activeSelf)
		{
			return false;
		}

		// From the scores back to the list
		if (Instance._goScoresPage.activeSelf)
		{
			Instance.Click_Back();
			return true;
		}

		return false;
	}

	void ShowList()
	{
		_goListPage.SetActive(true);
		_goScoresPage.SetActive(false);
	}

	public void Click_BoxesAllTime()
	{
		ShowLeaderboard(MyLeaderboards.BoxesAllTime);
	}

	public void Click_MiningAllTime()
	{
		ShowLeaderboard(MyLeaderboards.MiningAllTime);
	}

	public void Click_Resets25()
	{
		ShowLeaderboard(MyLeaderboards.Resets25);
	}

	public void Click_TasksCompleted()
	{
		ShowLeaderboard(MyLeaderboards.TasksCompleted);
	}

	public void ShowLeaderboard(MyLeaderboards lb)
	{
		_currentLb = lb;
		_currentID = MySocial.GetLeaderboardPlatformID(lb);

		_goListPage.SetActive(false);
		_goScoresPage.SetActive(true);
		_LabelTitle.text = string.Empty;
		_LabelScores.text = "Loading...";
		// The unit first: the scores may come back before the call below returns
		_currentSuffix = MySocial.FindGCLeaderboard(lb)?._LBSuffix ?? string.Empty;

		// Asks for the sign-in when needed; the scores arrive through the callbacks below
		Google2u.DB_GameCenterRow row = MySocial.GetLeaderboardScores(lb, true, false);
		if (row == null)
		{
			_LabelScores.text = "This leaderboard is not available.";
			return;
		}

		_LabelTitle.text = row._Name;

		if (!Social.localUser.authenticated)
		{
			_LabelScores.text = "Sign in to Google Play Games to see the scores.";
		}
	}

	public void Click_Back()
	{
		ShowList();
	}

	/// <summary>
	/// Opens the Play Games leaderboard of the scores shown.
	/// </summary>
	public void Click_OpenLeaderboard()
	{
		if (MySocial.PlayGamesLoginCheck())
		{
			MySocial.OpenLeaderboard(_currentLb);
		}
	}

	public void PGS_OnScoresSucceed(LeaderboardScoreData data, IUserProfile[] users, string localUserId)
	{
		// An answer for a leaderboard no longer shown
		if (data == null || (_currentID != null && data.Id != _currentID))
		{
			return;
		}

		if (data.Scores == null || data.Scores.Length == 0)
		{
			_LabelScores.text = "No scores yet.";
			return;
		}

		StringBuilder sb = new StringBuilder();
		foreach (IScore score in data.Scores)
		{
			string name = "Player";
			if (users != null)
			{
				foreach (IUserProfile user in users)
				{
					if (user != null && user.id == score.userID)
					{
						name = user.userName;
						break;
					}
				}
			}

			string value = string.IsNullOrEmpty(score.formattedValue) ? score.value.ToString("N0") : score.formattedValue;
			string line = string.Format("{0}. {1}  {2} {3}", score.rank, name, value, _currentSuffix);

			// The player's own line stands out
			if (score.userID == localUserId)
			{
				line = "[00ff00]" + line + "[-]";
			}

			sb.AppendLine(line);
		}

		_LabelScores.text = sb.ToString().TrimEnd();
	}

	public void OnScoresFailed(string leaderboardID, string message)
	{
		if (_currentID != null && leaderboardID != _currentID)
		{
			return;
		}

		_LabelScores.text = message;
	}
}
