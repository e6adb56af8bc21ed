// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy and the local and world pose.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
				Engine.Activate (gameObject);
			}
		}

		public Vector3 lossyScale { get { return parentTransform != null ? Vector3.Scale (parentTransform.lossyScale, localScale) : localScale; } }

		public Vector3 position {
			get { return parentTransform != null ? parentTransform.TransformPoint (localPosition) : localPosition; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint (value) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform != null ? Quaternion.Inverse (parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			// Iterates a copy of the children taken at the start, so children added or removed
			// during the loop are not seen. Unity instead walks the live children by index.
			return children.ToArray ().GetEnumerator ();
		}

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * Vector3.Scale (lossyScale, point);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 s = lossyScale, p = Quaternion.Inverse (rotation) * (point - position);
			return new Vector3 (p.x / s.x, p.y / s.y, p.z / s.z);
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection (Vector3 direction)
		{
			return Quaternion.Inverse (rotation) * direction;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
