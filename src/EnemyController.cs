using UnityEngine;

/// <summary>
/// The base of the enemies: hit points, attack, stagger and timing values, and the current player as the
/// target. A released enemy can be enabled again and starts over with full hit points.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public enemyState state;
	public GameObject target;
	public Animator ani;

	public int maxHitPoint = 100;
	public int hitPoint;
	public int damage = 10;

	public float dmgReceiving;
	public float knockRecoverSpeed = 10f;
	public float smallDmg = 30f;
	public float bigDmg = 80f;
	public bool knocked;

	public float coolingDown;
	public float attackInterval = 2f;

	public float alertRange = 10f;
	public float attackRange = 1.5f;

	public float walkingSpeed = 1f;
	public float runningSpeed = 3f;
	public float rotateSpeed = 5f;

	public LayerMask mask = -1;

	public DamagePart dmgPart;

	public GameObject NormalHead;
	public GameObject BreakHead;

	void Awake ()
	{
		if (ani == null)
			ani = GetComponent<Animator> ();
		MapComponent room = GetComponentInParent<MapComponent> ();
		if (room != null)
			room.enemyRegister (gameObject);
	}

	public virtual void Start ()
	{
	}

	public virtual void OnEnable ()
	{
		findTarget ();
		hitPoint = maxHitPoint;
		state = enemyState.Idle;
		dmgReceiving = 0f;
		knocked = false;
		coolingDown = 0f;
		dmgPart = DamagePart.Body;
		Collider col = GetComponent<Collider> ();
		if (col != null)
			col.enabled = true;
		if (ani != null)
			ani.Play ("idle");
	}

	public virtual void OnDisable ()
	{
	}

	public virtual void Update ()
	{
		findTarget ();
	}

	void findTarget ()
	{
		if (target == null && GameMain.Instance != null && GameMain.Instance.currentPlayer != null)
			target = GameMain.Instance.currentPlayer.gameObject;
	}

	/// <summary>
	/// The attack clip's event: hurts the target if it is still within attackRange.
	/// </summary>
	public virtual void doAttack ()
	{
		if (target == null)
			return;
		if (Vector3.Distance (transform.position, target.transform.position) <= attackRange)
			target.BroadcastMessage ("onDamage", (float)damage, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void onDamage (float damage)
	{
		hitPoint = (int)(hitPoint - damage);
		if (hitPoint <= 0)
			onDead ();
	}

	/// <summary>
	/// Marks the enemy dead, plays its death, stops its collider and counts the kill.
	/// </summary>
	protected void onDead ()
	{
		state = enemyState.Dead;
		ani.Play ("die");
		Collider col = GetComponent<Collider> ();
		if (col != null)
			col.enabled = false;
		if (GameMain.Instance != null)
			GameMain.Instance.zombieKilled++;
	}

	/// <summary>
	/// Takes the enemy out of play.
	/// </summary>
	public void Release ()
	{
		gameObject.SetActive (false);
	}
}
