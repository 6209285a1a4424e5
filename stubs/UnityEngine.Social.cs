// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): it hands every
// call to the active social platform, which the Play Games stand-in becomes on Activate.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
		DateTime date { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
