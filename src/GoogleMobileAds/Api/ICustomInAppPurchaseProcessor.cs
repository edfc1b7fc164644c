/*
 * Contract for code that takes over handling of an in-app purchase.
 */
namespace GoogleMobileAds.Api {
    public interface ICustomInAppPurchaseProcessor {
        
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
