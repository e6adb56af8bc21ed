// Stand-in for UnityEngine.Animator (Unity engine): keeps the parameters it is given and the state last
// played; no animation is computed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string state = "idle";
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		public readonly List<string> triggers = new List<string> ();

		public void Play (string stateName)
		{
			state = stateName;
		}

		public void SetTrigger (string name)
		{
			triggers.Add (name);
		}

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			bool v;
			return bools.TryGetValue (name, out v) && v;
		}

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		/// <summary>Moves the parameter toward value as a damper of dampTime would over deltaTime.</summary>
		public void SetFloat (string name, float value, float dampTime, float deltaTime)
		{
			float current;
			floats.TryGetValue (name, out current);
			floats [name] = dampTime <= 0f ? value : current + (value - current) * Mathf.Clamp01 (deltaTime / dampTime);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo (state);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string name;

		internal AnimatorStateInfo (string name)
		{
			this.name = name;
		}

		public bool IsName (string name)
		{
			return this.name == name;
		}
	}
}
