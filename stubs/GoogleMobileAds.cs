// Stand-in for the ads SDK (GoogleMobileAds.Api), not the SDK: no ads service is reached. An ad loads
// for a non-empty unit id, and a banner or interstitial that is shown is printed.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest {

		public class Builder {
			public AdRequest Build () {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = adUnitId != "";
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (loaded) {
				Engine.Print("ad: interstitial " + adUnitId);
				loaded = false;
			}
		}
	}

	public class BannerView {
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) {
			if (adUnitId != "") {
				Engine.Print("ad: banner " + adUnitId + " at " + position);
			}
		}

		public void Destroy () {
			Engine.Print("ad: banner removed");
		}
	}
}
