/*
 * Runs the title screen. It shows the saved player character, sends buttons to the shop and
 * gameplay scenes, purchase restore and the leaderboard, and offers coins for a rating. btnRateMe
 * and onRatePopUpClose share UniRate's ratedThisVersion flag: until it is set, the rating popup is
 * offered, and after that the button falls back to a rewarded video.
 */
using UnityEngine;
using SimpleJSON;
public class TitleManager : MonoBehaviour {

    public string scnShop;
    public string scnGamePlay;
    public GameObject[] PlayerSelected;
    private int selectedPlayer;

    [Header("Game Center")]
    public string leaderboardId;



    // Use this for initialization
    void Awake () {
    }
	
    void Start () {
        // GetInt returns 0 when the key is missing, so a fresh install shows element 0. A stored
        // index outside the array's length throws here.
        selectedPlayer = PlayerPrefs.GetInt("SelectPlayer");
        PlayerSelected[selectedPlayer].SetActive(true);
      


	}
    void Update(){
     
    }
    public void btnRateMe(){
        if(Ads.Instance.is_EnableReviewReward()){
               if(!UniRate.Instance.ratedThisVersion)
        {
         MobileNativeRateUs rateUsPopup = new MobileNativeRateUs ("Hey, hope you like our Subway Run game?", "We'll give you 5000 Coins value $13, for your review!","Rate 5 Star and Get 5000 Coins","Ask Later","No Thanks");
        rateUsPopup.SetAndroidAppUrl("https://play.google.com/store/apps/details?id=com.example.catrun");
        rateUsPopup.SetAppleId("APPLE_APP_ID");
        rateUsPopup.OnComplete+=onRatePopUpClose;
        rateUsPopup.Start ();
        }
              else
        {
            Ads.Instance.ShowUnityVideoReward();
        }
       
               }
               else
               {
                  Ads.Instance.ShowUnityVideoReward();
               }
         
   
    }

   /// <summary>
   /// RATED and DECLINED both set ratedThisVersion, so later btnRateMe presses go to the video.
   /// REMIND leaves the flag unset, so the popup is offered again.
   /// </summary>
   void onRatePopUpClose(MNDialogResult result) {
        switch(result) { 
            case MNDialogResult.RATED:
          
            Debug.Log("Rate button pressed");
            UniRate.Instance.ratedThisVersion = true;
                   // Adds to the stored balance, so 1200 saved coins become 6200.
                   GameData.SaveCoin(5000 + GameData.LoadCoin());

                   new MobileNativeMessage("Congratulation you Get 5000 coins", "Thanks for rate our game");

                  
            break;
            case MNDialogResult.REMIND:
            Debug.Log("Remind button pressed");
            break;
            case MNDialogResult.DECLINED:
            Debug.Log("Decline button pressed");
               UniRate.Instance.ratedThisVersion = true;
         
            break;
        }
    }
    public void btnRestore(){
     IOSInAppPurchaseManager.Instance.restorePurchases();
    }
    public void btnShop(){
        Application.LoadLevel(scnShop);
	}
	public void btnPlay(){
        Application.LoadLevel(scnGamePlay);
	}
    public void btnRank(){
     // A press before Game Center finishes initializing does nothing and is not retried.
     if(GameCenterManager.IsInitialized)
         {
        GameCenterManager.ShowLeaderboard(leaderboardId);
        }
    }
}
