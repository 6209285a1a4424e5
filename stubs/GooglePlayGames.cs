// Stand-in for the Play Games plugin (GooglePlayGames), a sign-in service: sign-in succeeds for a
// local player; reported achievements and scores are kept in memory and come back from the load
// calls; sign-in and the score load answer at the end of the frame, as the service answers later;
// the Show...UI calls print what they would show, once signed in. The types that the plugin's own
// files in src/ name, and nothing calls, are bare declarations at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		public class LocalUser : ILocalUser
		{
			public string id { get; set; } = "local player";
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { Engine.answers.Add(() => { authenticated = true; callback(true); }); }
		}

		class Score : IScore
		{
			public string board;
			public string userID { get; set; }
			public long value { get; set; }
			public string formattedValue { get { return value.ToString(); } }
			public DateTime date { get; set; }
		}

		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		readonly List<Score> scores = new List<Score>();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

		/// <summary>Makes this platform the one Social hands its calls to.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void SignOut() { user.authenticated = false; }

		/// <summary>An achievement nothing has reported yet is locked.</summary>
		public Achievement GetAchievement(string id)
		{
			return achievements.TryGetValue(id, out var a) ? a : new Achievement { id = id };
		}

		Achievement Reported(string id)
		{
			if (!achievements.ContainsKey(id)) achievements[id] = new Achievement { id = id };
			achievements[id].lastReportedDate = DateTime.Now;
			return achievements[id];
		}

		void Log(string message) { if (DebugLogEnabled) Debug.Log("[Play Games] " + message); }

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (!user.authenticated) { callback(false); return; }
			Achievement a = Reported(id);
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			Log("achievement " + id + " " + a.percentCompleted + "%");
			callback(true);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			if (!user.authenticated) { callback(false); return; }
			Achievement a = Reported(id);
			a.currentSteps += steps;
			Log("achievement " + id + " +" + steps + " steps = " + a.currentSteps);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated) { callback(false); return; }
			scores.Add(new Score { board = board, userID = user.id, value = score, date = DateTime.Now });
			Log("score " + score + " on " + board);
			callback(true);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			Engine.answers.Add(() => callback(scores.Where(s => s.board == leaderboardID).ToArray()));
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			// Answers at once, unlike the score load here and the real service, which answer
			// later.
			callback(achievements.Values.ToArray());
		}

		public void ShowAchievementsUI()
		{
			if (!user.authenticated) { Debug.Log("[Play Games] not signed in: no achievements screen"); return; }
			Debug.Log("[Play Games] achievements screen: " + string.Join(", ", achievements.Values.Select(a => a.id + " " + a.percentCompleted + "%")));
		}

		public void ShowLeaderboardUI()
		{
			if (!user.authenticated) { Debug.Log("[Play Games] not signed in: no leaderboard screen"); return; }
			Debug.Log("[Play Games] leaderboard screen: " + string.Join(", ", scores.Select(s => s.board + " " + s.value)));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public int currentSteps;
		public DateTime lastReportedDate { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
		public bool IsUnlocked { get { return completed; } }
	}

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			/// <summary>
			/// The delegates are ignored here, while the plugin's builder keeps them in the
			/// configuration it builds.
			/// </summary>
			public Builder WithInvitationDelegate(Action<Invitation, bool> invitationDelegate) { return this; }
			public Builder WithMatchDelegate(Action<TurnBasedMatch, bool> matchDelegate) { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public class PlayerStats { }
	public enum CommonStatusCodes { }
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public class SavedGameMetadataUpdate { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
	public class TokenClient { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
