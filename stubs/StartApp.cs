// Stand-in for the StartApp ad SDK (an ad service, not rebuilt): each call prints what it does; an ad is shown only
// when one is loaded.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { TOP, BOTTOM }

		static bool loaded;

		public static void init () => Debug.Log ("StartApp: init");

		public static void loadAd ()
		{
			loaded = true;
			Debug.Log ("StartApp: ad loaded");
		}

		public static void addBanner (BannerType type, BannerPosition position) => Debug.Log ("StartApp: " + type + " banner at the " + position);
		public static void removeBanner () => Debug.Log ("StartApp: banner removed");
		public static void showAd () => Show ("ad");

		// Answers whether a back ad was shown.
		public static bool onBackPressed (string gameObjectName) => Show ("back ad");

		static bool Show (string what)
		{
			Debug.Log (loaded ? "StartApp: " + what + " shown" : "StartApp: no ad loaded");
			bool shown = loaded;
			loaded = false;
			return shown;
		}
	}
}
