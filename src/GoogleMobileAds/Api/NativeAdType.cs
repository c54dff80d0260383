using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the different types of native ads that can be loaded.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native template ad.
        /// </summary>
        CustomTemplate = 0,
    }
}
