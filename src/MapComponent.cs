/*
 * Sets up one generated map piece. init picks a random candidate wall as the hidden entrance and
 * replaces another with an instantiated door as the exit; one second later it sorts registered
 * event blocks into the eventPoints path, ending past the exit unless this is the goal. connect
 * then turns and moves the piece, using the hidden entrance as a temporary pivot parent, so that
 * entrance lines up with the previous piece's exit. Destroying the piece stops its music and
 * releases its registered enemies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapComponent : MonoBehaviour
{

	//Information
	public bool isRoom;

	public DoorComponent entrance;
	public DoorComponent exit;

	public List<DoorComponent> exits = new List<DoorComponent> ();

	//move secretly
	private GameObject tempEntrance;

	public Material wallMaterial;

	public List<GameObject> candidates = new List<GameObject> ();

	public List<EventBlock> events = new List<EventBlock> ();

	public List<GameObject> eventPoints = new List<GameObject> ();

	public List<Transform> wayPoints = new List<Transform> ();

	public List<GameObject> enemies = new List<GameObject> ();

	public MapComponent testMap;
	public DoorComponent testDoor;

	public string bgm;

	bool goal;

	public void init (bool noEntrance = false, bool isGoal = false)
	{
		// Entrance and exit are each removed from candidates, so they never pick the same wall;
		// two candidates are needed with an entrance, one without.
		int num = 0;

		if (!noEntrance) {

			num = Random.Range (0, candidates.Count);

			tempEntrance = candidates [num];

			candidates.RemoveAt (num);
		}

		num = Random.Range (0, candidates.Count);

		GameObject door = Instantiate (GameMain.Instance.doorObj) as GameObject;

		// The door takes the chosen wall's pose and parent, then the wall is destroyed.
		door.transform.position = candidates [num].transform.position;
		door.transform.rotation = candidates [num].transform.rotation;
		door.transform.parent = candidates [num].transform.parent;

		exit = door.GetComponent<DoorComponent> ();

		exit.setMaterial (wallMaterial);

		Destroy (candidates [num]);

		candidates.RemoveAt (num);

		goal = isGoal;

		StartCoroutine (reorderEventPoints ());
	}

	public void eventBlockRegister (EventBlock ev)
	{
		events.Add (ev);
	}

	public void waypointRegister (Transform trans)
	{
		wayPoints.Add (trans);
	}

	public void enemyRegister (GameObject enemy)
	{
		enemies.Add (enemy);
	}

	IEnumerator reorderEventPoints ()
	{
		// Sorting runs one second after init, so only event blocks registered by then go into
		// eventPoints.
		yield return new WaitForSeconds (1f);

		// Orders events by distance along the entrance to exit direction, farthest from the exit
		// first; without an entrance, by plain distance. Equal distances compare as 0.
		events.Sort (delegate(EventBlock A, EventBlock B) {

			float ExitDist1 = Vector3.Distance (exit.transform.position, A.transform.position);
			float ExitDist2 = Vector3.Distance (exit.transform.position, B.transform.position);
			if (tempEntrance != null) {
				Vector3 entranceToExit = exit.transform.position - tempEntrance.transform.position;

				// Distance times cosine of the angle is the projection onto the entrance-to-exit
				// line, e.g. 10 units at 60 degrees gives 5; larger projections sort first.
				float Angle1 = Vector3.Angle (exit.transform.position - A.transform.position, entranceToExit) * Mathf.Deg2Rad;
				float Angle2 = Vector3.Angle (exit.transform.position - B.transform.position, entranceToExit) * Mathf.Deg2Rad;

				return (ExitDist2 * Mathf.Cos (Angle2)).CompareTo (ExitDist1 * Mathf.Cos (Angle1));
			} else {
				return ExitDist2.CompareTo (ExitDist1);
			}
		});

		for (int i = 0; i < events.Count; i++) {
			eventPoints.Add (events [i].gameObject);
		}

		if (!goal) {
			// A last path point one unit along the exit door's local z.
			GameObject tempExit = new GameObject ();

			tempExit.transform.parent = exit.gameObject.transform;
			tempExit.transform.localPosition = new Vector3 (0f, 0f, 1f);
			eventPoints.Add (tempExit);
		}
	}

	[ContextMenu ("testConnect")]
	public void test ()
	{
		GameMain.Instance.connectRoom ();
	}

	public void connect (MapComponent previousRoom)
	{
		float angle = -1f;

		DoorComponent previous = previousRoom.exit;

		// The piece is parented under its hidden entrance so turning and moving the entrance
		// carries the whole piece.
		tempEntrance.transform.parent = transform.parent;
		transform.parent = tempEntrance.transform;

		// Faces the same way as the previous exit, then rolls about that axis so this entrance's
		// up points opposite the previous exit's up.
		tempEntrance.transform.forward = previous.transform.forward;

		Vector3 up1 = previous.transform.up;
		Vector3 up2 = tempEntrance.transform.up;

		angle = Vector3.Angle (up2, -1f * up1);

		tempEntrance.transform.RotateAround (tempEntrance.transform.position, tempEntrance.transform.forward, angle);

		// Horizontal directions from each door toward its own piece's centre; if within 90 degrees
		// the new piece is flipped 180 degrees about the door axis, putting the pieces on opposite
		// sides of the joint.
		Vector3 X1 = previousRoom.transform.position - previous.transform.position;

		X1 = new Vector3 (X1.x, 0f, X1.z);

		Vector3 X2 = transform.position - tempEntrance.transform.position;

		X2 = new Vector3 (X2.x, 0f, X2.z);

		angle = Vector3.Angle (X1, X2);

		if (angle < 90f)
			tempEntrance.transform.RotateAround (tempEntrance.transform.position, tempEntrance.transform.forward, 180);

		tempEntrance.transform.position = previous.transform.position;

		// Restores the original parent before the pivot entrance is destroyed.
		transform.parent = tempEntrance.transform.parent;

		Destroy (tempEntrance);

		playBGM ();
	}

	void playBGM ()
	{
		// Music plays at this piece's position only when a sound group name is set.
		if (bgm != string.Empty) {
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform (bgm, gameObject.transform, 1f);
		}
	}

	void stopBGM ()
	{
		if (bgm != string.Empty) {
			DarkTonic.MasterAudio.MasterAudio.StopSoundGroupOfTransform (gameObject.transform, bgm);
		}
	}

	private void Start ()
	{

	}

	private void Update ()
	{

	}

	private void OnDestroy ()
	{
		stopBGM ();

		foreach (GameObject enemy in enemies) {
			// Each registered enemy must carry an EnemyController.
			enemy.GetComponent<EnemyController> ().Release ();
		}
	}
}
