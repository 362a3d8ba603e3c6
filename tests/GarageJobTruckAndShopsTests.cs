/*
 * Drives the garage through its menus to check the truck chosen for owned-vehicle trailer jobs,
 * the paid vehicle report, vehicle cleaning and the paint shop, reading results both from the
 * screen and from the saved player and vehicle files. Each test sets cash directly or through
 * BootInGarage, moves through menus with Click by button name, and often boots again to show that
 * what was saved survives a restart. Costs are checked by starting with exactly the price, so the
 * cash text lands on $0. Every test ends by requiring that no errors were logged.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GarageJobTruckAndShopsTests : GameTest
    {
        [Fact]
        public void AnotherTruckForTheOwnedVehicleJobsCancelsTheJobInProgressFirstAndIsKeptForTheJobsNotTaken()
        {
            Boot();
            // Adds the trailer jobs for argument 1 before any vehicle is bought, so the three
            // normal jobs checked below exist when a truck is later chosen for them.
            MyGameManager.instance.AddNewSemiTruckTrailerJobsInToTheMainList(1);
            MyGameManager.instance.AddRemoveCash(100000);
            // Saves the added cash and jobs to the player file before the garage is entered, so
            // the later boots load them.
            MyGameManager.instance.SavePlayerCashAndFile();
            Click("Pause");
            Click("Garage");
            Click("BuyVehiclesMenu");
            ShowVolvos();
            // Two vehicles are bought, tT380 and the one after it, giving owned trucks 0 and 1
            // that the job's truck index is compared against below.
            BuyTheShownVehicle();
            Click("Next");
            BuyTheShownVehicle();

            // A job for the owned trailer, taken in the level scene with the first truck (tT380).
            Boot();
            Click("Jobs");
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            Click("TakeJobButton");
            // activeJobValues[2] holds the index of the truck given to the job, and 0 is the first
            // truck bought.
            Assert.Equal(0, SaveLoadSystem.LoadPlayerStatus().activeJobValues[2]);

            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            Click("Select Truck for Job");
            ShowVolvos();
            // The job's own truck is already the one; another asks first, and keeping the job changes nothing.
            Assert.False(Shown("Canvas/ActiveJobVehicleMsg"));
            // Showing the second truck while a job runs raises the question, and keeping the job
            // leaves the active job saved.
            Click("Next");
            Click("Keep the Job");
            Assert.NotNull(SaveLoadSystem.LoadPlayerStatus().activeJobValues);
            // Stepping back and forward shows the second truck again, so the question comes up a
            // second time and the job is cancelled.
            Click("Previous");
            Click("Next");
            Click("Cancel the Job");
            Host.Frames(10);

            Assert.False(Shown("Canvas/ActiveJobVehicleMsg"));
            PlayerStatus record = SaveLoadSystem.LoadPlayerStatus();
            Assert.Null(record.activeJobValues);
            // All three normal jobs remain, each with 0 in slot 1, so none is taken, and 1 in slot
            // 2, the second truck shown when the job was cancelled.
            Assert.Equal(3, record.savedNormJobArraysListDone.Count);
            Assert.All(record.savedNormJobArraysListDone, job => Assert.Equal(new[] { 0, 1 }, new[] { job[1], job[2] }));

            // After a restart the owned list marks the truck of the jobs, and no job keeps it from another choice.
            Boot();
            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            // The deal icon marks the truck the jobs use, OwnedVehicle1, which matches truck index
            // 1 saved above.
            Assert.False(Shown("Canvas/OwnedVehiclesMenu/OwnedVehiclesList/OwnedVehicle0/Content/DealIcon"));
            Assert.True(Shown("Canvas/OwnedVehiclesMenu/OwnedVehiclesList/OwnedVehicle1/Content/DealIcon"));
            Click("Select Truck for Job");
            // With no active job, showing the first vehicle switches every job's truck to index 0
            // and raises no question.
            ShowVolvos();
            Assert.False(Shown("Canvas/ActiveJobVehicleMsg"));
            Assert.All(SaveLoadSystem.LoadPlayerStatus().savedNormJobArraysListDone, job => Assert.Equal(0, job[2]));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheReportCosts3000AndShowsTheTopSpeedAsAWatchedAdDoesAndTooLittleCashShowsItsMessage()
        {
            // Starts with exactly the report's 3000, so the first report leaves $0 and the second
            // must come through the ad.
            BootInGarage(3000);
            Click("BuyVehiclesMenu");
            ShowVolvos();

            Click("ReportMenuButton");
            Click("Buy Report");
            Host.Frames(10);
            // The bought report shows the shown vehicle's top speed and closes its menu.
            Assert.Equal("110 KM/H", TextOf("Canvas/ReportTopSpeedText"));
            Assert.Equal("$0", TextOf("Canvas/MainMenu/PlayerCashText"));
            Assert.False(Shown("Canvas/ReportMenu"));

            Click("Next");
            Click("ReportMenuButton");
            Click("Buy Report");
            Assert.True(Shown("Canvas/NotEnoughCashForReportMsg"));
            Click("Watch an Ad for the Report");
            // The reward is called with true, as a fully watched ad does, and fills in the next
            // vehicle's top speed without charging.
            CustomizationSceneManager.instance.RewardThePlayerForVehicleReport(true);
            Host.Frames(10);
            Assert.Equal("120 KM/H", TextOf("Canvas/ReportTopSpeedText"));

            // After a restart the cash is still 0, so the paid report was saved and the ad report
            // cost nothing.
            Boot();
            Assert.Equal(0, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CleaningAnOwnedVehicleCostsItsPriceAndClearsTheDirtInItsFileAndTooLittleCashOffersTheAd()
        {
            // 40500 is the first vehicle's 40000 plus the $500 cleaning, so one cleaning brings
            // cash to 0 and the second has too little.
            BootInGarage(40500);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            // Dirt is set on the bought vehicle's status and saved, so its file holds a nonzero
            // value for the cleaning to clear.
            MyGameManager.allVehicleStatusVariables[0].dirtOpacityValue = 40f;
            SaveLoadSystem.SaveVehicleFile(MyGameManager.allVehicleStatusVariables[0]);
            Click("ExitBuyVehiclesButton");
            Click("OwnedVehiclesMenu");
            Click("OwnedVehicle0");

            Click("Clean Vehicle");
            Click("Clean for $500");
            // The check reads the vehicle file, so the cleaning must have saved the cleared dirt
            // and not only changed the shown vehicle.
            Assert.Equal(0f, SaveLoadSystem.LoadVehicleFile("tT380").dirtOpacityValue);
            Assert.Equal("$0", TextOf("Canvas/MainMenu/PlayerCashText"));
            Assert.False(Shown("Canvas/CleanVehicleMenu"));

            Click("Clean Vehicle");
            Click("Clean for $500");
            // With $0 the cleaning is refused, and its message offers the ad button instead.
            Assert.True(Shown("Canvas/NotEnoughCashForCleaningMsg/CleanAdButton"));

            Boot();
            Assert.Equal(0, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePaintShopIsBoughtOnceWithTheGamesCashAndTooLittleCashShowsTheRejectMenu()
        {
            // 24999 is one short of the paint shop's 25000, so the reject menu shows and
            // purchasedSkinMaker stays false in the file.
            BootInGarage(24999);
            Click("Paint Shop");
            Click("Buy Paint Shop");
            Assert.True(Shown("Canvas/RejectPurchaseMenu"));
            Assert.False(SaveLoadSystem.LoadPlayerStatus().purchasedSkinMaker);

            // One more dollar makes exactly 25000, and cash still ends at $0 after both clicks, so
            // the shop is charged once and its button is then disabled.
            MyGameManager.instance.AddRemoveCash(1);
            Click("Buy Paint Shop");
            Click("Buy Paint Shop");
            Assert.Equal("$0", TextOf("Canvas/MainMenu/PlayerCashText"));
            Assert.False(Interactable("Canvas/BuySkinMakerMsgMenu/BuyPaintShopButton"));
            PlayerStatus record = SaveLoadSystem.LoadPlayerStatus();
            Assert.True(record.purchasedSkinMaker);
            Assert.Equal(0, record.playerCash);

            // Booting again with new cash keeps the button disabled, so the bought flag comes back
            // from the saved record.
            BootInGarage(25000);
            Click("Paint Shop");
            Assert.False(Interactable("Canvas/BuySkinMakerMsgMenu/BuyPaintShopButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePaintShopUnboughtOnlyOffersItsPurchaseAndBoughtItPaints()
        {
            // 65000 covers the first vehicle's 40000 and the paint shop's 25000.
            BootInGarage(65000);
            Click("BuyVehiclesMenuButton");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("PaintMenuButton");
            // Until the shop is bought, the paint button opens only the purchase message, and the
            // owned vehicles button stays disabled while that message shows.
            Assert.True(Shown("Canvas/BuySkinMakerMsgMenu"));
            Assert.False(Shown("Canvas/PaintMenu"));
            Assert.False(Interactable("Canvas/MainMenu/OwnedVehiclesMenuButton"));
            Click("ClosePaintShopButton");
            Assert.True(Interactable("Canvas/MainMenu/OwnedVehiclesMenuButton"));

            // Once bought, closing and reopening leads to the paint menu, where a tap with Red
            // chosen and Save Skin store a body texture in the tT380 file.
            Click("PaintMenuButton");
            Click("Buy Paint Shop");
            Click("ClosePaintShopButton");
            Click("PaintMenuButton");
            Click("Red");
            Tap(960, 540);
            Click("Save Skin");
            Assert.NotNull(SaveLoadSystem.LoadVehicleFile("tT380").playerMadeBodySkinTexture);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheRejectedCustomizationRepairsTheBodyInThePartsShopOrCloses()
        {
            // No vehicle is bought here, and asking to paint the shown vehicle's body brings up
            // the reject menu, which either closes or, with Repair Body, opens the parts shop.
            BootInGarage(25000);
            BuyThePaintShop();
            Click("BuyVehiclesMenuButton");
            ShowVolvos();
            Click("PaintMenuButton");
            Click("Paint the Body");
            Click("CloseRejectButton");
            Assert.False(Shown("Canvas/RejectCustomizationMenu"));
            Assert.False(Shown("Canvas/PartsMenu/MyPartsMenuManager"));

            Click("Paint the Body");
            Click("Repair Body");
            Assert.False(Shown("Canvas/RejectCustomizationMenu"));
            Assert.True(Shown("Canvas/PartsMenu/MyPartsMenuManager"));
            Assert.Empty(Host.Errors);
        }
    }
}
