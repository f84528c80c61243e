using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// PurchaseResolutionType.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Outcome passed to RecordResolution for the product named by ProductId.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }

    /// <summary>
    /// ICustomInAppPurchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }
}
