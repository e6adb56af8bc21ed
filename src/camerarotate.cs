using UnityEngine;

/// <summary>
/// Kicks the camera up by each shot's recoil and eases it back.
/// </summary>
public class camerarotate : MonoBehaviour
{
	public float returnSpeed = 10f;

	float recoil;

	Quaternion baseRotation;

	void Start ()
	{
		baseRotation = transform.localRotation;
	}

	void dorecoil (float amount)
	{
		recoil += amount;
		transform.localRotation = baseRotation * Quaternion.Euler (-recoil, 0f, 0f);
	}

	void Update ()
	{
		recoil = Mathf.Lerp (recoil, 0f, returnSpeed * Time.deltaTime);
		transform.localRotation = baseRotation * Quaternion.Euler (-recoil, 0f, 0f);
	}
}
