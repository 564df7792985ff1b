namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Clients can implement this interface to enable the processing of custom in-app purchases.
    /// When an implementer of this interface is registered via the
    /// <see cref="GoogleMobileAds.Api.MobileAds.SetCustomInAppPurchaseProcessor"/> method, then calls to the
    /// <see cref="GoogleMobileAds.Api.MobileAds.ProcessInAppPurchase"/> method will result in calls to this
    /// interface"s <see cref="GoogleMobileAds.Api.ICustomInAppPurchaseProcessor.ProcessInAppPurchase"/> method.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in app purchase.
        /// </summary>
        /// <param name="purchase">The purchase being processed.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
