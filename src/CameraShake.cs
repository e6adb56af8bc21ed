/*
 * Moves the camera's local transform for screen shakes through one static instance set in Start,
 * so the static helpers need a started CameraShake. Each helper launches a shakeIt coroutine that
 * offsets the camera from its stored rest position by a curve value centred on 0.5. Shakes running
 * in the same frame add their offsets together, tracked through setCurveTime. Separately, while
 * moving is on, Update carries the camera by how far headTrans moved since the previous frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraShake : MonoBehaviour
{

	public static CameraShake camShake;

	public Transform headTrans;

	public AnimationCurve shakeC = new AnimationCurve (new Keyframe (0f, 0.5f), new Keyframe (0.33f, 1), new Keyframe (0.66f, 0), new Keyframe (1f, 0.5f));

	public AnimationCurve equakeC = new AnimationCurve (new Keyframe (0f, 0.5f), new Keyframe (0.33f, 1), new Keyframe (0.66f, 0), new Keyframe (1f, 0.5f));

	public AnimationCurve damageC = new AnimationCurve (new Keyframe (0f, 0.5f), new Keyframe (0.33f, 1), new Keyframe (0.66f, 0), new Keyframe (1f, 0.5f));

	/// <summary>
	/// Frame number of the last shake step; a second step in the same frame adds to the position
	/// instead of resetting it.
	/// </summary>
	int setCurveTime;

	bool isMoving;

	Vector3 headOriPos;

	Vector3 oriPos;

	Quaternion oriRot;

	// Use this for initialization
	void Start ()
	{
		camShake = this;
		oriPos = transform.localPosition;
	}

	void Update ()
	{
		// Move the camera if in battle stage
		if (camShake.isMoving) {

			// headOriPos holds the previous frame's head position, so this adds only the head's
			// movement since then.
			transform.localPosition += headTrans.localPosition - camShake.headOriPos;
		}

		checkHeadPos ();
	}

	public void checkHeadPos ()
	{
		camShake.headOriPos = headTrans.localPosition;
	}

	public static void setMove (bool mov)
	{
		camShake.isMoving = mov;
	}

	public static void earthquake (float duration)
	{
		// Earthquakes shake vertically only and skip rotation.
		camShake.StartCoroutine (camShake.shakeIt (new Vector3 (0, 1, 0), Vector3.zero, duration, true));
	}

	public static void shake (Vector3 pos, Vector3 rot)
	{
		camShake.StartCoroutine (camShake.shakeIt (pos, rot, 0.6f));
	}

	public static void damageShake (float duration)
	{
		// Random horizontal kick of 0.8 to 1 and vertical of 0.4 to 0.7, each with a random sign;
		// Random.Range(0, 2) returns 0 or 1 because the int upper bound is exclusive.
		float x = Random.Range (0.8f, 1f);
		float y = Random.Range (0.4f, 0.7f);

		if (Random.Range (0, 2) == 0)
			x *= -1f;

		if (Random.Range (0, 2) == 0)
			y *= -1f;

		camShake.StartCoroutine (camShake.shakeIt (new Vector3 (x, y, 0), Vector3.zero, duration, false, true));
	}

	public IEnumerator shakeIt (Vector3 posForce, Vector3 rotForce, float duration, bool earthquake = false, bool damaged = false)
	{
		// Starts at one frame's delta, so the first step is not at curve time 0.
		float t = Time.deltaTime;

		while (t <= duration) {

			Vector3 tempPos = Vector3.zero;

			// Shake in different patterns
			if (earthquake) {

				// During the first and last 0.25 s the curve is sampled over a whole second; in
				// between a half-second window loops for faster wobble. Subtracting 0.5 centres
				// the curve's 0 to 1 range on zero, and times 5 gives up to 2.5 times posForce
				// either way.
				if (t < 0.25f || duration - t < 0.25f)
					tempPos = posForce * (equakeC.Evaluate (t % 1f) - 0.5f) * 5f;
				else
					tempPos = posForce * (equakeC.Evaluate ((t - 0.25f) % 0.5f) - 0.5f) * 5f;
					
			} else if (damaged) {

				// t / duration runs from 0 to 1, so damage and plain shakes play their curve once
				// over the duration.
				tempPos = posForce * (damageC.Evaluate (t / duration) - 0.5f);
			} else
				tempPos = posForce * (shakeC.Evaluate (t / duration) - 0.5f);

			// If multiple shake called in the same time, sum the distance moved
			if (Time.frameCount == setCurveTime)
				transform.localPosition += tempPos;
			else
				transform.localPosition = oriPos + tempPos;

			if (!earthquake)
				transform.localRotation = Quaternion.Euler ((shakeC.Evaluate (t / duration) - 0.5f) * rotForce);

			setCurveTime = Time.frameCount;

			t += Time.deltaTime;

			yield return null;
		}

		// Restores the rest pose; with overlapping shakes, whichever finishes first resets the
		// camera.
		transform.localPosition = oriPos;
		transform.localRotation = Quaternion.Euler (0, 0, 0);
	}

	private void OnDestroy ()
	{
		camShake = null;
	}
}
