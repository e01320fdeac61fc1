// Stand-in for the Chartboost ad SDK: caching makes one ad ready at a location, showing it asks the
// game, prints a line, uses the ad up and reports it displayed and then closed (the viewer closes
// it at once). No ad network is reached.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        static HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), moreApps = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial, didDisplayInterstitial, didCloseInterstitial, didDismissInterstitial, didClickInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps;

        public static void cacheInterstitial(CBLocation location)
        {
            interstitials.Add(location);
            didCacheInterstitial?.Invoke(location);
        }

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitials.Remove(location))
            {
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location)) return;
            Console.WriteLine("Ad: interstitial shown at " + location + ", closed");
            didDisplayInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }

        public static void cacheMoreApps(CBLocation location) { moreApps.Add(location); }

        public static bool hasMoreApps(CBLocation location) => moreApps.Contains(location);

        public static void showMoreApps(CBLocation location)
        {
            if (!moreApps.Remove(location)) return;
            if (shouldDisplayMoreApps != null && !shouldDisplayMoreApps(location)) return;
            Console.WriteLine("Ad: More Apps page shown at " + location + ", closed");
        }

        // Host side: a new world has no ad ready and no listener.
        internal static void Reset()
        {
            interstitials.Clear();
            moreApps.Clear();
            didCacheInterstitial = didDisplayInterstitial = didCloseInterstitial = didDismissInterstitial = didClickInterstitial = null;
            didFailToLoadInterstitial = null;
            shouldDisplayInterstitial = shouldDisplayMoreApps = null;
        }
    }
}
