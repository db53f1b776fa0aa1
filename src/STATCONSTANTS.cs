/*
 * Holds store prices, per-gun stats, power and mine levels, kill bonuses and the experience rules.
 * Each per-gun array has four entries, one per gun, matching TOTAL_GUNS. The XP methods read and
 * write the player's experience and level through PreferenceManager and set TopBarScript flags.
 * updateXpLevel also submits the stored XP to a leaderboard.
 */
using UnityEngine;

public class STATCONSTANTS {

    public const int POWER_REFILL_PRICE = 1;
	public const int HEALTH_REFILL_PRICE = 1;

	//Special power
	public const float MAX_POWER = 100f;

	///Outcome data
	public const float MAX_HEALTH = 100f;

    
    /// <summary>
    /// Indexed by gun, so the first gun costs 0 coins and the fourth costs 400.
    /// </summary>
    public static readonly int[] gunCoinPrice = { 0, 100, 225, 400 };

    public static readonly float[] GunRateUpgrade = { 1f, 1.75f, 2.5f, 3.25f };

    public static readonly int[] GunRateBasePrice = { 200, 200, 200, 200 };
    public static readonly int[] GunRatePriceStep = { 200, 150, 150, 150 };
    public static readonly int[] GunLevelStep = { 1, 2, 3, 4 };

    //Gun 1, Gun 2, Gun 3, Gun 4
    public static readonly int[] baseGunRate = { 20, 35, 45, 55 };
    //Gun 1, Gun 2, Gun 3, Gun 4
    public static readonly int[] gunAttack = { 6, 9, 12, 14 };

    //Airstrike energy
    public const int PRIMARY_POWER = 33;
	public const int INTERMEDIATE_POWER = 66;
	public const int ADVANCED_POWER = 99;

    public const int LV_POWER_PRIMARY = 1;
    public const int LV_POWER_INTERMEDIATE = 6;
    public const int LV_POWER_ADVANCED = 12;
	
	public const int MINES_LV1_DAMAGE = 12;
	public const int MINES_LV2_DAMAGE = 18;
	public const int MINES_LV3_DAMAGE = 24;
	
	/// <summary>
	/// The enemy scripts pass these same bounds to getRandomNumber as literals instead of reading
	/// these constants.
	/// </summary>
	public const int BONUS_COPTER_MIN = 17;
	public const int BONUS_COPTER_MAX = 20;
	
	public const int BONUS_SOLDIER_MIN = 5;
	public const int BONUS_SOLDIER_MAX = 7;
	
	public const int BONUS_TANK_MIN = 10;
	public const int BONUS_TANK_MAX = 16;
	
	public const int BONUS_COMANDER_MIN = 8;
	public const int BONUS_COMANDER_MAX = 12;
	
	public const int BONUS_LEVEL_COMPLETION = 1;
	public const int BONUS_GOOD_HEALTH = 1;
	
	public const int BONUS_BOSS_LEVEL = 2;
	
	public const int MIN_LIMIT = 500;
	public const int MAX_LIMIT = 700;
	
	public const float DIVIDER = 1000f;
	
	public const int TOTAL_GUNS = 4;
	
	public const int BASE_GRENADE_GUN_RATE = 10;

    public const int LEVELUP_REWARD = 1;

    public static readonly int XP_PER_SIMPLEKILL = 10;
    public static readonly int XP_PER_HEADSHOT = 20;
    private static readonly int XP_MULTIPLIER = 100;

    /// <summary>
    /// Calculates the and save xp.
    /// </summary>
    /// <param name="simpleKills">Total simple kills.</param>
    /// <param name="headshots">Total head shot kills.</param>
    public static void calculateAndSaveXp(int simpleKills, int headshots)
    {
        // A headshot earns twice the XP of a simple kill, so 3 simple kills and 2 headshots give
        // 30 + 40 = 70.
        int xp = (simpleKills * XP_PER_SIMPLEKILL) + (headshots * XP_PER_HEADSHOT);
        PreferenceManager.updatePlayerXP(xp);
        TopBarScript.ShouldUpdateLevelBar = true;
    }

    public static int getCurrentMaxXp()
    {
        int currLevel = PreferenceManager.getXpLevel();
        // The threshold grows with the square of the next level, so level 2 gives 3*3*100 = 900.
        int maxXpForCurrentLevel = (currLevel + 1) * (currLevel + 1) * XP_MULTIPLIER;
        return maxXpForCurrentLevel;
    }

    public static int getPrevMaxXp()
    {
        // Same formula one level lower: level 2 gives 2*2*100 = 400, and level 0 gives 0.
        int currLevel = PreferenceManager.getXpLevel() - 1;
        int maxXpForCurrentLevel = (currLevel + 1) * (currLevel + 1) * XP_MULTIPLIER;
        return maxXpForCurrentLevel;
    }

    public static void updateXpLevel()
    {
        // Each increment raises getCurrentMaxXp, so the loop stops once the threshold is above the
        // XP. For example, 1000 XP at level 2 passes 900, moves to level 3 with a threshold of
        // 1600, and stops.
        int currentXp = PreferenceManager.getPlayerXP();

        // Adds a level for each threshold the xp has passed.
        while (currentXp >= STATCONSTANTS.getCurrentMaxXp())
        {
            PreferenceManager.incrementXpLevel();
            TopBarScript.ShouldShowLevelUp = true;
        }
        // Submits the XP read back from PreferenceManager as the leaderboard score.
        PlayServicesManager.SubmitScore(PreferenceManager.getPlayerXP(), AchievementsList.Leaderboard_Best_Soldiers);
    }
}
