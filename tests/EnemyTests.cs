/*
 * Runs the enemy, footstep and weapon components in a small simulated scene that Engine advances
 * frame by frame. Scene wires a HUD, a disabled GameMain and a player with a camera child. Each
 * enemy test then spawns an enemy with Enemy or MakeMaid and drives it, either by stepping frames
 * or by sending messages such as doAttack and onDamage directly. The assertions read shared state
 * those components change: the player's hit points, the HUD bar and label, GameMain's kill count
 * and the MasterAudio record of sounds.
 */
using UnityEngine;
using Xunit;
using DarkTonic.MasterAudio;

public class EnemyTests : SceneTest
{
	GameMain gm;
	playercontroller pc;
	hudController hud;

	/// <summary>
	/// Builds a bare enemy with the Animator and BoxCollider its controller uses, and places it at
	/// pos before any frame runs, so its first update already sees that spot.
	/// </summary>
	T Enemy<T> (Vector3 pos) where T : Component
	{
		var g = Make ("e", null, typeof (Animator), typeof (BoxCollider), typeof (T));
		g.transform.position = pos;
		return g.GetComponent<T> ();
	}

	/// <summary>
	/// Creates what the enemy and weapon code looks up. It makes the HUD with its bar, ammo label
	/// and own transform as radar arrow, and a GameMain disabled so Unity runs none of its
	/// per-frame methods. It also makes a player tagged Player at the origin under a rig, whose
	/// CameraShake child is both the player's camera and the head.
	/// </summary>
	void Scene ()
	{
		var h = Make ("hud", null, typeof (hudController), typeof (UIProgressBar), typeof (UILabel));
		hud = h.GetComponent<hudController> ();
		hud.hpBar = h.GetComponent<UIProgressBar> ();
		hud.ammoLabel = h.GetComponent<UILabel> ();
		hud.radarArrow = h.transform;
		gm = Make ("gm", null, typeof (GameMain)).GetComponent<GameMain> ();
		gm.enabled = false;
		var p = Make ("player", new GameObject ("rig").transform, typeof (BoxCollider), typeof (Animator), typeof (playercontroller));
		p.tag = "Player";
		pc = p.GetComponent<playercontroller> ();
		var cs = Make ("cam", p.transform, typeof (CameraShake)).GetComponent<CameraShake> ();
		cs.headTrans = pc.mycamera = cs.transform;
		pc.weaponRoot = pc.playermesh = p.transform;
	}

	// Zombie groans, turns, walks, attacks, hurts the player, is knocked back out of a wall, idles behind one, dies.
	[Fact]
	public void Zombie ()
	{
		Scene ();
		// The zombie starts 5 units along +x from the player; one frame must alert it and start
		// its breathing loop.
		var z = Enemy<ZombieController> (new Vector3 (5, 0, 0));
		Engine.Frame ();
		Assert.True (MasterAudio.IsPlaying (z.transform, "zombieBreath"));
		Assert.Equal (enemyState.Alert, z.state);
		Engine.Frame ();
		Assert.True (z.ani.GetBool ("turnLeft"));
		Assert.Equal ("turn_left", z.ani.state);
		// With yaw set to -60 by hand, one frame later its forward must lie on -x, straight at the
		// player, and it must be walking.
		z.transform.rotation = Quaternion.Euler (0, -60, 0);
		Engine.Frame ();
		Assert.True (z.ani.GetBool ("move"));
		Assert.True (Vector3.Distance (z.transform.forward, -Vector3.right) < 1e-3f);
		// Within 1 unit of the player it attacks, and the breathing loop stops.
		z.transform.position = Vector3.right;
		Engine.Frame ();
		Assert.Equal (enemyState.Attack, z.state);
		Assert.Equal ("attack", z.ani.state);
		Assert.False (MasterAudio.IsPlaying (z.transform, "zombieBreath"));
		// Sending doAttack applies the hit at once: the player drops to 990 and the bar to 0.99,
		// so 10 of 1000 points.
		z.SendMessage ("doAttack");
		Assert.Equal (990, pc._hitPoints);
		Assert.Equal (0.99f, hud.hpBar.value, 3);
		z.SendMessage ("onDamage", 80f);
		Assert.Equal ("heavyDamage", z.ani.state);
		// While in heavy damage, a zombie put at x=3 with a wall at x=2 must end at x=1 after one
		// frame.
		var wall = Make ("wall", null, typeof (BoxCollider));
		wall.transform.position = new Vector3 (2, 1, 0);
		z.transform.position = new Vector3 (3, 0, 0);
		Engine.Frame ();
		Assert.Equal (Vector3.right, z.transform.position);
		// After knockBackFinish, the same spot behind the wall leaves it idle and not walking.
		z.SendMessage ("knockBackFinish");
		z.transform.position = new Vector3 (3, 0, 0);
		Engine.Frame ();
		Assert.Equal (enemyState.Idle, z.state);
		Assert.False (z.ani.GetBool ("move"));
		// The first hit was 80, so these 20 bring the total to 100 and kill it: collider off, one
		// kill in GameMain, death sound played.
		z.SendMessage ("onDamage", 20f);
		Assert.Equal (enemyState.Dead, z.state);
		Assert.Equal ("die", z.ani.state);
		Assert.False (z.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (1, gm.zombieKilled);
		Assert.Contains ("zombieDeath", MasterAudio.played);
	}

	// Police turns smoothly, walks up, picks one of two attacks, hurts the player, groans on damage and death.
	[Fact]
	public void Police ()
	{
		Scene ();
		var c = Enemy<PoliceController> (new Vector3 (5, 0, 0));
		// The turn from +z to face the player on -x is 90 degrees, so 1 to 45 degrees after 0.06 s
		// shows the police turns gradually rather than snapping.
		Engine.Run (0.06f);
		float turned = Vector3.Angle (c.transform.forward, Vector3.forward);
		Assert.InRange (turned, 1f, 45f);
		// Five seconds are enough to walk from x=5 to under 1.5 and start an attack; which of the
		// two is left open.
		Engine.Run (5f);
		Assert.Equal (enemyState.Attack, c.state);
		Assert.Contains (c.ani.state, new[] { "attack", "heavyAttack" });
		Assert.True (c.transform.position.x < 1.5f);
		c.SendMessage ("doAttack");
		Assert.Equal (990, pc._hitPoints);
		// 30 damage gives the light reaction with Burp2; the further 70 kills it with Burp3,
		// counted in GameMain like a zombie.
		c.SendMessage ("onDamage", 30f);
		Assert.Equal ("lightDamage", c.ani.state);
		Assert.Contains ("Burp2", MasterAudio.played);
		c.SendMessage ("onDamage", 70f);
		Assert.Equal (enemyState.Dead, c.state);
		Assert.Contains ("Burp3", MasterAudio.played);
		Assert.Equal (1, gm.zombieKilled);
	}

	/// <summary>
	/// Builds the maid under an inactive parent, so hats, weapon and both heads are assigned before
	/// her components wake when the parent activates. The head collider sits 1.5 above her root, so
	/// shots at that height hit it.
	/// </summary>
	MaidController MakeMaid ()
	{
		Scene ();
		var r = new GameObject ("r");
		r.SetActive (false);
		var m = Make ("maid", r.transform, typeof (Animator), typeof (BoxCollider), typeof (MaidController)).GetComponent<MaidController> ();
		m.hats = new[] { Make ("hat", m.transform) };
		m.weapons = new[] { Make ("knife", m.transform) };
		m.NormalHead = Make ("head", m.transform, typeof (BoxCollider));
		m.NormalHead.transform.localPosition = new Vector3 (0, 1.5f, 0);
		m.BreakHead = Make ("broken", m.transform);
		m.transform.position = new Vector3 (0, 0, 1);
		r.SetActive (true);
		Engine.Frame ();
		return m;
	}

	// Each shot marks head or body: a head shot swallowed by the scream leaves a body kill's head whole; the corpse takes no more hits.
	[Fact]
	public void MaidHitPartsAndCorpse ()
	{
		MaidController m = MakeMaid ();
		m.transform.position = new Vector3 (3, 0, 1);
		// 50 damage makes her angry and starts the scream, so the first shot below lands during
		// it.
		m.SendMessage ("onDamage", 50f);
		var gun = Make ("gun", null, typeof (raycastfire)).GetComponent<raycastfire> ();
		gun.damage = 60;
		// Shots go at head, body and head height, 2 units in front. The head shot during the
		// scream is swallowed, the 60-point body shot kills her, and the last head shot hits a
		// corpse, so the head stays whole.
		foreach (float y in new[] { 1.5f, 0f, 1.5f }) {
			gun.transform.position = m.transform.position + new Vector3 (0, y, -2);
			gun.SendMessage ("fire");
			// endScream is sent only while the scream plays, so later shots reach her normally.
			if (m.ani.state == "scream")
				m.SendMessage ("endScream");
		}
		Assert.Equal (enemyState.Dead, m.state);
		Assert.Equal (1, gm.zombieKilled);
		Assert.True (m.NormalHead.activeSelf);
		Assert.False (m.BreakHead.activeSelf);
	}

	// Maid breathes, strafes in cool down, screams once at angryHp, then hits 1.5x, runs, is not staggered; a killing head shot breaks her head.
	[Fact]
	public void Maid ()
	{
		MaidController m = MakeMaid ();
		Assert.True (MasterAudio.IsPlaying (m.transform, "nurseBreath"));
		Assert.True (m.hats [0].activeSelf);
		// She starts 1 unit from the player, close enough to be attacking within 0.04 s.
		Engine.Run (0.04f);
		Assert.Equal (enemyState.Attack, m.state);
		// After attackFinish she strafes in cool down, so x leaves 0 while the breathing goes on.
		m.SendMessage ("attackFinish");
		Engine.Run (0.1f);
		Assert.NotEqual (0f, m.transform.position.x);
		Assert.True (MasterAudio.IsPlaying (m.transform, "nurseBreath"));
		// The 50 starts the scream, and the 40 arriving during it is ignored, so hitPoint stays
		// 50.
		m.SendMessage ("onDamage", 50f);
		m.SendMessage ("onDamage", 40f);
		Assert.Equal (50, m.hitPoint);
		Assert.Equal ("scream", m.ani.state);
		m.SendMessage ("endScream");
		// Angry, she hits 1.5 times the zombie's 10: 15 points, 1000 to 985.
		m.SendMessage ("doAttack");
		Assert.Equal (985, pc._hitPoints);
		// Put 5 units away facing the player while idle, she runs, and one frame moves her 0.06,
		// from z=5 to 4.94.
		m.transform.position = new Vector3 (0, 0, 5);
		m.transform.forward = -Vector3.forward;
		m.ani.Play ("idle");
		Engine.Frame ();
		Assert.Equal ("run", m.ani.state);
		Assert.Equal (4.94f, m.transform.position.z, 4);
		// A 40 hit while angry does not stagger the run and leaves 10 points. The 10-point head
		// shot below then kills her, swaps the normal head for the broken one and drops the hat.
		m.SendMessage ("onDamage", 40f);
		Assert.Equal ("run", m.ani.state);
		var gun = Make ("gun", null, typeof (raycastfire));
		gun.GetComponent<raycastfire> ().damage = 10;
		gun.transform.position = m.transform.position + new Vector3 (0, 1.5f, -2);
		gun.SendMessage ("fire");
		Assert.Equal (enemyState.Dead, m.state);
		Assert.False (m.NormalHead.activeSelf);
		Assert.True (m.BreakHead.activeSelf);
		Assert.False (m.hats [0].activeSelf);
	}

	// A contact plays a random footstep unless one still plays.
	[Fact]
	public void Feet ()
	{
		var g = Make ("feet", null, typeof (AudioSource), typeof (FEET));
		var f = g.GetComponent<FEET> ();
		var a = f.myAudioSource = g.GetComponent<AudioSource> ();
		// Both clips last 0.5 s, so the second contact comes while the first still plays and is
		// ignored; after 0.6 s a third contact plays again.
		f.sounds = new[] { new AudioClip ("a", 0.5f), new AudioClip ("b", 0.5f) };
		g.SendMessage ("OnCollisionEnter", new Collision ());
		g.SendMessage ("OnCollisionEnter", new Collision ());
		Assert.Equal (1, a.playCount);
		Assert.Contains (a.clip, f.sounds);
		Engine.Run (0.6f);
		g.SendMessage ("OnCollisionEnter", new Collision ());
		Assert.Equal (2, a.playCount);
	}

	// Fire1 fires at the reFireTime pace, each shot costs a round and kicks, flashes, ejects, hurts; empty reloads, blocks switch and aim, refills; Selection holds fire; Fire3 aims; a win stops it.
	[Fact]
	public void Weapon ()
	{
		Scene ();
		var e = Make ("e", null, typeof (BoxCollider), typeof (EnemyController)).GetComponent<EnemyController> ();
		// The target stands 5 units ahead on +z; each hit takes 10 of its points.
		e.transform.position = new Vector3 (0, 0, 5);
		var g = Make ("gun", null, typeof (Animation), typeof (Animator), typeof (AudioSource), typeof (ParticleSystem), typeof (weaponselector), typeof (genericShooter));
		var s = g.GetComponent<genericShooter> ();
		var an = g.GetComponent<Animation> ();
		// The clips last ready 0.3 s, fire 0.1 s and reload 1 s; the reload length decides when
		// the ammo refills below.
		foreach (var c in new[] { s.readyAnim = new AnimationClip ("ready", 0.3f), s.fireAnim = new AnimationClip ("fire", 0.1f), s.reloadAnim = new AnimationClip ("reload", 1f) })
			an.AddClip (c, c.name);
		s.myAudioSource = s.fireAudioSource = g.GetComponent<AudioSource> ();
		s.rayfirer = Make ("ray", null, typeof (raycastfire)).transform;
		s.player = s.weaponAnimator = s.muzzle = s.shellPos = g.transform;
		s.clipShell = Make ("clip", g.transform).transform;
		(s.recoilCamera = pc.mycamera).gameObject.AddComponent<camerarotate> ();
		s.shell = Engine.MakePrefab (Make ("shell", null, typeof (Rigidbody)));
		s.damage = 10;
		s.maxammo = 3;
		s.speed = 1;
		s.aimposition = Vector3.forward;
		Engine.HoldButton ("Fire1", true);
		Engine.Frame ();
		// The camera faces +x before the first shot; afterwards its forward has also gained an
		// upward part from the kick.
		pc.mycamera.rotation = Quaternion.Euler (0, 90, 0);
		// By 0.48 s one shot has landed: ammo 2, enemy at 90, one muzzle particle and an ejected
		// shell given a force.
		Engine.Run (0.48f);
		Assert.Equal ("2", hud.ammoLabel.text);
		Assert.Equal (90, e.hitPoint);
		Assert.Equal (1, g.GetComponent<ParticleSystem> ().emitted);
		Assert.True (pc.mycamera.forward.y > 0 && pc.mycamera.forward.x > 0.9f);
		Assert.NotEqual (Vector3.zero, Engine.Find ("shell(Clone)").GetComponent<Rigidbody> ().relativeForce);
		// Another 0.6 s fires the last two rounds: enemy at 70, and the empty clip reloads while
		// switching is barred.
		Engine.Run (0.6f);
		Assert.Equal ("reload", hud.ammoLabel.text);
		Assert.Equal (70, e.hitPoint);
		Assert.Equal ("reload", an.playing.name);
		Assert.False (g.GetComponent<weaponselector> ().canswitch);
		// Selection mode holds fire, and Fire3 asks to aim; during the reload the gun stays at
		// rest.
		hudController.changeCursorMode (cursorMode.Selection);
		Engine.HoldButton ("Fire3", true);
		Engine.Run (0.5f);
		Assert.Equal (Vector3.zero, g.transform.localPosition);
		// After the 1 s reload the clip is full and switching is allowed. No round was fired in
		// Selection mode, and the gun has moved towards aimposition.
		Engine.Run (0.6f);
		Assert.Equal ("3", hud.ammoLabel.text);
		Assert.True (g.GetComponent<weaponselector> ().canswitch);
		Assert.Equal (70, e.hitPoint);
		Assert.True (g.transform.localPosition.z > 0);
		// After a win, neither the crosshair cursor with Fire1 held nor releasing Fire3 changes
		// anything: the gun stays put and the enemy keeps 70.
		gm.isWin = true;
		hudController.changeCursorMode (cursorMode.CrossHair);
		Vector3 aimed = g.transform.localPosition;
		Engine.HoldButton ("Fire3", false);
		Engine.Run (0.5f);
		Assert.Equal (aimed, g.transform.localPosition);
		Assert.Equal (70, e.hitPoint);
	}
}
