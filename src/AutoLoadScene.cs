/*
 * Waits delay seconds, additively loads the scene at index scene, then stays alive until delay2
 * seconds after the load began before destroying its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AutoLoadScene : MonoBehaviour
{
	public int scene;
	float endTime;
	public float delay = 1.5f;
	public float delay2 = 1.5f;

	void Start ()
	{
		StartCoroutine (load ());
	}

	IEnumerator load ()
	{
		yield return new WaitForSeconds (delay);

		// The deadline is fixed before loading, so a load slower than delay2 adds no extra wait.
		endTime = Time.time + delay2;

		AsyncOperation lvl = Application.LoadLevelAdditiveAsync (scene);

		yield return lvl;

		while (Time.time < endTime) {
			yield return null;
		}

		Destroy (gameObject);
	}
}
