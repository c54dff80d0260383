/*
 * Stand-ins for two plug-ins that can't be had here (not the plug-ins themselves): the ad SDK's
 * types that the game names, with an interstitial ad that shows nothing and logs that, and the
 * touch camera's follow factor that the popups set.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }
}

namespace BitBenderGames
{
    public class MobileTouchCamera : MonoBehaviour
    {
        /// <summary>How fast the camera follows a drag; the popups set 0 to hold it still.</summary>
        public static float camFollowFactor = 8f;
    }
}

public static class MyAdvertisement
{
    /// <summary>An interstitial ad: the stand-in shows none and logs that.</summary>
    public static void ShowFullNormal()
    {
        Debug.Log("MyAdvertisement.ShowFullNormal: no ad is shown by this stand-in");
    }
}
