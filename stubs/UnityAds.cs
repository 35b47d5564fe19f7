// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: a plain replacement that prints the ads it
// plays and takes how the viewer ended a rewarded video from the next line of standard input.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool adsAvailable = true;
        static bool initialized;

        public static bool isSupported => true;
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId)
        {
            initialized = true;
            Console.WriteLine("Unity Ads: initialized with " + appId);
        }

        public static bool isReady() => initialized && adsAvailable;
        public static bool IsReady(string zone) => isReady();

        public static void Show() => Console.WriteLine("Unity Ads: a video ad plays");

        public static void Show(string zone, ShowOptions options)
        {
            Console.WriteLine($"Unity Ads: a rewarded video plays in {zone}. How did it end (Finished, Skipped, Failed)?");
            options.resultCallback(Enum.TryParse(Console.ReadLine(), true, out ShowResult result) ? result : ShowResult.Failed);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult { Failed, Skipped, Finished }
}
