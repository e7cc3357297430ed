/*
 * A processor receives each purchase, which exposes its product id and records a
 * PurchaseResolutionType as its outcome.
 */
using System.Xml.Serialization;

namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }
}
