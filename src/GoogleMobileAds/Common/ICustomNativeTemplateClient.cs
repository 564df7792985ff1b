using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for a custom native template ad.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the Id of the template used to render this ad.
        /// </summary>
        /// <returns>The template Id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the byte array for an image asset.
        /// </summary>
        /// <returns>The byte array for an image.</returns>
        /// <param name="key">The key for this asset in the ad.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets a list of the available asset names.
        /// </summary>
        /// <returns>The list of available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text asset value associated with <c>key</c>.
        /// </summary>
        /// <returns>The text asset value.</returns>
        /// <param name="key">The key for this asset in the ad.</param>
        string GetText(string key);

        /// <summary>
        /// Performs a click for the asset <c>assetName</c> and handles opening the resultant URL.
        /// </summary>
        /// <param name="assetName">The key for this asset in the ad.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Notifies the SDK of an impression and sends ad pings.
        /// </summary>
        void RecordImpression();
    }
}
