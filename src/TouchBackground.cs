using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The one area of the scene that items may lie on (its BoxCollider, in x and y), the touch on it, and the
/// non-stackable items lying there.
/// </summary>
public class TouchBackground : MonoBehaviour
{
	static TouchBackground instance;

	static List<Draggable> nonStackables = new List<Draggable> ();

	public Camera touchCamera;

	public int topLayer;

	BoxCollider area;

	void Awake ()
	{
		instance = this;
		area = GetComponent<BoxCollider> ();
	}

	public static int TopLayer {
		get { return instance.topLayer; }
	}

	public static void AddNonStackable (Draggable item)
	{
		nonStackables.Add (item);
	}

	public static void RemoveNonStackable (Draggable item)
	{
		nonStackables.Remove (item);
	}

	/// <summary>
	/// Where the touch is, in the world, at depth z.
	/// </summary>
	public static Vector3 WorldPoint (float z)
	{
		Vector3 p = instance.touchCamera.ScreenToWorldPoint (Input.mousePosition);
		return new Vector3 (p.x, p.y, z);
	}

	/// <summary>
	/// The nearest spot within radius of position, inside the area, where the item overlaps no other
	/// non-stackable item, tried in steps directions at each of steps distances; the item's own spot if
	/// there is none. A drop outside the area fires the item's OutOfBoundTrigger unless silent.
	/// </summary>
	public static Vector3 ClosestMovableNonStack (Draggable item, Vector3 position, float radius, int steps, bool silent)
	{
		checkBound (item, position, silent);
		if (inside (position) && isFree (item, position))
			return position;
		for (int ring = 1; ring <= steps; ring++) {
			for (int i = 0; i < steps; i++) {
				float angle = Mathf.PI * 2f * i / steps;
				Vector3 spot = position + new Vector3 (Mathf.Cos (angle), Mathf.Sin (angle), 0f) * (radius * ring / steps);
				if (inside (spot) && isFree (item, spot))
					return spot;
			}
		}
		return item.transform.position;
	}

	/// <summary>
	/// The nearest spot within radius of position inside the area; position itself if the area is farther.
	/// A drop outside the area fires the item's OutOfBoundTrigger unless silent.
	/// </summary>
	public static Vector3 ClosestMovableCanStack (Draggable item, Vector3 position, float radius, bool silent)
	{
		checkBound (item, position, silent);
		Vector3 spot = clamp (position);
		return Vector3.Distance (spot, position) <= radius ? spot : position;
	}

	static void checkBound (Draggable item, Vector3 position, bool silent)
	{
		if (!inside (position) && !silent)
			item.OutOfBoundTrigger ();
	}

	static bool inside (Vector3 position)
	{
		return clamp (position) == position;
	}

	static Vector3 clamp (Vector3 position)
	{
		BoxCollider box = instance.area;
		Vector3 local = box.transform.InverseTransformPoint (position) - box.center;
		local.x = Mathf.Clamp (local.x, -box.size.x / 2f, box.size.x / 2f);
		local.y = Mathf.Clamp (local.y, -box.size.y / 2f, box.size.y / 2f);
		Vector3 world = box.transform.TransformPoint (local + box.center);
		return new Vector3 (world.x, world.y, position.z);
	}

	/// <summary>
	/// No other non-stackable item's collider box overlaps the item's at the spot, in x and y.
	/// </summary>
	static bool isFree (Draggable item, Vector3 spot)
	{
		Vector3 size = footprint (item), at = centre (item) - item.transform.position + spot;
		foreach (Draggable other in nonStackables) {
			if (other == item)
				continue;
			Vector3 otherSize = footprint (other), d = centre (other) - at;
			if (Mathf.Abs (d.x) < (size.x + otherSize.x) / 2f && Mathf.Abs (d.y) < (size.y + otherSize.y) / 2f)
				return false;
		}
		return true;
	}

	static Vector3 centre (Draggable item)
	{
		BoxCollider box = item.collider as BoxCollider;
		return box == null ? item.transform.position : box.transform.TransformPoint (box.center);
	}

	static Vector3 footprint (Draggable item)
	{
		BoxCollider box = item.collider as BoxCollider;
		return box == null ? Vector3.zero : Vector3.Scale (box.size, box.transform.lossyScale);
	}
}
