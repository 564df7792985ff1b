namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface to give access to information about a completed in app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier of the purchased item.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
