/*
 * Runs garage flows through the menus: buying a vehicle into a garage with or without a free bay,
 * selling one and the bay it frees, an ad-boosted sale, free mode, the garage camera views, and
 * the profile and cloud menus. Results are checked in the player status file, the on-screen text
 * and the cash. CameraDistance measures the garage camera from a point 1.5 above the vehicle
 * marker, so the view cases can tell where the camera went.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GarageBaysSaleAndModesTests : GameTest
    {
        static float CameraDistance()
        {
            return Vector3.Distance(Find("GarageCamera").position, Find("VehicleMarker").position + new Vector3(0f, 1.5f, 0f));
        }

        [Fact]
        public void AGarageWithoutAnEmptyBayOfTheVehiclesTypeRefusesThePurchaseAndOneWithRoomParksIt()
        {
            // Starting with 190000, two Volvos are bought and 90000 is left after the refused
            // third, so each cost 50000 and the refusal charged nothing.
            BootInGarage(190000);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("Next");
            BuyTheShownVehicle();
            Click("Next");

            Click("BuyVehicleButton");
            Assert.True(Shown("Canvas/BuyVehicleConfirmMenu/Garage1RoomText"));
            Assert.False(Shown("Canvas/BuyVehicleConfirmMenu/Garage2RoomText"));
            // Garage 2 has no free bay of this type, so it gets the not-enough-space menu instead
            // of the purchase.
            Click("Garage 2");
            Assert.True(Shown("Canvas/NotEnoughGarageSpaceMenu"));
            Assert.False(Shown("Canvas/BuyVehicleConfirmMenu"));
            Assert.Equal(90000, MyGameManager.instance.playerCash);

            Click("OK");
            Click("BuyVehicleButton");
            Click("ConfirmPurchaseButton");
            // Confirming parks the third Volvo in the garage with room; the bay entry in the
            // status file and the third owned vehicle's name both show it.
            Assert.Equal("1*0*2*tT422", SaveLoadSystem.LoadPlayerStatus().delBaysInfoListFromOrig[0][1]);
            Back();
            Click("OwnedVehiclesMenu");
            Assert.Equal("Volvo VNL 860", TextOf("Canvas/OwnedVehiclesMenu/OwnedVehiclesList/OwnedVehicle2/Content/Name"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ASoldVehiclesBayKeepsItsTypeAndTheRecoveryCountsItFree()
        {
            Boot();
            MyGameManager.instance.AddRemoveCash(40500);
            Click("Pause");
            Click("Buy Assets");
            Click("Buy Garage 1");
            Click("Confirm Purchase");
            Click("Garage");
            Click("BuyVehiclesMenu");
            ShowVolvos();
            Click("BuyVehicleButton");
            Click("ConfirmPurchaseButton");
            Back();
            Click("OwnedVehiclesMenu");
            Click("OwnedVehicle0");
            Click("Sell");
            Click("Confirm Sale");
            // After the sale the bay entry reads 0*0*0*0, and recovery then counts that bay among
            // two free ones.
            Assert.Equal("0*0*0*0", SaveLoadSystem.LoadPlayerStatus().delBaysInfoListFromOrig[0][1]);

            BootAndEnterTheTruck();
            Click("Recovery");
            Assert.Equal("2", TextOf("Canvas/VehicleRecoveryMenu/GarageRecovery/Garage0/FreeBays"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ASaleWithAnAdWatchedToItsEndPaysThePriceItShows()
        {
            BuyAVehicleInTheGarage(40000);
            Click("Allow Ads");
            Click("OwnedVehiclesMenu");
            Click("OwnedVehicle0");
            Click("Sell");
            Click("Watch an Ad for More");
            // Confirming after the ad must add exactly the shown price to cash, 20333 from zero.
            Assert.Equal("20333K", TextOf("Canvas/SellVehicleMenu/SellPriceText"));
            Assert.Equal("7K", TextOf("Canvas/SellVehicleMenu/BonusText3"));
            Click("Confirm Ad Sale");
            Assert.Equal(20333, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FreeModeLoadsTheChosenGarageInFreeModeOrTheOwnedGaragesSceneAndTheGarageFromTheRoadIsTheCareerOne()
        {
            BootInGarage(0);
            CustomizationSceneManager garage = CustomizationSceneManager.instance;
            Click("Free Mode");
            Click("Free Mode in Garage 2");
            Host.Frames(100);
            // A new CustomizationSceneManager instance shows the scene was loaded again. Here it
            // is in free mode, with the owned vehicles menu open and the camera about 8 away.
            Assert.NotSame(garage, CustomizationSceneManager.instance);
            Assert.Equal("GarageArea", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.False(MyGameManager.instance.thisScreenIsCarrerScene);
            Assert.True(Shown("Canvas/OwnedVehiclesMenu"));
            Assert.InRange(CameraDistance(), 7.9f, 8.1f);

            garage = CustomizationSceneManager.instance;
            // Once this asset is owned, Free Mode loads at once without the garage choice.
            MyGameManager.instance.JustBoughtAnAssett(4, 1);
            Click("Free Mode");
            Assert.NotSame(garage, CustomizationSceneManager.instance);
            Assert.False(Shown("Canvas/SelectGarageFreeModeMenu"));

            // Entering the garage the career way sets the career flag again.
            BootInGarage(0);
            Assert.True(MyGameManager.instance.thisScreenIsCarrerScene);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheCabinAndOutsideViewButtonsMoveTheGarageCamera()
        {
            BootInGarage(0);
            Click("Cabin View");
            // Cabin view puts the camera on the measured point itself; outside view takes it about
            // 10 away over the next 100 frames.
            Assert.Equal(0f, CameraDistance(), 2);
            Click("Outside View");
            Host.Frames(100);
            Assert.InRange(CameraDistance(), 9.9f, 10.1f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ANameSavedInTheGaragesProfileShowsAtOnceAndTheBackKeyClosesTheProfileAndCloudMenus()
        {
            BootAsNewPlayer("Ana");
            Click("Pause");
            Click("Garage");
            Click("Profile");
            Type("PlayerNameInput", "Bo");
            Click("SaveProfileButton");
            // The saved name reaches the main menu panel without a restart, and Back closes the
            // profile and cloud menus, leaving the main menu shown.
            Assert.Equal("Bo", TextOf("Canvas/MainMenu/ProfilePanel/PlayerNameText"));
            Back();
            Assert.False(Shown("Canvas/EditPlayerProfileMenu"));

            Click("Cloud Save");
            Back();
            Assert.False(Shown("Canvas/CloudSaveLoadMenu"));
            Assert.True(Shown("Canvas/MainMenu"));
            Assert.Empty(Host.Errors);
        }
    }
}
