/*
 * Gender values for the ads API, pinned to the integers 0, 1 and 2.
 */
namespace GoogleMobileAds.Api {
    public enum Gender {
        
        Unknown = 0,
        
        Male = 1,
        
        Female = 2
    }
}
