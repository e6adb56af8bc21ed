using UnityEngine;

public class DoorComponent : MonoBehaviour
{
	/// <summary>
	/// Gives every renderer of the door the room's wall material.
	/// </summary>
	public void setMaterial (Material mat)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer> ())
			r.material = mat;
	}
}
