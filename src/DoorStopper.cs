/*
 * Tracks whether any camera renders this object: stop is true while visible and false once it
 * leaves view.
 */
using UnityEngine;

public class DoorStopper : MonoBehaviour
{
	public bool stop;

	void OnBecameInvisible ()
	{
		stop = false;
	}

	void OnBecameVisible ()
	{
		stop = true;
	}
}
