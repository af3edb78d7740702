/*
 * Keeps one persistent component that drives the StartApp ad wrapper. It sets up the SDK, shows
 * and removes banners, and shows interstitials.
 */
using UnityEngine;
using StartApp;

public class StartAppAds : MonoBehaviour {

	public StartAppAds()
	{

	}
	private static StartAppAds mInstance=null;
	
	public static StartAppAds Instance
	{
		get
		{
			// The instance is found by a scene search, so callers can use it before this object's
			// Start has run. It is null when no such component exists.
			if (mInstance == null)
			{
				mInstance = GameObject.FindObjectOfType<StartAppAds> ();
			}
			return mInstance;
		}
	}
	void Start(){
		// A copy arriving with a later scene destroys itself, so the first one survives scene
		// loads.
		if (mInstance) {
			Destroy (gameObject);
		} else {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	public void SetAdmobStartApps()
	{
		
		// init runs before loadAd and addBanner. The first banner goes at the top, while AddBanner
		// places it at the bottom.
		StartAppWrapper.init ();
		StartAppWrapper.loadAd ();
		StartAppWrapper.addBanner (StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.TOP);
	}

	public void HideBanner()
	{
		
		StartAppWrapper.removeBanner ();
	}
	public void AddBanner()
	{
		StartAppWrapper.addBanner (StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
	}
	public void ShowIntertitial()
	{
		
		StartAppWrapper.showAd ();
		// Loads again right after showing, so the next interstitial is ready.
		StartAppWrapper.loadAd ();
	}
}
