// Stand-in for Google Play Games (PlayGamesPlatform and its BasicApi): the local player signs in;
// scores and achievements are kept in memory; saved games are real files under
// Application.persistentDataPath/savedgames (see SavedGameClient.cs).
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform _instance;

		readonly Local _local = new Local();
		readonly SavedGameClient _savedGames;
		PlayGamesClientConfiguration _configuration;

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			_configuration = configuration;
			_savedGames = new SavedGameClient(this);
		}

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (_instance == null)
					_instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
				return _instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (_instance == null)
				_instance = new PlayGamesPlatform(configuration);
			else
				_instance._configuration = configuration;
		}

		/// <summary>Makes this platform the one Social's calls go to.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>The saved-game client; null unless the configuration enabled saved games.</summary>
		public ISavedGameClient SavedGame => _configuration.SavedGamesEnabled ? _savedGames : null;

		public ILocalUser localUser => _local.localUser;

		public void ReportScore(long score, string board, Action<bool> callback) => _local.ReportScore(score, board, callback);

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => _local.ReportProgress(achievementID, progress, callback);

		public void LoadAchievements(Action<IAchievement[]> callback) => _local.LoadAchievements(callback);

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) => _local.LoadUsers(userIDs, callback);

		/// <summary>No leaderboard screen to show here.</summary>
		public void ShowLeaderboardUI(string leaderboardId)
		{
			// The real call opens the Play Games leaderboard screen; this one at most logs the id.
			if (DebugLogEnabled)
				Debug.Log("[Play Games] ShowLeaderboardUI " + leaderboardId);
		}

		/// <summary>The board's scores as held in memory: the local player's best, if reported.</summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			if (callback == null)
				return;
			if (!localUser.authenticated || string.IsNullOrEmpty(leaderboardId))
			{
				callback(new LeaderboardScoreData(leaderboardId, false, null, new IScore[0]));
				return;
			}
			IScore[] scores = _local.ScoresFor(leaderboardId);
			if (rowCount >= 0 && scores.Length > rowCount)
				Array.Resize(ref scores, rowCount);
			IScore mine = scores.Length > 0 ? scores[0] : null;
			callback(new LeaderboardScoreData(leaderboardId, true, mine, scores));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }

	public enum LeaderboardStart { PlayerCentered = 1 }

	public enum LeaderboardCollection { Social = 1 }

	public enum LeaderboardTimeSpan { AllTime = 2 }

	public class PlayGamesClientConfiguration
	{
		PlayGamesClientConfiguration(bool savedGamesEnabled) { SavedGamesEnabled = savedGamesEnabled; }

		public bool SavedGamesEnabled { get; }

		public class Builder
		{
			bool _savedGames;

			public Builder EnableSavedGames()
			{
				_savedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration(_savedGames);
		}
	}

	public class LeaderboardScoreData
	{
		internal LeaderboardScoreData(string id, bool valid, IScore playerScore, IScore[] scores)
		{
			Id = id;
			Valid = valid;
			PlayerScore = playerScore;
			Scores = scores;
		}

		public string Id { get; }
		public bool Valid { get; }
		public IScore PlayerScore { get; }
		public IScore[] Scores { get; }
	}
}
