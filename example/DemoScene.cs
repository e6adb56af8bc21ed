/*
 * Builds a playable scene in code and then drives it with simulated input. Build puts the HUD,
 * result panel, GameMain and player rig under one root, then reactivates the root. It uses
 * BuildPlayer and Room as helpers, and Make, Add and Box to create child objects. The public
 * fields keep the objects a caller reads after a run. Play holds Fire1, aims the head at the
 * nearest living enemy every 0.02 s step, and stops when the result panel turns active or the time
 * runs out.
 */
using UnityEngine;

/// <summary>
/// Does the editor's part: builds in code the objects a scene of the game would hold, with their fields set
/// as an editor would set them. No game logic lives here.
/// </summary>
public class DemoScene
{
	/// <summary>
	/// Program prints winLabel, zombieNums and ammoLabel after a run, while Play watches
	/// resultPanel and turns head.
	/// </summary>
	public GameObject root, resultPanel;
	public Transform head;
	public UILabel winLabel, zombieNums, ammoLabel;
	public playercontroller player;

	/// <summary>
	/// Builds the scene under an inactive root and wakes it, as loading a scene would.
	/// </summary>
	public static DemoScene Build (int roomsPerRun = 3)
	{
		var s = new DemoScene ();
		s.root = new GameObject ("Scene");
		// The root stays inactive while every component below it is added, and it is activated
		// only after BuildPlayer.
		s.root.SetActive (false);
		Transform r = s.root.transform;

		Add<P6Init> ("P6Init", r).gameMenu = Make ("GameMenu", r);

		hudController hud = Add<hudController> ("HUD", r);
		hud.hpBar = Add<UIProgressBar> ("HPBar", hud.transform);
		// The same label is stored on the HUD and on the scene, so the scene field shows whatever
		// hudController last wrote.
		s.ammoLabel = hud.ammoLabel = Add<UILabel> ("Ammo", hud.transform);
		hud.radarArrow = Make ("Radar", hud.transform).transform;
		P6ResultUI result = Add<P6ResultUI> ("Result", hud.transform);
		// The result panel is the P6ResultUI object itself, and hudController.showResult activates
		// it.
		s.resultPanel = hud.resultPanel = result.gameObject;
		s.winLabel = result.winLabel = Add<UILabel> ("Win", result.transform);
		s.zombieNums = result.zombieNums = Add<UILabel> ("Kills", result.transform);
		result.item = Add<selectableItem> ("Again", result.transform);
		s.resultPanel.SetActive (false);

		GameMain main = Add<GameMain> ("GameMain", r);
		// With the default of 3, connectRoom marks a room as the goal when rooms.Count is 2 before
		// it is added, so the third room is the goal.
		main.roomsPerRun = roomsPerRun;
		main.doorObj = Engine.MakePrefab (Add<DoorComponent> ("Door", null).gameObject);
		// This child renderer gives DoorComponent.setMaterial something to paint with the room's
		// wall material.
		Add<Renderer> ("Frame", main.doorObj.transform);
		// connectRoom picks one of these at random for every room, so a run can mix both layouts
		// in any order.
		main.roomPrefabs = new[] { Room ("Hall", false), Room ("Corridor", true) };

		s.BuildPlayer (r);
		s.root.SetActive (true);
		return s;
	}

	void BuildPlayer (Transform r)
	{
		Transform rig = Make ("PlayerRig", r).transform;
		player = Add<playercontroller> ("Player", rig);
		player.tag = "Player";
		player.gameObject.layer = 8;
		// The player is raised 1, so its 2-high collider, centred on it, spans from the rig's
		// floor to 2 above it.
		player.transform.localPosition = new Vector3 (0, 1, 0);
		player.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 2f, 0.6f);
		player.gameObject.AddComponent<weaponselector> ();
		player.myAudioSource = player.gameObject.AddComponent<AudioSource> ();
		player.playermesh = Add<Animator> ("Body", player.transform).transform;

		CameraShake shake = Add<CameraShake> ("CameraRig", player.transform);
		// One Camera object serves as CameraShake's headTrans, the player's camera, and the
		// transform that Play turns.
		head = shake.headTrans = player.mycamera = Add<Camera> ("Head", shake.transform).transform;
		// The head sits 1.6 above the rig: the player's 1 plus 0.6.
		head.localPosition = new Vector3 (0, 0.6f, 0);
		// Recoil sits between the head and the gun, so camerarotate's kick turns the gun on top of
		// Play's aim.
		camerarotate recoil = Add<camerarotate> ("Recoil", head);

		genericShooter gun = Add<genericShooter> ("Gun", recoil.transform);
		// The gun starts 0.2 right of and 0.2 below the head, and aimposition moves it onto the
		// centre line.
		gun.normalposition = gun.transform.localPosition = new Vector3 (0.2f, -0.2f, 0.4f);
		gun.aimposition = new Vector3 (0, -0.1f, 0.4f);
		gun.speed = 2f;
		gun.player = player.transform;
		gun.recoilCamera = recoil.transform;
		gun.weaponAnimator = player.weaponRoot = gun.transform;
		gun.gameObject.AddComponent<Animator> ();
		Animation clips = gun.gameObject.AddComponent<Animation> ();
		// Each clip is added under its own name: fire 0.1 s, reload 1.5 s, ready 0.5 s, and the
		// sounds below have matching lengths.
		gun.fireAnim = Clip (clips, "fire", 0.1f);
		gun.reloadAnim = Clip (clips, "reload", 1.5f);
		gun.readyAnim = Clip (clips, "ready", 0.5f);
		gun.myAudioSource = gun.gameObject.AddComponent<AudioSource> ();
		gun.fireAudioSource = Add<AudioSource> ("FireAudio", gun.transform);
		gun.fireSound = new AudioClip ("shot", 0.3f);
		gun.reloadSound = new AudioClip ("reload", 1.5f);
		gun.readySound = new AudioClip ("ready", 0.5f);
		// The ray firer is a child of the head, not of the recoil object, so its rays follow
		// Play's aim but not the recoil kick.
		gun.rayfirer = Add<raycastfire> ("RayFirer", head).transform;
		gun.muzzle = Make ("Muzzle", gun.transform).transform;
		Add<ParticleSystem> ("Flash", gun.muzzle);
		// The shell and the door are built with no parent, so they are created outside the scene
		// root.
		gun.shell = Engine.MakePrefab (Add<Rigidbody> ("Shell", null).gameObject);
		gun.shellPos = gun.transform;
		gun.clipShell = Make ("Magazine", gun.transform).transform;
	}

	/// <summary>
	/// A 10 by 10 room: its four walls are the candidate slots (each slot's forward points up and its up
	/// out of the room), an event point with a zombie, and, with an inner wall, waypoints around it.
	/// </summary>
	static GameObject Room (string name, bool innerWall)
	{
		MapComponent map = Add<MapComponent> (name, null);
		Engine.MakePrefab (map.gameObject);
		map.bgm = name + "Music";
		map.wallMaterial = new Material (name + "Wall");
		foreach (Vector3 normal in new[] { Vector3.forward, Vector3.right, -Vector3.forward, -Vector3.right }) {
			GameObject slot = Box ("Wall", map.transform, normal * 5f, new Vector3 (10f, 0.2f, 3f), new Vector3 (0, 0, 1.5f));
			// After this rotation, the slot's 10 runs along the wall, its 0.2 thickness points out
			// of the room, and its 3 becomes height with the centre lifted 1.5.
			slot.transform.rotation = Quaternion.LookRotation (Vector3.up, normal);
			map.candidates.Add (slot);
		}
		EventBlock block = Add<EventBlock> ("Event", map.transform);
		block.tag = "event";
		// In the inner-wall room the point moves to 3 forward, past the wall at z 0.5.
		block.transform.localPosition = new Vector3 (0, 1, innerWall ? 3f : 2f);
		ZombieController zombie = Add<ZombieController> ("Zombie", block.transform);
		zombie.gameObject.layer = 9;
		// The zombie is placed in world space 1.5 past the point at floor height, facing back
		// toward the room's centre.
		zombie.transform.position = block.transform.position + new Vector3 (0, -1, 1.5f);
		zombie.transform.rotation = Quaternion.LookRotation (-Vector3.forward);
		zombie.gameObject.AddComponent<Animator> ();
		BoxCollider body = zombie.gameObject.AddComponent<BoxCollider> ();
		// The collider is lifted 1, so the 2-high box spans from the zombie's feet to 2 above
		// them.
		body.center = new Vector3 (0, 1, 0);
		body.size = new Vector3 (0.6f, 2f, 0.6f);
		// While this zombie is not Dead, EventBlock.cleared stays false, which holds GameMain at
		// this event point.
		block.enemies.Add (zombie);
		if (innerWall) {
			Box ("InnerWall", map.transform, new Vector3 (0, 0, 0.5f), new Vector3 (4f, 3f, 0.2f), new Vector3 (0, 1.5f, 0));
			// The inner wall spans x from -2 to 2, so these four points at x ±3, in front of and
			// behind it at z -1 and 2, lead around it.
			foreach (float x in new[] { -3f, 3f })
				foreach (float z in new[] { -1f, 2f }) {
					GameObject point = Box ("WayPoint", map.transform, new Vector3 (x, 2, z), new Vector3 (0.2f, 0.2f, 0.2f), Vector3.zero);
					point.tag = "waypoint";
					point.layer = 2;
					point.AddComponent<WayPoint> ();
				}
		}
		return map.gameObject;
	}

	static GameObject Box (string name, Transform parent, Vector3 position, Vector3 size, Vector3 center)
	{
		BoxCollider box = Add<BoxCollider> (name, parent);
		box.transform.localPosition = position;
		box.size = size;
		box.center = center;
		return box.gameObject;
	}

	static AnimationClip Clip (Animation animation, string name, float length)
	{
		var clip = new AnimationClip (name, length);
		animation.AddClip (clip, name);
		return clip;
	}

	/// <summary>
	/// Local position and rotation are zeroed after parenting, so each child starts at its parent's
	/// origin; a null parent leaves the object at the top level.
	/// </summary>
	static GameObject Make (string name, Transform parent)
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// Every component made here sits alone on a new object named by name.
	/// </summary>
	static T Add<T> (string name, Transform parent) where T : Component, new()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Plays as a player would: Fire1 held and the head turned toward the nearest living enemy, until the
	/// result shows or the time runs out.
	/// </summary>
	public bool Play (float seconds)
	{
		Engine.HoldButton ("Fire1", true);
		// The loop runs in 0.02 s steps, so 180 s is about 9000 frames, and it ends on the first
		// step that finds the panel active.
		for (float t = 0; t < seconds && !resultPanel.activeSelf; t += 0.02f) {
			EnemyController target = null;
			// Every enemy is scanned on each step; if none is alive, the head keeps its last
			// rotation.
			foreach (EnemyController enemy in Object.FindObjectsOfType<EnemyController> ())
				if (enemy.state != enemyState.Dead && (target == null || Vector3.Distance (enemy.transform.position, head.position) < Vector3.Distance (target.transform.position, head.position)))
					target = enemy;
			if (target != null)
				head.rotation = Quaternion.LookRotation (target.transform.position + new Vector3 (0, 1, 0) - head.position);
			Engine.Frame (0.02f);
		}
		Engine.HoldButton ("Fire1", false);
		return resultPanel.activeSelf;
	}
}
