/*
 * Static helpers over Unity's Social API for leaderboard scores and achievements. Score and
 * achievement reports return silently when the local user is not authenticated, and their
 * callbacks only log the result. The two UI methods call Social without that check.
 */
using UnityEngine;

public class PlayServicesManager {

	#region Leaderboard constants

	/// <summary>
	/// Board used by the one-argument SubmitScore; any other board, such as LEADERBOARD_ID_XP, goes
	/// through the two-argument overload.
	/// </summary>
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	//LEADERBOARD for scoring
	public const string LEADERBOARD_ID_XP= "YOUR_XP_LEADERBOARD_ID";
	#endregion 
	
	#region Achievement constants

    /// <summary>
    /// Ids handed to UnlockAchievement, which reports each one as fully complete.
    /// </summary>
    public const string A_FIRST_BLOOD = "YOUR_ACHIEVEMENT_ID_FIRST_BLOOD";
    public const string A_UNLOCKED_ALL_WEAPON = "YOUR_ACHIEVEMENT_ID_UNLOCKED_ALL_WEAPON";
    public const string A_DESTROYED_FIRST_TANK = "YOUR_ACHIEVEMENT_ID_DESTROYED_FIRST_TANK";
    public const string A_HEAD_SHOT1 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT1";
    public const string A_HEAD_SHOT10 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT10";
    public const string A_HEAD_SHOT25 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT25";
    public const string A_HEAD_SHOT50 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT50";
    public const string A_DISTANCE_SHOT1 = "YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT1";
    public const string A_DISTANCE_SHOT10 = "YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT10";
    public const string A_DISTANCE_SHOT25 = "YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT25";
    public const string A_DISTANCE_SHOT50 = "YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT50";
    public const string A_UNTOUCHABLE1 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE1";
    public const string A_UNTOUCHABLE5 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE5";
    public const string A_UNTOUCHABLE10 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE10";
    public const string A_UNTOUCHABLE50 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE50";



	#endregion

	#region Leaderboard methods

	/// <summary>
	/// Submit a new score to our leaderboard.
	/// </summary>
	/// <param name='score'>
	/// scores.
	/// </param>
	public static void SubmitScore(int score) {
		
		// When the user is not signed in the method returns without sending, and nothing here
		// keeps the score for later, so it is lost.
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportScore(score, LEADERBOARD_ID, OnSubmitScore);

	}
	/// <summary>
	/// Submit a new score to our leaderboard.
	/// </summary>
	/// <param name='score'>the scores</param>
	/// <param name='Leaderboard'>the leaderboard</param>
	public static void SubmitScore(int score,string Leaderboard) {
		
		if (!Social.localUser.authenticated) {
			return;
		}
		
		// Whatever leaderboard id the caller gives is passed through without any check.
		Social.ReportScore(score, Leaderboard, OnSubmitScore);

	}
	
	private static void OnSubmitScore(bool result) {
		// result is the success flag Social passes back; it is only logged, so a failed submission
		// is not retried.
		Debug.Log("GPGUI: OnSubmitScore: " + result);
	}
	
	/// <summary>
	/// Show the leaderboard.
	/// </summary>
	public static void ShowLeaderboard() {
		Social.ShowLeaderboardUI();
	}

	#endregion
	
	#region Achievement methods

	public static void UnlockAchievement(string achievementId) {
		
		if (!Social.localUser.authenticated) {
			return;
		}
		// 100 is full progress, so one call unlocks the achievement outright rather than advancing
		// it step by step.
		Social.ReportProgress(achievementId, 100d, OnUnlockAC);

	}

	public static void OnUnlockAC(bool result) {
			Debug.Log ("OnUnlockAC " + result);
	}
	
	/// <summary>
	/// Show the achievements supported for this game.
	/// </summary>
	public static void ShowAchievement () {
		Social.ShowAchievementsUI();

	}
	#endregion
}
