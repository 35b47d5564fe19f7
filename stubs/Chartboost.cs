// Stand-in for the Chartboost SDK (ChartboostSDK), an ad service: a plain replacement that prints what it caches or shows.
using System;

namespace ChartboostSDK
{
    public enum CBLocation { Default, HomeScreen }

    public static class Chartboost
    {
        public static void cacheMoreApps(CBLocation location) => Console.WriteLine("Chartboost: more apps cached at " + location);
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial shown at " + location);
    }
}
