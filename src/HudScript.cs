using UnityEngine;
using System;

/// <summary>
/// On-screen display: health and power bars, coin, cash, level and enemy counts, the power-up
/// buttons, pause, store, the level-end panel and shot achievements.
/// </summary>
public class HudScript : MonoBehaviour {

	public tk2dCamera hudCamera;
	public PlayerScript player;
	public AirStrikeScript airstrike;
	public PowerMineScript mine;
	public GameObject distaceShot;
	public GameObject headShot;

	public TextMesh txtCash,txtCoin,txtEnemyCount;
	public tk2dTextMesh txtLvl;

	public GameObject HealthBar,PowerBar;

	public LevelCompleteFailScript levelFailComplete;

	public StoreScript store;

	public GameObject hudItems;

	public GameObject aim;

	public GameObject TutorialPanel;

	public GameObject pausePanel;

	bool isShieldOn;
	bool isAirstrikeOn;
	float currentPower;

	int pAirstrikePower;
	int pMinesPower;
	int pInvulPower;

	public AudioSource plusBtnSound;
	public AudioSource airstrikeLaunchSound;
	public AudioSource minePlotSound;

	public static event Action OnAirstrikePressed;
	public static event Action OnRefillBtnPressed;

	/// <summary>
	/// These are static events. Each handler added here must be removed in OnDisable, or a disabled
	/// or destroyed HUD keeps being called.
	/// </summary>
	void OnEnable(){
		PlayerScript.OnShieldDisaled+=onShieldDisabled;
		PlayerScript.OnGameOver+=gameOver;
		AirStrikeScript.OnAirstrikeComplete+=OnAirStrikeComplete;
		EnemyScript.OnEnemyKilled+=OnEnemyKilled;
		StoreScript.OnStoreClosed+=onStoreClosed;
	}

	void OnDisable(){
		PlayerScript.OnShieldDisaled-=onShieldDisabled;
		PlayerScript.OnGameOver-=gameOver;
		AirStrikeScript.OnAirstrikeComplete-=OnAirStrikeComplete;
		EnemyScript.OnEnemyKilled-=OnEnemyKilled;
		StoreScript.OnStoreClosed-=onStoreClosed;
	}



	// Use this for initialization
	void Start () {

		AdManager.showChartBoost();

		// The scene is marked as GAMEPLAY only 4 seconds after Start.
		Invoke("setCurrentSceneValue",4);

		updatePowerCapacity();
	}

	void setCurrentSceneValue(){
		Constants.Current_Scene=Constants.Android_Scene.GAMEPLAY;
	}


	/// <summary>
	/// Invoked when Player moves out of store
	/// </summary>
	public void onStoreClosed(){
		
		// Order on leaving the store: resume, reset powers, refresh the player and spawner, then
		// reload power capacity from preferences.
		Methods.resumeGame();
		Constants.Current_Scene=Constants.Android_Scene.GAMEPLAY;
		resetPowers();
		player.updatePlayerDetails();
		aim.SetActive(true);
		updatePowerCapacity();


		AdManager.HideAdmobBanner();


	}


	/// <summary>
	/// Invoked when player moves to Gamepla0y
	/// </summary>
	public void updateHUD(){
		UpdateEnemyCount();
		Methods.UpdateText(txtLvl,"Level:"+PreferenceManager.getLevelNumber().ToString());
		UpdateCoin();
		UpdateCash();
		setPowerValues();
	}

	/// <summary>
	/// Updates the power capacity.
	/// </summary>
	void updatePowerCapacity(){
		currentPower = PreferenceManager.getPlayePower();
		updatePowerBar();
	
	}

	public void OnPausePressed(){
		Methods.pauseGame();
	}

	public void OnResumePressed(){
		Methods.resumeGame();
	}

	/// <summary>
	/// UI invulnerability Button Action
	/// </summary>
	public void OnInvulPressed(){
		// isShieldOn is cleared only by the player's OnShieldDisaled event, so the button stays
		// locked for the whole shield time.
		if(currentPower>=pInvulPower && !isShieldOn){
			currentPower-=pInvulPower;
			updatePowerBar();
			player.enableShield();
			isShieldOn=true;
			Methods.playSound(plusBtnSound);
		}

	}


	/// <summary>
	/// UI AirStrike Button Action
	/// </summary>
	public void OnAirStrikePressed(){

		// isAirstrikeOn is cleared by OnAirstrikeComplete or by resetPowers.
		if(currentPower>=pAirstrikePower && !isAirstrikeOn){
			currentPower-=pAirstrikePower;
			updatePowerBar();
			airstrike.launchStrike();
			isAirstrikeOn=true;
			if(!PreferenceManager.getGameTutorialShowin()){
				if(OnAirstrikePressed!=null)OnAirstrikePressed();
			}

			Methods.playSound(airstrikeLaunchSound);
		}
	}

	/// <summary>
	/// Invoked when Mines Buttoin is Pressed.
	/// </summary>
	public void OnMinesPressed(){

		// Mines have no in-use flag, so they can be deployed again as long as power covers the
		// cost.
		if(currentPower>=pMinesPower){
			currentPower-=pMinesPower;
			updatePowerBar();
			mine.deployMines();
			Methods.playSound(minePlotSound);
		}
	}

	public void On3(){}


	/// <summary>
	/// Invoked when Helath Button is pressed
	/// </summary>
	public void OnHealthBtnPressed(){

		// Costs 1 coin and fills health to the bought capacity. A player already full is not charged.
		int capacity=PreferenceManager.getPlayeHealth();
		if(PreferenceManager.getPlayerCoins()>=1 && player.getHealth()<capacity){
			PreferenceManager.decrementPlayerCoins(1);
			player.setHealth(capacity);
			updateHealthBar(capacity);
			UpdateCoin();
			Methods.playSound(plusBtnSound);


		}

	}


	/// <summary>
	/// Invoked when Power Up Button is Pressed.
	/// </summary>
	public void OnPowerUpBtnPressed(){

		int capacity=PreferenceManager.getPlayePower();
		if(PreferenceManager.getPlayerCoins()>=1 && currentPower<capacity){
			// The refill fills power to the bought capacity and charges 1 coin only when power is below it.
			currentPower=capacity;
			PreferenceManager.decrementPlayerCoins(1);
			updatePowerBar();
			UpdateCoin();
			Methods.playSound(plusBtnSound);

			if(!PreferenceManager.getGameTutorialShowin()){
				if(OnRefillBtnPressed!=null)OnRefillBtnPressed();
			}
		}


	}


	/// <summary>
	/// Invoked When Enemy gets Free.
	/// </summary>
	void OnEnemyKilled(){
		UpdateEnemyCount();
	}




	void UpdateEnemyCount(){
		txtEnemyCount.text="Remaining:"+LMC.g_enemyUnitsRemaining;
	}

	/// <summary>
	///  Update Palyer coin text.
	/// </summary>
	void UpdateCoin () {
		txtCoin.text=PreferenceManager.getPlayerCoins().ToString();
	}

	/// <summary>
	/// Update Palyer Cash Text.
	/// </summary>
	void UpdateCash () {
		txtCash.text=PreferenceManager.getPlayerCash().ToString();
	}

	/// <summary>
	/// Invoked when AirStrike gets completed
	/// </summary>
	void OnAirStrikeComplete(){

		isAirstrikeOn=false;
	}

	/// <summary>
	/// Invoked when shield gets Disabled.
	/// </summary>
	void onShieldDisabled(){

		isShieldOn=false;
	}


	/// <summary>
	/// Updates the power bar.
	/// </summary>
	void updatePowerBar(){

		// The bar height is current power over capacity: 66 of 100 gives a scale of 0.66. A
		// capacity of 0 gives infinity or NaN.
		PowerBar.transform.localScale = new Vector3(1,(currentPower/PreferenceManager.getPlayePower()),1);
	}


	/// <summary>
	/// Updates the health bar with current health
	/// </summary>
	/// <param name="currentHealth">Current health.</param>
	public void updateHealthBar(float currentHealth){

		// Same ratio as the power bar: 50 health of 200 draws the bar at half height.
		HealthBar.transform.localScale = new Vector3(1,(currentHealth/PreferenceManager.getPlayeHealth()),1);

		
	}


	/// <summary>
	/// Sets the Power Values.
	/// </summary>
	void setPowerValues(){

		// Each cost is 99 power when its upgrade level is above 12, 66 above 6, otherwise 33.
		if(PreferenceManager.getAirStrikeLevel()>12){
			pAirstrikePower=99;
		} else if(PreferenceManager.getAirStrikeLevel()>6){
			pAirstrikePower=66;
		} else{
			pAirstrikePower=33;
		}

		if(PreferenceManager.getInvisiabilityLevel()>12){
			pInvulPower=99;
		} else if(PreferenceManager.getInvisiabilityLevel()>6){
			pInvulPower=66;
		} else{
			pInvulPower=33;
		}

		if(PreferenceManager.getMinesLevel()>12){
			pMinesPower=99;
		} else if(PreferenceManager.getMinesLevel()>6){
			pMinesPower=66;
		} else{
			pMinesPower=33;
		}
	}

	/// <summary>
	///  Reset the power values on player levelComplete or 
	/// </summary>
	public void resetPowers(){
		// Clears the airstrike flag only. isShieldOn is left to the shield's own event.
		mine.resetPower();
		airstrike.resetPowerSettings();
		isAirstrikeOn=false;
	}


	void gameOver(){

		// gameOver and lvlComplete show the same panel. Constants.isGameOver tells it which result
		// to show.
		Methods.pauseGame();
		Constants.isGameOver=true;
		hudItems.SetActive(false);
		aim.SetActive(false);
		levelFailComplete.gameObject.SetActive(true);



	}


	/// <summary>
	/// Invoked ast the Last Enemy is destroyed and level is completed Successfully
	/// </summary>
	public void lvlComplete(){


		Constants.isGameOver=false;
		hudItems.SetActive(false);
		aim.SetActive(false);

		levelFailComplete.gameObject.SetActive(true);
	}


	/// <summary>
	/// Invoked when Player moves out of LevelCompleteFailScreen
	/// </summary>
	public void disableLvlComplete(){
		levelFailComplete.gameObject.SetActive(false);
		aim.SetActive(true);
	}


	/// <summary>
	/// Invoked when showStore action is performed on LevelCompletefailScreen
	/// </summary>
	public void showStore(){

		Constants.StoreFromMenu=false;

		Constants.Current_Scene=Constants.Android_Scene.STORE;

		aim.SetActive(false);
		
		store.gameObject.SetActive(true);
	}




	public void ShowDistanceShot(){
		distaceShot.SetActive(true);
		LeanTween.scale(distaceShot,new Vector3(2,2,1), 0.5f).setOnComplete(onDistanceTextShowComplete);

		// The counter is saved before it is read. Achievements unlock only when the count equals
		// exactly 1, 10, 25 or 50.
		PreferenceManager.upgradeDistanceShots(1);

		int shots = PreferenceManager.getDistanceShots();



		switch(shots){
		case 1: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT"); break;
		case 10: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT_X10"); break;
		case 25: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT_X25"); break;
		case 50: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DISTANCE_SHOT_X50"); break;
		}
	}

	public void ShowHeadShot(){
		Constants.kill_count_headshot++;

		headShot.SetActive(true);
		LeanTween.scale(headShot,new Vector3(2,2,1), 0.5f).setOnComplete(onHeadTextShowComplete);

		PreferenceManager.upgradeHeadShots(1);

		int shots = PreferenceManager.getHeadShots();
		Debug.Log ("Head-SHOT"+shots);

		switch(shots){
		case 1: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HEAD_SHOT"); break;
		case 10: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HEAD_SHOT_X10"); break;
		case 25: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HEAD_SHOT_X25"); break;
		case 50: PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HEAD_SHOT_X50"); break;
		}
	}

	void onDistanceTextShowComplete(){
		LeanTween.scale(distaceShot,new Vector2(1,1), 0.4f);
		// Hidden as soon as the grow tween ends, ready for the next shot.
		distaceShot.SetActive(false);

	}

	void onHeadTextShowComplete(){
		LeanTween.scale(headShot,new Vector2(1,1), 0.4f);
		headShot.SetActive(false);

	}

	public void onBackPause(){
		aim.SetActive(false);
		Methods.pauseGame();
		hudItems.SetActive(false);
		pausePanel.SetActive(true);
	}

	public void onPauseYes(){
		Methods.resumeGame();
		Application.LoadLevel("Menus");
	}

	public void onPauseNo(){
		aim.SetActive(true);
		Methods.resumeGame();
		disableEnableHudCamera();
		hudItems.SetActive(true);
		pausePanel.SetActive(false);
	}

	public void disableEnableHudCamera(){
		// Toggling the tk2dCamera off and on, then adding the HUDLayer bit to the culling mask.
		// Layer 8 adds bit 256. An unknown layer name gives -1, and 1<<-1 sets bit 31.
		hudCamera.enabled=false;
		hudCamera.enabled=true;
		hudCamera.camera.cullingMask |= 1<<LayerMask.NameToLayer("HUDLayer");
	}

}
