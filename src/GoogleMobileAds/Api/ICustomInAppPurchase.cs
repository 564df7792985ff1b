namespace GoogleMobileAds.Api
{
    /// <summary>
    /// When a <see cref="CustomInAppPurchase"/> is received, we expect that the handler will respond
    /// with an "Item Status", which will control whether the item is removed back to the
    /// marketplace, never seen again, or granted to the user.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// When the item couldn't be granted to the user because of some failure in the
        /// process, mark this type and inform the user.
        /// </summary>
        Failure,

        /// <summary>
        /// When the item can be granted to the user, mark this type and grant the item.
        /// </summary>
        Success,

        /// <summary>
        /// When the user has cancelled the purchase, mark it with this type and do a
        /// no-op in-game so that they may attempt the purchase again.
        /// </summary>
        Cancelled,

        /// <summary>
        /// When the item cannot be resolved to a purchasable item that was sold by you,
        /// mark it with this type.
        /// </summary>
        InvalidProduct,
    }


    /// <summary>
    /// An object that represents a custom in app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id of the of the purchased item.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        /// Record the resolution of this purchase.
        /// </summary>
        /// <param name='resolution'>the outcome of the purchase attempt.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
