// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine): a clip plays for its length unless it
// loops; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public int playCount;
		float endTime = float.NegativeInfinity;

		public void Play ()
		{
			playCount++;
			endTime = Time.time + (clip != null ? clip.length : 0f);
		}

		public void Stop ()
		{
			endTime = float.NegativeInfinity;
		}

		public bool isPlaying { get { return loop ? endTime > float.NegativeInfinity : Time.time < endTime; } }
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}
}
