// Stand-in for Unity's Social API over the game service: the local user is signed in; scores and
// achievements are kept here (best score per board, unlocked ids), logged, and answered true.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return true; } }
		}

		public static readonly ILocalUser localUser = new LocalUser();

		/// <summary>Stand-in only: the best score reported per board, and the unlocked achievements.</summary>
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public static readonly HashSet<string> Achievements = new HashSet<string>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!Scores.TryGetValue(board, out best) || score > best) Scores[board] = score;
			Debug.Log("Social: score " + score + " reported to " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			if (progress >= 100) Achievements.Add(achievementId);
			Debug.Log("Social: achievement " + achievementId + " at " + progress + "%");
			callback(true);
		}

		public static void ShowLeaderboardUI() { Debug.Log("Social: ShowLeaderboardUI"); }
		public static void ShowAchievementsUI() { Debug.Log("Social: ShowAchievementsUI"); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Named by the scripts' using directives only.</summary>
	public class GameCenterPlatform { }
}
