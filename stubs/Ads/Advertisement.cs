// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network is reached, so a shown ad answers as not
// watched (Failed). Only a test's own call to FinishNextAd makes the next ad shown after initializing finish.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;
		static bool finishNext;

		public static void Initialize (string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			bool finished = isInitialized && finishNext;
			finishNext = false;
			if (options != null && options.resultCallback != null)
				options.resultCallback (finished ? ShowResult.Finished : ShowResult.Failed);
		}

		public static void FinishNextAd ()
		{
			finishNext = true;
		}
	}
}
