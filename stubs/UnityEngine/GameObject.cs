// Stand-in for UnityEngine.GameObject (Unity engine): components, activation and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool isPrefab;

		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			var t = new Transform ();
			t.gameObject = this;
			components.Add (t);
			Engine.scene.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				if (destroyed || !active)
					return false;
				Transform p = transform.parent;
				return p != null ? p.gameObject.activeInHierarchy : !isPrefab;
			}
		}

		public void SetActive (bool value)
		{
			active = value;
			Engine.Activate (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy)
				Engine.Sync (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default(T);
		}

		public T[] GetComponents<T> ()
		{
			var list = new List<T> ();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					list.Add (t);
			return list.ToArray ();
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			var list = new List<T> ();
			Collect (list, includeInactive);
			return list.ToArray ();
		}

		void Collect<T> (List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !isPrefab)
				return;
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					list.Add (t);
			foreach (Transform child in transform.children)
				child.gameObject.Collect (list, includeInactive);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				received |= Engine.Invoke (c, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		public void BroadcastMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
				return;
			// Nothing is ever required to receive the message here. Each object is messaged with
			// DontRequireReceiver, and options is only passed on to the children, so nothing is
			// logged when no component takes it. Unity, by contrast, logs an error for
			// RequireReceiver when nothing in the hierarchy receives the message.
			SendMessage (methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.BroadcastMessage (methodName, value, options);
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options)
		{
			BroadcastMessage (methodName, null, options);
		}
	}
}
