using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface CustomNativeTemplate client.
    /// </summary>
    interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the CustomNativeTemplate ad's templateID.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the specified image content corresponding to the key provided.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets a list of available assets.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the specified text content corresponding to the key provided.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs the click action corresponding to this asset identifier.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression for this ad.
        /// </summary>
        void RecordImpression();
    }
}
