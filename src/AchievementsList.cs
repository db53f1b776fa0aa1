/// <summary>
/// Leaderboard and achievement ids used by the scripts.
/// </summary>
public class AchievementsList {

	public const string Leaderboard_Best_Soldiers = PlayServicesManager.LEADERBOARD_ID_XP;
	public const string Head_Shot = PlayServicesManager.A_HEAD_SHOT1;
}
