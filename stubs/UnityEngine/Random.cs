// Stand-in for UnityEngine.Random (Unity engine): seeded by Engine.Seed.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random random = new System.Random (0);

		public static void InitState (int seed)
		{
			random = new System.Random (seed);
		}

		/// <summary>From min up to but not including max; min when the range is empty.</summary>
		public static int Range (int min, int max)
		{
			return max > min ? random.Next (min, max) : min;
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}

		public static float value { get { return (float)random.NextDouble (); } }
	}
}
