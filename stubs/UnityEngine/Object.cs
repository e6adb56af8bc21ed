// Stand-in for UnityEngine.Object (Unity engine): names, Instantiate, Destroy and Unity's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool an = ReferenceEquals (a, null) || a.destroyed, bn = ReferenceEquals (b, null) || b.destroyed;
			if (an || bn)
				return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public override bool Equals (object o)
		{
			return o is Object ? this == (Object)o : (o == null && destroyed);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static Object Instantiate (Object original)
		{
			return Clone (original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Clone (original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Instantiate ((Object)original);
		}

		/// <summary>Copies the object original is or belongs to, and returns the copy of original.</summary>
		static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (go, null, map);
			copy.name = go.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			Engine.Activate (copy);
			return map [original];
		}

		static GameObject CopyTree (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			go.active = original.activeSelf;
			Transform t = go.transform, o = original.transform;
			t.parentTransform = parent;
			if (parent != null)
				parent.children.Add (t);
			t.localPosition = o.localPosition;
			t.localRotation = o.localRotation;
			t.localScale = o.localScale;
			map [original] = go;
			map [o] = t;
			foreach (Component c in original.components) {
				if (c is Transform)
					continue;
				var n = (Component)Activator.CreateInstance (c.GetType ());
				n.gameObject = go;
				go.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in o.children)
				CopyTree (child.gameObject, t, map);
			return go;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType (); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool stub = type.Assembly == typeof(Object).Assembly;
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom (f.FieldType) || !(stub || f.IsPublic || f.IsDefined (typeof(SerializeField))))
						continue;
					f.SetValue (to, CopyValue (f.GetValue (from), map));
				}
			}
			(to as Behaviour)?.CopyEnabled ((Behaviour)from);
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals (o, null))
				return map.TryGetValue (o, out Object mapped) ? mapped : o;
			if (value is Array array) {
				Array copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue (CopyValue (array.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list)
					copy.Add (CopyValue (item, map));
				return copy;
			}
			// Any other value, such as an instance of a plain class, ends up shared by the
			// original and the copy. Unity instead gives the copy its own instance of a
			// serializable class.
			return value;
		}

		public static void Destroy (Object obj)
		{
			if (!ReferenceEquals (obj, null))
				Engine.destroyQueue.Add (obj);
		}

		/// <summary>The live components of type T on the active objects of the scene.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			var found = new List<T> ();
			foreach (GameObject go in Engine.scene)
				if (go.activeInHierarchy)
					found.AddRange (go.GetComponents<T> ());
			return found.ToArray ();
		}

		/// <summary>
		/// Does nothing here, whereas in Unity it keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj)
		{
		}

		public override string ToString ()
		{
			// Gives only the name here, unlike Unity, which adds the type in brackets after it.
			return name;
		}
	}
}
