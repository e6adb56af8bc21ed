// Stand-ins for small Unity engine components: ParticleSystem, Rigidbody, Renderer, SpriteRenderer, Material
// and Camera. They keep what they are told; nothing is simulated or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public int emitted;

		public void Emit (int count)
		{
			emitted += count;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 relativeForce, relativeTorque;

		public void AddRelativeForce (float x, float y, float z)
		{
			relativeForce += new Vector3 (x, y, z);
		}

		public void AddRelativeTorque (float x, float y, float z)
		{
			relativeTorque += new Vector3 (x, y, z);
		}
	}

	public class Material : Object
	{
		public Material (string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		static readonly List<string> layers = new List<string> { "Default" };
		public int sortingLayerID;

		/// <summary>Each layer name gets one id, in the order the names are first used.</summary>
		public string sortingLayerName {
			get { return layers [sortingLayerID]; }
			set {
				if (!layers.Contains (value))
					layers.Add (value);
				sortingLayerID = layers.IndexOf (value);
			}
		}
	}

	/// <summary>An orthographic camera of pixelWidth by pixelHeight pixels.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unit = orthographicSize / (pixelHeight / 2f);
			return transform.position + transform.right * ((position.x - pixelWidth / 2f) * unit) + transform.up * ((position.y - pixelHeight / 2f) * unit) + transform.forward * position.z;
		}
	}
}
