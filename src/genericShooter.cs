/*
 * Drives a first-person weapon. Update handles aiming, auto-reload when empty and rate-limited
 * firing, and fire plays the shot effects and hands the shot to a raycastfire component. The
 * reload coroutines lock aiming and weapon switching for the reload clip's length, then refill
 * ammo. onstart copies the weapon stats into raycastfire and plays the ready animation; it runs in
 * Start and again from doNormal after doRetract. The legacy Animation component is shared, so fire
 * and reload only start when no clip is playing.
 */
using UnityEngine;
using System.Collections;


public class genericShooter : MonoBehaviour {
	public Vector3 normalposition;
	public Vector3 aimposition;
	public float speed;
	public Transform player;
	public Transform weaponAnimator;
	public float recoil = 5.0f;
	public bool twohanded;
	public int projectilecount = 1;
	public float inaccuracy = 0.02f;
	public float force = 500.0f;
	public float damage = 50.0f;
	public float range = 100.0f;
	public int backupAmmo = -1;
    public int maxammo = 20;
    public int _currentAmmo = 20;

    /// <summary>
    /// Every write updates the HUD before the backing field is set. Zero or below shows the reload
    /// state instead of a count.
    /// </summary>
    int currentammo
    {
        get
        {
            return _currentAmmo;
        }
        set
        {
            if(value <= 0)
                hudController.reload();
            else
                hudController.updateAmmo(value.ToString());
            _currentAmmo = value;
        }
    }
	
	public float reFireTime = 0.2f;
	

	public AudioSource myAudioSource;
	public AudioSource fireAudioSource;
	public AudioClip emptySound;
	public AudioClip fireSound;
	public AudioClip readySound;
	public AudioClip reloadSound;
	
	float fireTime;
	private bool retract;
	private bool isreloading;
	public float actionErr = 0.01f;
	
	public  Transform rayfirer;
	public  LayerMask mask;
	public  AnimationClip fireAnim;
	public  AnimationClip reloadAnim;
	public  AnimationClip readyAnim;
	public  GameObject shell;
	public  Transform shellPos;
	public  float shellejectdelay;
	public float fireAnimSpeed = 1.1f;
	public  Transform muzzle;
	public  Transform clipShell;
	public  Vector3 retractPos;
	public Camera weaponcamera;
	public Transform recoilCamera;
	
	bool canaim = true;
	bool canfire = true;
	bool canreload = true;
	
	void Start () { 
		GetComponent<Animation>().Stop();
		onstart();
        // Assigning through the property refills ammo, pushes the count to the HUD and replaces
        // any inspector value of _currentAmmo.
        currentammo = maxammo;
	}
	
	void doRetract(){
		retract = true;
	}
	
	void doNormal(){
		retract = false;
		onstart();
	}
	
	void Update () {

        // Nothing below runs, including aiming, reloading and firing, once
        // GameMain.Instance.isWin is true.
        if (GameMain.Instance.isWin)
            return;

		float snappyness = speed*Time.deltaTime;
        // While retracted, aiming and firing are blocked every frame and the weapon slides toward
        // retractPos at 5 units per second.
        if(retract){
        	canfire = false;
            canaim = false;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractPos,5.0f*Time.deltaTime);
        }
        
        if (Input.GetButton("Fire3") && canaim) 
        	transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, snappyness); 
        else
        	transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, snappyness); 
        	
		// This runs every frame while the weapon is empty; reload's own guards keep it from
		// restarting while a reload or any animation runs.
		if(currentammo<=0){
			reload();
		}
        
		// Selection cursor mode blocks only firing; the aiming and auto-reload above still run.
		if(hudController.getCursorMode() == cursorMode.Selection)
			return;
				
		// With reFireTime 0.2, a shot at 10.0 s allows the next one after 10.2 s. An attempt that
		// fire skips because an animation is playing still restarts this wait.
		if(fireTime < Time.time)
			canfire = true;
		
		if (Input.GetButton("Fire1") && canfire && !isreloading){
			canfire = false;
			fireTime = Time.time + reFireTime;
			fire();
		}
	}
	
	void reset(){
		
		currentammo = maxammo;
		
	}
	/// <summary>
	/// Stat fields changed after this copy do not reach raycastfire until onstart runs again.
	/// </summary>
	void onstart(){
		myAudioSource.Stop();
		fireAudioSource.Stop();
		retract = false;
	
		
		Animator weapAnim = weaponAnimator.GetComponent<Animator>();
		weapAnim.SetBool("twohanded", twohanded);
			
		raycastfire rfire = rayfirer.GetComponent<raycastfire>();
		rfire.inaccuracy = inaccuracy;
		rfire.damage = damage;
		rfire.range = range;
		rfire.force = force;
		rfire.actionErr = actionErr;
		rfire.projectilecount = projectilecount;
		rfire.reactForce = recoil;
		
		GetComponent<Animation>().Stop();
			
		if(isreloading){
			reload();	
		}else{
			clipShell.gameObject.SetActive(true);
		myAudioSource.clip = readySound; 
		myAudioSource.loop = false; 
		myAudioSource.volume = 1;
		myAudioSource.Play();
		GetComponent<Animation>().Play(readyAnim.name);
		canaim = true;
		canfire = true;
		}
	}


	
	/// <summary>
	/// Applies a random z kick of -0.05 to 0.05, camera recoil, one particle per muzzle system, the
	/// raycast shot and a fire sound at pitch 0.9 to 1.0. The last round starts a reload.
	/// </summary>
	void fire(){
		if (!GetComponent<Animation>().isPlaying) {
			
			float powerzValue = Random.Range(-0.05f,0.05f);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z + powerzValue);
			camerarotate crotate = recoilCamera.GetComponent<camerarotate>();
			crotate.SendMessage("dorecoil", recoil, SendMessageOptions.DontRequireReceiver);
			ParticleSystem[] muzzleParticles = muzzle.GetComponentsInChildren<ParticleSystem>();
			
			foreach (ParticleSystem particle in muzzleParticles) 
				particle.Emit(1);			

			raycastfire rfire = rayfirer.GetComponent<raycastfire>();
			rfire.SendMessage("fire", SendMessageOptions.DontRequireReceiver);

			fireAudioSource.clip = fireSound;
			fireAudioSource.pitch =  0.9f + 0.1f*Random.value;
			fireAudioSource.Play();
			GetComponent<Animation>()[fireAnim.name].speed = fireAnimSpeed;
			GetComponent<Animation>().Play(fireAnim.name);
			currentammo--;
			StartCoroutine(ejectshell(shellejectdelay));
			if (currentammo <= 0)
			{
				reload();
			}	
		}
	}
	
	/// <summary>
	/// Uses one random offset of -2 to 3 for every axis, so the side force is 18 to 23 and the
	/// upward force is 78 to 83.
	/// </summary>
	IEnumerator ejectshell (float waitTime) {
	yield return new WaitForSeconds (waitTime);
		GameObject shellInstance = Instantiate(shell, shellPos.transform.position, shellPos.transform.rotation) as GameObject;
		float randomForce = Random.Range(-2.0f,3.0f);
		shellInstance.GetComponent<Rigidbody>().AddRelativeForce(20.0f + randomForce,80.0f + randomForce, 0.0f); 
		shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(35.0f +randomForce,45.0f +randomForce,0.0f);
	}

	IEnumerator deactivateShell(float waitTime){
		clipShell.gameObject.SetActive(false);
		yield return new WaitForSeconds(waitTime);
		clipShell.gameObject.SetActive(true);
	}

	void reload(){
		if (!GetComponent<Animation>().isPlaying && canreload && !isreloading){
				// Both timers use the reload clip length. For a 2 s clip, the clip shell hides for
				// the first 1 s and ammo refills at 2 s.
				StartCoroutine(setreload(GetComponent<Animation>()[reloadAnim.name].length));	
				StartCoroutine(deactivateShell(GetComponent<Animation>()[reloadAnim.name].length *0.5f));
				myAudioSource.clip = reloadSound; 
				myAudioSource.loop = false; 
				myAudioSource.volume = 1;
				myAudioSource.Play();
				GetComponent<Animation>().Play(reloadAnim.name);
		}
	}
	
	/// <summary>
	/// For waitTime, isreloading blocks firing in Update, and aiming and player weapon switching
	/// are also blocked.
	/// </summary>
	IEnumerator setreload(float waitTime) {
		
	weaponselector inventory = player.GetComponent<weaponselector>();
	
	isreloading = true;
	inventory.canswitch = false;
	canaim = false;
	yield return new WaitForSeconds (waitTime);
	isreloading = false;
	canaim = true;
	inventory.canswitch = true;
	
		
		currentammo = maxammo;
		
		
	}
	
}
