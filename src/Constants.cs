/*
 * Holds game-wide static data for the enemy, HUD and store scripts: scene names, tags, collider
 * names, damage and upgrade values, and the mutable per-round state such as kill counters, cash
 * and the game-over flag. Enemy scripts raise the kill counters and killBonus as they die, and
 * they compare totalSpawn with totalEnemies when spawning. reset clears the round values between
 * games. getStore and getHud find scene objects by tag, so those objects must exist with the Store
 * and Hud tags when either is called.
 */
using UnityEngine;

public class Constants {

	public const string PACKAGE_NAME = "com.example.sniper.shooting.commando";
	
	public static class SceneName {
		public const string Gameplay = "Zombies Driving 01";
		public const string Loading = "LoadingScene";
		public const string Menu = "Menus";
	}

	public static class WeaponDamage {
		public const float DEFAULT = 5f;
	}
	
	public enum Bullet_Pattern
	{
		STRAIGHT = 0,
		FOLLOW
	}
	
	/// <summary>
	/// Values run from 0 to 7 in declaration order, so SPLASH is 0 and INAPPCHOISE is 7;
	/// Current_Scene holds one of them.
	/// </summary>
	public enum Android_Scene :int
	{
		SPLASH = 0,
		MENU,
		LOADING,
		STORE,
		GAMEPLAY,
		LEVELFAILCOMPLETE,
		INAPP,
        INAPPCHOISE
	}
	
	public const string T_PLAYER = "Player";
	public const string T_ENEMY = "enemy";
	public const string T_SPAWNMANAGER = "SpawnManager";
	public const string T_STORE = "Store";
	public const string T_HUD = "Hud";
	
	/// <summary>
	/// EnemyScript.OnTriggerEnter compares these with a collider's name, not its tag, to tell
	/// airstrike explosions from mines.
	/// </summary>
	public const string N_A_EXPLOSION = "A_Explosion";
	public const string N_MINE = "Mine";
	
	/// Airstrike damages
	/// In percentage
	public const int AIR_STRIKE_BASE_DAMAGE = 30;
	public const int SPECIAL_POWER_DAMAGE_UPGRADE = 5;
	
	public const int ENERGY_REFILL_COST = 10;
	public static Android_Scene Current_Scene;
	public static bool StoreFromMenu;
	public static bool IsOnLevelSelection = false;
    public static bool IsFirstTime = true;

    /// ////////////////Special attack upgrade airstrike////////////////////
    public static int LV_AIRSTRIKE_1 = 1;
    public static int LV_AIRSTRIKE_2 = 6;
    public static int LV_AIRSTRIKE_3 = 12;
    /// ////////////////Special attack upgrade airstrike////////////////////

    /// ////////////////Gun upgrades////////////////////////////
    public static int CurrentGun = 3;/// Prices are defined in STATCONSTANTS
    public static string GunAttack1 = "AirGunAttack1";
    public static string GunAttack2 = "AirGunAttack2";
    public static string GunAttack3 = "AirGunAttack3";
    public static string GunAttack4 = "AirGunAttack4";
    /// <summary>
    /// Takes GunAttack1's value once, when the type loads; later assignments to GunAttack1 do not
    /// change it.
    /// </summary>
    public static string currentSelectedGunAttack = GunAttack1;

    public static string GunRate1 = "AirGunRate1";
    public static string GunRate2 = "AirGunRate2";
    public static string GunRate3 = "AirGunRate3";
    public static string GunRate4 = "AirGunRate4";
    public static string currentSelectedGunRate = GunRate1;
    /// ////////////////Gun upgrades////////////////////////////

    public static float AIRSTRIKE_DAMAGE;
	public static float MINE_DAMAGE ;
	
	/// <summary>
	/// EnemyScript.onSpawn increments totalSpawn on every spawn and destroys the new enemy once the
	/// count exceeds totalEnemies, so totalEnemies caps the spawns that are kept; reset leaves both
	/// alone.
	/// </summary>
	public static int totalSpawn = 0;
	public static int totalEnemies = 0;
	
	public static bool isGameOver;//game over
	public static bool CashSelected;
	public static bool isGotHit = false;
	public static bool isAmazonBuild = false;
    public static int SHOW_RATEUS_VALUE = 3; //Show after every 3rd call
	
	public static int kill_count_soldier = 0;
	public static int kill_count_rocket = 0;
	public static int kill_count_tank = 0;
	public static int kill_count_copter = 0;
    public static int kill_count_headshot = 0;
	
	public static int currentCash = 0;
	public static int currentCoin = 0;
	public static int stageBonus = 0;
    public static int killBonus = 0;
	
	private static StoreScript store;
	private static HudScript hud;

    public static int RATEUS_COUNTER = 0;

	/// <summary>
	/// Returns the direction from startVect to destVect in radians, taken from Atan2 of the
	/// difference. Start (0,0) and dest (1,1) give atan2(1,1) ≈ 0.785, and the result always lies
	/// between -π and π.
	/// </summary>
	public static float getAngle (Vector2 destVect,Vector2 startVect) {
		float x = destVect.x - startVect.x;
		float y = destVect.y - startVect.y;
		float angle = Mathf.Atan2 (y,x);
		return angle;
	}
	
	/// <summary>
	/// Clears the per-round counters, cash and kill bonus. totalSpawn and totalEnemies are left as
	/// they are here.
	/// </summary>
	public static void reset () 
	{
		isGameOver = false;
		kill_count_copter = kill_count_rocket = kill_count_soldier = kill_count_tank = kill_count_headshot = 0;
		currentCash = currentCoin = 0;
		stageBonus = 0;
		killBonus = 0;
	}
	
	/// <summary>
	/// Returns the field when it is set; otherwise it finds the object tagged Store and returns its
	/// StoreScript without assigning the field, so each such call repeats the tag search.
	/// </summary>
	public static StoreScript getStore()
	{
		if(store == null)
			return GameObject.FindGameObjectWithTag(T_STORE).GetComponent<StoreScript>();
		
		return store;
	}
	
	/// <summary>
	/// Same lookup as getStore, for the object tagged Hud and its HudScript.
	/// </summary>
	public static HudScript getHud()
	{
		if(hud == null)
			return GameObject.FindGameObjectWithTag(T_HUD).GetComponent<HudScript>();
		
		return hud;
	}
}
