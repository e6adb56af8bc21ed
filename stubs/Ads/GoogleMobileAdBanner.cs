// Stand-in for the Google Mobile Ads plug-in's banner: its place and whether it is loaded and on screen.
using UnityEngine;

namespace GoogleMobileAds
{
	public class GoogleMobileAdBanner
	{
		public int id;
		public TextAnchor anchor;
		public bool IsLoaded;
		public bool IsOnScreen;
		public int refreshes;
	}
}
