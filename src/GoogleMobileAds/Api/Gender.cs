using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender not specified.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,
        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2,
    }
}
