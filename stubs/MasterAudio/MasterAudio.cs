// Stand-in for Master Audio (DarkTonic): keeps which sound groups play at which transform and the volumes the
// game's settings give it; nothing is heard.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		public static float MasterVolumeLevel = 1f;
		public static float PlaylistMasterVolume = 1f;
		public static readonly List<string> played = new List<string> ();
		public static readonly List<KeyValuePair<Transform, string>> playing = new List<KeyValuePair<Transform, string>> ();

		public static void PlaySoundAndForget (string sType)
		{
			played.Add (sType);
		}

		public static void PlaySound3DAtTransform (string sType, Transform sourceTrans, float volumePercentage = 1f)
		{
			played.Add (sType);
			playing.Add (new KeyValuePair<Transform, string> (sourceTrans, sType));
		}

		public static void StopSoundGroupOfTransform (Transform sourceTrans, string sType)
		{
			playing.RemoveAll (p => p.Key == sourceTrans && p.Value == sType);
		}

		public static bool IsPlaying (Transform sourceTrans, string sType)
		{
			return playing.Exists (p => p.Key == sourceTrans && p.Value == sType);
		}

		public static void Clear ()
		{
			played.Clear ();
			playing.Clear ();
		}
	}
}
