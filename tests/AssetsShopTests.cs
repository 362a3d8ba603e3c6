/*
 * Drives the pause menu's asset shop through clicks and checks what buying a garage does to the
 * cash, the shop's buttons and the saved record, after a restart and in the garage scene's copy of
 * the shop. OpenTheShop goes through the pause menu, so it must run from the game scene, and each
 * test ends by asserting that the host logged no errors.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AssetsShopTests : GameTest
    {
        const string Shop = "Canvas/PauseMenu/BuyAssettsMenu";

        /// <summary>
        /// A property, not a cached value, so each read goes through whatever
        /// MyGameManager.instance is at that moment, as after a Boot.
        /// </summary>
        static PlayerStatus Record { get { return MyGameManager.instance.playerRecordFile; } }

        void OpenTheShop()
        {
            Click("Pause");
            Click("Buy Assets");
        }

        [Fact]
        public void ABoughtGarageTakesItsPriceAndIsOwnedAfterARestartInTheGaragesShopToo()
        {
            Boot();
            MyGameManager.instance.AddRemoveCash(1000);
            OpenTheShop();
            Assert.True(Shown("Canvas/PauseMenu"));
            // The button labels count from one but the shop's paths count from zero: buying Garage
            // 1 disables Garage0's button.
            Click("Buy Garage 1");
            Assert.True(Shown(Shop + "/ConfirmAssettPurchaseMenu"));
            Click("Confirm Purchase");

            Assert.False(Shown(Shop + "/ConfirmAssettPurchaseMenu"));
            // 1000 was added and $500 is left, so this garage costs 500, and its owned entry shows
            // the +10% booster.
            Assert.Equal("$500", TextOf("Canvas/PauseMenu/PlayerCashText"));
            Assert.Equal(1, MyGameManager.instance.GetTotalOwnedGarages());
            Assert.False(Interactable(Shop + "/AssettsListMenu/Garage0/BuyGarage0Button"));
            Assert.Equal("+10%", TextOf(Shop + "/AssettsListMenu/Garage0/Booster"));

            // The restart shows that the purchase comes back from the saved record: 500 cash, and
            // the owned-status list at index 4 reads one owned and one not.
            Boot();
            Assert.Equal(500, Record.playerCash);
            Assert.Equal(new[] { 1, 0 }, Record.assettTypesIDOwnedStatus[4]);
            Click("Pause");
            Click("Garage");
            Click("BuyAssettsMenu");
            // The second garage stays buyable, so only the bought one is locked in the garage
            // scene's shop.
            Assert.False(Interactable("Canvas/BuyAssettsMenu/AssettsListMenu/Garage0/BuyGarage0Button"));
            Assert.True(Interactable("Canvas/BuyAssettsMenu/AssettsListMenu/Garage1/BuyGarage1Button"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APurchaseIsRefusedForTooLittleCashOrTooLowAnXPLevelAndACancelLetsAnotherBeChosen()
        {
            // With no cash added, the first garage cannot be paid for, and the cash refusal
            // replaces the confirm menu.
            Boot();
            OpenTheShop();
            Click("Buy Garage 1");
            Click("Confirm Purchase");
            Assert.True(Shown(Shop + "/RejectAssettForCashMenu"));
            Assert.False(Shown(Shop + "/ConfirmAssettPurchaseMenu"));
            Assert.Equal(0, MyGameManager.instance.GetTotalOwnedGarages());
            Click("CloseRejectAssettForCashMenu");

            // With 5000, the refusal for the second garage is the XP one, and nothing is taken
            // from the cash.
            MyGameManager.instance.AddRemoveCash(5000);
            Click("Buy Garage 2");
            Click("Confirm Purchase");
            Assert.True(Shown(Shop + "/RejectAssettForXPMenu"));
            Assert.Equal(5000, Record.playerCash);
            Assert.Equal(0, MyGameManager.instance.GetTotalOwnedGarages());
            Click("CloseRejectAssettForXPMenu");

            Click("Buy Garage 2");
            // Cancel must close the confirm menu and leave the shop ready for a fresh choice.
            Click("Cancel");
            Assert.False(Shown(Shop + "/ConfirmAssettPurchaseMenu"));
            Click("Buy Garage 1");
            Assert.True(Shown(Shop + "/ConfirmAssettPurchaseMenu"));
            Assert.Empty(Host.Errors);
        }
    }
}
