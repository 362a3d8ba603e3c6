/*
 * Checks the garage's parts shop and attachment menus end to end. A vehicle is bought, then parts,
 * rims, attachments and paid colours are bought and installed by pressing buttons. Each result is
 * checked on the shown model, in cash and in the vehicle's save file. RestartInTheGarage boots
 * again and reopens the first owned vehicle, so most tests prove a change survives a restart. From
 * the 4000 left after the 6000 V8, buying the vehicle from 50000 leaves 10000, and the later cash
 * checks follow that. In the asserted status rows, 1 marks the installed item, -1 an owned one not
 * installed and 0 one not owned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PartsAndAttachmentsTests : GameTest
    {
        /// <summary>Buys and installs the parts shop's off-road tyres on the vehicle shown.</summary>
        static void InstallTheOffroadTyres()
        {
            Click("PartsMenuButton");
            Click("Parts Shop");
            Click("Tyres");
            Click("Offroad Tyres");
            Click("Buy Part");
            Click("Install Part");
        }

        /// <summary>The game started again, in the garage with the owned vehicle shown.</summary>
        void RestartInTheGarage()
        {
            Boot();
            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            // The first owned vehicle is opened before Back, so the tests below can read its model
            // as tT380(Clone) or sT200(Clone).
            Click("OwnedVehicle0");
            Back();
        }

        [Fact]
        public void ABoughtPartIsInstalledAndKeptAndADriveWearsTheTrucksInstalledPartsSoTheReportShowsThemWornAndARepairCostsTheShareOfItsPriceItsMileageUsed()
        {
            BuyAVehicleInTheGarage(50000);
            Click("PartsMenuButton");
            Click("Parts Shop");
            Click("Engine");
            Click("V8 Engine");
            Click("Buy Part");
            Click("Install Part");
            // From 10000, the 6000 V8 leaves 4000.
            Assert.Equal(4000, MyGameManager.instance.playerCash);
            Assert.False(Shown("Canvas/PartsMenu/MyPartsMenuManager/AllPartsMenus/InstallPartButton"));
            // In engine row 0, the V8 at index 1 is installed and the first engine is owned but
            // not installed.
            Assert.Equal(new[] { -1, 1 }, SaveLoadSystem.LoadVehicleFile("tT380").allPartsStatus[0]);

            // The garage's first Volvo is the level's truck; the repair costs the V8's price (6000) by the share of its 20 km used.
            BootAndEnterTheTruck();
            Click("Engine");
            // The pedals are pressed to drive the truck before getting out, so the engine gathers
            // mileage.
            Press("ThrottlePedal", 1000);
            Press("BrakePedal", 400);
            Click("DoorButton");
            // The share left is (20 - mileage) / 20 as a percent, clamped to 0 to 100. At 0.4 km
            // it is 98.
            float left = Mathf.Clamp((20f - SaveLoadSystem.LoadVehicleFile("tT380").allPartsCurrMilage[0][1]) / 20f * 100f, 0f, 100f);
            RestartInTheGarage();
            Click("PartsMenuButton");
            Click("Parts Shop");
            Click("Damage Report");
            Assert.Equal("98%", TextOf("Canvas/VehicleDamageReport/EngineCondition/Text"));
            Click("Close Report");
            Click("Engine");
            // The V8 is owned, so its shop button is disabled.
            Assert.False(GameObject.Find("Canvas/PartsMenu/MyPartsMenuManager/AllPartsMenus/EngineParts/V8EngineButton").GetComponent<Button>().interactable);
            Click("Repair");
            // The cost is the price times the used share. With 98 left, 6000 × 2 / 100 gives 120.
            int cost = Mathf.RoundToInt(6000 * (100f - left) / 100f);
            Assert.Equal("$" + cost, TextOf("Canvas/RepairPartMenu/RepairCostText"));
            Click("Confirm Repair");

            // Repair takes the cost from cash, shows the part at 100% and saves its mileage as 0.
            Assert.Equal(4000 - cost, MyGameManager.instance.playerCash);
            Assert.Equal("100%", TextOf("Canvas/PartsMenu/MyPartsMenuManager/AllPartsMenus/PartCondition/PartConditionText"));
            Assert.Equal(0f, SaveLoadSystem.LoadVehicleFile("tT380").allPartsCurrMilage[0][1]);
            Click("Back to Parts");
            Click("Damage Report");
            Assert.Equal("100%", TextOf("Canvas/VehicleDamageReport/EngineCondition/Text"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PaidColoursAndInstalledTyresAreOnTheTruckAfterARestartInTheGarageAndOnTheLevel()
        {
            BuyAVehicleInTheGarage(50000);
            Click("AttachmentsMenuButton");
            Click("Wheels");
            Click("Rims");
            Click("Rim Colour");
            Tap(1150, 540);
            Click("Apply Colour");
            Click("Pay");
            Click("ExitMyRimsAttachsMenuManager");
            Click("Exterior");
            Click("Body Colour");
            Tap(1000, 600);
            Click("Apply Colour");
            Click("Pay");
            Back();
            InstallTheOffroadTyres();
            // The rim colour, the body colour and the tyres spend the whole 10000.
            Assert.Equal(0, MyGameManager.instance.playerCash);
            // The colours are read before any restart and serve as the expected values for both
            // models.
            Color rim = GameObject.Find("tT380(Clone)/Wheels/Steelrims").GetComponent<Renderer>().sharedMaterial.color;
            Color body = GameObject.Find("tT380(Clone)/Body").GetComponent<Renderer>().sharedMaterial.color;
            Assert.NotEqual(Color.white, rim);
            Assert.NotEqual(Color.white, body);

            // The garage's first Volvo is the level's truck too.
            foreach (string truck in new[] { "tT380(Clone)", Truck })
            {
                // Each pass either restarts in the garage or boots into the level's truck, then
                // reads the same three looks from that model.
                if (truck == Truck) BootAndEnterTheTruck(); else RestartInTheGarage();
                Assert.Equal(rim, GameObject.Find(truck + "/Wheels/Steelrims").GetComponent<Renderer>().sharedMaterial.color);
                Assert.Equal(body, GameObject.Find(truck + "/Body").GetComponent<Renderer>().sharedMaterial.color);
                // The tyres are read through material, not sharedMaterial, and matched by their
                // texture's name.
                Assert.Equal("OffroadTyres", GameObject.Find(truck + "/Wheels/Tyres").GetComponent<Renderer>().material.mainTexture.name);
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheSteeringWheelsColourMenuOpensThePickerAndItsMaterialIsKeptAfterARestart()
        {
            BuyAVehicleInTheGarage(50000);
            Click("AttachmentsMenuButton");
            Click("Interior");
            Click("Steering Wheel");
            Click("Red Wheel");
            Tap(1000, 500);
            Click("Apply Colour");
            // Red Wheel opens the colour picker on the steering wheel, and the paid colour must
            // raise no error.
            Click("Pay");
            Assert.Empty(Host.Errors);
            Click("Red Wheel");
            // After choosing Material 1 and restarting, the steering wheel must be black.
            Click("Material 1");
            RestartInTheGarage();
            Assert.Equal(Color.black, GameObject.Find("tT380(Clone)/Interior/SteeringWheel").GetComponent<Renderer>().sharedMaterial.color);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void InstalledTyresShowTheirTextureOnTheVehicleAndATrailerHasOnlyBrakesAndTyres()
        {
            BuyAVehicleInTheGarage(70000);
            InstallTheOffroadTyres();
            Assert.Equal("OffroadTyres", GameObject.Find("tT380(Clone)/Wheels/Tyres").GetComponent<Renderer>().material.mainTexture.name);

            Back();
            Click("BuyVehiclesMenu");
            Click("Trailers");
            Click("Brenar");
            BuyTheShownVehicle();
            Back();
            Click("PartsMenuButton");
            Click("Parts Shop");
            Transform sections = GameObject.Find("Canvas/PartsMenu/MyPartsMenuManager/PartsSectionsMainMenu").transform;
            // Only interactable buttons whose names end in "sButton" count. For a trailer they are
            // exactly Brakes and Tyres, and Engine is disabled.
            Assert.Equal(new[] { "BrakesButton", "TyresButton" }, sections.GetComponentsInChildren<Button>().Where(b => b.interactable && b.name.EndsWith("sButton")).Select(b => b.name));
            Assert.False(sections.Find("EngineButton").GetComponent<Button>().interactable);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BoughtAndInstalledRimsShowOnTheVehicleAfterARestart()
        {
            BuyAVehicleInTheGarage(50000);
            Click("AttachmentsMenuButton");
            Click("Wheels");
            Click("Rims");
            Click("Gold Rims");
            // Choosing gold rims shows them on the model as a preview before buying.
            Assert.True(Shown("tT380(Clone)/Wheels/Goldrims"));
            Click("Buy Rims");
            Click("Install Rims");

            RestartInTheGarage();
            Assert.True(Shown("tT380(Clone)/Wheels/Goldrims"));
            Assert.False(Shown("tT380(Clone)/Wheels/Steelrims"));
            // Gold rims are saved as rim type 2, and they leave 7000 of 10000, so they cost 3000.
            Assert.Equal(2, SaveLoadSystem.LoadVehicleFile("tT380").currChosenRimType);
            Assert.Equal(7000, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BoughtAndInstalledExteriorAttachmentsShowOnTheTruckAfterARestartOneOfACategory()
        {
            BuyAVehicleInTheGarage(50000);
            Click("AttachmentsMenuButton");
            Click("Exterior");
            Click("Roof Attachments");
            Click("Light Bar");
            Click("Sun Visor");
            // Light bar plus sun visor costs 3000. Beacon lights share the roof lights category
            // with the light bar, so they replace it and the total becomes 4500.
            Assert.Equal("3000", TextOf("Canvas/AttachmentsMenu/MyTrucksExtAttachsMenu/ExtTotalPriceText"));
            Click("Beacon Lights");
            Assert.False(Shown("tT380(Clone)/ExtAttachments/RoofLights/Lightbar"));
            Assert.Equal("4500", TextOf("Canvas/AttachmentsMenu/MyTrucksExtAttachsMenu/ExtTotalPriceText"));
            Click("Buy Attachments");
            Click("Install Attachments");

            RestartInTheGarage();
            Assert.True(Shown("tT380(Clone)/ExtAttachments/RoofLights/Beaconlights"));
            Assert.True(Shown("tT380(Clone)/ExtAttachments/SunVisors/Sunvisor"));
            Assert.False(Shown("tT380(Clone)/ExtAttachments/RoofLights/Lightbar"));
            // 10000 minus 4500 leaves 5500.
            Assert.Equal(5500, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ABoughtAndInstalledInteriorAttachmentIsInTheFileAndShowsAfterARestart()
        {
            BuyAVehicleInTheGarage(50000);
            Click("AttachmentsMenuButton");
            Click("Interior");
            Click("Dashboard");
            Click("Carbon Dashboard");
            Assert.True(Shown("tT380(Clone)/Interior/Dashboard/Carbondashboard"));
            Click("Buy Interior");
            Click("Install Interior");
            // The steering wheel of the dashboard's installed index is only previewed.
            Click("Back to Interior");
            Click("Steering Wheel");
            Click("Sport Wheel");
            Click("Back to Interior");
            Assert.False(Shown("tT380(Clone)/Interior/SteeringWheel/Sportwheel"));

            // In the dashboard row, index 2 (carbon) is installed.
            Assert.Equal(new[] { 0, 0, 1 }, SaveLoadSystem.LoadVehicleFile("tT380").trucksIntAttachmentsStatus[0]);
            RestartInTheGarage();
            Assert.True(Shown("tT380(Clone)/Interior/Dashboard/Carbondashboard"));
            Assert.False(Shown("tT380(Clone)/Interior/Dashboard/Plaindashboard"));
            // The carbon dashboard leaves 7000, so it cost 3000.
            Assert.Equal(7000, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ABoughtAndInstalledTrailerAttachmentShowsOnTheTrailerAfterARestart()
        {
            // With true, the vehicle shown afterwards is the sT200 trailer.
            BuyAVehicleInTheGarage(20000, true);
            Click("AttachmentsMenuButton");
            // A trailer is offered the wheels and the trailer's exterior, not the truck's menus.
            Assert.Equal(new[] { true, false, false, true }, GameObject.Find("Canvas/AttachmentsMenu").GetComponentsInChildren<Button>().Take(4).Select(b => b.interactable));
            Click("Trailer Exterior");
            Click("Lights Section");
            Click("LED Strips");
            Click("Buy Trailer Attachment");
            Click("Install Trailer Attachment");

            RestartInTheGarage();
            Assert.True(Shown("sT200(Clone)/ExtAttachments/LEDstrips"));
            Assert.False(Shown("sT200(Clone)/ExtAttachments/Markerlights"));
            // LED strips leave 2000 of the 20000 start.
            Assert.Equal(2000, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AVehiclesFileGivesItsLooksWhenItIsMadeInTheGarageAndOnAnOwnedJob()
        {
            BuyAVehicleInTheGarage(50000);
            // The paint shop and the colour picker (their own jobs) put a skin and colours on the vehicle; an
            // installed attachment saves them with the vehicle's file.
            var attachments = GameObject.Find("tT380(Clone)").GetComponent<MyVehicleActiveAttachments>();
            // An 8 by 4 skin is used so its width alone identifies it after the restart.
            attachments.ShowNewBodySkinTexture(new Texture2D(8, 4).EncodeToPNG());
            // Index 1 here is read back below as the body's sharedMaterials[1].
            attachments.bodyAndChasisMats[1].color = new Color32(0, 0, 200, 255);
            attachments.allRimAndBoltsAndTyreArtMats[0].color = new Color32(255, 215, 0, 255);
            Click("AttachmentsMenuButton");
            Click("Wheels");
            Click("Rims");
            Click("Chrome Rims");
            Click("Buy Rims");
            Click("Install Rims");

            RestartInTheGarage();
            Material[] body = GameObject.Find("tT380(Clone)/Body").GetComponent<Renderer>().sharedMaterials;
            // The width of 8 shows the set skin was reloaded.
            Assert.Equal(8, body[0].mainTexture.width);
            Assert.Equal(new Color32(0, 0, 200, 255), (Color32)body[1].color);
            Assert.Equal(new Color32(255, 215, 0, 255), (Color32)GameObject.Find("tT380(Clone)/Wheels/Chromerims").GetComponent<Renderer>().sharedMaterial.color);
            // Another vehicle of the garage keeps its shipped paint.
            Assert.Equal(Color.white, Host.AllObjects().First(g => g.name == "tT401").transform.Find("Body").GetComponent<Renderer>().sharedMaterials[1].color);

            // The player's trailer on an owned job shows what its file holds.
            BootAsNewPlayer("Ana");
            // The record is given truck index 0 before jobs are added from list 1. The sT202 file
            // is then saved before a trailer job is taken.
            MyGameManager.instance.playerRecordFile.allOrigTrucksIndexes.Add(0);
            MyGameManager.instance.AddNewSemiTruckTrailerJobsInToTheMainList(1);
            VehicleStatus trailerFile = ScriptableObject.CreateInstance<VehicleStatus>();
            trailerFile.saveLoadName = "sT202";
            // Index 1 in ext row 0 is expected to show Aeroskirts. Rims row 0 at index 2 matches
            // the rim type 2 that gold rims had above.
            trailerFile.trailersExtAttachmentsStatus = new[] { new[] { 0, 1 }, new[] { 0, 0 } };
            trailerFile.rimsAttachmentsStatus = new[] { new[] { 0, 0, 1 }, new int[2], new int[2] };
            SaveLoadSystem.SaveVehicleFile(trailerFile);
            Click("Jobs");
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            Click("TakeJobButton");
            Assert.True(Shown("BoxTrailer(Clone)/ExtAttachments/Aeroskirts"));
            Assert.True(Shown("BoxTrailer(Clone)/Wheels/Goldrims"));
            Assert.False(Shown("BoxTrailer(Clone)/Wheels/Steelrims"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TooLittleCashOpensTheRejectPopupInEachShopAndBuysNothing()
        {
            // From 41000 the vehicle leaves 1000, too little for any item tried below.
            BuyAVehicleInTheGarage(41000);
            Click("PartsMenuButton");
            Click("Parts Shop");
            Click("Horn");
            Click("Air Horn");
            Click("Buy Part");
            Assert.True(Shown("Canvas/RejectPurchaseMenu"));
            // The Buy button is still shown, since nothing was bought.
            Assert.True(Shown("Canvas/PartsMenu/MyPartsMenuManager/AllPartsMenus/BuyPartButton"));
            // The popup is hidden directly so the next shop opens without it.
            GameObject.Find("Canvas/RejectPurchaseMenu").SetActive(false);
            Back();

            Click("AttachmentsMenuButton");
            // Each tuple names the menu, the section, the item, its buy button and the button that
            // leads back out.
            foreach (var (menu, section, attachment, buy, back) in new[] { ("Wheels", "Rims", "Gold Rims", "Buy Rims", "Rim Bolts"),
                ("Exterior", "Front Attachments", "Chrome Bullbar", "Buy Attachments", "Back to Sections"), ("Interior", "Dashboard", "Carbon Dashboard", "Buy Interior", "Back to Interior") })
            {
                Click(menu);
                Click(section);
                Click(attachment);
                Click(buy);
                Assert.True(Shown("Canvas/RejectPurchaseMenu"));
                GameObject.Find("Canvas/RejectPurchaseMenu").SetActive(false);
                Click(back);
                Click("Exit");
            }
            Assert.Equal(1000, MyGameManager.instance.playerCash);
            // Cash must be 1000 both in memory and in the saved status.
            Assert.Equal(1000, SaveLoadSystem.LoadPlayerStatus().playerCash);
            VehicleStatus file = SaveLoadSystem.LoadVehicleFile("tT380");
            // Rim status is either absent or all zeros, so nothing was marked owned.
            Assert.True(file.rimsAttachmentsStatus == null || file.rimsAttachmentsStatus[0].All(s => s == 0));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APreviewNotInstalledGivesWayToTheInstalledAttachmentWhenItsMenuClosesAndAReplacedOneIsReinstalledForFree()
        {
            BuyAVehicleInTheGarage(50000);
            Click("AttachmentsMenuButton");
            Click("Interior");
            Click("Steering Wheel");
            Click("Sport Wheel");
            Click("Back to Interior");
            // The unbought preview gives way to the installed standard wheel once its menu closes.
            Assert.True(Shown("tT380(Clone)/Interior/SteeringWheel/Standardwheel"));
            Assert.False(Shown("tT380(Clone)/Interior/SteeringWheel/Sportwheel"));
            Click("ExitMyTrucksIntAttachsMenu");

            Click("Wheels");
            Click("Rim Bolts");
            Click("Spiked Bolts");
            Click("Buy Rims");
            Click("Install Rims");
            Click("Plain Bolts");
            // Picking the plain bolts again offers Install, and installing them costs nothing:
            // 8500 remains after the spiked bolts' 1500.
            Assert.True(Shown("Canvas/AttachmentsMenu/MyRimsAttachsMenuManager/InstallRimsButton"));
            Click("Install Rims");
            Click("Tyre Arts");
            Assert.True(Shown("tT380(Clone)/Wheels/Plainbolts"));
            Assert.Equal(8500, MyGameManager.instance.playerCash);
            // In the bolts row, plain at index 0 is installed, spiked is owned but not installed,
            // and the third is not owned.
            Assert.Equal(new[] { 1, -1, 0 }, SaveLoadSystem.LoadVehicleFile("tT380").rimsAttachmentsStatus[1]);
            Assert.Empty(Host.Errors);
        }
    }
}
