// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): one local player
// whose sign-in succeeds; scores and achievements are kept in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform _active;

		/// <summary>The platform the calls below go to: the local one until a platform (Play Games)
		/// activates itself.</summary>
		public static ISocialPlatform Active
		{
			get
			{
				if (_active == null)
					_active = new Local();
				return _active;
			}
			set { _active = value; }
		}

		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

		public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) => Active.LoadUsers(userIDs, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}

	public interface IScore
	{
		long value { get; }
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
	}

	/// <summary>The platform with no service behind it: the device's own player, with scores and
	/// achievements held in memory.</summary>
	public class Local : ISocialPlatform
	{
		sealed class LocalUser : ILocalUser
		{
			public string userName => "Player";
			public string id => "local-player";
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}

		sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed => percentCompleted >= 100.0;
		}

		sealed class Score : IScore
		{
			public long value { get; set; }
			public string formattedValue => value.ToString();
			public string userID { get; set; }
			public int rank { get; set; }
		}

		sealed class OtherUser : IUserProfile
		{
			public string userName { get; set; }
			public string id { get; set; }
		}

		readonly LocalUser _user = new LocalUser();
		readonly Dictionary<string, Achievement> _achievements = new Dictionary<string, Achievement>();
		readonly Dictionary<string, Score> _scores = new Dictionary<string, Score>();

		public ILocalUser localUser => _user;

		/// <summary>Keeps the player's best score per board.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!_user.authenticated || string.IsNullOrEmpty(board))
			{
				callback?.Invoke(false);
				return;
			}
			Score s;
			if (!_scores.TryGetValue(board, out s))
			{
				s = new Score { userID = _user.id, value = score, rank = 1 };
				_scores[board] = s;
			}
			else if (score > s.value)
				s.value = score;
			callback?.Invoke(true);
		}

		/// <summary>Keeps the highest progress reported; a completed achievement stays completed.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!_user.authenticated || string.IsNullOrEmpty(achievementID))
			{
				callback?.Invoke(false);
				return;
			}
			Achievement a;
			if (!_achievements.TryGetValue(achievementID, out a))
			{
				a = new Achievement { id = achievementID };
				_achievements[achievementID] = a;
			}
			a.percentCompleted = Math.Max(a.percentCompleted, Math.Min(progress, 100.0));
			callback?.Invoke(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback == null)
				return;
			var list = new List<IAchievement>();
			if (_user.authenticated)
				list.AddRange(_achievements.Values);
			callback(list.ToArray());
		}

		/// <summary>The local player for its own id; any other id is a player known only by id.</summary>
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			if (callback == null)
				return;
			var list = new List<IUserProfile>();
			if (userIDs != null)
			{
				foreach (string uid in userIDs)
				{
					if (uid == _user.id)
						list.Add(_user);
					else
						list.Add(new OtherUser { id = uid, userName = uid });
				}
			}
			callback(list.ToArray());
		}

		/// <summary>The scores held for a board (only the local player's), for platforms built on this one.</summary>
		internal IScore[] ScoresFor(string board)
		{
			Score s;
			if (board != null && _scores.TryGetValue(board, out s))
				return new IScore[] { s };
			return new IScore[0];
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Only a `using` of this namespace is in the code (MySocial.cs); nothing in it is called.
	public static class GameCenterPlaceholder { }
}
