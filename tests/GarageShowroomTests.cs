/*
 * Exercises the garage showroom: the profile panel filled from the player's prefs and photo file,
 * opening and closing each menu with the back key, stepping through a brand's vehicles, and buying
 * and selling. Each purchase or sale is checked on screen, in the vehicle and player files, and
 * again after a restart. The camera test feeds input through Start.Program's drag and pinch,
 * together with the static PointerOverUI flag.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GarageShowroomTests : GameTest
    {
        [Fact]
        public void TheGarageStartsWithTheProfilePanelAndEachMenuOpensAndClosesWithTheBackKey()
        {
            // A 40 by 30 PNG is written as the profile photo before the player boots, so a texture
            // height of 30 on the panel shows this file was loaded.
            Directory.CreateDirectory(DataFolder);
            File.WriteAllBytes(Path.Combine(DataFolder, "playerProfPhoto.png"), new Texture2D(40, 30).EncodeToPNG());
            BootAsNewPlayer("Ana");
            // The XP level is set after boot but before the garage opens, and the panel shows it
            // as 4.
            PlayerPrefs.SetInt("PlayerXPLevel", 4);

            Click("Pause");
            Click("Garage");

            Assert.Equal("Ana", TextOf("Canvas/MainMenu/ProfilePanel/PlayerNameText"));
            Assert.Equal(30, GameObject.Find("Canvas/MainMenu/ProfilePanel/ProfilePhoto").GetComponent<RawImage>().texture.height);
            Assert.Equal("4", TextOf("Canvas/MainMenu/ProfilePanel/CurrXPLevelText"));
            Assert.Equal("40%", TextOf("Canvas/MainMenu/ProfilePanel/CurrProgressInTargetXPLevelText"));
            // The assets shop (another job's) is left out: its tabs have no target graphic yet; so is the paint menu, which
            // opens once the paint shop is bought.
            foreach (string menu in new[] { "OwnedVehiclesMenu", "BuyVehiclesMenu", "TrailersMenu", "PartsMenu", "AttachmentsMenu", "JobsMenu", "ReportMenu" })
            {
                // Each menu's button is named after the menu plus Button, and the menu object sits
                // directly under Canvas with the menu's name.
                Click(menu + "Button");
                Assert.True(Shown("Canvas/" + menu));
                Back();
                Assert.False(Shown("Canvas/" + menu));
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheShowroomStepsThroughABrandsVehiclesAndReleasesTheOneItLeaves()
        {
            BootInGarage(0);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            // A vehicle that is not owned carries a for-sale sign with its price.
            Assert.Equal("For sale: $40000", TextOf("tT380(Clone)/ForSaleSign"));

            Click("Next");
            // Stepping on hides the vehicle left behind, so only one showroom vehicle shows at a
            // time.
            Assert.False(Shown("tT380(Clone)"));
            Assert.Equal("Volvo VNL 640", TextOf("tT401(Clone)/NamePlate"));
            Click("Next");
            Click("Next");
            Assert.Equal("Box Truck", TextOf("tT459(Clone)/NamePlate"));
            // At tT459, the last vehicle, Next is disabled and changes nothing, and Previous
            // returns to tT422 and hides tT459.
            Click("Next");
            Assert.False(GameObject.Find("Canvas/BuyVehiclesMenu/ShowroomButtons/NextVehicleButton").GetComponent<Button>().interactable);
            Click("Previous");
            Assert.True(Shown("tT422(Clone)"));
            Assert.False(Shown("tT459(Clone)"));

            // A brand the garage holds no vehicle of leaves the showroom as it is.
            Click("Peterbilt");
            Assert.True(Shown("tT422(Clone)"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ABoughtVehicleCostsItsPriceAndIsOwnedAfterARestartAndTooLittleCashBuysNothing()
        {
            BootInGarage(50000);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            // The back key closes the confirm first, and leaves the menu under it open.
            Click("BuyVehicleButton");
            Back();
            Assert.False(Shown("Canvas/BuyVehicleConfirmMenu"));
            Assert.True(Shown("Canvas/BuyVehiclesMenu"));
            BuyTheShownVehicle();

            // 50000 less the 40000 price leaves $10000, the sale sign goes, the vehicle file is
            // written, and the bay list gets an entry ending in tT380.
            Assert.Equal("$10000", TextOf("Canvas/MainMenu/PlayerCashText"));
            Assert.False(Shown("tT380(Clone)/ForSaleSign"));
            Assert.True(File.Exists(VehicleFile("tT380")));
            Assert.Equal("1*0*0*tT380", SaveLoadSystem.LoadPlayerStatus().delBaysInfoListFromOrig[1][1]);
            Click("Next");
            // The 10000 left is too little for the next vehicle, so its buy button opens no
            // confirm and cash is unchanged.
            Click("BuyVehicleButton");
            Assert.False(Shown("Canvas/BuyVehicleConfirmMenu"));
            Assert.Equal(10000, MyGameManager.instance.playerCash);

            Boot();
            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            // After a restart the owned list holds exactly one entry, and choosing it shows tT380
            // with its name plate and no sale sign.
            Assert.Equal("Volvo VNL 300", TextOf("Canvas/OwnedVehiclesMenu/OwnedVehiclesList/OwnedVehicle0/Content/Name"));
            Assert.False(Shown("Canvas/OwnedVehiclesMenu/OwnedVehiclesList/OwnedVehicle1"));
            Click("OwnedVehicle0");
            Assert.True(Shown("tT380(Clone)/NamePlate"));
            Assert.False(Shown("tT380(Clone)/ForSaleSign"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ASoldVehiclePaysAThirdOfItsPriceAndIsGoneAfterARestart()
        {
            BuyAVehicleInTheGarage(40000);
            Click("OwnedVehiclesMenu");
            Click("OwnedVehicle0");

            Click("Sell");
            // The sell price is a third of 40000 with integer division, 40000 / 3 = 13333, shown
            // with a K suffix.
            Assert.Equal("13333K", TextOf("Canvas/SellVehicleMenu/SellPriceText"));
            Assert.Equal("Volvo VNL 300.", TextOf("Canvas/SellVehicleMenu/SaleInfoText"));
            // With no ads allowed no ad plays and the sale stays normal.
            Click("Watch an Ad for More");
            Assert.Equal(0, MyGameManager.instance.rewardForSellOrUpgradingVehiclesByWatchingAdVar);
            // Confirming pays the 13333, closes the menu, deletes the vehicle file and takes tT380
            // out of the bay list.
            Click("Confirm Sale");

            Assert.Equal("$13333", TextOf("Canvas/MainMenu/PlayerCashText"));
            Assert.False(Shown("Canvas/SellVehicleMenu"));
            Assert.False(File.Exists(VehicleFile("tT380")));
            Assert.DoesNotContain("tT380", string.Join(",", SaveLoadSystem.LoadPlayerStatus().delBaysInfoListFromOrig[1]));

            Boot();
            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            Assert.False(Shown("Canvas/OwnedVehiclesMenu/OwnedVehiclesList/OwnedVehicle0"));
            Assert.Equal(13333, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ADragTurnsTheGarageCameraAPinchBringsItCloserAndATouchOnTheUITurnsNothing()
        {
            BootInGarage(0);
            Transform camera = GameObject.Find("GarageCamera").transform;
            // The camera's distance is measured to a point 1.5 above the vehicle marker, before
            // any input.
            Vector3 target = GameObject.Find("VehicleMarker").transform.position + new Vector3(0f, 1.5f, 0f);
            float distance = Vector3.Distance(camera.position, target);

            // A drag of 100 across turns the camera's yaw into the 15 to 25 degree range, and a
            // pinch of 100 brings it about 2 closer to that point.
            Start.Program.Drag(100f, 0f);
            Host.Frames(10);
            Assert.InRange(camera.eulerAngles.y, 15f, 25f);
            Start.Program.Pinch(100f);
            Host.Frames(10);
            Assert.InRange(Vector3.Distance(camera.position, target), distance - 2.1f, distance - 1.9f);

            UnityEngine.EventSystems.EventSystem.PointerOverUI = true;
            // PointerOverUI is static, so the finally resets it even if the drag throws, and later
            // tests do not see a pointer over the UI.
            try
            {
                Start.Program.Drag(100f, 0f);
                Host.Frames(10);
            }
            finally
            {
                UnityEngine.EventSystems.EventSystem.PointerOverUI = false;
            }
            // The yaw stays in the same range, so the drag over the UI did not turn the camera.
            Assert.InRange(camera.eulerAngles.y, 15f, 25f);
            Assert.Empty(Host.Errors);
        }
    }
}
