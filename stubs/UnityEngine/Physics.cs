// Stand-in for UnityEngine.Physics (Unity engine): rays against the enabled BoxColliders of active objects.
namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		/// <summary>The nearest box within maxDistance along the ray whose layer is in layerMask.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (GameObject go in Engine.scene.ToArray ()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				// Only BoxColliders are tested, so objects with other collider types are never
				// hit, unlike Unity, which casts against every collider type.
				foreach (Component c in go.components) {
					var box = c as BoxCollider;
					float distance;
					if (box == null || !box.enabled || box.destroyed || !box.Intersect (ray, out distance))
						continue;
					if (distance <= maxDistance && (!found || distance < hitInfo.distance)) {
						found = true;
						hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.origin + ray.direction * distance };
					}
				}
			}
			return found;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance, layerMask);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask (int value)
		{
			return new LayerMask { value = value };
		}
	}
}
