/// <summary>
/// Level state shared by the spawner and the enemies.
/// </summary>
public class LMC {

	/// <summary>
	/// Enemies still to be killed before the level completes.
	/// </summary>
	public static int g_enemyUnitsRemaining;
}
