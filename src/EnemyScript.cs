/*
 * Holds behaviour shared by the enemy types. onSpawn resets health and state, then starts a
 * coroutine that brings the enemy toward the player, using a NavMeshAgent when there is one and
 * otherwise turning and moving it directly. Within stopDistance it starts a firing coroutine that
 * calls the virtual OnGunFired hook and raycasts at the player, and it stops firing once the
 * player is dead. Damage arrives through setDamage. The first fatal hit raises OnEnemyKilled,
 * stops movement and firing, calls the virtual playDeathAnimation and recycles the object after
 * recycleDelay.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class EnemyScript : MonoBehaviour
{

	/// <summary>
	/// Raised only on the hit that takes a living enemy to zero health or below, so once per death.
	/// </summary>
	public static event System.Action OnEnemyKilled;
	
	private float MAX_HEALTH;
	private float offsetForShake = -1f;
	
	public Canon gun;
	
	public GameObject healthBar;
	
	public float rotationSpeed;
	public float moveSpeed;
	
	private GameObject target;
	
	private float health;
	private float stopDistance;
	
	private Bullet hitBullet;
	private PlayerScript playerScript;
	private bool isFiring;
	private bool isAlive;
	private Transform targetTransform;
	
	private NavMeshAgent self;
	private float distance;
	
	public float fireRate;
	public float fireDamage;
	
	public float startDelay;
	public float delayBeforeDamage;
	private RaycastHit hit;
	public Transform firePosition;
	
	public GameObject MuzzleFlash;
	public GameObject fireComponent;

	public GameObject Head;
	public bool isHeadShot;

    public float recycleDelay;

    private Vector3 MuzzleScale;
    public AudioSource deathSound;
	
	public AudioSource[] deathSounds;
	private HudScript hud;
	
	void Start()
	{
		
	}
	
	/// <summary>
	/// Counts the spawn first; once totalSpawn exceeds totalEnemies the object is destroyed, which
	/// Unity applies at the end of the frame, so the setup below still runs. The agent, target and
	/// player lookups run only while self is null. An enemy with an agent therefore keeps them
	/// across recycles, while one without an agent repeats them on every spawn.
	/// </summary>
	public void onSpawn(float pHealth, float pStopDistamce)
	{
		Constants.totalSpawn ++;
		if(Constants.totalEnemies<Constants.totalSpawn)
		{
			Destroy(gameObject);
		}
		
		MAX_HEALTH = health = pHealth;
		stopDistance = pStopDistamce;
		isAlive = true;
		isFiring = false;
		healthBar.transform.localScale = Vector3.one;
		
		gameObject.collider.enabled = true;
		if(Head!=null)
			Head.SetActive(true);
		
		hud = GameObject.FindGameObjectWithTag(Constants.T_HUD).GetComponent<HudScript>();
		if(self == null)
		{
			self = gameObject.GetComponent<NavMeshAgent>();
			
			target = GameObject.FindGameObjectWithTag(Constants.T_PLAYER);
			
			targetTransform = target.transform;
			
			playerScript = target.GetComponent<PlayerScript>();
			
			if(MuzzleFlash!=null)
			{
				MuzzleScale = MuzzleFlash.transform.localScale;
			}
		}
		
		if(self!=null)
		{
			self.enabled = true;
			self.stoppingDistance = stopDistance;
			StartCoroutine("moveToTargetNavMesh");
		}
		else
		{
			transform.LookAt(target.transform);
			StartCoroutine("moveToTargetSimple");
		}
		
	}
	
	private IEnumerator moveToTargetNavMesh()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			// offsetForShake starts at -1 and flips on each pass, so the first nudge is +0.000001
			// units along local x and the next one cancels it.
			offsetForShake = offsetForShake * -1f;
			transform.Translate((0.000001f) * offsetForShake, 0, 0);
			
			if(target!=null)
			{
				if(!playerScript.isPlayerDead())
				{
					distance = Vector3.Distance(targetTransform.position, transform.position);
					// Keeps sending the agent to the player's position until within stopDistance,
					// then starts firing; isFiring keeps the coroutine from restarting on every
					// frame.
					if(distance > stopDistance)
					{
						self.destination = targetTransform.position;
					}else
					{
						if(!isFiring)
						{
							startFiring();
						}
					}
				}else{
					
					if(isFiring)
					{
						stopFiring();
					}
				}
			}
			yield return Methods._sync(this);
		}
	}
	private IEnumerator moveToTargetSimple()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			offsetForShake = offsetForShake * -1f;
			transform.Translate((0.000001f) * offsetForShake, 0, 0);
			
			if(target!=null)
			{
				if(!playerScript.isPlayerDead())
				{
					distance = Vector3.Distance(targetTransform.position, transform.position);
					if(distance > stopDistance)
					{
						// Each frame turns toward the player by rotationSpeed*deltaTime of the
						// remaining angle and steps forward at moveSpeed units per second.
						transform.rotation = Quaternion.Slerp(transform.rotation, 
						Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed*Time.deltaTime);
						transform.position += transform.forward * moveSpeed * Time.deltaTime;
					}else
					{
						if(!isFiring)
						{
							transform.LookAt(targetTransform.position);
							startFiring();
						}
					}
				}else{
					
					if(isFiring)
					{
						stopFiring();
					}
				}
			}
			yield return Methods._sync(this);
		}
	}
	
	/// <summary>
	/// Stopping by name works because startFiring starts startFire by its name.
	/// </summary>
	private void stopFiring()
	{
		isFiring = false;
		StopCoroutine("startFire");
	}
	
	/// <summary>
	/// OnStartingFire runs before the coroutine starts, so subclasses can set up state that
	/// OnGunFired uses, such as the gun's base scale.
	/// </summary>
	private void startFiring()
	{
		isFiring = true;
		OnStartingFire();
		StartCoroutine("startFire");
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.name.Equals(Constants.N_A_EXPLOSION))
		{
			setDamage(Constants.AIRSTRIKE_DAMAGE);
		}else if(collider.name.Equals(Constants.N_MINE))
		{
			///If its a mine
			///Run this code
			///Find the mine object script componnet and disable it as well
			MineItemScript 	mScript = collider.GetComponent<MineItemScript>
			();
			setDamage(mScript.Damage);
			mScript.onRecycle();
		}
	}
	
	/// <summary>
	/// Scales the bar's x to the remaining fraction, so health 20 of MAX_HEALTH 50 gives 0.4. At
	/// zero or below the bar keeps its last width.
	/// </summary>
	private void updateHealthBar()
	{
		if(health >0)
		{
			float batteryPCT = (float)health / (float)MAX_HEALTH;
			Vector3 oldScale = healthBar.transform.localScale;
			healthBar.transform.localScale = new Vector3(batteryPCT, oldScale.y, oldScale.z);
		}
	}
	
	/// <summary>
	/// Health can go negative. The isAlive check runs the death steps only on the first fatal hit,
	/// and later hits only lower health further. A non-fatal hit sends GotHitMessageHook to any
	/// component that handles it.
	/// </summary>
	public void setDamage(float damage)
	{
		health -= damage;
		updateHealthBar();
		if(health <= 0)
		{
			if(isAlive)
			{
				LMC.g_enemyUnitsRemaining --;
				if(Head!=null)
					Head.SetActive(false);
				
				if (OnEnemyKilled != null)
				{
					OnEnemyKilled();
				}
				
				isAlive = false;

				transform.collider.enabled = false;
				
				stopFiring();
				
				stopMovement();
				
				if(self!=null)
				{
					self.enabled = false;
				}

                float distance = Vector3.Distance(playerScript.gameObject.transform.position, gameObject.transform.position);
                // A kill from more than 35 units away makes the HUD show its distance-shot notice.
                if(distance > 35)
                {
                    hud.ShowDistanceShot();
                }
                
				playDeathAnimation();
				
				StartCoroutine("recycleSelf");
			}
		}else
		{
			gameObject.SendMessage ("GotHitMessageHook", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void stopMovement()
	{
		if(self!=null)
		{
			StopCoroutine("moveToTargetNavMesh");
		}else
		{
			StopCoroutine("moveToTargetSimple");
		}
	}

	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(recycleDelay);
		this.Recycle();
	}

	public virtual void playDeathAnimation()
	{
		Methods.playSound(deathSounds[Random.Range(0, deathSounds.Length)]);
        if (isHeadShot)
            PlayServicesManager.UnlockAchievement(AchievementsList.Head_Shot);
    } 
	
	/// <summary>
	/// Waits startDelay, then on each cycle calls OnGunFired and casts a ray along fireComponent's
	/// forward for stopDistance*1.5 (30 units when stopDistance is 20). If the first hit is tagged
	/// Player, it waits delayBeforeDamage and then applies fireDamage. The loop ends when the
	/// player dies or when stopFiring stops it.
	/// </summary>
	IEnumerator startFire()
	{
        yield return new WaitForSeconds(startDelay);
		while(!playerScript.isPlayerDead())
		{

			Vector3 firePos = (firePosition == null)?transform.position:firePosition.position;
			
			OnGunFired();
			
			if(Physics.Raycast(firePos, fireComponent.transform.forward, out hit,
			stopDistance*1.5f))
			{
				if (hit.transform.tag.Equals(Constants.T_PLAYER))
				{
					yield return new WaitForSeconds(delayBeforeDamage);

					playerScript.setDamage(fireDamage);
					playerScript.CalculateEnemyDirection(gameObject.transform);
				}
			}
			UnityEngine.Debug.DrawRay(firePos, fireComponent.transform.forward * (stopDistance*1.5f), Color.yellow);
			
			yield return new WaitForSeconds(fireRate);
		}
	}
	
	/// <summary>
	/// Turns to face the player's current position; the subclass overrides call this first.
	/// </summary>
	public virtual void OnGunFired()
	{
		Vector3 lookat = new Vector3(playerScript.transform.position.x, 
		playerScript.transform.position.y, 
		playerScript.transform.position.z);
		transform.LookAt(lookat);
	}
	
	public virtual void OnStartingFire()
	{
		
	}
	
	/// <summary>
	/// Shows the muzzle flash at the scale recorded in onSpawn, shrinks it to zero over 0.1 s and
	/// hides it when the tween completes.
	/// </summary>
	private void animateMuzzle()
	{
		MuzzleFlash.SetActive(true);
		MuzzleFlash.transform.localScale = MuzzleScale;
		LeanTween.scale(MuzzleFlash, Vector3.zero, 0.1f).setOnComplete(onMuzzleComplete);
	}
	
	private void onMuzzleComplete()
	{
		MuzzleFlash.SetActive(false);
	}

	public GameObject getTarget()
	{
		return target;
	}
}
