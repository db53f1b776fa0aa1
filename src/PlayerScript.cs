/*
 * Tracks player health, the timed shield and travel between waypoints, and reports each change to
 * the HUD. Health starts at the bought capacity. Every setDamage refreshes the health bar, and
 * health at or below zero raises OnGameOver unless immortal is set. moveplayer steers the
 * NavMeshAgent until it is within 3 units of the waypoint. It then shows the tutorial panel or the
 * store and keeps the spawner, which updatePlayerDetails reactivates when the store closes.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerScript : MonoBehaviour {

	const float SHIELD_OFFSET_TIME=1;
	const float SHIELD_TWEEN_TIME=2;
	const float MAX_HEALTH=100;

	public HudScript hudScript;
	public bool immortal;
	public GameObject guns;
	public MouseLook controlScript;
	public GameObject shield;
	public GameObject HUDItems;
	public float dirNum;
	public bool isHit;
	public AudioSource completeSound;


	public static event Action OnShieldDisaled;
	public static event Action OnGameOver;

	Bullet hitBullet;
	float health;
	bool isDead;
	public Transform movTransform;
	Vector3 startLocalPos;
	NavMeshAgent self;
	bool isShieldEnabled;
	float shieldTime=5;

	public tk2dSpriteAnimator BloodSplat;
	float offsetForShake=-1;

	EnemySpawnManager tempSpawner;

	void Start () {

		updateStartingHealth();

		self = GetComponent<NavMeshAgent>();

	}


	void OnEnable(){
	}
	
	void OnDisable(){
	}



	void updateStartingHealth(){
		health = PreferenceManager.getPlayeHealth();
		hudScript.updateHealthBar(health);
	}


	public void onMovementComplete(){

	}



	void Update () {
		// The sign flips each frame, so x moves +1e-6 and then -1e-6 and the position never drifts
		// by more than one step.
		offsetForShake *= -1;
		transform.Translate(offsetForShake*0.000001f,0,0);

	}





	/// <summary>
	/// Invoked when player is hit
	/// </summary>
	/// <param name="target">Target.</param>
	public void CalculateEnemyDirection(Transform target){
		BloodSplat.Play();
		Constants.isGotHit=true;;
	}

	float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		// Example: fwd (0,0,1), target (1,0,0) and up (0,1,0) give a cross of (0,1,0) and a dot of
		// 1, so a target on the right returns 1.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		if (dir > 0.0f) {
			return 1.0f;
		} else if (dir < 0.0f) {
			return -1.0f;
		} 
		return 0.0f;
	}


	void gameoverFunctionality(){
		isDead=true;
		if(OnGameOver != null) OnGameOver();

	}

	void loadLoadingScene(){
		Application.LoadLevel("LoadingScene");
	}



	void OnTriggerEnter(Collider collider){
		

	}



	/// <summary>
	/// Sets the damage to player
	/// </summary>
	/// <param name="pDamage">P damage.</param>
	public void setDamage(float pDamage){

		// While the shield is up health is unchanged, but the bar is still redrawn and the death
		// check below still runs.
		if(!isShieldEnabled){
			health-=pDamage;

		}
		hudScript.updateHealthBar(health);

		if(health<=0 && !immortal){
			gameoverFunctionality();
		}
	}

	public bool isPlayerDead(){
		return isDead;
	}


	public void moveplayer(Transform moveTransForm,EnemySpawnManager spawn){
		moveTransForm.gameObject.SetActive(true);


		StartCoroutine(moveToNewPosition(moveTransForm,spawn));
	}


	IEnumerator moveToNewPosition(Transform targetTransform,EnemySpawnManager spawner){
		while(Vector3.Distance(targetTransform.position,transform.position)>3){
			yield return new WaitForEndOfFrame();

			// The destination is set again on every pass, so a waypoint that moves is still
			// followed.
			self.destination = targetTransform.position;

			yield return Methods._sync(this);
		}

		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString());

		Methods.stopSound(completeSound);


		if(!PreferenceManager.getGameTutorialShowin()){

			controlScript.isMovementDisabled=true;
			hudScript.TutorialPanel.SetActive(true);
		} else{

			hudScript.showStore();
		}

		
		// The spawner is stored only after arrival, and updatePlayerDetails dereferences it, so it
		// needs a completed move first.
		tempSpawner = spawner;
	}


	/// <summary>
	/// Updates the player details on Storw Exit.
	/// </summary>
	public void updatePlayerDetails(){
		updateStartingHealth();
		controlScript.updateGunAndRate();
		tempSpawner.gameObject.SetActive(true);
		showGuns();
	}



	public void hideGuns(){

		HUDItems.SetActive(false);
		// Fire control is disabled one second into the two-second tween that moves the guns away.
		Invoke("dFire",1);
		LeanTween.moveLocalZ(guns,-2.13f,SHIELD_TWEEN_TIME);
	}

	void dFire(){
		controlScript.disableFireControl();
	}

	public void showGuns(){
		LeanTween.moveLocalZ(guns,-0.028f,SHIELD_TWEEN_TIME).setOnComplete(onShowGunComplete);
	}

	public void onShowGunComplete(){

		hudScript.updateHUD();
		hudScript.disableEnableHudCamera();
		HUDItems.SetActive(true);
		controlScript.enableFireControl();
	}

	public void enableShield(){
		// The guard stops a second press from restarting the timer and the spin coroutines while
		// the shield is already up.
		if(!isShieldEnabled){
			isShieldEnabled=true;
			LeanTween.scale(shield,Vector3.one,SHIELD_TWEEN_TIME);
			StartCoroutine("disableShield");
			StartCoroutine("spinShield");
		}
	}


	IEnumerator spinShield(){

		while(true){

			yield return new WaitForEndOfFrame();

			// The shield turns 10 degrees per second around its y axis.
			shield.transform.Rotate(0,10*Time.deltaTime,0);

			yield return Methods._sync(this);

		}
	}


	IEnumerator disableShield(){

		// Example: invisibility level 4 keeps the shield up for 4+1 = 5 seconds before it shrinks
		// over 2 seconds.
		yield return new WaitForSeconds(PreferenceManager.getInvisiabilityLevel()+SHIELD_OFFSET_TIME);
		isShieldEnabled=false;
		LeanTween.scale(shield,Vector3.zero,SHIELD_TWEEN_TIME);
		StopCoroutine("spinShield");

		if(OnShieldDisaled!=null)OnShieldDisaled();
	}

	public void setHealth(float pValue){
		health=pValue;
	}

	public float getHealth(){
		return health;
	}
}
