using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The run's controller: builds the rooms door to door, sends the player from event point to event point,
/// and shows the result when the goal room is cleared or the player dies.
/// </summary>
public class GameMain : MonoBehaviour
{
	public static GameMain Instance;

	public GameObject doorObj;

	public GameObject[] roomPrefabs;

	// The last of these rooms is the goal.
	public int roomsPerRun = 3;

	// Within this horizontal distance of its event point the player counts as arrived.
	public float arriveDistance = 0.1f;

	public bool isWin;

	public int zombieKilled;

	public int roomPassed;

	public playercontroller currentPlayer;

	List<MapComponent> rooms = new List<MapComponent> ();

	MapComponent currentRoom;

	int eventIndex;

	GameObject currentEvent;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		startRun ();
	}

	void startRun ()
	{
		isWin = false;
		connectRoom ();
		StartCoroutine (sendWhenReady ());
	}

	public void setCurrentPlayer (playercontroller player)
	{
		currentPlayer = player;
	}

	/// <summary>
	/// Adds the next room of the run: the first one has no entrance, each later one is joined to the
	/// previous room's exit, which counts that room as passed.
	/// </summary>
	public void connectRoom ()
	{
		bool first = currentRoom == null;
		GameObject room = Instantiate (roomPrefabs [Random.Range (0, roomPrefabs.Length)]) as GameObject;
		MapComponent map = room.GetComponent<MapComponent> ();
		map.init (first, rooms.Count == roomsPerRun - 1);
		if (!first) {
			map.connect (currentRoom);
			roomPassed++;
		}
		rooms.Add (map);
		currentRoom = map;
		eventIndex = 0;
		currentEvent = null;
	}

	public List<Transform> getWayPoints ()
	{
		return currentRoom.wayPoints;
	}

	bool isGoalRoom {
		get { return rooms.Count == roomsPerRun; }
	}

	/// <summary>
	/// Sends the player to the next event point of the current room. Past a room's last point the run is
	/// won in the goal room, and otherwise goes on to the first point of a newly connected room. The
	/// player calls it with null to skip an event it has no route to.
	/// </summary>
	public void goNextEventPoint (GameObject clearedPoint)
	{
		if (eventIndex < currentRoom.eventPoints.Count) {
			currentEvent = currentRoom.eventPoints [eventIndex++];
			currentPlayer.setTargetPos (currentEvent.transform.position);
		} else if (isGoalRoom) {
			currentEvent = null;
			isWin = true;
			hudController.showResult ();
		} else {
			connectRoom ();
			StartCoroutine (sendWhenReady ());
		}
	}

	// A new room orders its event points a second after init.
	IEnumerator sendWhenReady ()
	{
		yield return new WaitForSeconds (1f);
		yield return null;
		goNextEventPoint (null);
	}

	void Update ()
	{
		if (currentEvent == null || currentPlayer == null || !currentPlayer.isAlive)
			return;
		Vector3 offset = currentEvent.transform.position - currentPlayer.transform.position;
		if (new Vector3 (offset.x, 0f, offset.z).magnitude > arriveDistance)
			return;
		EventBlock block = currentEvent.GetComponent<EventBlock> ();
		if (block != null && !block.cleared)
			return;
		goNextEventPoint (currentEvent);
	}

	/// <summary>
	/// Clears the rooms and the counters, restores the player, hides the result and starts a new run.
	/// </summary>
	public void reset ()
	{
		StopAllCoroutines ();
		foreach (MapComponent room in rooms)
			Destroy (room.gameObject);
		rooms.Clear ();
		currentRoom = null;
		zombieKilled = 0;
		roomPassed = 0;
		currentPlayer.reset ();
		hudController.hideResult ();
		startRun ();
	}
}
