// Host side of the Unity engine stand-in: the scene, the frame loop and engine messages. Tests and the
// example drive the game through it as Unity would: build objects, set fields, run frames, deliver input.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo> ();

		/// <summary>Runs one frame: Start for new scripts, FixedUpdate, Update, the coroutines started before this
		/// frame, then destroys.</summary>
		public static void Frame (float deltaTime = 0.02f)
		{
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (Behaviour b in Live ())
				if (!b.started && b.live) {
					b.started = true;
					Invoke (b, "Start", null, false);
				}
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in Live ())
					if (b.started && b.live)
						Invoke (b, message, null, false);
			foreach (Coroutine co in coroutines.ToArray ())
				if (!co.done && co.startFrame != Time.frameCount && co.Ready ())
					co.Step ();
			coroutines.RemoveAll (co => co.done);
			FlushDestroyed ();
			Input.EndFrame ();
		}

		/// <summary>Runs frames of deltaTime until the given seconds have passed.</summary>
		public static void Run (float seconds, float deltaTime = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime)
				Frame (deltaTime);
		}

		/// <summary>Destroys the scene and clears the time, the input, the random seed, PlayerPrefs and the log.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in scene.ToArray ())
				if (go.transform.parent == null)
					Object.Destroy (go);
			try {
				FlushDestroyed ();
			} catch (Exception) {
			}
			destroyQueue.Clear ();
			foreach (GameObject go in scene)
				go.destroyed = true;
			scene.Clear ();
			coroutines.Clear ();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Input.Clear ();
			PlayerPrefs.DeleteAll ();
			Debug.logs.Clear ();
			Random.InitState (0);
			Application.Clear ();
		}

		/// <summary>Takes a built object out of the scene as a prefab: it is never awake, and Instantiate copies it in.</summary>
		public static GameObject MakePrefab (GameObject go)
		{
			go.isPrefab = true;
			Activate (go);
			return go;
		}

		public static void HoldButton (string name, bool held)
		{
			Input.SetButton (name, held);
		}

		public static void SetAxis (string name, float value)
		{
			Input.SetAxis (name, value);
		}

		/// <summary>The key counts as released during the next frame.</summary>
		public static void ReleaseKey (KeyCode key)
		{
			Input.keysUp.Add (key);
		}

		/// <summary>Puts the touch (the mouse) at a point of the screen, in pixels.</summary>
		public static void Touch (Vector3 screenPosition)
		{
			Input.mousePosition = screenPosition;
		}

		public static void Seed (int seed)
		{
			Random.InitState (seed);
		}

		/// <summary>The first live object of the scene with the given name.</summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in scene)
				if (go.name == name && !go.destroyed)
					return go;
			return null;
		}

		static List<Behaviour> Live ()
		{
			var list = new List<Behaviour> ();
			foreach (GameObject go in scene.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b && !b.destroyed)
							list.Add (b);
			return list;
		}

		/// <summary>Brings every component under go in line with its activeInHierarchy and enabled.</summary>
		internal static void Activate (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				Sync (c);
			foreach (Transform child in go.transform.children.ToArray ())
				Activate (child.gameObject);
		}

		internal static void Sync (Component c)
		{
			if (c.destroyed)
				return;
			bool active = c.gameObject.activeInHierarchy;
			if (active && !c.awoken) {
				c.awoken = true;
				Invoke (c, "Awake", null, false);
			}
			bool on = active && (!(c is Behaviour b) || b.enabled);
			if (on && !c.live) {
				c.live = true;
				Invoke (c, "OnEnable", null, false);
			} else if (!on && c.live) {
				c.live = false;
				if (!active && c is MonoBehaviour m)
					m.StopAllCoroutines ();
				Invoke (c, "OnDisable", null, false);
			}
		}

		static void FlushDestroyed ()
		{
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue [0];
				destroyQueue.RemoveAt (0);
				if (!o.destroyed)
					Kill (o);
			}
		}

		static void Kill (Object o)
		{
			var go = o as GameObject;
			if (go != null) {
				foreach (Component c in go.components.ToArray ())
					Kill (c);
				foreach (Transform child in go.transform.children.ToArray ())
					Kill (child.gameObject);
				go.destroyed = true;
				scene.Remove (go);
				if (go.transform.parentTransform != null)
					go.transform.parentTransform.children.Remove (go.transform);
				return;
			}
			var comp = (Component)o;
			if (comp.live) {
				comp.live = false;
				Invoke (comp, "OnDisable", null, false);
			}
			if (comp is MonoBehaviour m)
				m.StopAllCoroutines ();
			if (comp.awoken)
				Invoke (comp, "OnDestroy", null, false);
			comp.destroyed = true;
		}

		/// <summary>Calls the named method, public or private, with no argument or with value.</summary>
		internal static bool Invoke (Component target, string name, object value, bool withValue)
		{
			Type type = target.GetType ();
			if (!methods.TryGetValue ((type, name, withValue), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters ().Length <= 1 && (method == null || m.GetParameters ().Length == (withValue ? 1 : 0)))
							method = m;
				methods [(type, name, withValue)] = method;
			}
			if (method == null)
				return false;
			ParameterInfo[] ps = method.GetParameters ();
			object arg = ps.Length == 1 && value is IConvertible && ps [0].ParameterType.IsPrimitive ? Convert.ChangeType (value, ps [0].ParameterType) : value;
			object result;
			try {
				result = method.Invoke (target, ps.Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
			if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
				mb.StartCoroutine (routine);
			return true;
		}
	}
}
