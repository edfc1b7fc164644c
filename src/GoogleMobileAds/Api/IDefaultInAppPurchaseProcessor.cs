/*
 * Hooks for the default purchase flow: checking a SKU, handling a completed purchase and supplying
 * the Android public key.
 */
namespace GoogleMobileAds.Api {
    public interface IDefaultInAppPurchaseProcessor {
        
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        
        bool IsValidPurchase(string sku);

        
        string AndroidPublicKey { get; }

    }
}
