/*
 * Tests the cash shop, its rejection popup and the rewarded ads through clicks. Purchase results
 * come from UnityPurchasing.PurchasesSucceed. Restart clears the store controller's static field
 * before booting, and BootTheAppAnew then fills in the first-start profile and language menus, so
 * each test begins as a first launch. Every static a test flips is put back in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class CashShopAndAdsTests : GameTest
    {
        const string Shop = "General/IAPManager/IAPCashMenu";

        /// <summary>A new start of the app: the store connection that an earlier start's shop made is gone.</summary>
        void Restart()
        {
            // The instance argument is null because the field is static; without this the
            // controller would outlive Boot. A wrong field name makes GetField return null, and
            // then this line throws.
            typeof(MyIAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Boot();
        }

        void BootTheAppAnew(string name)
        {
            Restart();
            Type("PlayerNameInput", name);
            Click("SaveProfileButton");
            Click("English");
        }

        [Fact]
        public void TheShopShowsItsPricesAnUnpaidPurchaseIsRefusedAndAPaidOneAddsItsCashEachTime()
        {
            BootTheAppAnew("Ana");
            Click("Pause");
            Click("BuyCashButton");
            Assert.False(Shown("Canvas/PauseMenu"));
            Assert.Equal("$0.99", TextOf(Shop + "/Bundle0/Price"));
            Assert.Equal("$199.99", TextOf(Shop + "/Bundle7/Price"));

            // While purchases are set to fail, a buy shows the failure text and adds no cash.
            Click("BuyCashBundle0");
            Assert.Equal("Failed! Nothing was bought.", TextOf(Shop + "/RestoreProgress/ProgressText3"));
            Assert.Equal(0, MyGameManager.instance.playerRecordFile.playerCash);

            // Switched on only for these two clicks and off again in finally, so a failure here
            // cannot make later tests' purchases succeed.
            UnityPurchasing.PurchasesSucceed = true;
            try
            {
                Click("BuyCashBundle0");
                Click("BuyCashBundle0");
            }
            finally
            {
                UnityPurchasing.PurchasesSucceed = false;
            }
            // Two buys of the first bundle saved 10000, so each adds 5000, and bundle 0's buy
            // counter reaches 2.
            Assert.Equal(10000, SaveLoadSystem.LoadPlayerStatus().playerCash);
            Assert.Equal(2, MyGameManager.instance.PP_CashBundlesTotalBuys[0]);

            Click("RestorePurchasesButton");
            Assert.True(Shown(Shop + "/RestoreProgress"));
            Host.Frames(60);
            Assert.False(Shown(Shop + "/RestoreProgress"));
            Click("CloseCashShopButton");
            Assert.False(Shown(Shop));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheRejectPurchasePopupOpensTheShopOrCloses()
        {
            BootTheAppAnew("Ana");
            Click("Pause");
            Click("Garage");
            // Found through the Canvas transform because GameObject.Find does not return inactive
            // objects, and the popup stays inactive until it is set active here.
            GameObject reject = GameObject.Find("Canvas").transform.Find("RejectPurchaseMenu").gameObject;
            reject.SetActive(true);
            Host.Frames(2);
            // GetCashButton closes the popup and opens the cash shop, whose price label then
            // shows; CloseRejectButton below only closes the popup.
            Click("GetCashButton");
            Assert.False(reject.activeSelf);
            Assert.Equal("$0.99", TextOf(Shop + "/Bundle0/Price"));

            Click("CloseCashShopButton");
            reject.SetActive(true);
            Host.Frames(2);
            Click("CloseRejectButton");
            Assert.False(reject.activeSelf);
            Assert.False(Shown(Shop));
        }

        [Fact]
        public void AfterConsentARewardedAdGivesEachAskingMenuItsOwnReward()
        {
            BootTheAppAnew("Ana");
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured to check that the privacy button opens its address, and
            // it is restored in finally so later output is not lost.
            Console.SetOut(output);
            try
            {
                Click("PrivacyPolicyButton");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("[open url] https://www.example.com/privacy-policy", output.ToString());
            Click("AllowAdsButton");
            Assert.False(Shown("Canvas/AdsConsentMenu"));

            // The counter is set to 3 first: the cash shop's free-cash ad adds 1000 and leaves the
            // counter alone, while the jobs menu's ad below sets it to 0 and adds no cash.
            MyGameManager.instance.playerRecordFile.qVisdForThisPackedAdSingle = 3;
            Click("Pause");
            Click("BuyCashButton");
            Click("FreeCashButton");
            Assert.Equal(1000, SaveLoadSystem.LoadPlayerStatus().playerCash);
            Assert.Equal(3, MyGameManager.instance.playerRecordFile.qVisdForThisPackedAdSingle);

            GameObject.Find("Canvas").transform.Find("SelectJobsMenu").gameObject.SetActive(true);
            Host.Frames(2);
            MyAppControllerScript.instance.ShowAnyAvaiableReWardedAd();   // the jobs menu's quick-jobs refresh
            Assert.Equal(0, MyGameManager.instance.playerRecordFile.qVisdForThisPackedAdSingle);
            Assert.Equal(1000, MyGameManager.instance.playerRecordFile.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WithoutConsentNoAdIsShownAPurchaseAfterAnAdIsNotBlockedAndAKeptConsentServesTheNextStart()
        {
            BootTheAppAnew("Ana");
            Click("Pause");
            Click("BuyCashButton");
            Click("FreeCashButton");
            // Before consent the free-cash button gives nothing; allowing ads stores 1 under
            // UserConsentForAds, and that kept value skips the consent menu after the restart.
            Assert.Equal(0, MyGameManager.instance.playerRecordFile.playerCash);
            Click("CloseCashShopButton");
            Click("AllowAdsButton");
            Assert.Equal(1, PlayerPrefs.GetInt("UserConsentForAds"));

            Restart();
            Assert.False(Shown("Canvas/AdsConsentMenu"));
            Click("Pause");
            Click("BuyCashButton");
            Click("FreeCashButton");
            // Purchases still fail here, but a buy right after the ad, which paid 1000, reaches
            // its result text instead of being blocked.
            Click("BuyCashBundle1");
            Assert.Equal(1000, MyGameManager.instance.playerRecordFile.playerCash);
            Assert.True(Shown(Shop + "/RestoreProgress/ProgressText3"));
            Assert.Empty(Host.Errors);
        }
    }
}
