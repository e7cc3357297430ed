using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// IsValidPurchase lets the app turn away an SKU before it is processed. AndroidPublicKey is
    /// read-only.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// Enum representing the resolution of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is the first member, so it is the default value 0.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
