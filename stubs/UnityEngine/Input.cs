// Stand-in for UnityEngine.Input (Unity engine): what the host set through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<string> buttons = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();

		public static Vector3 mousePosition;

		public static bool GetButton (string name)
		{
			return buttons.Contains (name);
		}

		public static float GetAxis (string name)
		{
			float v;
			return axes.TryGetValue (name, out v) ? v : 0f;
		}

		public static float GetAxisRaw (string name)
		{
			// Gives the same value as GetAxis, unlike Unity, where GetAxisRaw skips the smoothing
			// that GetAxis applies.
			return GetAxis (name);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return keysUp.Contains (key);
		}

		internal static void SetButton (string name, bool held)
		{
			if (held)
				buttons.Add (name);
			else
				buttons.Remove (name);
		}

		internal static void SetAxis (string name, float value)
		{
			axes [name] = value;
		}

		internal static void EndFrame ()
		{
			keysUp.Clear ();
		}

		internal static void Clear ()
		{
			buttons.Clear ();
			axes.Clear ();
			keysUp.Clear ();
			mousePosition = Vector3.zero;
		}
	}
}
