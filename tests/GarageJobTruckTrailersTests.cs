/*
 * Checks that choosing a truck for the owned-vehicle jobs clears any trailer saved as coupled in
 * that truck's file, after a trailer name is first written into the bought truck's file so there
 * is something to clear.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GarageJobTruckTrailersTests : GameTest
    {
        [Fact]
        public void ATruckChosenForTheOwnedVehicleJobsLeavesNoTrailerCoupledInTheTrucksFiles()
        {
            BootInGarage(40000);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            MyGameManager.allVehicleStatusVariables[0].connTrailerSaveLoadName = "sT200";
            SaveLoadSystem.SaveVehicleFile(MyGameManager.allVehicleStatusVariables[0]);
            Click("ExitBuyVehiclesButton");

            Click("OwnedVehiclesMenu");
            Click("Select Truck for Job");
            ShowVolvos();
            Assert.Equal("", SaveLoadSystem.LoadVehicleFile("tT380").connTrailerSaveLoadName);
            Assert.Empty(Host.Errors);
        }
    }
}
