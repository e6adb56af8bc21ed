/*
 * Drives one enemy type on top of EnemyController with a state machine stepped in Update: Idle,
 * Alert, Attack, and Dead, which skips everything. Idle sidesteps while the attack cool-down runs,
 * Alert turns toward and closes in on the target, Attack starts the cool-down and picks a slide
 * side. When hit points first reach half or below, it screams, ignoring damage and Update logic
 * until endScream, then fights in angry mode with faster movement and 1.5 times damage. Breathing
 * sound is guarded by a flag so it starts and stops once per change.
 */
using UnityEngine;

public class MaidController : EnemyController
{
	public GameObject[] hats;
	public GameObject[] weapons;
	bool rotating;

	/// <summary>
	/// Hit point threshold for angry mode; Start sets it to half of maxHitPoint unless already
	/// nonzero.
	/// </summary>
	int angryHp;
	bool angryMode;
	bool screaming;
	bool sliding;

	bool breathing;

	/// <summary>
	/// Side of the next sidestep, rerolled each time an attack starts the cool-down.
	/// </summary>
	bool slideLeft = true;

	public override void Start ()
	{
		base.Start ();
		if (angryHp == 0)
			angryHp = (int)(maxHitPoint * 0.5);

		// Random.Range's int upper bound is exclusive, so i is a valid index into a nonempty
		// array.
		int i = Random.Range (0, hats.Length);

		hats [i].SetActive (true);

		i = Random.Range (0, weapons.Length);

		weapons [i].SetActive (true);
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		// Resets per-life flags so an object enabled again starts calm with its normal head.
		screaming = false;
		angryMode = false;
		rotating = false;
		sliding = false;
		breathing = false;

		NormalHead.SetActive (true);
		BreakHead.SetActive (false);
	}

	public override void OnDisable ()
	{
		base.OnDisable ();

		stopBreath ();
	}

	public override void doAttack ()
	{
		Vector3 targetPosition = target.transform.position;

		float dist = Vector3.Distance (transform.position, targetPosition);

		if (dist <= attackRange) {

			// Angry damage is scaled and truncated, e.g. 15 becomes 22.
			int dmg = angryMode ? (int)(damage * 1.5f) : damage;

			target.BroadcastMessage ("onDamage", dmg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void Update ()
	{
		if (state == enemyState.Dead)
			return;

		base.Update ();

		// Accumulated damage drains at knockRecoverSpeed per second; once below smallDmg another
		// light knockback can trigger.
		if (dmgReceiving > 0f) {

			dmgReceiving -= knockRecoverSpeed * Time.deltaTime;

			if (dmgReceiving < 0f)
				dmgReceiving = 0f;

			if (dmgReceiving < smallDmg)
				knocked = false;
		}

		//Count down time to check if cool down finished
		if (coolingDown > 0f) {

			// Ending the cool-down also ends an attack, letting Idle check the alert range again.
			coolingDown -= Time.deltaTime;

			//Cool down finished
			if (coolingDown <= 0f) {

				coolingDown = 0;

				if (state == enemyState.Attack)
					state = enemyState.Idle;
			}
		}

		//No longer alert if no target selected
		if (target == null || screaming)
			return;

		Vector3 targetPosition = target.transform.position;

		float dist = Vector3.Distance (transform.position, targetPosition);

		// Line of sight is cast from 1 unit above the maid toward the target, up to the target's
		// distance; any masked hit not tagged Player drops it to Idle and ends this frame's logic.
		Ray ray = new Ray (transform.position + new Vector3 (0f, 1f, 0f), targetPosition - transform.position);

		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, dist, mask) && hit.transform.tag != "Player") {

			state = enemyState.Idle;

			ani.SetTrigger ("idle");

			playBreath ();

			return;
		}

		switch (state) {

		case enemyState.Idle:

			//Remind that player nearby
			playBreath ();

			// During cool-down it sidesteps and keeps facing the target.
			if (coolingDown > 0f) {

				doSlide ();

				checkRotation ();
			}

			if (dist <= alertRange) {

				if (coolingDown <= 0f)
					state = enemyState.Alert;
			}

			break;

		case enemyState.Alert:

			checkRotation ();

			// checkAlert returns false only within attackRange, so the attack starts only in
			// range.
			if (!checkAlert ()) {

				stopBreath ();

				ani.Play ("attack");

				state = enemyState.Attack;
			}

			break;

		case enemyState.Attack:

			// The cool-down set here keeps this branch from repeating until it expires.
			if (coolingDown <= 0f) {

				coolingDown = attackInterval;

				slideLeft = Random.Range (0, 2) > 0;

				ani.SetBool ("slideLeft", slideLeft);
			}

			break;

		}
	}

	void playBreath ()
	{
		// The flag keeps the breathing sound from being started again on every frame it is
		// requested.
		if (!breathing) {

			breathing = true;

			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform ("nurseBreath", transform, 1f);
		}
	}

	void stopBreath ()
	{
		if (breathing) {

			breathing = false;

			DarkTonic.MasterAudio.MasterAudio.StopSoundGroupOfTransform (transform, "nurseBreath");
		}
	}

	void attackFinish ()
	{
		state = enemyState.Idle;
	}

	#region UPDATES

	void doSlide ()
	{
		// Moves along the maid's right axis; sliding makes checkRotation snap instead of turning
		// smoothly.
		float speed = angryMode ? walkingSpeed * 1.5f : walkingSpeed;

		Vector3 direction = slideLeft ? transform.right * -1f : transform.right;
		transform.position += direction * speed * Time.deltaTime;
		sliding = true;
	}

	bool checkRotation ()
	{
		Vector3 targetPosition = target.transform.position;

		Vector3 dir = targetPosition - transform.position;

		// Height difference is dropped so the maid only turns about the vertical; turning stops
		// within 1 degree.
		dir = new Vector3 (dir.x, 0f, dir.z);

		float angle = Vector3.Angle (dir, transform.forward);

		rotating = false;

		if (angle > 1f) {

			Quaternion targetRot = Quaternion.LookRotation (dir);

			if (sliding) {

				transform.rotation = targetRot;
			}
			else {

				transform.rotation = Quaternion.Slerp (transform.rotation, targetRot, Time.deltaTime * rotateSpeed);
			}

			// A turn begun in the idle animation switches to the move animation.
			if (ani.GetCurrentAnimatorStateInfo (0).IsName ("idle"))
				ani.Play ("move");

			rotating = true;

			return true;
		}

		return false;
	}

	bool checkAlert ()
	{
		// Running speed when angry, walking otherwise, halved in either case while turning, e.g.
		// walkingSpeed 2 gives 1 while rotating.
		float speed = angryMode ? rotating ? runningSpeed / 2f : runningSpeed : rotating ? walkingSpeed / 2f : walkingSpeed;

		// Clears the sidestep flag so later turns are smooth again.
		sliding = false;

		Vector3 targetPosition = target.transform.position;

		float dist = Vector3.Distance (transform.position, targetPosition);

		if (dist > attackRange) {

			if (ani.GetCurrentAnimatorStateInfo (0).IsName ("idle") || ani.GetCurrentAnimatorStateInfo (0).IsName ("slideLeft") || ani.GetCurrentAnimatorStateInfo (0).IsName ("slideRight")) {

				if (angryMode)
					ani.Play ("run");
				else
					ani.Play ("move");
			}

			// Moves forward only once the animator reports run or move, which may lag a frame
			// behind Play.
			if ((ani.GetCurrentAnimatorStateInfo (0).IsName ("run") || ani.GetCurrentAnimatorStateInfo (0).IsName ("move")))
				transform.position += transform.forward * speed * Time.deltaTime;

			return true;
		}

		return false;
	}

	void playScream ()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform ("scream", transform, 1f);
	}

	public void playFootStep ()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform ("footStep", transform, 1f);
	}

	public void attackSound ()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform ("knife", transform, 1f);
	}

	#endregion UPDATES

	void headShot ()
	{
		NormalHead.SetActive (false);
		BreakHead.SetActive (true);

		for (int i = 0; i < hats.Length; i++)
			hats [i].SetActive (false);
	}

	public override void onDamage (float damage)
	{
		if (screaming)
			return;

		// Damage is subtracted and then truncated to int, e.g. 10 minus 2.5 gives 7.
		hitPoint = (int)(hitPoint - damage);

		dmgReceiving += damage;

		if (hitPoint <= 0) {

			// A killing blow flagged as a head hit swaps in the broken head and hides hats.
			if (dmgPart == DamagePart.Head)
				headShot ();

			stopBreath ();

			onDead ();
		}

		else {

			// Each non-lethal hit resets the part to Body.
			dmgPart = DamagePart.Body;

			//Check if turn into angry mode and scream
			if (hitPoint <= angryHp && !angryMode) {

				// Happens once per life: angryMode resets only in OnEnable, and screaming blocks
				// Update and damage until endScream.
				angryMode = true;

				screaming = true;

				ani.Play ("scream");
			}

			else {

				if (state == enemyState.Idle && coolingDown <= 0) {

					state = enemyState.Alert;
				}

				// Angry maids take no knockback reactions.
				if (angryMode)
					return;

				// Heavy hits clear accumulated damage and cool-down; light hits set knocked, so
				// one light reaction plays until damage drains below smallDmg.
				if (dmgReceiving >= bigDmg) {

					dmgReceiving = 0f;
					coolingDown = 0f;

					state = enemyState.Alert;

					knocked = false;

					ani.Play ("heavyDamage");

					checkAlert ();
				}
				else if (dmgReceiving >= smallDmg && !knocked) {

					knocked = true;
					coolingDown = 0f;

					state = enemyState.Alert;

					ani.Play ("lightDamage");

					checkAlert ();
				}
			}
		}
	}

	public void endScream ()
	{
		screaming = false;
		// Resumes in Alert so it chases the target at once.
		state = enemyState.Alert;
	}
}
