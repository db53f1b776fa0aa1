/*
 * Animates a tank enemy on top of the shared enemy behaviour. Spawning runs the base spawn logic,
 * starts turret tracking and loops the "Run" clip. Firing and death each pick a random clip, and
 * firing also a random sound, from the inspector arrays. Death also updates the achievement, the
 * kill bonus and the tank kill tally, and turns the particle emitter on.
 */
using UnityEngine;
using System.Collections;

public class EnemyTankScript : EnemyScript {

	const float animZ=1;
	const float speed=200;
	public GameObject tankBarrel;
	public GameObject tankTop;
	public ParticleEmitter particles;


	Vector3 barrelBaseScale;
	Vector3 basePosition;

	public AudioSource fireSound;
	public AudioSource[] fireSounds;

	
	public Animation anim; 
	AnimationClip clip;
	public string[] attackAnimations;
	public string[] dealthAnimations;

	/// <summary>
	/// Invoked when a new instance of new tank enemy is created.
	/// </summary>
	/// <param name="pHealth">P health.</param>
	/// <param name="pStopDistace">P stop distace.</param>
	public void onTankSpawn(float pHealth,float pStopDistace){

		onSpawn(pHealth, pStopDistace);
		// The coroutine is started by its name string, so a StopCoroutine call with the same
		// string can end it.
		StartCoroutine("moveTankHead");
		particles.emit=false;
		clip = anim.GetClip("Run");
		
		anim.clip = clip;
		anim.Play();
	}


	/// <summary>
	/// Override to acheive Gun fire effets and soung for Tank enymy.
	/// </summary>
	public override void OnGunFired(){
		base.OnGunFired();

		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
		Methods.playSound(fireSounds[Random.Range(0,fireSounds.Length)]);

		clip = anim.GetClip(attackAnimations[Random.Range(0,attackAnimations.Length)]);
		anim.clip = clip;
		anim.Play();
	}




	public override void OnStartingFire(){
		clip = anim.GetClip("Idle");
		
		anim.clip = clip;
		anim.Play();
	}




	IEnumerator moveTankHead(){

		while(true){
			yield return new WaitForEndOfFrame();

			Quaternion q = Quaternion.LookRotation(getTarget().transform.position-tankTop.transform.position);
			// The turn is capped at deltaTime*speed degrees; at 60 fps that is 200/60, about 3.3
			// degrees per frame.
			tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation ,q, Time.deltaTime*speed);


			yield return Methods._sync(this);

		}

	}

	public override void playDeathAnimation ()
	{

		base.playDeathAnimation ();

		PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_KILL_A_TANK");
		Constants.killBonus += Methods.getRandomNumber(10,16);
		Constants.kill_count_tank++;

		particles.emit=true;
		clip = anim.GetClip(dealthAnimations[Random.Range(0,dealthAnimations.Length)]);
		
		anim.clip = clip;
		anim.Play();

	}
}
