/*
 * Gives a soldier enemy its own run, idle, attack and death animations and sounds within the
 * EnemyScript flow, and hides its HeadArea object on death.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
	public Animation anim;
	
	private AnimationClip clip;

	public GameObject gunObject;
	private Vector3 baseGunScale;
	public AudioSource fireSound;
	public AudioSource[] fireSounds;
	public AudioSource stepsSound;

	public GameObject HeadArea;


	public string[] attackAnimations;
	public string[] dealthAnimations;
	
	public void playStepSound()
	{
		Methods.playSound(stepsSound);
	}
	
	/// <summary>
	/// Takes no arguments, so it is an overload next to the base onSpawn rather than a replacement.
	/// It resets only the fire sound, HeadArea and the Run clip.
	/// </summary>
	public void onSpawn ()
	{
		fireSound.Stop();
		HeadArea.SetActive(true);
		clip = anim.GetClip("Run");
		
		anim.clip = clip;
		anim.Play();
	}
	
	public override void OnStartingFire ()
	{
		stepsSound.Stop();
		
		clip = anim.GetClip("idle");
		
		anim.clip = clip;
		anim.Play();
	}
	
	public override void OnGunFired ()
	{
		base.OnGunFired ();
		
		Methods.playSound(fireSounds[Random.Range(0, fireSounds.Length )]);
		
		clip = anim.GetClip(attackAnimations[Random.Range(0, attackAnimations.Length )]);
		anim.clip = clip;
		anim.Play();
	}

	public override void playDeathAnimation ()
	{
		// fireSound stops before the base method plays a random death sound.
		fireSound.Stop();

		base.playDeathAnimation ();

		HeadArea.SetActive(false);

		// Passes 5 and 7, the same bounds as STATCONSTANTS.BONUS_SOLDIER_MIN and
		// BONUS_SOLDIER_MAX.
		Constants.killBonus +=  Methods.getRandomNumber(5, 7);
		Constants.kill_count_soldier ++;

		clip = anim.GetClip(dealthAnimations[Random.Range(0, dealthAnimations.Length )]);
		anim.clip = clip;
		anim.Play();
	}
}
