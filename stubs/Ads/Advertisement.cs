// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network is reached; a shown ad finishes at
// once when initialized and fails before.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;
		public static string lastZone;

		public static void Initialize (string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			lastZone = zoneId;
			if (options != null && options.resultCallback != null)
				options.resultCallback (isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
