namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Clients can implement this interface to enable the processing of default in-app purchases.
    /// When an implementer of this interface is registered via the
    /// <see cref="GoogleMobileAds.Api.MobileAds.SetDefaultInAppPurchaseProcessor"/> method,
    /// then the native SDK will call the <see cref="GoogleMobileAds.Api.IDefaultInAppPurchaseProcessor.ProcessCompletedInAppPurchase"/>
    /// method after it has completed processing standard in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the the completed in app purchase.
        /// </summary>
        /// <param name="result"><see cref="GoogleMobileAds.Api.IInAppPurchaseResult"/> for the completed
        /// in app purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if a product ID is valid.
        /// </summary>
        /// <returns><c>true</c>, if product ID is valid, <c>false</c> otherwise.</returns>
        /// <param name="sku">The product ID.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// AndroidPublicKey that is needed to verify the purchase.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
