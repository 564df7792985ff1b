/*
 * Declares what a platform banner client provides: five events that report load results and user
 * interaction, and calls to create a banner view at a size and screen position, then load, show,
 * hide and destroy it.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // A client interface to a banner ad.
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId,
            AdSize adSize,
            AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
