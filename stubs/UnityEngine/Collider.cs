// Stand-in for UnityEngine.Collider, BoxCollider and Collision (Unity engine). Collisions are not
// simulated: the host sends OnCollisionEnter itself.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Slab test in the box's own space; the distance is measured in the world.</summary>
		internal bool Intersect (Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = transform.InverseTransformPoint (ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint (ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (System.Math.Abs (ds [i]) < 1e-9f) {
					if (os [i] < -hs [i] || os [i] > hs [i])
						return false;
					continue;
				}
				float t1 = (-hs [i] - os [i]) / ds [i], t2 = (hs [i] - os [i]) / ds [i];
				near = System.Math.Max (near, System.Math.Min (t1, t2));
				far = System.Math.Min (far, System.Math.Max (t1, t2));
			}
			if (near > far || near < 0f)
				return false;
			distance = near;
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
