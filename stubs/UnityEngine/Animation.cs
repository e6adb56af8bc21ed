// Stand-in for UnityEngine.Animation, AnimationClip and AnimationState (Unity engine): a clip plays for its
// length over its speed, in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public List<AnimationState> states = new List<AnimationState> ();
		public AnimationState playing;
		float endTime;

		public void AddClip (AnimationClip clip, string newName)
		{
			states.Add (new AnimationState { name = newName, length = clip.length });
		}

		public AnimationState this [string name] {
			get { return states.Find (s => s.name == name); }
		}

		public bool Play (string name)
		{
			playing = this [name];
			if (playing == null)
				return false;
			// A clip here always ends after its length over its speed; Unity keeps a clip with a
			// looping wrap mode playing.
			endTime = Time.time + playing.length / playing.speed;
			return true;
		}

		public void Stop ()
		{
			playing = null;
		}

		public bool isPlaying { get { return playing != null && Time.time < endTime; } }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
	}

	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}
}
