/*
 * Builds the game's scenes in code, creating the objects, components and cross-references a scene
 * would otherwise bring. Launch seeds the random generator, names the HUD layer, creates two
 * handler objects, installs Build as the engine's scene loader and loads the loading scene. Build
 * then makes the switch screen or calls BuildGameplay. BuildGameplay creates every object through
 * Root or Make, which record it in built, and wires the behaviours to each other. It then lets
 * FillBlanks give still-unset engine-typed public fields placeholder children, and only after that
 * activates the four roots kept active, so no OnEnable runs on a half-wired object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// The scenes as Unity would load them from the project: the objects, their components and the
/// references between the game's classes that the editor would hold.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Height of every prefab root, 100 units below the player's 0, away from the play area.
	/// </summary>
	const float ENEMY_Y = -100f;

	/// <summary>
	/// Every object Root and Make create. BuildGameplay clears it and FillBlanks walks it; objects
	/// made directly with new GameObject are not in it.
	/// </summary>
	static readonly List<GameObject> built = new List<GameObject>();

	/// <summary>
	/// The app starts: the objects kept across scenes, the HUD layer, then the loading scene.
	/// </summary>
	public static void Launch()
	{
		// With a fixed seed, UnityEngine.Random, which Methods.getRandomNumber uses, gives the
		// same sequence on every run.
		Random.seed = 7;
		// Named before any scene object exists.
		LayerMask.AddLayer("HUDLayer", 8);
		// These two objects are made outside Root and Make, so they stay active, are not in built
		// and are never touched by FillBlanks.
		new GameObject("InAppHandler").AddComponent<InAppHandler>();
		new GameObject("FuelPushServiceHandler").AddComponent<FuelPushServiceHandler>();
		// Set before the first LoadLevel below, so that load has Build to call with the scene
		// name.
		Engine.SceneLoader = Build;
		Application.LoadLevel(Constants.SceneName.Loading);
		// One engine step after the load, as Program does after each load command.
		Engine.Step();
	}

	/// <summary>
	/// Only the loading and gameplay names produce objects; any other name prints its header and
	/// builds nothing. The loading scene's SwitchScreen is made active and outside built.
	/// </summary>
	public static void Build(string name)
	{
		Console.WriteLine("[scene " + name + "]");
		if (name == Constants.SceneName.Loading)
			new GameObject("SwitchScreen").AddComponent<SwitchScreenScript>();
		else if (name == Constants.SceneName.Gameplay)
			BuildGameplay();
	}

	/// <summary>
	/// Everything is built under inactive roots, so that no OnEnable runs before the references are
	/// set, and the roots that a scene holds active are activated at the end.
	/// </summary>
	static void BuildGameplay()
	{
		// Drops the objects of any earlier gameplay build, so FillBlanks visits only this build's
		// objects.
		built.Clear();

		// Prefabs: inactive roots that the pools copy.
		Bullet bullet = Root("BulletPrefab", 0, ENEMY_Y, 0).AddComponent<Bullet>();
		// The explosion prefab is its own inactive root; the bullet prefab only holds a reference
		// to it.
		bullet.explosionPrefab = Root("ExplosionPrefab", 0, ENEMY_Y, 0).AddComponent<Explosion>();
		// Two separate soldier prefabs with the same settings, one for each of the spawn managers'
		// soldier fields.
		EnemySoldierScript soldier1 = Soldier("Soldier1"), soldier2 = Soldier("Soldier2");
		// The numbers are Enemy's speed, fireDamage and fireRate: the commando runs at 3, deals 5
		// and gets a rate of 2.
		EnemyCommandoScript commando = Enemy<EnemyCommandoScript>("Commando", 3f, 5f, 2f);
		// Clips makes these names exist as clips on the commando's Animation; the attack and death
		// arrays below name clips from this list.
		commando.anim = Clips(commando.gameObject, "Run", "Idle", "attack", "death");
		commando.attackAnimations = new[] { "attack" };
		commando.dealthAnimations = new[] { "death" };
		commando.gunObject = Gun(commando);
		// The tank gets no Gun child, unlike the soldiers and the commando.
		EnemyTankScript tank = Enemy<EnemyTankScript>("Tank", 2f, 8f, 3f);
		tank.anim = Clips(tank.gameObject, "Run", "Idle", "fire", "destroy");
		tank.attackAnimations = new[] { "fire" };
		tank.dealthAnimations = new[] { "destroy" };
		EnemyCopterScript copter = Enemy<EnemyCopterScript>("Copter", 4f, 4f, 2f);
		// The mine prefab is a trigger sphere of radius 0.6 with a Renderer; PowerMineScript pools
		// it and places copies.
		GameObject mineObj = Root("MinePrefab", 0, ENEMY_Y, 0);
		SphereCollider mineCollider = mineObj.AddComponent<SphereCollider>();
		mineCollider.isTrigger = true;
		mineCollider.radius = 0.6f;
		mineObj.AddComponent<Renderer>();
		MineItemScript mine = mineObj.AddComponent<MineItemScript>();

		// The player walks along +z; the camera looks where it goes.
		GameObject playerObj = Root("Player", 0, 0, -20);
		playerObj.tag = Constants.T_PLAYER;
		// The player's body sphere has radius 1, and its NavMeshAgent moves it at speed 10.
		playerObj.AddComponent<SphereCollider>().radius = 1f;
		playerObj.AddComponent<NavMeshAgent>().speed = 10f;
		PlayerScript player = playerObj.AddComponent<PlayerScript>();
		// The camera sits at the player's origin, so the camera and its children move with the
		// player.
		GameObject cam = Make("Camera", playerObj.transform, 0, 0, 0);
		MouseLook look = cam.AddComponent<MouseLook>();
		// The DragRecognizer sits on the camera object itself and is handed to MouseLook directly.
		look.drag = cam.AddComponent<DragRecognizer>();
		look.Player = playerObj;
		look.bulletPrefab = bullet;
		// Inside the player's collider, which a ray from within does not hit.
		look.bulletCastPoint = Make("BulletCastPoint", cam.transform, 0, 0, 0.5f).transform;
		player.controlScript = look;
		// Guns hang just behind the camera, 0.028 units back.
		player.guns = Make("Guns", cam.transform, 0, 0, -0.028f);
		// A wide sphere under the ground in front of the player: its top reaches the bodies of the
		// enemies 13 to 27 units ahead but stays below the line of fire.
		GameObject explosion = Make(Constants.N_A_EXPLOSION, playerObj.transform, 0, -30.2f, 20f);
		SphereCollider blast = explosion.AddComponent<SphereCollider>();
		blast.isTrigger = true;
		// The 30-unit sphere's centre is 30.2 down and 20 ahead. An enemy body of radius 1 at
		// height 0, z units ahead, touches it while 30.2² + (z − 20)² < 31². Since 30.2² + 7² =
		// 961 = 31², that holds for z between 13 and 27. The sphere's top, straight above its
		// centre, is at −0.2, under shots from height 0.
		blast.radius = 30f;
		// Starts inactive; AirStrikeScript's strike turns it on for three seconds.
		explosion.SetActive(false);
		// Mines lie below the line of fire too.
		Transform mineOrigin = Make("MineOrigin", playerObj.transform, 0, -1.2f, 6f).transform;

		// The HUD root stands 1000 units along x, away from the play area; the store root stands
		// at 2000.
		GameObject hudObj = Root("HUD", 1000, 0, 0);
		hudObj.tag = Constants.T_HUD;
		HudScript hud = hudObj.AddComponent<HudScript>();
		hud.player = player;
		// Player and HUD hold each other, and both also hold the HudItems object below.
		player.hudScript = hud;
		hud.airstrike = hudObj.AddComponent<AirStrikeScript>();
		hud.airstrike.explosion = explosion;
		hud.mine = hudObj.AddComponent<PowerMineScript>();
		hud.mine.minePrefab = mine;
		hud.mine.origin = mineOrigin;
		GameObject hudCam = Make("HudCamera", hudObj.transform);
		hudCam.AddComponent<Camera>();
		hud.hudCamera = hudCam.AddComponent<tk2dCamera>();
		GameObject items = Make("HudItems", hudObj.transform);
		hud.hudItems = player.HUDItems = items;
		hud.txtCoin = Text("txtCoin", items, "");
		hud.txtCash = Text("txtCash", items, "");
		hud.txtEnemyCount = Text("txtEnemyCount", items, "");
		// Only txtLvl uses tk2dTextMesh; the other HUD texts are plain TextMesh.
		hud.txtLvl = Text2d("txtLvl", items, "");
		// Each tk2dButton is given its target's object and the name of the message it sends there,
		// here handlers on the HUD.
		Button("BtnPause", items, hud, "onBackPause");
		Button("BtnAirstrike", items, hud, "OnAirStrikePressed");
		Button("BtnMines", items, hud, "OnMinesPressed");
		Button("BtnShield", items, hud, "OnInvulPressed");
		Button("BtnHealthRefill", items, hud, "OnHealthBtnPressed");
		Button("BtnPowerRefill", items, hud, "OnPowerUpBtnPressed");
		// HudItems starts inactive, so its buttons are out of reach of Program's tap until a
		// script shows it, because tap skips objects not active in the hierarchy.
		items.SetActive(false);
		hud.distaceShot = Panel("DistanceShot", hudObj, "DISTANCE SHOT!");
		hud.headShot = Panel("HeadShot", hudObj, "HEAD SHOT!");
		hud.pausePanel = Panel("PausePanel", hudObj, "PAUSED. Quit to the menu?");
		Button("BtnPauseYes", hud.pausePanel, hud, "onPauseYes");
		Button("BtnPauseNo", hud.pausePanel, hud, "onPauseNo");

		// GameTutorial subscribes to the HUD and spawner events in OnEnable, so with its panel
		// inactive it reacts to nothing until the panel is shown.
		hud.TutorialPanel = Panel("TutorialPanel", hudObj, null);
		GameTutorial tutorial = hud.TutorialPanel.AddComponent<GameTutorial>();
		tutorial.hud = hud;
		// The dialog is the text object itself and the continue button is its child, so hiding the
		// dialog also hides the button.
		tutorial.dialog = Text("TutorialDialog", hud.TutorialPanel, "Enemies are coming! Drag to aim, hold to fire.").gameObject;
		Button("BtnTutorialContinue", tutorial.dialog, tutorial, "OnContinuePressed");
		tutorial.airstrikeHint = Panel("AirstrikeHint", hud.TutorialPanel, "Tap the airstrike button");
		tutorial.refillHint = Panel("RefillHint", hud.TutorialPanel, "Out of power? Tap the power refill button");

		GameObject endObj = Panel("LevelEnd", hudObj, null);
		LevelCompleteFailScript end = endObj.AddComponent<LevelCompleteFailScript>();
		hud.levelFailComplete = end;
		end.hud = hud;
		end.player = player;
		end.WinText = Text2d("WinText", endObj, "Mission accomplished!");
		end.FailText = Text2d("FailText", endObj, "You were killed.");
		// WinText stays active and FailText starts hidden; the panel that holds both is itself
		// inactive.
		end.FailText.gameObject.SetActive(false);
		end.btnRetry = Button("BtnRetry", endObj, end, "OnRetry");
		end.btnContinue = Button("BtnNext", endObj, end, "OnNext");
		// The rate-us panel is nested in LevelEnd, so it can show only while LevelEnd is active.
		GameObject rateObj = Panel("RateUs", endObj, "Enjoying the game? Rate us!");
		end.rateUs = rateObj.AddComponent<RateUsScript>();
		Button("BtnRateYes", rateObj, end.rateUs, "OnYes");
		Button("BtnRateMaybe", rateObj, end.rateUs, "OnMayBe");
		Button("BtnRateNever", rateObj, end.rateUs, "OnDontShow");

		hud.store = BuildStore();

		// Three start positions around a loop, each with its spawn manager turned the way the player
		// arrives there (from the position before it; at the first, also from the player's start); the
		// spawn points stand 30 to 40 units ahead, so the enemies walk into the line of fire.
		Vector3[] at = { new Vector3(0, 0, 0), new Vector3(60, 0, 0), new Vector3(0, 0, -60) };
		Transform[] starts = new Transform[3];
		EnemySpawnManager[] managers = new EnemySpawnManager[3];
		for (int i = 0; i < 3; i++)
		{
			starts[i] = Root("StartPosition" + (i + 1), at[i].x, at[i].y, at[i].z).transform;
			GameObject managerObj = Root("SpawnManager" + (i + 1), at[i].x, at[i].y, at[i].z);
			managerObj.tag = Constants.T_SPAWNMANAGER;
			EnemySpawnManager manager = managerObj.AddComponent<EnemySpawnManager>();
			// Points takes x, y, z triples in the manager's local space: soldiers at 30, 35 and 40
			// units ahead, the outer two half a unit to either side.
			manager.SpawnPointParent = Points("SpawnPoints", managerObj, 0, 0, 30, 0.5f, 0, 35, -0.5f, 0, 40);
			manager.TankSpawnPointParent = Points("TankSpawnPoints", managerObj, 0, 0, 40);
			// Copters spawn 10 units above the ground, 40 ahead.
			manager.CopterSpawnPointParent = Points("CopterSpawnPoints", managerObj, 0, 10, 40);
			// (i + 2) % 3 is the position before i around the loop, so each manager faces the way
			// the player arrives. For i = 0 the direction is (0, 0, 0) − (0, 0, −60) = +z, the way
			// the player walks from its start at z −20. For i = 1 it is +x, and for i = 2 it is
			// (−60, 0, −60).
			managerObj.transform.rotation = Quaternion.LookRotation(at[i] - at[(i + 2) % 3]);
			manager.simpleSoldierPrefab = soldier1;
			manager.simpleSoldierPrefab2 = soldier2;
			manager.commandoPrefab = commando;
			manager.tankPrefab = tank;
			manager.helicopterPrefab = copter;
			// Every manager gets the same prefabs and a 2-second delay.
			manager.levelCompleteOrBossShowDelay = 2f;
			managers[i] = manager;
		}

		LevelSwitchHandler level = Root("LevelSwitch", 0, 0, 0).AddComponent<LevelSwitchHandler>();
		level.player = player;
		level.hud = hud;
		level.levelStartingPositions = starts;
		level.levelSpawnManagers = managers;
		// The helicopter root starts 20 units above the player's start point.
		MoveHeli heli = Root("Heli", 0, 20, -20).AddComponent<MoveHeli>();
		heli.player = playerObj;
		heli.level = level.gameObject;

		// FillBlanks runs after all wiring, so it fills only fields left unset, and before
		// activation, so no OnEnable or Start sees an empty field.
		FillBlanks();
		// Only these four roots become active; prefabs, start positions, spawn managers and the
		// store stay inactive here.
		playerObj.SetActive(true);
		hudObj.SetActive(true);
		level.gameObject.SetActive(true);
		heli.gameObject.SetActive(true);
	}

	/// <summary>
	/// Builds the store under an inactive root at x 2000 and returns its StoreScript for the HUD.
	/// Its gun, upgrade and play buttons also go to the StoreTutorial, so the tutorial points at
	/// the same objects.
	/// </summary>
	static StoreScript BuildStore()
	{
		GameObject storeObj = Root("Store", 2000, 0, 0);
		storeObj.tag = Constants.T_STORE;
		StoreScript store = storeObj.AddComponent<StoreScript>();
		store.GunSection = Make("GunSection", storeObj.transform);
		store.HealthAndPower = Make("HealthAndPower", storeObj.transform);
		store.SpecialPowerSection = Make("SpecialPowerSection", storeObj.transform);
		store.ImagePricePanel = Panel("ImagePricePanel", storeObj, null);
		store.txtPrice = Text("txtPrice", store.ImagePricePanel, "");
		// Kept so the four gun buttons can be given to the tutorial as g1 to g4.
		GameObject[] guns = new GameObject[4];
		for (int i = 0; i < 4; i++)
			guns[i] = Button("Gun" + (i + 1), store.GunSection, store, "OnGun" + (i + 1));
		GameObject health = Button("BtnHealth", store.HealthAndPower, store, "OnHealth");
		GameObject power = Button("BtnPower", store.HealthAndPower, store, "OnPower");
		GameObject airstrike = Button("BtnAirstrikeUpg", store.SpecialPowerSection, store, "OnAirStrike");
		GameObject invul = Button("BtnShieldUpg", store.SpecialPowerSection, store, "OnInvulnerability");
		GameObject mines = Button("BtnMinesUpg", store.SpecialPowerSection, store, "OnMineBomb");
		GameObject update = Button("BtnUpdate", storeObj, store, "OnUpdate");
		// UpdateBtn holds the tk2dButton component, while the tutorial's btnUpdate gets the
		// object.
		store.UpdateBtn = update.GetComponent<tk2dButton>();
		store.btnBuy = Button("BtnBuy", storeObj, store, "OnBuy");
		store.BtnNext = Button("BtnStoreNext", storeObj, store, "OnNext");
		store.BtnPrev = Button("BtnStorePrev", storeObj, store, "OnPrevious");
		store.BtnPlay1 = Button("BtnPlay", storeObj, store, "OnPlayEnergyPressed");
		// Both play buttons send the same message.
		store.BtnPlay2 = Button("BtnPlay2", storeObj, store, "OnPlayEnergyPressed");
		// One back button object fills both back fields.
		store.BtnBack = store.backButton = Button("BtnBack", storeObj, store, "OnBack");

		GameObject barObj = Make("TopBar", storeObj.transform);
		TopBarScript bar = barObj.AddComponent<TopBarScript>();
		store.topBar = bar;
		Button("BtnBuyCoins", barObj, bar, "OnInAppPressedCoins");
		Button("BtnBuyCash", barObj, bar, "OnInAppPressedCash");
		// The ten minutes match EnergyManager's 600-second refill.
		bar.energyPanel = Panel("EnergyPanel", storeObj, "Out of energy: one comes back every 10 minutes");
		bar.levelUpPanel = Panel("LevelUpPanel", storeObj, "LEVEL UP!");
		Button("BtnCloseEnergy", bar.energyPanel, bar, "OnEnergyClosePressed");
		Button("BtnCloseLevelUp", bar.levelUpPanel, bar, "OnLevelUpClosePressed");

		GameObject inAppObj = Panel("InAppScreen", storeObj, null);
		InAppScreenHandler inApp = inAppObj.AddComponent<InAppScreenHandler>();
		bar.inAppScreen = inApp;
		inApp.CoinsPanel = Make("CoinsPanel", inAppObj.transform);
		inApp.CashPanel = Make("CashPanel", inAppObj.transform);
		// Offer names pair with buttons 1 to 5 in order; each array needs five entries for the
		// loop below.
		string[] coinOffers = { "Offer1Selected", "Offer2Selected", "Offer3Selected", "Offer4Selected", "Offer4SelectedExtra" };
		string[] cashOffers = { "Offer5Selected", "Offer6Selected", "Offer7Selected", "Offer8Selected", "Offer8SelectedExtra" };
		for (int i = 0; i < 5; i++)
		{
			Button("BtnCoins" + (i + 1), inApp.CoinsPanel, inApp, coinOffers[i]);
			Button("BtnCash" + (i + 1), inApp.CashPanel, inApp, cashOffers[i]);
		}
		Button("BtnRemoveAds", inAppObj, inApp, "removeAdsSelected");
		Button("BtnCloseInApp", inAppObj, inApp, "OnClosePressed");

		GameObject tutObj = Panel("StoreTutorial", storeObj, null);
		StoreTutorial tut = tutObj.AddComponent<StoreTutorial>();
		store.tutorial = tutObj;
		store.tutScript = tut;
		// bg has no text and starts hidden, like every panel.
		tut.bg = Panel("Bg", tutObj, null);
		tut.welcomeDialog = Panel("WelcomeDialog", tutObj, "Welcome to the store! Spend your rewards on guns and powers.");
		Button("BtnWelcomeContinue", tut.welcomeDialog, tut, "OnWelcomeContinuePressed");
		tut.upgradeGunDialog = Panel("UpgradeGunDialog", tutObj, "An upgraded gun fires faster.");
		Button("BtnGunContinue", tut.upgradeGunDialog, tut, "OnUpgradeGuNContinuePressed");
		tut.upgradeGunClickerPanel = Panel("UpgradeGunClickerPanel", tutObj, "Select Gun1, then Update");
		tut.powerUpgradePanel = Panel("PowerUpgradePanel", tutObj, "Now make a special power stronger.");
		Button("BtnPowerContinue", tut.powerUpgradePanel, tut, "onPowerUpgradeContinuePressed");
		tut.powerUpgradePanel_Two = Panel("PowerUpgradePanelTwo", tutObj, "Next, Next, then the airstrike and Update");
		tut.tutorialCompletePanel = Panel("TutorialCompletePanel", tutObj, "Well done! Play on.");
		Button("BtnTutorialDone", tut.tutorialCompletePanel, tut, "onCompleteContinue");
		tut.gun1Arrow = Panel("Gun1Arrow", tutObj, null);
		tut.gun1UpgradeArrow = Panel("Gun1UpgradeArrow", tutObj, null);
		tut.nextArrow = Panel("NextArrow", tutObj, null);
		tut.selectPowerArrow = Panel("SelectPowerArrow", tutObj, null);
		tut.upgradePowerArrow = Panel("UpgradePowerArrow", tutObj, null);
		// These reuse the store's own objects, so the tutorial points at the buttons the player
		// taps.
		tut.g1 = guns[0];
		tut.g2 = guns[1];
		tut.g3 = guns[2];
		tut.g4 = guns[3];
		tut.health_inc = health;
		tut.power_inc = power;
		tut.power_airstrike = airstrike;
		tut.power_invul = invul;
		tut.power_mine = mines;
		tut.play_1 = store.BtnPlay1;
		tut.play_2 = store.BtnPlay2;
		tut.next = store.BtnNext;
		tut.previous = store.BtnPrev;
		tut.back = store.backButton;
		tut.btnUpdate = update;
		return store;
	}

	/// <summary>
	/// Soldiers run at 3.5 and deal 3 at a rate of 1.5; HeadArea and Head are the same object.
	/// </summary>
	static EnemySoldierScript Soldier(string name)
	{
		EnemySoldierScript soldier = Enemy<EnemySoldierScript>(name, 3.5f, 3f, 1.5f);
		soldier.anim = Clips(soldier.gameObject, "Run", "idle", "attack", "death");
		soldier.attackAnimations = new[] { "attack" };
		soldier.dealthAnimations = new[] { "death" };
		soldier.HeadArea = soldier.Head;
		soldier.gunObject = Gun(soldier);
		return soldier;
	}

	/// <summary>
	/// An enemy prefab: body collider at its feet level, a "Head" collider above it.
	/// </summary>
	static T Enemy<T>(string name, float speed, float damage, float rate) where T : EnemyScript, new()
	{
		// Built inactive at ENEMY_Y, like every prefab root.
		GameObject go = Root(name, 0, ENEMY_Y, 0);
		go.tag = Constants.T_ENEMY;
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 1f;
		go.AddComponent<NavMeshAgent>().speed = speed;
		T enemy = go.AddComponent<T>();
		// The head sphere, 1.2 up with radius 0.4, spans 0.8 to 1.6 and overlaps the top of the
		// body sphere, which reaches 1.
		enemy.Head = Make("Head", go.transform, 0, 1.2f, 0);
		enemy.Head.AddComponent<SphereCollider>().radius = 0.4f;
		enemy.fireDamage = damage;
		enemy.fireRate = rate;
		// Timing values shared by every enemy type: 1 second before starting, 0.2 before damage, 2
		// before recycling.
		enemy.startDelay = 1f;
		enemy.delayBeforeDamage = 0.2f;
		enemy.recycleDelay = 2f;
		return enemy;
	}

	static GameObject Gun(EnemyScript enemy)
	{
		// The gun point is half a unit up and half a unit ahead of the enemy's origin.
		GameObject gun = Make("Gun", enemy.transform, 0, 0.5f, 0.5f);
		enemy.gun = gun.AddComponent<Canon>();
		return gun;
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		// Each name gets a new empty AnimationClip, so the clips exist by name without content.
		Animation anim = go.AddComponent<Animation>();
		foreach (string clipName in names)
			anim.AddClip(new AnimationClip(), clipName);
		return anim;
	}

	static GameObject Root(string name, float x, float y, float z)
	{
		// Deactivated before anything else is added, so components added later don't run OnEnable
		// until the root is activated.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, z);
		built.Add(go);
		return go;
	}

	/// <summary>
	/// Children are left active themselves and become active in the hierarchy only when their root
	/// does. Every made object is recorded in built.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		built.Add(go);
		return go;
	}

	/// <summary>
	/// Text and Text2d each make a child with one text component and set its text.
	/// </summary>
	static TextMesh Text(string name, GameObject parent, string text)
	{
		TextMesh mesh = Make(name, parent.transform).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static tk2dTextMesh Text2d(string name, GameObject parent, string text)
	{
		tk2dTextMesh mesh = Make(name, parent.transform).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// A panel that a script opens: inactive, with its text if it has one.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, string text)
	{
		// A null text gives a bare object and any other text a TextMesh object. Only the panel
		// itself is deactivated, so children added later are active as soon as it is shown.
		GameObject go = text == null ? Make(name, parent.transform) : Text(name, parent, text).gameObject;
		go.SetActive(false);
		return go;
	}

	static GameObject Button(string name, GameObject parent, Component target, string message)
	{
		GameObject go = Make(name, parent.transform);
		// The SphereCollider keeps its defaults; Program's show lists a button only while this
		// collider is enabled.
		go.AddComponent<SphereCollider>();
		tk2dButton button = go.AddComponent<tk2dButton>();
		// Only the target's object is kept, together with the message name.
		button.targetObject = target.gameObject;
		button.messageName = message;
		return go;
	}

	static GameObject Points(string name, GameObject parent, params float[] xyz)
	{
		GameObject go = Make(name, parent.transform);
		// Reads the values three at a time, so nine values give Point1 to Point3; a count that is
		// not a multiple of three reads past the end.
		for (int i = 0; i < xyz.Length; i += 3)
			Make("Point" + (i / 3 + 1), go.transform, xyz[i], xyz[i + 1], xyz[i + 2]);
		return go;
	}

	/// <summary>
	/// Gives each unset public field of an engine or plug-in type, on the game's own behaviours, a
	/// blank child object named after the field (GameObjects inactive; arrays get four).
	/// </summary>
	static void FillBlanks()
	{
		// The assembly that holds UnityEngine.Object. It tells the game's own behaviours from
		// engine ones, and engine field types from game ones.
		Assembly engine = typeof(Object).Assembly;
		// Walks a copy, because Blank adds new objects to built during the loop.
		foreach (GameObject go in built.ToArray())
			foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
			{
				// Behaviours defined in the engine assembly are skipped.
				if (behaviour.GetType().Assembly == engine)
					continue;
				foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
					// Only null fields whose type or element type comes from the engine assembly
					// and derives from UnityEngine.Object are filled. Fields wired above and
					// fields of the game's own types are left as they are.
					if (type.Assembly != engine || !typeof(Object).IsAssignableFrom(type) || field.GetValue(behaviour) != null)
						continue;
					if (!field.FieldType.IsArray)
					{
						// The placeholder is a child of the behaviour's object, named after the
						// field.
						field.SetValue(behaviour, Blank(go, field.Name, type));
						continue;
					}
					// Arrays get four placeholders, named after the field with 0 to 3 appended.
					Array array = Array.CreateInstance(type, 4);
					for (int i = 0; i < array.Length; i++)
						array.SetValue(Blank(go, field.Name + i, type), i);
					field.SetValue(behaviour, array);
				}
			}
	}

	static object Blank(GameObject parent, string name, Type type)
	{
		GameObject go = Make(name, parent.transform);
		// A GameObject field gets the child itself, inactive.
		if (type == typeof(GameObject))
		{
			go.SetActive(false);
			return go;
		}
		// A Transform field gets the child's transform, which every object already has.
		if (type == typeof(Transform))
			return go.transform;
		// Any other type is added as a component on the child through the generic AddComponent,
		// called by reflection because the type is only known at run time.
		return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}
}
