/*
 * Static wrapper over two ad sources: Unity Ads for initialization and rewarded videos, and
 * UM_AdManager for one banner and interstitials. init runs once. bID stays -1 until prepareBanner
 * creates a banner, and banner calls return early until then or while it is not loaded.
 * Interstitials are limited to one per 120 seconds through cooldownTimer.
 */
using UnityEngine;
using GoogleMobileAds;
using UnityEngine.Advertisements;

namespace TelroTro
{
	public class AdsController
	{
		static bool inited;

		static bool interstitialReady;

		static GoogleMobileAdBanner banner;

		//Cool down timer, prevent from too frequently ads
		static float cooldownTimer;

		static int bID = -1;

		/// <summary>
		/// Init the specified appKey.
		/// </summary>
		/// <param name="appKey">App key.</param>
		public static void init (string appKey = "YOUR_ADS_APP_KEY")
		{
			if (inited)
				return;

			Advertisement.Initialize (appKey, false);

			// Backdating the timer by 120 seconds lets the first interstitial show right after
			// init.
			cooldownTimer = Time.time - 120f;

			inited = true;
		}

		public static void prepareBanner (bool showOnLoad = true, int x = 0, int y = 0)
		{
			bID = UM_AdManager.instance.CreateAdBanner (TextAnchor.UpperCenter);
			if (showOnLoad)
				showBanner ();
		}

		static void OnBannerLoaded (GoogleMobileAdBanner b)
		{

		}

		public static void showBanner ()
		{
			// Skipped when no banner exists, it has not loaded, or it is already on screen;
			// hideBanner mirrors this.
			if (bID == -1 || !UM_AdManager.instance.IsBannerLoaded (bID) || UM_AdManager.instance.IsBannerOnScreen (bID))
				return;

			UM_AdManager.instance.ShowBanner (bID);
		}

		public static void hideBanner ()
		{
			if (bID == -1 || !UM_AdManager.instance.IsBannerLoaded (bID) || !UM_AdManager.instance.IsBannerOnScreen (bID))
				return;

			UM_AdManager.instance.HideBanner (bID);
		}

		public static void refreshBanner ()
		{
			// A loaded banner is put back on screen before refreshing.
			if (bID == -1 || !UM_AdManager.instance.IsBannerLoaded (bID))
				return;

			if (!UM_AdManager.instance.IsBannerOnScreen (bID))
				UM_AdManager.instance.ShowBanner (bID);

			UM_AdManager.instance.RefreshBanner (bID);
		}

		/// <summary>
		/// Shows the interstitial.
		/// </summary>
		public static void showInterstitial ()
		{
			// E.g. last shown at 30 s: a request at 100 s is skipped, one at 150 s shows.
			if (Time.time - cooldownTimer < 120f)
				return;

			cooldownTimer = Time.time;
			UM_AdManager.instance.ShowInterstitialAd ();
		}
		/// <summary>
		/// Shows the rewarded ad.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public static void showRewardedAd (System.Action<ShowResult> callback)
		{
			// gamerSid combines ZallaDexLogin.GameServer's GameID and IMEI with '.', and callback
			// receives the show result.
			Advertisement.Show ("rewardedVideoZone", new ShowOptions {
				gamerSid = ZallaDexLogin.GameServer.GameID + '.' + ZallaDexLogin.GameServer.IMEI,
				resultCallback = callback
			});
		}
	}
}
