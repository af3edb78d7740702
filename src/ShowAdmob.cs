using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour {
	BannerView bannerView;
	InterstitialAd interstitial;
	public string adUnitID;
	public string interUnitID;
	
	
	private static ShowAdmob mInstance = null;	
	public static ShowAdmob Instance{
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType<ShowAdmob>();
			}
			return mInstance;
		}
	}
	
	void Awake() {
		if (mInstance) 
			Destroy(this.gameObject);
		else
		{
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public void SetAdmobGoogle()
	{
		RequestBanner();
		RequestInterstitial();
		bannerView.Show ();
	}
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void RequestBanner()
	{
		bannerView = new BannerView(adUnitID, AdSize.Banner, AdPosition.Top);
		// Called when an ad request has successfully loaded.
		bannerView.AdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		// Called when an ad is clicked.
		bannerView.AdOpened += HandleAdOpened;
		// Called when the user is about to return to the application after clicking on an ad.
		bannerView.AdClosing += HandleAdClosing;
		// Called when the user returned from the app after an ad click.
		bannerView.AdClosed += HandleAdClosed;
		// Called when the ad click caused the user to leave the application.
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		AdRequest request = new AdRequest.Builder().Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}
	
	public void RequestInterstitial()
	{
		interstitial = new InterstitialAd(interUnitID);
		// Called when an ad request has successfully loaded.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is clicked.
		interstitial.AdOpened += HandleInterstitialOpened;
		// Called when the user is about to return to the application after clicking on an ad.
		interstitial.AdClosing += HandleInterstitialClosing;
		// Called when the user returned from the app after an ad click.
		interstitial.AdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		
		// Load the interstitial with request.
		interstitial.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}
	
	public void hideBanner()
	{
		bannerView.Hide ();
	}	
	
	public void showBanner()
	{
		bannerView.Show ();
	}
	
	public void ShowInter()
	{
		interstitial.Show ();
		RequestInterstitial();
	} 
	
	public void DestroyInter()
	{
		interstitial.Destroy ();
	}
	
	public void ShowInterstitial(int min, int max) {
		if(GameContext.typeAdmob == GameContext.ADMOB_STARTAPP){
			StartAppAds.Instance.ShowIntertitial();
			return;
		}
		if (interstitial.IsLoaded()) {
			int ngauNhien = UnityEngine.Random.Range(min, max);
			if(ngauNhien == min){
				interstitial.Show();
				RequestInterstitial();
			}
		} else {
			print("Interstitial is not ready yet.");
			RequestInterstitial();
		}
	}
	
	public void ShowInterstitial2() {
		if(GameContext.typeAdmob == GameContext.ADMOB_STARTAPP){
			StartAppAds.Instance.ShowIntertitial();
			return;
		}
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			RequestInterstitial();
		} else {
			print("Interstitial is not ready yet.");
			RequestInterstitial();
		}
	}
	
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}
}
