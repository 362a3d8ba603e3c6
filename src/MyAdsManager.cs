/*
 * Gates rewarded ads behind a consent choice kept in PlayerPrefs, and routes each ad's result to
 * the menu that asked for it. Start either initializes the SDK from a saved choice or shows the
 * consent menu, and SetUserConsent saves the choice and then initializes. Once
 * allPermissionStuffDone is set, RequestingAd stores a reward type, loads an ad and shows it as
 * soon as it loads. Closing the ad hands that type, and whether a reward was earned, to
 * GiveTheRewardToTheMenuThatAsked.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

public class MyAdsManager : MonoBehaviour
{
    //To use in game controller script to setup ads on long conditional events
    [HideInInspector] public bool allPermissionStuffDone = false;

    [SerializeField] private GameObject adsConsentMenuObj;   //the consent and app tracking menu, asked once and kept

    private string rewardedAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";
    private string privacyPolicyUrl = "https://www.example.com/privacy-policy";

    private RewardedAd rewardedAd;
    private int requestedRewardType;   //the menu that asked for the ad, see GiveTheRewardToTheMenuThatAsked
    private bool watchedFullAd;


   private void Start()
   {
       //a kept consent initializes the ads in every scene, else the player is asked first...
       if (PlayerPrefs.HasKey("UserConsentForAds"))
       {
           StartCoroutine(CheckUserConsentAndInitializeSDK());
       }
       else
       {
           adsConsentMenuObj.SetActive(true);
       }
   }

   public void RequestingAd(int rewardType)
   {
       if (!CanShowAd())
       {
           return;
       }

       // The close handler reads this field when the ad closes, not the argument, so the latest
       // request decides which menu is rewarded.
       requestedRewardType = rewardType;

       RewardedAd.Load(rewardedAdUnitId, new AdRequest(), (RewardedAd ad, LoadAdError error) =>
       {
           if (error != null)
           {
               Debug.LogWarning("Rewarded ad failed to load : " + error.GetMessage());
               // A failed load returns here, so the asking menu gets no reward call at all.
               return;
           }

           rewardedAd = ad;
           Show();
       });
   }

   public bool CanShowAd()
   {
       return allPermissionStuffDone;
   }

   public void Show()
   {
       if (rewardedAd == null || !rewardedAd.CanShowAd())
       {
           return;
       }

       // Reset for each show, and set true only when the SDK grants the reward, so closing the ad
       // early passes false.
       watchedFullAd = false;
       // Subscribed before Show so the handler is in place when the ad closes.
       rewardedAd.OnAdFullScreenContentClosed += () => GiveTheRewardToTheMenuThatAsked(requestedRewardType, watchedFullAd);
       rewardedAd.Show((Reward reward) => watchedFullAd = true);
   }

   //the numbers are the ones the menus ask with : 4 is the fuel pump's own "ShowAd4", 9 the cash shop's own ad action...
   void GiveTheRewardToTheMenuThatAsked(int rewardType, bool watchedFullAd)
   {
       // Unknown types fall through with no call. Example: RequestingAd(4) ends in the fuel pump's
       // full-tank refill, given the watched flag.
       switch (rewardType)
       {
           case 1: DriverStaminaAndSleepMenu.instance.RewardThePlayer(watchedFullAd); break;
           case 2: EmergencyFuelMenu.instance.RewardThePlayerForEmergencyFuel(watchedFullAd); break;
           case 3: VehicleRecoveryMenu.instance.RewardThePlayer(watchedFullAd); break;
           case 4: MyFuelPumpMenu.instance.RewardThePlayerForNormFuelRefillFullTank(watchedFullAd); break;
           case 5: JobCompletedMenu.instance.RewardThePlayer(watchedFullAd); break;
           case 6: MyGameManager.instance.RefreshQJobsCategoryListAfterWatchingAds(watchedFullAd); break;
           case 7: CustomizationSceneManager.instance.RewardThePlayerForXtraSellValue(watchedFullAd); break;
           case 8: CustomizationSceneManager.instance.RewardThePlayerForVehicleReport(watchedFullAd); break;
           case 9: MyGameManager.instance.IAPMangMenuScript.RewardThePlayer(watchedFullAd); break;
           case 10: CustomizationSceneManager.instance.RewardThePlayerForCleaningVehicle(watchedFullAd); break;
       }
   }

   public void SetUserConsent(bool userConsentStatus)
   {
       PlayerPrefs.SetInt("UserConsentForAds", userConsentStatus ? 1 : 0);

       adsConsentMenuObj.SetActive(false);

       StartCoroutine(CheckUserConsentAndInitializeSDK());
   }

   public void ManualRequestNewUserConsentForAdsCycle()
   {
       adsConsentMenuObj.SetActive(true);
   }

   public void OpenPrivacyPolicyUrlPage()
   {
       Application.OpenURL(privacyPolicyUrl);
   }

   public IEnumerator CheckUserConsentAndInitializeSDK()
   {
       // Set before initialization is requested, so CanShowAd turns true at once, and the
       // initialize callback ignores the returned status.
       this.allPermissionStuffDone = true;
       MobileAds.Initialize((InitializationStatus initStatus) => { });
       yield break;
   }
}
