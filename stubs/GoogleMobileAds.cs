// Stand-in for the Google Mobile Ads SDK, written from what the game's scripts call. There is no ad
// network here: a loaded interstitial is a blank placeholder, and loading or showing it writes a
// line to the log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		readonly string ad_unit_id;
		bool loaded;

		public InterstitialAd(string adUnitId) { ad_unit_id = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("ad: interstitial " + ad_unit_id + " loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Debug.Log("ad: interstitial " + ad_unit_id + " shown");
		}
	}

	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }
}
