// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, live, started;

		public GameObject gameObject { get { return go; } internal set { go = value; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> ()
		{
			return go.GetComponent<T> ();
		}

		public Component GetComponent (Type type)
		{
			return go.GetComponent (type);
		}

		public T GetComponentInParent<T> ()
		{
			return go.GetComponentInParent<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			return go.GetComponentsInChildren<T> (includeInactive);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage (methodName, value, options);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			go.SendMessage (methodName, null, options);
		}

		public void BroadcastMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.BroadcastMessage (methodName, value, options);
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options)
		{
			go.BroadcastMessage (methodName, null, options);
		}
	}
}
