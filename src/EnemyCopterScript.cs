/*
 * Makes a helicopter enemy circle the player while it fires, and on death spin and drop over 3 s
 * before its crash effects start.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript
{
	
	private const float speed = 5;
	
	public ParticleEmitter particles;
	
	/// <summary>
	/// Does not call the base method, so the base death sounds and headshot achievement do not run
	/// here; after 2 s showParticles plays deathSound and turns emission on.
	/// </summary>
	public override void playDeathAnimation ()
	{

        Constants.killBonus += Methods.getRandomNumber(17, 20);
				  
		Constants.kill_count_copter ++;
		StopCoroutine("rotateAroundPlayer");
		LeanTween.rotateY(gameObject, 1080, 3);
		LeanTween.moveY(gameObject, -10, 3);
		StartCoroutine("showParticles");
		
		Invoke ("crashSound", 2f);
	}
	
	private IEnumerator showParticles()
	{
		yield return new WaitForSeconds(2f);
		Methods.playSound(deathSound);
		particles.emit = true;
	}
	
	public override void OnStartingFire ()
	{
		StartCoroutine ("rotateAroundPlayer");
	}
	
	/// <summary>
	/// Orbits the target's position around the world up axis at 5 degrees per second.
	/// </summary>
	private IEnumerator rotateAroundPlayer()
	{
		while(true)
		{
			transform.RotateAround(getTarget().transform.position, Vector3.up, 5 * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Runs the base spawn setup, then turns particle emission off until the copter dies.
	/// </summary>
	public void onCopterSpawn(float pHealth, float pStopDistace)
	{
		onSpawn(pHealth, pStopDistace);
		particles.emit = false;
	}
}
