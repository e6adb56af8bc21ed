// Stand-in for Ultimate Mobile's ad manager: banners and the interstitial are kept as state; no ad network is
// reached, and a created banner counts as loaded.
using System.Collections.Generic;
using UnityEngine;

public class UM_AdManager
{
	static UM_AdManager _instance;

	public static UM_AdManager instance {
		get {
			if (_instance == null)
				_instance = new UM_AdManager ();
			return _instance;
		}
	}

	public readonly Dictionary<int, GoogleMobileAds.GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAds.GoogleMobileAdBanner> ();
	public int interstitialsShown;

	public int CreateAdBanner (TextAnchor anchor)
	{
		int id = banners.Count + 1;
		banners [id] = new GoogleMobileAds.GoogleMobileAdBanner { id = id, anchor = anchor, IsLoaded = true };
		return id;
	}

	public bool IsBannerLoaded (int id)
	{
		return banners.ContainsKey (id) && banners [id].IsLoaded;
	}

	public bool IsBannerOnScreen (int id)
	{
		return banners.ContainsKey (id) && banners [id].IsOnScreen;
	}

	public void ShowBanner (int id)
	{
		banners [id].IsOnScreen = true;
	}

	public void HideBanner (int id)
	{
		banners [id].IsOnScreen = false;
	}

	public void RefreshBanner (int id)
	{
		banners [id].refreshes++;
	}

	public void ShowInterstitialAd ()
	{
		interstitialsShown++;
	}

	public static void Reset ()
	{
		_instance = null;
	}
}
