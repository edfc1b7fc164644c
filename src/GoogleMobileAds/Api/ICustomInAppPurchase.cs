/*
 * A purchase given to a custom processor: its product ID and a call that records how it resolved.
 */
namespace GoogleMobileAds.Api {
    public interface ICustomInAppPurchase {
        
        string ProductId { get; }

        
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
