// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): Hermite curves between keys, held
// at the ends.
namespace UnityEngine
{
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public float Evaluate (float time)
		{
			if (keys.Length == 0)
				return 0f;
			// The ends are always held, where Unity can also loop or ping-pong them through
			// preWrapMode and postWrapMode.
			if (time <= keys [0].time)
				return keys [0].value;
			for (int i = 1; i < keys.Length; i++) {
				Keyframe a = keys [i - 1], b = keys [i];
				if (time > b.time)
					continue;
				float dt = b.time - a.time, u = (time - a.time) / dt, u2 = u * u, u3 = u2 * u;
				return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent + (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
			}
			return keys [keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe (float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = outTangent = 0f;
		}
	}
}
