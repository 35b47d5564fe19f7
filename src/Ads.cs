/*
 * Runs the game's ads for a free build through a persistent singleton, and also schedules a local
 * notification and reads one remote Parse config flag. Start initialises Unity Ads, Chartboost,
 * AdMob and Playhaven, hooks the AdMob callbacks and adds a bottom banner. Interstitial requests
 * go to AdMob, which shows the ad only when its received event fires and falls back to Chartboost
 * when loading fails. Every other request also tries Unity Ads, which falls back to Chartboost
 * when not ready. OnDestroy removes the AdMob handlers that Start added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine.Advertisements;
using Parse;

public class Ads : MonoBehaviour
{
    private float _startTime;
    /// <summary>
    /// Static, so it is shared across instances; showInterstitial increments it and its parity
    /// picks the extra network. The first call makes it 1 (odd), so AdMob and Unity are both tried;
    /// the second makes it 2, so only AdMob is tried.
    /// </summary>
    private static int counter=0;
    
    
    /// <summary>
    /// Gates all ad setup and interstitials; nothing here changes it.
    /// </summary>
    bool isFree=true;

    private string PHandroidAppToken = "YOUR_PLAYHAVEN_ANDROID_TOKEN";  
    private string PHandroidAppSecret = "YOUR_PLAYHAVEN_ANDROID_SECRET";
    
    private string PHiosAppToken = "YOUR_PLAYHAVEN_IOS_TOKEN";
    private string PHiosAppSecret = "YOUR_PLAYHAVEN_IOS_SECRET";

    private string admobAndroidBanner = "YOUR_ADMOB_ANDROID_BANNER_ID";
    private string admobAndroidInter = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    
    string UnityAndroidAdID = "YOUR_UNITY_ADS_ANDROID_ID";
    string UnityiOSAdID = "YOUR_UNITY_ADS_IOS_ID";

    /// <summary>
    /// Start polls Unity Ads readiness every _yieldTime seconds and stops once
    /// Time.timeSinceLevelLoad minus _startTime passes timeout.
    /// </summary>
    float timeout = 15.0f;
    float _yieldTime = 1.0f;

    /// <summary>
    /// Static and true by default; it stays true if the Parse config fetch fails.
    /// </summary>
    static bool isEnableReviewReward=true;


    private static Ads _instance;
    /// <summary>
    /// Reuses an Ads component already in the scene or creates one, then renames its object and
    /// marks it DontDestroyOnLoad so it survives scene loads. Unity's overloaded bool check makes a
    /// destroyed instance count as missing, so the next access finds or builds a new one.
    /// </summary>
    public static Ads Instance
    {
        get
        {
            if (!_instance)
            {
                
                _instance = FindObjectOfType(typeof(Ads)) as Ads;
                    

                if (!_instance)
                {
                    var obj = new GameObject("Admanager");
                    _instance = obj.AddComponent<Ads>();
                    
                }
                else
                    _instance.gameObject.name = "Admanager";
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    IEnumerator Start()
    {
        // Start does not wait for this fetch, so is_EnableReviewReward returns the default true
        // until the continuation has run.
        ParseConfig.GetAsync().ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                isEnableReviewReward = true;
            }
            else
            {
                var config = t.Result;
                isEnableReviewReward=config.Get<bool>("EnableRewardReview");
                
                Debug.Log("Parse load" + isEnableReviewReward);
            }
        });
        

        if (isFree)
        {
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize(UnityAndroidAdID);
            }

            AndroidJavaObject ajc = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");
            // The last argument is 48 * 60 * 60 = 172800.
            ajc.CallStatic("sendNotification", "Subway 3D", "Subway 3D", "Love Subway Run. Let's Play  Subway 3D Run", 48 * 60 * 60);

            Chartboost.cacheMoreApps(CBLocation.Default);

            // These static event subscriptions must be matched by the removals in OnDestroy;
            // otherwise the events keep pointing at a destroyed component.
            AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
            AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
            AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
            AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
            AdMobAndroidManager.receivedAdEvent += receivedAdEvent;

            AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
            AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
            AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
            AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
            AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;

            AdMobAndroid.createBanner(admobAndroidBanner, AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.BOTTOM_CENTER);
           
            Playhaven.init(PHandroidAppToken, PHandroidAppSecret);
         

            // The timeout check runs only while the loop is active. The loop also ends as soon as
            // Unity Ads reports ready.
            while (!Advertisement.isReady())
            {
                if (Time.timeSinceLevelLoad - _startTime > timeout)
                {
                    Debug.LogWarning("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
                    break;
                }
                yield return new WaitForSeconds(_yieldTime);
            }


        }
    }

    void onModuleLoaded(string placement) {
	print("Ad successfully loaded");
}

void onModuleClosed(string placement) {
	print("Ad closed by user");
}

/// <summary>
/// Only non-cache failures trigger a fallback. An even counter shows Chartboost, and an odd counter
/// goes through showUnity, which can itself fall back to Chartboost.
/// </summary>
void onModuleFailed(string placement, string error, bool cached) {
	if (cached) {
		print("Ad failed to cache");
	} else {
        if (counter % 2 == 0)
        {
            showChartboost();
        }
        else
        {
            showUnity();
        }
	}
}

void onModuleCached(string placement) {
	print("Ad successfully cached");
}


void onMediaFinished(bool viewCompleted) {
}

	

    public bool is_EnableReviewReward()
    {
        Debug.Log("Return " + isEnableReviewReward);
        return isEnableReviewReward;
    }

    /// <summary>
    /// AdMob is always requested, and its ad appears later through interstitialReceivedAdEvent. Odd
    /// counts also try Unity Ads right away.
    /// </summary>
    public void showInterstitial()
    {
        if (isFree)
        {
            counter++;
            showAdmob();
            if (counter % 2 == 1)
            {
                showUnity();
            }
        }
    }

    /// <summary>
    /// If Unity Ads is not ready, Chartboost is used instead, so the call still tries to show
    /// something.
    /// </summary>
    public void showUnity()
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
        else
        {
            showChartboost();
        }
    }

/// <summary>
/// Coins are granted only on ShowResult.Finished, by adding 300 to the loaded total and saving it.
/// A skipped or failed view, or a zone that is not ready, only shows a message.
/// </summary>
public void ShowUnityVideoReward()
	{
		if (Advertisement.IsReady("rewardedZone"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = result => {
						if (result == ShowResult.Finished) {
							new MobileNativeMessage("Congratulation you Get 300 coins", "Thanks for watching video");
							GameData.SaveCoin(300 + GameData.LoadCoin());
						} else {
							new MobileNativeMessage("To Get Free coin", "Please watch video until completed");
						}
					};
			Advertisement.Show("rewardedZone", options);
		}else{
			
			new MobileNativeMessage("No Video Ad", "Please try to watch video Next time");
		}
	}

    public void showChartboost()
    {
        Chartboost.showInterstitial(CBLocation.HomeScreen);
    }

    public void showAdmob()
    {
        // This only starts loading the ad. Display happens in interstitialReceivedAdEvent and the
        // fallback in interstitialFailedToReceiveAdEvent.
        AdMobAndroid.requestInterstital(admobAndroidInter);
    }
    

	void contentRequestFailedEvent(string placement, string error) {
		
	}

    void Update()
    {
    
    }

    void OnDestroy()
    {
        AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent -= leavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent -= presentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;

        AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
        AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
        AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
    }

    void dismissingScreenEvent()
    {
        Debug.Log("dismissingScreenEvent");
    }

    void failedToReceiveAdEvent(string error)
    {
        Debug.Log("failedToReceiveAdEvent: " + error);
    }

    void leavingApplicationEvent()
    {
        Debug.Log("leavingApplicationEvent");
    }

    void presentingScreenEvent()
    {
        Debug.Log("presentingScreenEvent");
    }

    void receivedAdEvent()
    {
        Debug.Log("receivedAdEvent");
    }

    void interstitialDismissingScreenEvent()
    {
        Debug.Log("interstitialDismissingScreenEvent");
    }

    void interstitialFailedToReceiveAdEvent(string error)
    {
        Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
        // Falls back to a Chartboost interstitial at the default location when AdMob fails to
        // load.
        Chartboost.showInterstitial(CBLocation.Default);
    }

    void interstitialLeavingApplicationEvent()
    {
        Debug.Log("interstitialLeavingApplicationEvent");
    }

    void interstitialPresentingScreenEvent()
    {
        Debug.Log("interstitialPresentingScreenEvent");
    }

    void interstitialReceivedAdEvent()
    {
        Debug.Log("interstitialReceivedAdEvent");
        // The ready check guards the display call, so the ad is shown only when AdMob reports it
        // loaded.
        if (AdMobAndroid.isInterstitalReady())
        {
            AdMobAndroid.displayInterstital();
        }
    }
}
