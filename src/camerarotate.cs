using UnityEngine;

/// <summary>
/// Kicks the camera up by each shot's recoil and eases it back.
/// </summary>
public class camerarotate : MonoBehaviour
{
	public float returnSpeed = 10f;

	float recoil;

	// Turns by the change only, so whatever else aims the camera keeps its aim.
	void dorecoil (float amount)
	{
		recoil += amount;
		transform.localRotation *= Quaternion.Euler (-amount, 0f, 0f);
	}

	void Update ()
	{
		float back = recoil - Mathf.Lerp (recoil, 0f, returnSpeed * Time.deltaTime);
		recoil -= back;
		transform.localRotation *= Quaternion.Euler (back, 0f, 0f);
	}
}
