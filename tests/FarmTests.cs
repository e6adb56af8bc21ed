/*
 * Tests the farm side: the shepherd mission cycle through DialogWindow and the save, item dragging
 * on a touch background, waypoint routing and two small sprite helpers. Objects are made with
 * Make, often under an inactive root so references are set before components wake. Engine frames
 * are then advanced, or the touch and visibility messages are sent by hand. The mission test reads
 * P6Save.instance and GameServer.playerStats, which change as missions complete and rewards are
 * closed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WaypointSystem;
using Xunit;
using ZallaDexLogin;

public class FarmTests : SceneTest
{
	// Generate honours the buildings and announces; a band counts only its own items; closing the reward pays the finished mission, whatever the new one counted meanwhile.
	[Fact]
	public void MissionsAnnounceCountCompleteAndPay ()
	{
		var root = new GameObject ("ui");
		root.SetActive (false);
		var w = Make ("dialog", root.transform, typeof (DialogWindow), typeof (UILabel)).GetComponent<DialogWindow> ();
		w.label = w.GetComponent<UILabel> ();
		w.window = Make ("window", null);
		root.SetActive (true);
		// Any dialogs still queued are closed first, so the label shows only what this test
		// triggers.
		while (w.window.activeSelf)
			DialogWindow.Close (false);
		// Generate picks a mission and announces it; confirming the announcement shows its goal,
		// here 20 of any product.
		P6Save.instance.currentMission = ShepherdMission.Generate ();
		Assert.Equal ("New product mission!", w.label.text);
		DialogWindow.Close (true);
		Assert.Equal ("Your mission: Sell 20 products", w.label.text);
		Assert.Equal ("20", ShepherdMission.ProgressTotal);
		var seen = new HashSet<ShepherdMissionEnum> ();
		// With no buildings, 200 draws reach at most sellAny20. Once a BD06 building exists
		// sellWool10 becomes possible, and the 400 draws together must cover 11 different
		// missions.
		for (int i = 0; i < 400; i++) {
			if (i == 200) {
				Assert.Equal (ShepherdMissionEnum.sellAny20, seen.Max ());
				GameServer.BuildList = new[] { new Building ("BD06") };
			}
			seen.Add (ShepherdMission.Generate ());
		}
		Assert.Equal (ShepherdMissionEnum.sellWool10, seen.Max ());
		Assert.Equal (11, seen.Count);
		while (w.window.activeSelf)
			DialogWindow.Close (false);
		GameServer.BuildList = new Building[0];
		P6Save.instance.currentMission = ShepherdMissionEnum.sellWool10;
		// Under sellWool10 only W001a sales count; coins, growing, evolving, breeding and P101
		// sales are ignored, so nine W001a give progress 9 with no dialog.
		ShepherdMission.AddCoinEarned (5000);
		ShepherdMission.AddGrow ();
		ShepherdMission.AddEvolve ();
		ShepherdMission.AddBreed ();
		ShepherdMission.AddProductSold ("P101", 10);
		ShepherdMission.AddProductSold ("W001a", 9);
		Assert.Equal (9, (int)P6Save.instance.missionProgress);
		Assert.False (w.window.activeSelf);
		// The tenth completes it: the dialog opens, progress resets, and a new mission without
		// building requirements is already chosen.
		ShepherdMission.AddProductSold ("W001a", 1);
		Assert.Equal ("Mission complete!", w.label.text);
		Assert.True (w.window.activeSelf);
		Assert.Equal (0, (int)P6Save.instance.missionProgress);
		Assert.InRange (P6Save.instance.currentMission, ShepherdMissionEnum.coin1k, ShepherdMissionEnum.sellAny20);
		// These calls count towards the new mission, yet the reward shown is the finished one's 30
		// xp and 300 coins, credited only when its dialog closes.
		ShepherdMission.AddCoinEarned (1);
		ShepherdMission.AddGrow ();
		ShepherdMission.AddEvolve ();
		ShepherdMission.AddProductSold ("P101", 1);
		DialogWindow.Close (true);
		Assert.Equal ("Reward: 30 xp and 300 coins", w.label.text);
		Assert.Equal (0, (int)P6Save.instance.coin);
		DialogWindow.Close (false);
		Assert.StartsWith ("New ", w.label.text);
		Assert.Equal (300, (int)P6Save.instance.coin);
		Assert.Equal (300, GameServer.playerStats ["coin"].AsInt);
		Assert.Equal (30, GameServer.playerStats ["xp"].AsInt);
		// With no mission the total reads 0.
		P6Save.instance.currentMission = ShepherdMissionEnum.none;
		Assert.Equal ("0", ShepherdMission.ProgressTotal);
	}

	// A dragged item follows the touch at MaxSpeed on the top layer, lands clear of a non-stackable item back on the layer InitLayer set, and
	// a drop outside the area calls its listener once, on the next Update.
	[Fact]
	public void DraggedItemFollowsTouchAndLandsOnAllowedSpot ()
	{
		var root = new GameObject ("root");
		root.SetActive (false);
		var bg = Make ("bg", root.transform, typeof (BoxCollider), typeof (TouchBackground)).GetComponent<TouchBackground> ();
		bg.GetComponent<BoxCollider> ().size = new Vector3 (10, 6, 1);
		bg.touchCamera = Make ("cam", null, typeof (Camera)).GetComponent<Camera> ();
		bg.topLayer = 7;
		var items = new Draggable[2];
		for (int i = 0; i < 2; i++) {
			items [i] = Make ("item" + i, root.transform, typeof (BoxCollider), typeof (SpriteRenderer), typeof (Draggable)).GetComponent<Draggable> ();
			items [i].collider = items [i].GetComponent<BoxCollider> ();
			items [i].sprites = new[] { items [i].GetComponent<SpriteRenderer> () };
			items [i].sprites [0].sortingLayerName = "s1";
			items [i].MaxSpeed = 2;
		}
		items [0].NonStackable = true;
		// Item 0's box spans x 1.2 to 2.8 (centre 1.5 + 0.5, half width 0.8), and nothing may be
		// stacked on it.
		items [0].GetComponent<BoxCollider> ().size = new Vector3 (1.6f, 1.6f, 1);
		items [0].GetComponent<BoxCollider> ().center = new Vector3 (0.5f, 0, 0);
		items [0].transform.position = new Vector3 (1.5f, 0, 0);
		Draggable d = items [1];
		d.transform.position = new Vector3 (-2, 0, 5);
		root.SetActive (true);
		// InitLayer(2) sets the resting layer, which the s2 name after release shows.
		d.InitLayer (2);
		Engine.Frame ();
		d.SendMessage ("OnPress", true);
		Assert.Equal (7, d.sprites [0].sortingLayerID);
		// At MaxSpeed 2 the item covers 2 units a second towards the touch: from x=-2 to 0 after
		// one second, keeping z=5.
		Engine.Touch (new Vector3 (520, 300, 0));
		d.SendMessage ("OnDrag", new Vector2 ());
		Engine.Run (1);
		Assert.True (d.transform.position == new Vector3 (0, 0, 5));
		Engine.Run (1);
		// Released over item 0, it lands at x=3.5, clear of that box, back on s2.
		d.SendMessage ("OnPress", false);
		Assert.True (d.transform.position == new Vector3 (3.5f, 0, 5));
		Assert.Equal ("s2", d.sprites [0].sortingLayerName);
		int calls = 0;
		d.AddListener (() => calls++);
		// The background spans x -5 to 5, so x=6 is outside it. The listener is not called on
		// release but once in the frames after, and the item ends between 4 and 5.
		d.transform.position = new Vector3 (6, 0, 5);
		d.SendMessage ("OnPress", true);
		d.SendMessage ("OnPress", false);
		Assert.Equal (0, calls);
		Engine.Frame ();
		Engine.Frame ();
		Assert.Equal (1, calls);
		Assert.InRange (d.transform.position.x, 4, 5);
	}

	// The agent starts at the nearest waypoint, stops when sent mid-walk where no route leads, takes the shorter of two routes, turns to the goal and stops.
	[Fact]
	public void WaypointAgentWalksShortestRouteAndStops ()
	{
		WaypointController.Release ();
		var pos = new[] { new Vector3 (0, 0, 0), new Vector3 (0, 0, 2), new Vector3 (4, 0, 4), new Vector3 (-6, 0, 0), new Vector3 (2, 0, 4), new Vector3 (9, 0, 9) };
		var w = new Waypoint[6];
		for (int i = 0; i < 6; i++) {
			w [i] = Make ("w" + i, null, typeof (Waypoint)).GetComponent<Waypoint> ();
			w [i].transform.position = pos [i];
		}
		// There are two routes from w0 to w2: via w3 it is 6 + 10.77 = 16.77, and via w1 and w4 it
		// is 2 + 2.83 + 2 = 6.83, so the agent must pass w1. No list reaches w5.
		w [0].neighbor.AddRange (new[] { w [3], w [1] });
		w [1].neighbor.AddRange (new[] { w [0], w [4] });
		w [3].neighbor.AddRange (new[] { w [0], w [2] });
		w [4].neighbor.AddRange (new[] { w [1], w [2] });
		w [2].transform.rotation = Quaternion.Euler (0, 90, 0);
		var agent = Make ("agent", null, typeof (WaypointAgent)).GetComponent<WaypointAgent> ();
		// At (0.5,0,0.5) the agent is 0.71 from w0 and 1.58 from w1, so w0 is its start.
		agent.transform.position = new Vector3 (0.5f, 0, 0.5f);
		Engine.Frame ();
		Assert.Same (w [0], agent.currentWaypoint);
		agent.SetPath ("w2");
		Engine.Run (0.2f);
		Vector3 stop = agent.transform.position;
		// Asking mid-walk for an unreachable w5 stops it where it was.
		agent.SetPath ("w5");
		Engine.Run (1);
		Assert.False (agent.IsMoving);
		Assert.True (agent.transform.position == stop);
		agent.SetPath ("w2");
		bool viaB = false;
		// Capped at 1000 frames so a never-stopping agent fails rather than hangs.
		for (int i = 0; i < 1000 && agent.IsMoving; i++) {
			Engine.Frame ();
			viaB |= Vector3.Distance (agent.transform.position, pos [1]) < 0.3f;
		}
		Assert.True (viaB);
		Assert.False (agent.IsMoving);
		Assert.True (Vector3.Distance (agent.transform.position, pos [2]) <= 0.2f);
		// At the goal it takes w2's yaw of 90 degrees to within 1 degree.
		Assert.True (Quaternion.Angle (agent.transform.rotation, w [2].transform.rotation) <= 1);
	}

	// DoorStopper's stop follows visibility; testSortID logs its sprite's sorting layer id on Start.
	[Fact]
	public void DoorStopperFollowsVisibilityAndSortIdLogs ()
	{
		var go = Make ("door", null, typeof (DoorStopper), typeof (SpriteRenderer), typeof (testSortID));
		go.GetComponent<SpriteRenderer> ().sortingLayerName = "door";
		var door = go.GetComponent<DoorStopper> ();
		go.SendMessage ("OnBecameVisible");
		Assert.True (door.stop);
		go.SendMessage ("OnBecameInvisible");
		Assert.False (door.stop);
		Engine.Frame ();
		// Only after a frame has run Start does the sorting layer id appear in the log.
		Assert.Equal (go.GetComponent<SpriteRenderer> ().sortingLayerID.ToString (), Debug.logs.Last ());
	}
}
