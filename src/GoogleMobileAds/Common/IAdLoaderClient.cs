using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
    // Defines an ad loader that can request several kinds of ads.
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a load request fails.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad loads.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Kicks off a request to load an ad.
        void LoadAd(AdRequest request);
    }
}
