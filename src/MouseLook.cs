/*
 * Rotates the attached object from drag gestures and fires a raycast shot whenever firing is open.
 * Each shot drives the gun's barrel animators, alternating muzzle flashes and sounds, and a blood
 * splat on hits. Start creates the object pools, caches each gun's muzzle scale and calls
 * updateGun, which swaps the active gun model, animators, muzzle objects, damage and fire rate.
 * OnDrag both rotates and calls OnTap, so dragging is what fires. canFire starts false and must
 * first be opened by enableFireControl; after that, enableFire reopens it FIRE_RATE seconds after
 * each shot. Releasing the mouse button sets isTouchOver and winds the barrels down.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Object = UnityEngine.Object;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	/// <summary>
	/// Seconds the blood splat stays visible before disableBloodSplat hides it.
	/// </summary>
	private const float BLOODSPLAT_DISABLE_TIME = 0.2f;

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	/// <summary>
	/// Multiplied by Time.deltaTime and the drag delta in OnDrag to give degrees of rotation.
	/// </summary>
	public float sensitivity = 250f;
	
	public float minimumX = -360f;
	public float maximumX = 360f;
	
	/// <summary>
	/// Pitch limits in degrees, applied to rotationY on every drag.
	/// </summary>
	public float minimumY = -60f;
	public float maximumY = 60f;
	
	float rotationY = 0f;
	public Bullet bulletPrefab;
	bool isDown = false;
    bool canFire = false;
	public GameObject Player;
	public Canon Gun;
    public float smoothing = 3f;
    /// <summary>
    /// False while a drag is under way and true after the mouse button is released; it decides
    /// whether spent flashes keep their scale and whether enableFire spins the barrels to state 2.
    /// </summary>
    private bool isTouchOver = true;
	/// <summary>
	/// Seconds between shots, set by setGunsFiringRate.
	/// </summary>
	private float FIRE_RATE;
	private int mGrenadeLauncherReLoadingTime;
	private int mGrenadeLauncherTotalDelay;
	FingerGestures.SwipeDirection direction;
	float rotationX;
	float tempX;
	float tempY;
	Animator Left;
	Animator Right;
	public GameObject Gun1;
	public GameObject Gun2;
	public GameObject Gun3;
	public GameObject Gun4;
	public Animator Gun1Left;
	public Animator Gun1Right;
	public Animator Gun2Left;
	public Animator Gun3Left;
	public Animator Gun3Right;
	public Animator Gun4Left;
	public Animator Gun4Right;
	private RaycastHit hit;
	public Transform bulletCastPoint;
	private float mBulletDamage = 0f;
	/// <summary>
	/// True means the right flash fires next.
	/// </summary>
	private bool SwitchMuzzle = true;
	private GameObject MuzzleFlashLeft;
	private GameObject MuzzleFlashRight;
	public GameObject Gun1MuzzleLeft;
	public GameObject Gun1MuzzleRight;
	public GameObject Gun2MuzzleLeft;
	public GameObject Gun2MuzzleRight;
	public GameObject Gun3MuzzleLeft;
	public GameObject Gun3MuzzleRight;
	public GameObject Gun4MuzzleLeft;
	public GameObject Gun4MuzzleRight;
	/// <summary>
	/// Values 1 to 4, so gunAttack is indexed with CurrentGun - 1.
	/// </summary>
	private int CurrentGun = 1;
	private Vector3 MuzzleScale;
	private Vector3 MuzzleScale1;
	private Vector3 MuzzleScale2;
	private Vector3 MuzzleScale3;
	private Vector3 MuzzleScale4;
	public GameObject BloodSplat;
	public DragRecognizer drag;
	public bool isEnabled = false;
    public bool isMovementDisabled = false;

	public AudioSource g1Sound;
	public AudioSource g2Sound;
    public AudioSource shellSound;

    private HudScript hud;

    private void Start(){
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		ObjectPoolExtensions.CreatePool<Bullet>(bulletPrefab);
		ObjectPoolExtensions.CreatePool<Explosion>(bulletPrefab.explosionPrefab);
		// CurrentGun still holds its default of 1 here, so updateGun computes the rate again once
		// the preference has been read.
		setGunsFiringRate ();
		
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;		
		
		Left = Gun1Left;
		Right = Gun1Right;
		MuzzleFlashLeft = Gun1MuzzleLeft;
		MuzzleFlashRight = Gun1MuzzleRight;
		MuzzleScale = MuzzleFlashLeft.transform.localScale;

		// Read before any tween has shrunk a flash, so these keep each gun's authored scale.
		MuzzleScale1 = Gun1MuzzleLeft.transform.localScale;
		MuzzleScale2 = Gun2MuzzleLeft.transform.localScale;
		MuzzleScale3 = Gun3MuzzleLeft.transform.localScale;
		MuzzleScale4 = Gun4MuzzleLeft.transform.localScale;

		updateGun ();
	}

	private void updateGun(){		
		// Only 1 through 4 switch models; any other value leaves the previous gun active.
		CurrentGun = PreferenceManager.getSelectedGun();
		switch (CurrentGun) {
		case 1:
			Gun1.SetActive(true);
			Left = Gun1Left;
			Right = Gun1Right;
			Gun2.SetActive(false);
			Gun3.SetActive(false);
			Gun4.SetActive(false);
			MuzzleFlashLeft = Gun1MuzzleLeft;
			MuzzleFlashRight = Gun1MuzzleRight;
			MuzzleScale = MuzzleScale1;
			break;
		case 2:
			Gun2.SetActive(true);
			Left = Gun2Left;
			Gun1.SetActive(false);
			Gun3.SetActive(false);
			Gun4.SetActive(false);
			MuzzleFlashLeft = Gun2MuzzleLeft;
			MuzzleFlashRight = Gun2MuzzleRight;
			MuzzleScale = MuzzleScale2;
			break;
		case 3:
			Gun3.SetActive(true);
			Left = Gun3Left;
			Right = Gun3Right;
			Gun2.SetActive(false);
			Gun1.SetActive(false);
			Gun4.SetActive(false);
			MuzzleFlashLeft = Gun3MuzzleLeft;
			MuzzleFlashRight = Gun3MuzzleRight;
			MuzzleScale = MuzzleScale3;
			break;
		case 4:
			Gun4.SetActive(true);
			Left = Gun4Left;
			Right = Gun4Right;
			Gun2.SetActive(false);
			Gun3.SetActive(false);
			Gun1.SetActive(false);
			MuzzleFlashLeft = Gun4MuzzleLeft;
			MuzzleFlashRight = Gun4MuzzleRight;
			MuzzleScale = MuzzleScale4;
			break;
		}
		// Damage for each body hit, passed to setDamage in OnTap.
		mBulletDamage = STATCONSTANTS.gunAttack[CurrentGun - 1] ;
		setGunsFiringRate ();
	}

	public void updateGunAndRate(){
		updateGun ();
	}

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so drags are ignored while the component is
        // disabled.
        drag.OnGesture += OnDrag;
    }

    private void OnDisable()
    {
        drag.OnGesture -= OnDrag;
    }

   
	void Update(){
        if (Input.GetMouseButtonUp(0)){
        	// While IsFirstTime is set, releasing does not wind down the barrels; the first shot
        	// in OnTap clears it.
        	if (Constants.IsFirstTime) {
                return;
            }
            isTouchOver = true;
            // SlowBarrel drops to state 1 after 0.8 s, then StopBarrel drops to state 0 after 2 s
            // and zeroes both flashes.
            StartCoroutine("SlowBarrel");
			StartCoroutine("StopBarrel");
        }
    }

	private void setGunsFiringRate(){
		float airgun_rate = getAirgunRate (CurrentGun);
		// Example: a rate of 40 gives 1 - 0.4 = 0.6 s between shots, while a rate of 90 or more
		// uses the 0.1 s floor.
		if (airgun_rate < 90) {
			FIRE_RATE = 1 - ((float)airgun_rate * 0.01f);
		} else {
			FIRE_RATE = 0.10f;
		}
	}

	/// <summary>
	/// Reopens firing after the delay and plays that shot's flash and sound; if the drag is still
	/// going, it sets the barrels to full spin.
	/// </summary>
	IEnumerator enableFire(){
		yield return new WaitForSeconds (FIRE_RATE);
		canFire = true;	
		animateMuzzle ();
		if (!isTouchOver) {
			Left.SetInteger ("State", 2);
			Right.SetInteger ("State", 2);
		}
	}

	public void OnTap(){
        if (canFire)
        {
            isDown = true;
            canFire = false;
			// State 2 is full spin, so the barrels only spin up to state 1 when they are not
			// already at full speed.
			if (Left.GetInteger("State") != 2){  			
				if (Constants.IsFirstTime)
	                Constants.IsFirstTime = false;
				Left.SetInteger ("State", 1);
				Right.SetInteger ("State", 1);
			} 
			StartCoroutine("enableFire");
			// Casts 100 units from bulletCastPoint along this object's forward axis.
			if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit, 100)){
				// A collider named Head takes a fixed 30 damage with isHeadShot set only for that
				// call. The enemy-tag check below runs on its own, so a tagged target can take
				// both amounts.
				if(hit.collider.gameObject.name.Equals("Head")){
                    hud.ShowHeadShot();
					EnemyScript em = hit.transform.GetComponent<EnemyScript>();
					em.isHeadShot = true;
					em.setDamage(30);
					em.isHeadShot = false;
					animateBloodSplat(hit.point);
				}
				if(hit.transform.tag.Equals("enemy")){
					EnemyScript em = hit.transform.GetComponent<EnemyScript>();
					em.setDamage(mBulletDamage);
					animateBloodSplat(hit.point);
				}
			} 
        }
		
    }

	/// <summary>
	/// The shell sound plays on every shot; the right flash pairs with g1Sound and the left with
	/// g2Sound.
	/// </summary>
	private void animateMuzzle(){	
        Methods.playSound(shellSound);
		if (SwitchMuzzle) {
			MuzzleFlashRight.SetActive(true);
			MuzzleFlashRight.transform.localScale = MuzzleScale;
			// Shrinks the flash to zero over 0.3 s, then calls onMuzzleComplete.
			LeanTween.scale(MuzzleFlashRight, Vector3.zero, 0.3f).setOnComplete(onMuzzleComplete);
			SwitchMuzzle = false;
			Methods.playSound(g1Sound);
		} else {
			MuzzleFlashLeft.SetActive(true);
			MuzzleFlashLeft.transform.localScale = MuzzleScale;
			LeanTween.scale(MuzzleFlashLeft, Vector3.zero, 0.3f).setOnComplete(onMuzzleComplete);
			SwitchMuzzle = true;
			Methods.playSound(g2Sound);
		}		
	}

	private void onMuzzleComplete(){
		// Picks the side from SwitchMuzzle's value when the tween finishes, not from the flash
		// that started the tween.
		if (SwitchMuzzle) {			
			MuzzleFlashRight.SetActive(false);
			if(isTouchOver){
				MuzzleFlashRight.transform.localScale = Vector3.zero;
			}else{
				MuzzleFlashRight.transform.localScale = MuzzleScale; 
			}
		} else {			
			MuzzleFlashLeft.SetActive(false);
			if(isTouchOver){
				MuzzleFlashLeft.transform.localScale = Vector3.zero;
			}else{
				MuzzleFlashLeft.transform.localScale = MuzzleScale; 
			}
		}
	}

	/// <summary>
	/// One shared splat object moves to each hit point, and every hit starts another hide timer.
	/// </summary>
	private void animateBloodSplat(Vector3 pos){
		BloodSplat.transform.position = pos;
		BloodSplat.SetActive (true);
		StartCoroutine ("disableBloodSplat");
	}

	IEnumerator disableBloodSplat(){
		yield return new WaitForSeconds (BLOODSPLAT_DISABLE_TIME);
		BloodSplat.SetActive (false);
	}

	IEnumerator StopBarrel(){
		yield return new WaitForSeconds (2);
		Left.SetInteger ("State", 0);
		Right.SetInteger ("State", 0);
		MuzzleFlashRight.transform.localScale = Vector3.zero;
		MuzzleFlashLeft.transform.localScale = Vector3.zero;		
	}

	IEnumerator SlowBarrel(){
		yield return new WaitForSeconds (0.8f);
		Left.SetInteger ("State", 1);
		Right.SetInteger ("State", 1);
	}

	/// <summary>
	/// While paused or with movement disabled, a drag neither rotates nor fires.
	/// </summary>
	private void OnDrag( DragGesture gesture ){
        if (Methods.isPaused())
        {
            return;
        }
        if (isMovementDisabled)
        {
            return;
        }
        isTouchOver = false;
		if (axes == RotationAxes.MouseXAndY) {
            OnTap();
			// Example: a 10-pixel delta at a deltaTime of 0.016 and sensitivity 250 gives 10 × 4 =
			// 40 degrees.
			tempX = gesture.DeltaMove.x * (Time.deltaTime * sensitivity);
			tempY = gesture.DeltaMove.y * (Time.deltaTime * sensitivity);			
			rotationX += tempX;
			rotationY += tempY;
			// Only pitch is clamped; yaw keeps adding up without a bound.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Pitch is negated because a positive Euler x tilts downward, so dragging up looks up.
			Vector3 newPos = new Vector3(-rotationY, rotationX, 0);
			transform.localEulerAngles =  newPos;
		}		
	}

	/// <summary>
	/// Closes firing until enableFireControl or a pending enableFire opens it again.
	/// </summary>
	public void disableFireControl(){	
		canFire = false;
	}

	public void enableFireControl(){	
		canFire = true;
	}

	/// <summary>
	/// Unknown ids return -1, which setGunsFiringRate turns into a FIRE_RATE of 1.01 s.
	/// </summary>
	public int getAirgunRate(int id){
		if (id == 1) {
			return PreferenceManager.getAirGunRate1 ();
		} else if (id == 2) {
			return PreferenceManager.getAirGunRate2 ();
		} else if (id == 3) {
			return PreferenceManager.getAirGunRate3 ();
		} else if (id == 4) {
			return PreferenceManager.getAirGunRate4 ();
		}	
		return -1;
	}

}
