/*
 * Drives a commando enemy on top of EnemyScript. On spawn it starts a coroutine that turns it
 * toward the player and plays the Run clip. At firing range it plays Idle and records the gun's
 * scale. Each shot squashes the gun and tweens it back, then plays a random fire sound and attack
 * clip. Death adds a random kill bonus and counts toward kill_count_rocket.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript
{
	private const float speed = 200;

	public GameObject gunObject;
	public Animation anim;
	
	private AnimationClip clip;
	
	public string[] attackAnimations;
	public string[] dealthAnimations;
	
	private Vector3 baseGunScale;
	
	public AudioSource[] fireSounds;
	
	public void OnCommandoSpawn ()
	{
		StartCoroutine("moveHead");
		clip = anim.GetClip("Run");
		
		anim.clip = clip;
		anim.Play();
	}
	
	/// <summary>
	/// startFiring calls this before the firing coroutine starts, so baseGunScale is set before
	/// OnGunFired first uses it.
	/// </summary>
	public override void OnStartingFire ()
	{
		baseGunScale = gunObject.transform.localScale;
		
		clip = anim.GetClip("Idle");
		anim.clip = clip;
		anim.Play();
	}
	
	public override void OnGunFired ()
	{
		base.OnGunFired ();
		// Squashes the gun to 70% width and 130% height, then tweens it back to the recorded scale
		// over 0.3 s.
		gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, 
		baseGunScale.y * 1.3f,
		baseGunScale.z);
		
		LeanTween.scale(gunObject, baseGunScale, 0.3f);
		
		Methods.playSound(fireSounds[Random.Range(0, fireSounds.Length)]);
		
		clip = anim.GetClip(attackAnimations[Random.Range(0, attackAnimations.Length )]);
		anim.clip = clip;
		anim.Play();
	}
	
	public override void playDeathAnimation ()
	{
		base.playDeathAnimation ();
		
		Constants.killBonus +=  Methods.getRandomNumber(8, 12);
		Constants.kill_count_rocket ++;
		
		clip = anim.GetClip(dealthAnimations[Random.Range(0, dealthAnimations.Length )]);
		anim.clip = clip;
		
		anim.Play();
		
	}
	
	/// <summary>
	/// Each pass turns at most speed*deltaTime degrees toward the target, which is 200 degrees per
	/// second; the loop has no exit condition.
	/// </summary>
	private IEnumerator moveHead()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			Quaternion q = Quaternion.LookRotation(getTarget().transform.position - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation,	q, speed*Time.deltaTime);
			yield return Methods._sync(this);
		}
	}
}
