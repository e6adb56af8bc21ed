using UnityEngine;
using Xunit;
using ZallaDexLogin;

public class RunTests : SceneTest
{
	// Rooms and the start: three rooms door to door, the player waits at an event while its zombie lives, the example plays to WIN.
	[Fact]
	public void RunBuildsRoomsAndEndsInWin ()
	{
		DemoScene s = DemoScene.Build ();
		Engine.Run (5f);
		Assert.True (Vector3.Distance (s.player.transform.position, Object.FindObjectsOfType<EventBlock> () [0].transform.position) < 0.1f);
		Assert.Equal (0, GameMain.Instance.roomPassed);
		Assert.True (s.Play (60f));
		Assert.Equal ("WIN", s.winLabel.text);
		Assert.Equal ("3", s.zombieNums.text);
		Assert.True (GameMain.Instance.isWin);
		Assert.Equal (2, GameMain.Instance.roomPassed);
		MapComponent[] rooms = Object.FindObjectsOfType<MapComponent> ();
		Assert.Equal (3, rooms.Length);
		for (int i = 1; i < 3; i++) {
			Transform door = rooms [i - 1].exit.transform;
			Assert.True (Vector3.Distance (door.position, (rooms [i - 1].transform.position + rooms [i].transform.position) / 2f) < 0.01f);
			Assert.Same (rooms [i - 1].wallMaterial, door.GetComponentsInChildren<Renderer> () [0].material);
		}
		Assert.True (Vector3.Distance (s.player.transform.position, rooms [2].eventPoints [0].transform.position) < 0.1f);
	}

	// Route: the player goes round the inner wall through waypoints; a walled-in target is skipped.
	[Fact]
	public void RouteGoesRoundWallOrSkipsEvent ()
	{
		DemoScene s = DemoScene.Build ();
		GameMain.Instance.roomPrefabs = new[] { GameMain.Instance.roomPrefabs [1] };
		float side = 0;
		for (int i = 0; i < 200; i++) {
			Engine.Frame ();
			side = System.Math.Max (side, Mathf.Abs (s.player.transform.position.x));
		}
		MapComponent room = Object.FindObjectsOfType<MapComponent> () [0];
		Assert.True (side > 2.5f);
		Assert.True (Vector3.Distance (s.player.transform.position, room.eventPoints [0].transform.position) < 0.1f);
		BoxCollider box = Make ("Box", null, typeof (BoxCollider)).GetComponent<BoxCollider> ();
		box.size = Vector3.one * 3f;
		box.transform.position = room.eventPoints [1].transform.position;
		room.events [0].enemies [0].onDamage (1000f);
		Engine.Run (1f);
		Assert.Contains ("can't find way, abort current event", Debug.logs);
		Assert.Equal (1, GameMain.Instance.roomPassed);
	}

	// Player health: a hit lowers the bar and shakes the camera, health returns after the delay, death sinks him and shows LOSE, reset restores him.
	[Fact]
	public void HitRecoverDieAndReset ()
	{
		DemoScene s = DemoScene.Build ();
		GameMain.Instance.enabled = false;
		Engine.Frame ();
		Transform cam = s.head.parent, rig = s.player.transform.parent;
		UIProgressBar bar = Engine.Find ("HPBar").GetComponent<UIProgressBar> ();
		s.player.SendMessage ("onDamage", 100f);
		Engine.Run (0.2f);
		Assert.NotEqual (Vector3.zero, cam.localPosition);
		Engine.Run (14.5f);
		Assert.Equal (Vector3.zero, cam.localPosition);
		Assert.Equal (0.9f, bar.value, 4);
		Engine.Run (5f);
		Assert.True (bar.value > 0.905f);
		s.player.SendMessage ("onDamage", 2000f);
		Engine.Run (1f);
		Assert.Equal (-1.2f, rig.position.y, 4);
		Assert.Equal ("LOSE", s.winLabel.text);
		Assert.False (s.player.GetComponent<Collider> ().enabled);
		GameMain.Instance.reset ();
		Assert.Equal (1f, bar.value);
		Assert.Equal (Vector3.zero, rig.position);
		Assert.True (s.player.GetComponent<Collider> ().enabled);
	}

	// Result screen: shows WIN and kills; a press reports the run, credits the coins and starts a new run from the start, not on the old route.
	[Fact]
	public void ResultReportsAndStartsNewRun ()
	{
		DemoScene s = DemoScene.Build ();
		Engine.Run (1.2f);
		GameMain g = GameMain.Instance;
		MapComponent first = Object.FindObjectsOfType<MapComponent> () [0];
		g.isWin = true;
		g.zombieKilled = 3;
		g.roomPassed = 2;
		hudController.showResult ();
		Assert.Equal ("WIN", s.winLabel.text);
		Assert.Equal ("3", s.zombieNums.text);
		s.resultPanel.SendMessage ("OnPress", false);
		Engine.Frame ();
		Assert.Equal ("{playerLvl:1,xp:0,coin:300,gem:10,roomPassed:2,zombieKilled:3}", GameServer.playerStats.ToString ().Replace ("\"", ""));
		Assert.Equal (300, (int)P6Save.instance.coin);
		Assert.False (s.resultPanel.activeSelf);
		Assert.Equal (0, g.zombieKilled + g.roomPassed);
		MapComponent[] rooms = Object.FindObjectsOfType<MapComponent> ();
		Assert.True (rooms.Length == 1 && rooms [0] != first);
		Engine.Run (0.5f);
		Assert.Equal (Vector3.zero, s.player.transform.parent.position);
	}

	// Camera: each shake moves the camera around its rest position and puts it back; moving follows the head; the tilt spring moves on a landing and settles.
	[Fact]
	public void CameraShakesFollowsAndTilts ()
	{
		Transform cam = Make ("Cam", null).transform, head = Make ("Head", cam).transform;
		Vector3 rest = Vector3.up * 10;
		cam.localPosition = rest;
		cam.gameObject.AddComponent<CameraShake> ().headTrans = head;
		Engine.Frame ();
		float turn = 0;
		foreach (System.Action shake in new System.Action[] { () => CameraShake.earthquake (1f), () => CameraShake.damageShake (0.6f), () => CameraShake.shake (Vector3.one, Vector3.one * 30f) }) {
			shake ();
			Engine.Run (0.2f);
			Assert.InRange (Vector3.Distance (rest, cam.localPosition), 0.001f, 3f);
			turn = System.Math.Max (turn, Quaternion.Angle (Quaternion.identity, cam.localRotation));
			Engine.Run (1f);
			Assert.Equal (rest, cam.localPosition);
		}
		Assert.True (turn > 10f);
		CameraShake.setMove (true);
		head.localPosition = Vector3.right;
		Engine.Run (0.1f);
		Assert.Equal (new Vector3 (1, 10, 0), cam.localPosition);
		Transform body = Make ("Body", null).transform, target = Make ("Target", body).transform;
		body.gameObject.AddComponent<cameraTilt> ().target = target;
		Engine.Frame ();
		body.position = -Vector3.up;
		Engine.Frame ();
		Assert.True (target.localPosition.y > 0.5f);
		Engine.Run (5f);
		Assert.Equal (Vector3.zero, target.localPosition);
	}
}
