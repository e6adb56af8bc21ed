// Stand-in for UnityEngine.Time (Unity engine); Engine.Frame advances it.
namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static int frameCount;
		public static float timeScale = 1f;
	}
}
