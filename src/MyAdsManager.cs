using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyAdsManager : MonoBehaviour
{
    //To use in game controller script to setup ads on long conditional events
    [HideInInspector] public bool allPermissionStuffDone = false;


   public void RequestingAd(int rewardType)
   {
   }

   public bool CanShowAd()
   {
       return allPermissionStuffDone;
   }

   public void Show()
   {
   }

   public void SetUserConsent(bool userConsentStatus)
   {
   }

   public void ManualRequestNewUserConsentForAdsCycle()
   {
   }

   public void OpenPrivacyPolicyUrlPage()
   {
   }

   public IEnumerator CheckUserConsentAndInitializeSDK()
   {
       // Runs before the coroutine's first yield, so the flag reads true right after
       // StartCoroutine returns.
       this.allPermissionStuffDone = true;
       yield break;
   }
}
