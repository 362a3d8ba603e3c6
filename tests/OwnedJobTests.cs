/*
 * Checks jobs tied to vehicles the player owns. After buying a trailer and a rigid truck and
 * booting again, the jobs menu lists each vehicle's jobs under its own tab. Selling the trailer
 * empties its list at once while the rigid truck's saved jobs stay. A job for an owned truck
 * spawns the owned trailer, which couples by its king pin and shows the job's cargo once the
 * pick-up is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class OwnedJobTests : GameTest
    {
        [Fact]
        public void ABoughtTrailerAndRigidTruckListTheirJobsEachUnderItsOwnTabAndTheSoldTrailersJobsGo()
        {
            BootInGarage(50000);
            BuyABrenarTrailerAndTheBoxTruck();

            Boot();
            Click("Jobs");
            // The trailer tab opens first with three tickets, and the quick jobs list stays
            // hidden.
            Assert.Equal(3, Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").childCount);
            Assert.False(Shown("Canvas/SelectJobsMenu/QuickJobsList"));
            Click("TruckJobsTab");
            Assert.False(Shown("Canvas/SelectJobsMenu/TrailerJobsList"));
            Assert.Equal(3, Find("Canvas/SelectJobsMenu/TruckJobsList/TruckJobsTickets/NormalJobs").childCount);
            // In the fresh lists, index 1 holds the rigid truck's jobs, and each of them has 3 as
            // element 2.
            Assert.All(MyGameManager.instance.GetAllFreshUpdatedJobsLists()[1], job => Assert.Equal(3, job[2]));

            Click("CloseJobsButton");
            Click("Pause");
            Click("Garage");
            Click("OwnedVehiclesMenu");
            Click("Brenar Dump 28");
            Click("SellVehicleButton");
            Click("ConfirmSellButton");
            // Selling the trailer empties list 0 at once, while the three saved rigid jobs remain.
            Assert.Empty(MyGameManager.instance.GetAllFreshUpdatedJobsLists()[0]);
            Assert.Equal(3, SaveLoadSystem.LoadPlayerStatus().savedRigidJobArraysListDone.Count);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheOwnedTrailerOfAnOwnedVehicleJobCouplesAndCarriesTheCargo()
        {
            BootInGarage(60000);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("TrailersTab");
            Click("BrenarButton");
            BuyTheShownVehicle();

            Boot();
            Click("Jobs");
            // The first ticket's button is invoked directly, whatever its name.
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            Click("TakeJobButton");
            Click("CloseJobsButton");
            int[] job = MyGameManager.instance.playerRecordFile.activeJobValues;
            // The trailer is placed exactly 8 units behind the truck along the truck's forward
            // axis.
            Assert.Equal(Find(Truck + "(Clone)").position - 8f * Find(Truck + "(Clone)").forward, Find("FlatbedTrailer(Clone)").position);
            Touch("Driver", Truck + "(Clone)/DriverDoorZone", "Enter");
            Click("DoorButton");
            // Coupling happens when the FifthWheel touches the KingPin. After parking at the
            // pick-up, job[6], the CargoHolder child at index job[8] must be active.
            Touch(Truck + "(Clone)/FifthWheel", "FlatbedTrailer(Clone)/KingPin", "Enter");
            Click("CoupleTrailerButton");
            Touch(Truck + "(Clone)", PointName(job[6]), "Enter");
            Click("NormalParkingButton");
            Assert.True(Find("FlatbedTrailer(Clone)/CargoHolder").GetChild(job[8]).gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }
    }
}
