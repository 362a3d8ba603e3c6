using UnityEngine;
using Xunit;

namespace Tests
{
    public class GarageJobTruckTrailersTests : GameTest
    {
        [Fact]
        public void ATruckChosenForTheOwnedVehicleJobsLeavesNoTrailerCoupledInTheTrucksFiles()
        {
            Boot();
            MyGameManager.instance.AddRemoveCash(40000);
            MyGameManager.instance.SavePlayerCashAndFile();
            Click("Pause");
            Click("Garage");
            Click("BuyVehiclesMenu");
            Click("Semi Trucks");
            Click("Volvo");
            Click("BuyVehicleButton");
            Click("Garage 2");
            Click("ConfirmPurchaseButton");
            MyGameManager.allVehicleStatusVariables[0].connTrailerSaveLoadName = "sT200";
            SaveLoadSystem.SaveVehicleFile(MyGameManager.allVehicleStatusVariables[0]);
            Click("ExitBuyVehiclesButton");

            Click("OwnedVehiclesMenu");
            Click("Select Truck for Job");
            Click("Semi Trucks");
            Click("Volvo");
            Assert.Equal("", SaveLoadSystem.LoadVehicleFile("tT380").connTrailerSaveLoadName);
            Assert.Empty(Host.Errors);
        }
    }
}
