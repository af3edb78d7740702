// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): an ad loads at once when it has a unit id and
// raises the events the scripts listen to; nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Ad
	{
		readonly string unitId;
		protected bool loaded;

		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public Ad (string unitId) => this.unitId = unitId;

		public void LoadAd (AdRequest request)
		{
			loaded = !string.IsNullOrEmpty (unitId);
			if (loaded)
				AdLoaded?.Invoke (this, EventArgs.Empty);
			else
				AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
		}

		public virtual void Show () => AdOpened?.Invoke (this, EventArgs.Empty);
		public void Hide () => Console.WriteLine (GetType ().Name + " hidden");
		public void Destroy () => Console.WriteLine (GetType ().Name + " destroyed");
	}

	public class BannerView : Ad
	{
		public BannerView (string unitId, AdSize size, AdPosition position) : base (unitId) { }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd (string unitId) : base (unitId) { }

		public bool IsLoaded () => loaded;

		// An interstitial is used up once shown.
		public override void Show ()
		{
			loaded = false;
			base.Show ();
		}
	}
}
