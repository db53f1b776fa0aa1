/*
 * Plays whole rounds through Engine's frames and scripted taps, holds, drags and waits, then
 * checks enemy counts, bars, HUD texts, saved preferences and Social reports against the level,
 * gun and power rules. StartRound brings a returning player into a round, Soldier and Place take
 * enemies from the spawner's pools beside the player, and Until runs frames until a condition
 * holds. Preferences saved before StartRound set the round's upgrades, and a second round within
 * one test follows Engine.Reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>A returning player at the given level plays from the store; the guns are up when this returns.</summary>
	protected static void StartRound(int level = 1)
	{
		LaunchReturning(level);
		Do("tap BtnPlay2", "wait 2.5");
	}

	protected static EnemySpawnManager Spawner { get { return Get<EnemySpawnManager>("SpawnManager1"); } }

	/// <summary>Takes an enemy from its prefab's pool at the given offset from the player, as the spawner does.</summary>
	protected static T Place<T>(T prefab, float x, float z) where T : EnemyScript
	{
		Constants.totalEnemies = Spawner.getLevelManager().getCurrentLevelTotalEnemies();
		return prefab.Spawn(Find("Player").transform.position + new Vector3(x, 0, z));
	}

	/// <summary>A soldier spawned as the spawner does, that stops (and stands) at the given distance.</summary>
	protected static EnemySoldierScript Soldier(float z, float health, float stopDistance)
	{
		EnemySoldierScript soldier = Place(Spawner.simpleSoldierPrefab2, 0, z);
		soldier.onSpawn(health, stopDistance);
		soldier.onSpawn();
		return soldier;
	}

	/// <summary>Runs frames until the condition holds; false if it does not within the given seconds.</summary>
	protected static bool Until(Func<bool> condition, float seconds)
	{
		// The condition is checked before each frame and again after the loop, so a change on the
		// last frame still counts.
		for (float t = 0; t < seconds && !condition(); t += Engine.FrameTime)
			Engine.Step();
		return condition();
	}

	/// <summary>
	/// HUD bars shrink along y, 1 full and 0 empty, so they compare with fractions such as 6 / 9
	/// for 6 health out of 9.
	/// </summary>
	protected static float Bar(string name) { return Find(name).transform.localScale.y; }

	protected static float Bar(EnemyScript enemy) { return enemy.healthBar.transform.localScale.x; }

	protected static List<T> Active<T>() where T : Component
	{
		List<T> found = new List<T>();
		// Enemies switched off in a pool are not active in the hierarchy, so they are left out.
		foreach (GameObject go in Engine.Objects)
			if (go.activeInHierarchy && go.GetComponent<T>() != null) found.Add(go.GetComponent<T>());
		return found;
	}

	[Fact]
	public void ALevelTwoWaveOfLevelManagersTotalWalksIntoTheLineOfFireAndCompletesTheLevelWhenAllAreKilled()
	{
		StartRound(2);
		// A new LevelManager reads the level saved for the round, so its 18 must match both the
		// remaining count and the HUD text.
		Assert.Equal(18, new LevelManager().getCurrentLevelTotalEnemies());
		Assert.Equal(18, LMC.g_enemyUnitsRemaining);
		Assert.Equal("Remaining:18", Text("txtEnemyCount"));
		Do("wait 1");
		List<EnemySoldierScript> wave = Active<EnemySoldierScript>();
		Assert.NotEmpty(wave);
		foreach (EnemySoldierScript soldier in wave)
		{
			Assert.InRange(soldier.transform.position.x, -1f, 1f);
			Assert.InRange(soldier.transform.position.z, 25f, 45f);
		}

		// The finger stays down until a lift, so the guns fire through every frame Until runs.
		Do("hold 0.02");
		Assert.True(Until(() => Shown("LevelEnd"), 60));
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		Assert.Equal(18, Constants.kill_count_soldier);
		Assert.Equal("COMPLETED", Text("Title"));
		Assert.Equal(3, PreferenceManager.getLevelNumber());

		// From level 11 the draw also picks copters, which come from the copter spawn points.
		Engine.Reset();
		StartRound(11);
		Assert.True(Until(() => Active<EnemyCopterScript>().Count > 0, 10));
		EnemyCopterScript copter = Active<EnemyCopterScript>()[0];
		Assert.Equal(new Vector3(0, 10, 40), copter.transform.position);
		Assert.Empty(Active<EnemyCommandoScript>());
	}

	[Fact]
	public void EnemiesDieForABonusGoBackToThePoolWalkUpAndFireAndTanksAndCommandosTurnToThePlayer()
	{
		// Gun 1's base rate is 20, so 69 more makes 89, a shot about every 0.11 s, enough to kill
		// the far soldier within the one second allowed.
		PreferenceManager.upgradeAirGunRate1(69);
		StartRound();
		float health = Spawner.getLevelManager().getEnemyHealth(1);
		int bonus = Constants.killBonus;
		EnemySoldierScript far = Soldier(45, health, 3f);
		Do("hold 0.02");
		Assert.True(Until(() => Constants.kill_count_soldier == 1, 1));
		Assert.True(Shown("DistanceShot"));
		Assert.Equal(1, PreferenceManager.getDistanceShots());
		Assert.InRange(Constants.killBonus - bonus, STATCONSTANTS.BONUS_SOLDIER_MIN, STATCONSTANTS.BONUS_SOLDIER_MAX);
		Assert.Equal(14, LMC.g_enemyUnitsRemaining);

		Do("lift", "wait 3");

		Assert.False(far.gameObject.activeSelf);
		EnemySoldierScript again = Soldier(45, health, 3f);
		Assert.Same(far, again);
		Assert.Equal(1f, Bar(again));
		Assert.True(Until(() => Bar("HealthBar") < 1, 20));
		// A soldier's shot takes 3 of the default 100 health, leaving 0.97; the shield test sees
		// the same 3 as 6 / 9.
		Assert.Equal(0.97f, Bar("HealthBar"), 3);

		EnemyTankScript tank = Place(Spawner.tankPrefab, 4, 0);
		tank.onTankSpawn(Spawner.getLevelManager().getEnemyHealth(2), 5f);
		EnemyCommandoScript commando = Place(Spawner.commandoPrefab, -5, 0);
		commando.onSpawn(Spawner.getLevelManager().getEnemyHealth(4), 7f);
		commando.OnCommandoSpawn();
		Do("wait 0.6");
		Vector3 player = Find("Player").transform.position;
		// A dot product above 0.99 means facing within about 8 degrees of the player, since cos
		// 8.1° ≈ 0.99.
		Assert.True(Vector3.Dot(tank.tankTop.transform.forward, (player - tank.transform.position).normalized) > 0.99f);
		Assert.True(Vector3.Dot(commando.transform.forward, (player - commando.transform.position).normalized) > 0.99f);
	}

	[Fact]
	public void DragAimsHoldFiresAtTheGunRateAndBodyAndHeadHitsTakeTheSelectedGunsAttack()
	{
		StartRound();
		// Its stop distance of 12 exceeds its distance of 10, so it stands still as a 100-health
		// target.
		EnemySoldierScript dummy = Soldier(10, 100, 12);
		// Gun 1 at its base rate 20 fires every 0.8 s: two body hits of 6 in a second.
		Do("hold 1");
		Assert.Equal(1 - 2 * 6 / 100f, Bar(dummy), 3);
		// The drag tilts the camera up 7 degrees, so forward.y = sin 7° ≈ 0.122 and the shots
		// reach the head.
		Do("drag 0 1.4");
		Assert.Equal((float)Math.Sin(7 * Math.PI / 180), Get<MouseLook>("Camera").transform.forward.y, 3);
		Assert.True(Until(() => Constants.kill_count_headshot == 1, 1));
		Assert.True(Shown("HeadShot"));
		// From 0.88, left by two body hits of 6 on 100, a head hit of 30 and one more body hit of
		// 6 leave 0.52.
		Assert.Equal(0.88f - (30 + 6) / 100f, Bar(dummy), 3);
		Assert.Equal(1, PreferenceManager.getHeadShots());
		Assert.Contains("YOUR_ACHIEVEMENT_ID_HEAD_SHOT", Social.Achievements);

		Do("lift");
		Engine.Reset();
		PreferenceManager.setIsGunUnLocked(3, true);
		PreferenceManager.setSelectedGun(3);
		PreferenceManager.upgradeAirGunRate3(89 - STATCONSTANTS.baseGunRate[2]);
		StartRound();
		MouseLook look = Get<MouseLook>("Camera");
		Assert.True(look.Gun3.activeSelf);
		Assert.False(look.Gun1.activeSelf);
		dummy = Soldier(10, 1000, 12);
		// Rate 89: a shot every 0.11 s (seven frames with the rearming), each the 12 of gun 3.
		Do("hold 1");
		// Eight shots of 12 on 1000 health leave 1 - 96 / 1000 = 0.904.
		Assert.Equal(1 - 8 * 12 / 1000f, Bar(dummy), 3);
	}

	[Fact]
	public void TheShieldKeepsDamageOffForTheInvisibilityLevelPlusOneSecondsAndNoHealthLeftFailsThePausedLevel()
	{
		// Health changes by a difference from the default 100, leaving 9; an invisibility upgrade
		// of 2 makes the shield level 3.
		PreferenceManager.UpdatePlayerHealth(9 - 100);
		PreferenceManager.upgradeInvisiabilityLevel(2);
		StartRound();
		Assert.True(Until(() => Bar("HealthBar") < 1, 20));
		Assert.Equal(6 / 9f, Bar("HealthBar"), 3);
		// A soldier fires every 1.7 s; the shield of level 3 lasts 4 s.
		Do("tap BtnShield", "wait 3.9");
		Assert.Equal(6 / 9f, Bar("HealthBar"), 3);
		Assert.True(Until(() => Shown("LevelEnd"), 3));
		Assert.Equal(0, Bar("HealthBar"));
		Assert.Equal("FAILED", Text("Title"));
		Assert.True(Shown("BtnRetry"));
		Assert.False(Shown("BtnNext"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AirstrikeAndMinesDamageEnemiesForTheirPowerAndRefillsCostACoinUnlessFull()
	{
		// Bought capacity: 130 health, 120 power.
		PreferenceManager.UpdatePlayerHealth(30);
		PreferenceManager.UpdatePlayerPower(20);
		StartRound();
		// Both bars start full, so these refills cost no coin and the 10 coins remain.
		Do("tap BtnPowerRefill", "tap BtnHealthRefill");
		Assert.Equal(10, PreferenceManager.getPlayerCoins());

		EnemySoldierScript target = Soldier(20, 100, 25);
		Do("tap BtnAirstrike");
		Assert.True(Shown(Constants.N_A_EXPLOSION));
		// An air strike at level 1 deals its base damage plus 5 and costs 33 of the 120 power.
		Assert.Equal(1 - (Constants.AIR_STRIKE_BASE_DAMAGE + 1 * 5) / 100f, Bar(target), 3);
		Assert.Equal((120 - 33) / 120f, Bar("PowerBar"), 3);
		Do("wait 3");
		Assert.False(Shown(Constants.N_A_EXPLOSION));

		Do("tap BtnMines");
		PowerMineScript mines = Get<PowerMineScript>("HUD");
		Assert.Equal(mines.rows * mines.cols, Active<MineItemScript>().Count);
		Assert.Equal((120 - 66) / 120f, Bar("PowerBar"), 3);
		// It walks over one mine of each row.
		EnemySoldierScript walker = Soldier(12, 100, 3);
		Do("wait 4");
		Assert.Equal(1 - 2 * STATCONSTANTS.MINES_LV1_DAMAGE / 100f, Bar(walker), 3);
		Assert.Equal(mines.rows * mines.cols - 2, Active<MineItemScript>().Count);
		// A second paid tap lays a new set beside the mines still down.
		Do("tap BtnMines");
		Assert.Equal((120 - 99) / 120f, Bar("PowerBar"), 3);
		Assert.Equal(2 * mines.rows * mines.cols - 2, Active<MineItemScript>().Count);

		Do("tap BtnPowerRefill");
		Assert.Equal(1f, Bar("PowerBar"));
		// Power was not full, so this refill cost a coin; the health refill below takes another,
		// leaving 8.
		Assert.Equal("9", Text("txtCoin"));
		Assert.True(Bar("HealthBar") < 1);
		Do("tap BtnHealthRefill");
		Assert.Equal(1f, Bar("HealthBar"));
		Assert.Equal(8, PreferenceManager.getPlayerCoins());
	}

	[Fact]
	public void ThePauseMenuStopsTheGameResumesItOrQuitsToTheMenus()
	{
		StartRound();
		Do("wait 1");
		Transform soldier = Active<EnemySoldierScript>()[0].transform;
		Vector3 at = soldier.position;
		// At timeScale 0 Time.deltaTime is 0 and Time.time stands still, so the soldier has not
		// moved after a second of frames.
		Do("tap BtnPause", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		Assert.False(Shown("BtnAirstrike"));
		Assert.Equal(at, soldier.position);

		Do("tap BtnPauseNo", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Assert.True(Shown("BtnAirstrike"));
		Assert.True(soldier.position.z < at.z - 2);

		Do("tap BtnPause", "tap BtnPauseYes");
		Assert.Equal(Constants.SceneName.Menu, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	static LevelManager AtLevel(int level)
	{
		// The level is saved first because a LevelManager takes its figures from the saved level
		// when built.
		PreferenceManager.setLevelNumber(level);
		return new LevelManager();
	}

	[Fact]
	public void LevelManagerCountsSquadsAndHealthFollowTheLevel()
	{
		LevelManager level1 = AtLevel(1);
		// The total rule spelled out for level 7 below holds here too: 26 soldiers and one squad
		// are 27 units, and (27 - 1 + 5) / 2 = 15 with the half dropped.
		Assert.Equal(15, level1.getCurrentLevelTotalEnemies());
		Assert.Equal(26, level1.getEnemySoldierCount());
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, level1.getEnemySquad());
		// Level 1 sends soldiers until five are left, then its one squad, then the rest.
		List<int> ids = new List<int>();
		// Ids come until 0: 21 soldiers as 1, the squad as -1, then the last five soldiers, 27 in
		// all.
		for (int id; (id = level1.generateEnemySpawnId()) != 0; ) ids.Add(id);
		Assert.Equal(27, ids.Count);
		Assert.Equal(21, ids.IndexOf(-1));
		Assert.Equal(26, ids.FindAll(id => id == 1).Count);

		// Level 7: 27 soldiers, 6 tanks and 3 squads of 5.
		LevelManager level7 = AtLevel(7);
		Assert.Equal(36, level7.getTotalEnemyUnits());
		Assert.Equal(6, level7.getEnemyTankCount());
		// Each squad is one of the 36 units but counts as its 5 members in the total, which is
		// then halved: (36 - 3 + 15) / 2 = 24.
		Assert.Equal((36 - 3 + 3 * 5) / 2, level7.getCurrentLevelTotalEnemies());

		Assert.Equal(2, AtLevel(11).getEnemyCopterCount());
		// Squads: five soldiers, then commandos from level 16; one more of each from level 20.
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 4, 4 }, AtLevel(16).getEnemySquad());
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 4, 4, 4 }, AtLevel(20).getEnemySquad());

		Assert.False(AtLevel(9).getBossStatus());
		Assert.True(AtLevel(10).getBossStatus());
		LevelManager level20 = AtLevel(20);
		Assert.True(level20.getBossStatus());
		// Squads count within each block of 20 levels, so level 20 has 2 again: 30 + 9 + 6 + 5 units + 2.
		Assert.Equal(52, level20.getTotalEnemyUnits());
		Assert.Equal(600f, level20.getEnemyHealth(5));
	}

	[Fact]
	public void EachPowerCosts33UpToLevel6Then66Then99AboveLevel12()
	{
		// 6 is the last level at a cost of 33, 7 the first at 66 and 13 the first at 99.
		foreach (int level in new[] { 6, 7, 13 })
		{
			Engine.Reset();
			// The upgrades add to the saved levels, so each pass starts from the defaults for its
			// level - 1 upgrades to land on this level.
			PlayerPrefs.DeleteAll();
			PreferenceManager.upgradeAirStrikeLevel(level - 1);
			PreferenceManager.upgradeInvisiabilityLevel(level - 1);
			PreferenceManager.upgradeMinesLevel(level - 1);
			StartRound();
			float cost = (level > 12 ? 99 : level > 6 ? 66 : 33) / 100f;
			foreach (string power in new[] { "BtnAirstrike", "BtnShield", "BtnMines" })
			{
				Do("tap " + power);
				Assert.Equal(1 - cost, Bar("PowerBar"), 3);
				Do("tap BtnPowerRefill");
			}
		}
	}

	[Fact]
	public void Gun4sMuzzleFlashKeepsItsFullScaleAfterTheGunIsUpdated()
	{
		PreferenceManager.setIsGunUnLocked(4, true);
		PreferenceManager.setSelectedGun(4);
		StartRound();
		MouseLook look = Get<MouseLook>("Camera");
		Vector3 full = look.Gun4MuzzleLeft.transform.localScale;
		Do("hold 1", "lift", "wait 1");
		Assert.Equal(Vector3.zero, look.Gun4MuzzleLeft.transform.localScale);
		// Updating the gun while its flash sits at zero scale is the case checked: later shots
		// must still show the flash at full size.
		look.updateGunAndRate();
		float largest = 0;
		Do("hold 0.02");
		for (int i = 0; i < 50; i++)
		{
			Engine.Step();
			largest = Math.Max(largest, Math.Max(look.Gun4MuzzleLeft.transform.localScale.x, look.Gun4MuzzleRight.transform.localScale.x));
		}
		Assert.Equal(full.x, largest);
	}
}
