/*
 * Declares what a platform native express ad client provides, in the same shape as the banner
 * client: five events that report load results and user interaction, and calls to create an ad
 * view at a size and screen position, then load, show, hide and destroy it.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // A client interface to a native express ad.
    internal interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId,
            AdSize adSize,
            AdPosition position);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
