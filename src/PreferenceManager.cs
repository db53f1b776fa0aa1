/*
 * Stores the player's progress, currency, upgrade levels and flags as PlayerPrefs integers under
 * fixed keys, with a getter and usually an adding setter for each value. Getters pass the starting
 * value as the default, and the add helper gets the same default, so a change starts from where a
 * new player stands even before anything was saved. Booleans are kept as 1 or 0. Gun rate and
 * attack keys come from Constants or from the caller.
 */
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs. A key that was never saved gives the value a new
/// player starts with.
/// </summary>
public class PreferenceManager {

	/// <summary>
	/// Each string is the PlayerPrefs key a value lives under; renaming one leaves values saved
	/// under the old key unread.
	/// </summary>
	const string LEVEL_NUMBER = "LevelNumber";
	const string PLAYER_COINS = "PlayerCoins";
	const string PLAYER_CASH = "PlayerCash";
	const string PLAYER_HEALTH = "PlayerHealth";
	const string PLAYER_POWER = "PlayerPower";
	const string AIRSTRIKE_LEVEL = "AirStrikeLevel";
	const string INVISIABILITY_LEVEL = "InvisiabilityLevel";
	const string MINES_LEVEL = "MinesLevel";
	const string GUN_UNLOCKED = "GunUnLocked";
	const string SELECTED_GUN = "SelectedGun";
	const string GAME_TUTORIAL = "GameTutorialShown";
	const string STORE_TUTORIAL = "StoreTutorialShown";
	const string DISTANCE_SHOTS = "DistanceShots";
	const string HEAD_SHOTS = "HeadShots";
	const string UNTOUCHABLE = "Untouchable";
	const string PLAYER_XP = "PlayerXP";
	const string XP_LEVEL = "XpLevel";
	const string RATED_US = "HasRatedUs";

	/// <summary>
	/// Read, add and write back. With the getter's default, a first incrementPlayerCoins(5) for a
	/// new player stores 10 + 5 = 15. Decrements pass a negative amount through the same path.
	/// </summary>
	static void add(string key, int defaultValue, int value)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, defaultValue) + value);
	}

	public static int getLevelNumber() { return PlayerPrefs.GetInt(LEVEL_NUMBER, 1); }
	public static void setLevelNumber(int level) { PlayerPrefs.SetInt(LEVEL_NUMBER, level); }

	/// <summary>
	/// A new player starts with 10 coins and 0 cash.
	/// </summary>
	public static int getPlayerCoins() { return PlayerPrefs.GetInt(PLAYER_COINS, 10); }
	public static void incrementPlayerCoins(int coins) { add(PLAYER_COINS, 10, coins); }
	public static void decrementPlayerCoins(int coins) { add(PLAYER_COINS, 10, -coins); }

	public static int getPlayerCash() { return PlayerPrefs.GetInt(PLAYER_CASH, 0); }
	public static void incrementPlayerCash(int cash) { add(PLAYER_CASH, 0, cash); }
	public static void decrementPlayerCash(int cash) { add(PLAYER_CASH, 0, -cash); }

	/// <summary>
	/// Health and power change by a signed amount and are not set outright; the default is the
	/// maximum, cast to int.
	/// </summary>
	public static int getPlayeHealth() { return PlayerPrefs.GetInt(PLAYER_HEALTH, (int)STATCONSTANTS.MAX_HEALTH); }
	public static void UpdatePlayerHealth(int health) { add(PLAYER_HEALTH, (int)STATCONSTANTS.MAX_HEALTH, health); }

	public static int getPlayePower() { return PlayerPrefs.GetInt(PLAYER_POWER, (int)STATCONSTANTS.MAX_POWER); }
	public static void UpdatePlayerPower(int power) { add(PLAYER_POWER, (int)STATCONSTANTS.MAX_POWER, power); }

	/// <summary>
	/// All three special powers start at STATCONSTANTS.LV_POWER_PRIMARY and rise by the given
	/// number of levels.
	/// </summary>
	public static int getAirStrikeLevel() { return PlayerPrefs.GetInt(AIRSTRIKE_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY); }
	public static void upgradeAirStrikeLevel(int levels) { add(AIRSTRIKE_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY, levels); }

	public static int getInvisiabilityLevel() { return PlayerPrefs.GetInt(INVISIABILITY_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY); }
	public static void upgradeInvisiabilityLevel(int levels) { add(INVISIABILITY_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY, levels); }

	public static int getMinesLevel() { return PlayerPrefs.GetInt(MINES_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY); }
	public static void upgradeMinesLevel(int levels) { add(MINES_LEVEL, STATCONSTANTS.LV_POWER_PRIMARY, levels); }

	/// <summary>
	/// Guns 1 to 4 use the keys Constants.GunRate1 to GunRate4, with defaults baseGunRate[0] to
	/// baseGunRate[3].
	/// </summary>
	public static int getAirGunRate1() { return PlayerPrefs.GetInt(Constants.GunRate1, STATCONSTANTS.baseGunRate[0]); }
	public static int getAirGunRate2() { return PlayerPrefs.GetInt(Constants.GunRate2, STATCONSTANTS.baseGunRate[1]); }
	public static int getAirGunRate3() { return PlayerPrefs.GetInt(Constants.GunRate3, STATCONSTANTS.baseGunRate[2]); }
	public static int getAirGunRate4() { return PlayerPrefs.GetInt(Constants.GunRate4, STATCONSTANTS.baseGunRate[3]); }
	public static void upgradeAirGunRate1(int rate) { add(Constants.GunRate1, STATCONSTANTS.baseGunRate[0], rate); }
	public static void upgradeAirGunRate2(int rate) { add(Constants.GunRate2, STATCONSTANTS.baseGunRate[1], rate); }
	public static void upgradeAirGunRate3(int rate) { add(Constants.GunRate3, STATCONSTANTS.baseGunRate[2], rate); }
	public static void upgradeAirGunRate4(int rate) { add(Constants.GunRate4, STATCONSTANTS.baseGunRate[3], rate); }

	/// <summary>
	/// The attack upgrade saved under a Constants.GunAttack key; 0 until upgraded.
	/// </summary>
	public static int getAirGunAttack(string key) { return PlayerPrefs.GetInt(key, 0); }
	/// <summary>
	/// The key comes from the caller, so each gun's attack is kept apart only by the keys passed
	/// in.
	/// </summary>
	public static void upgradeAirGunAttack(string key, int attack) { add(key, 0, attack); }

	/// <summary>
	/// Gun 1 comes unlocked; guns 2 to 4 are bought in the store.
	/// </summary>
	public static bool getIsGunUnLocked(int id) { return PlayerPrefs.GetInt(GUN_UNLOCKED + id, id == 1 ? 1 : 0) == 1; }
	/// <summary>
	/// Keys append the id, as GunUnLocked2 for gun 2; any stored value other than 1 reads as
	/// locked.
	/// </summary>
	public static void setIsGunUnLocked(int id, bool unlocked) { PlayerPrefs.SetInt(GUN_UNLOCKED + id, unlocked ? 1 : 0); }

	/// <summary>
	/// The selected gun defaults to 1, the gun that starts unlocked.
	/// </summary>
	public static int getSelectedGun() { return PlayerPrefs.GetInt(SELECTED_GUN, 1); }
	public static void setSelectedGun(int id) { PlayerPrefs.SetInt(SELECTED_GUN, id); }

	/// <summary>
	/// Flags are stored as 1 and 0, and anything but 1 reads as not shown; these setters only ever
	/// turn them on.
	/// </summary>
	public static bool getGameTutorialShowin() { return PlayerPrefs.GetInt(GAME_TUTORIAL, 0) == 1; }
	public static void setGameTutorialShowin() { PlayerPrefs.SetInt(GAME_TUTORIAL, 1); }

	public static bool getStoreTutorialShown() { return PlayerPrefs.GetInt(STORE_TUTORIAL, 0) == 1; }
	public static void setStoreTutorialShowin() { PlayerPrefs.SetInt(STORE_TUTORIAL, 1); }

	public static int getDistanceShots() { return PlayerPrefs.GetInt(DISTANCE_SHOTS, 0); }
	public static void upgradeDistanceShots(int shots) { add(DISTANCE_SHOTS, 0, shots); }

	public static int getHeadShots() { return PlayerPrefs.GetInt(HEAD_SHOTS, 0); }
	public static void upgradeHeadShots(int shots) { add(HEAD_SHOTS, 0, shots); }

	public static int getUntouchable() { return PlayerPrefs.GetInt(UNTOUCHABLE, 0); }
	public static void upgradeUntouchable(int levels) { add(UNTOUCHABLE, 0, levels); }

	public static int getPlayerXP() { return PlayerPrefs.GetInt(PLAYER_XP, 0); }
	public static void updatePlayerXP(int xp) { add(PLAYER_XP, 0, xp); }

	public static int getXpLevel() { return PlayerPrefs.GetInt(XP_LEVEL, 0); }
	/// <summary>
	/// The XP level counts up from 0, one per call, apart from the XP total above.
	/// </summary>
	public static void incrementXpLevel() { add(XP_LEVEL, 0, 1); }

	/// <summary>
	/// Property form of a flag: true stores 1 and false stores 0.
	/// </summary>
	public static bool HasRatedUs {
		get { return PlayerPrefs.GetInt(RATED_US, 0) == 1; }
		set { PlayerPrefs.SetInt(RATED_US, value ? 1 : 0); }
	}
}
