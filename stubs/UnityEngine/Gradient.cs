// Stand-in for UnityEngine.Gradient and its keys (Unity engine): colours blended between keys.
namespace UnityEngine
{
	public class Gradient
	{
		/// <summary>
		/// These are plain fields here, so editing an element changes the gradient at once. In
		/// Unity these are properties that return copies and take effect only when assigned.
		/// </summary>
		public GradientColorKey[] colorKeys = { new GradientColorKey (Color.white, 0f), new GradientColorKey (Color.white, 1f) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey (1f, 0f), new GradientAlphaKey (1f, 1f) };

		public Color Evaluate (float time)
		{
			Color c = Blend (colorKeys.Length, i => colorKeys [i].time, i => colorKeys [i].color, time);
			c.a = Blend (alphaKeys.Length, i => alphaKeys [i].time, i => new Color (0, 0, 0, alphaKeys [i].alpha), time).a;
			return c;
		}

		static Color Blend (int count, System.Func<int, float> time, System.Func<int, Color> value, float t)
		{
			if (t <= time (0))
				return value (0);
			for (int i = 1; i < count; i++)
				if (t <= time (i))
					return Color.Lerp (value (i - 1), value (i), (t - time (i - 1)) / (time (i) - time (i - 1)));
			return value (count - 1);
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey (Color color, float time)
		{
			this.color = color;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey (float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}
}
