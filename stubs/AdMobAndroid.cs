// Stand-in for AdMob's Android plugin (AdMobAndroid, AdMobAndroidManager), an ad service: a plain replacement that
// prints the banner and the interstitials it displays, and answers a request through the manager's events.
using System;

/// <summary>
/// Prints each call. An interstitial request answers at once: while adsAvailable is true it marks
/// one ad ready and raises the received event, and otherwise it raises the failure event.
/// </summary>
public static class AdMobAndroidManager
{
    public static Action dismissingScreenEvent, leavingApplicationEvent, presentingScreenEvent, receivedAdEvent;
    public static Action<string> failedToReceiveAdEvent, interstitialFailedToReceiveAdEvent;
    public static Action interstitialDismissingScreenEvent, interstitialLeavingApplicationEvent,
        interstitialPresentingScreenEvent, interstitialReceivedAdEvent;
}

public enum AdMobAndroidAd { SMART_BANNER }

public enum AdMobAdPlacement { BOTTOM_CENTER }

public static class AdMobAndroid
{
    public static bool adsAvailable = true;
    static bool interstitialReady;

    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) =>
        Console.WriteLine($"AdMob: {type} banner {adUnitId} at {placement}");

    public static void requestInterstital(string adUnitId)
    {
        Console.WriteLine("AdMob: interstitial requested from " + adUnitId);
        if (adsAvailable)
        {
            interstitialReady = true;
            AdMobAndroidManager.interstitialReceivedAdEvent?.Invoke();
        }
        else
            AdMobAndroidManager.interstitialFailedToReceiveAdEvent?.Invoke("No fill");
    }

    public static bool isInterstitalReady() => interstitialReady;

    public static void displayInterstital()
    {
        interstitialReady = false;
        Console.WriteLine("AdMob: interstitial shown");
    }
}
