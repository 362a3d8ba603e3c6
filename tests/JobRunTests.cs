/*
 * Plays jobs from start to end in the level scene by firing trigger enters and exits with Touch,
 * pressing the parking and job buttons, and reading the saved record and PlayerPrefs. Each taken
 * job is an int[] read by slot: job[6] and job[7] name the pick-up and drop-off points through
 * PointName, job[8] picks the cargo child, and job[11] and job[12] give the job's cash and XP.
 * Several tests boot again in the middle of a job to show that its state, cargo and bays come back
 * from the saved files.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class JobRunTests : GameTest
    {
        [Fact]
        public void TheJobsTruckLoadsAtThePickUpParkingNormallyAndUnloadsAtTheDropOffParkedPerfectlyInsideTheMark()
        {
            BootAsNewPlayer("Ana");
            int[] job = TakeABoxTruckJob();
            GameObject truck = GameObject.Find("BoxTruck(Clone)");
            // The job's cargo is the child of the truck's CargoHolder at index job[8].
            GameObject cargo = truck.transform.Find("CargoHolder").GetChild(job[8]).gameObject;

            // Entering the pick-up point asks how to park, and normal parking loads the cargo,
            // hides the pick-up point and shows no finish button.
            Touch("BoxTruck(Clone)", PointName(job[6]), "Enter");
            Assert.True(Shown("Canvas/ParkingQueryMsg"));
            Click("NormalParkingButton");
            Assert.True(cargo.activeSelf);
            Assert.False(Shown("Canvas/FinishParkingButton"));
            Assert.False(Shown("JobPoints/" + PointName(job[6])));

            Touch("BoxTruck(Clone)", PointName(job[7]), "Enter");
            // Perfect parking at the drop-off only offers the finish button, and leaving the
            // marker completes nothing, so the truck is moved onto the marker and its enter
            // completes the job.
            Click("PerfectParkingButton");
            Assert.True(Shown("Canvas/FinishParkingButton"));
            Touch("BoxTruck(Clone)", "ParkingMarker", "Exit");
            Assert.False(Shown("Canvas/JobCompletedMenu"));
            truck.transform.position = GameObject.Find("ParkingMarker").transform.position;
            Touch("BoxTruck(Clone)", "ParkingMarker", "Enter");

            Assert.True(Shown("Canvas/JobCompletedMenu"));
            // Completing the job unloads the cargo and clears activeJobValues from the saved
            // record.
            Assert.False(cargo.activeSelf);
            Host.Frames(120);   // the job's cash counts up over a second of real time
            Assert.Equal(job[11].ToString(), TextOf("Canvas/JobCompletedMenu/CurrJobCashText").TrimStart('$'));
            Assert.Null(SaveLoadSystem.LoadPlayerStatus().activeJobValues);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheCompletedJobsScreenCountsUpToTheCashXPAndLevelKeptOnContinueWithoutAndWithTheBonusThatDoublesThem()
        {
            BootAsNewPlayer("Ana");
            // Ads are allowed so the bonus button works in the second round.
            Click("AllowAdsButton");
            // The totals start at 0 cash, 0 XP and level 1 and carry over from the plain round to
            // the bonus round.
            int cash = 0, xp = 0, level = 1;
            foreach (bool bonus in new[] { false, true })
            {
                int[] job = TakeABoxTruckJob();
                Touch("BoxTruck(Clone)", PointName(job[6]), "Enter");
                Click("NormalParkingButton");
                Touch("BoxTruck(Clone)", PointName(job[7]), "Enter");
                Click("PerfectParkingButton");
                Click("FinishParkingButton");
                if (bonus) Click("GetBonusButton");
                // 700 frames let the count-up finish before the totals are read from the screen.
                Host.Frames(700);
                string[] shown = { TextOf("Canvas/JobCompletedMenu/TotalCashText"), TextOf("Canvas/JobCompletedMenu/CurrProgressInTargetXPLevelText"), TextOf("Canvas/JobCompletedMenu/CurrXPLevelText") };
                Click("ContinueButton");
                Assert.Equal("GarageArea", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

                // Each round adds 100 to the job's cash and XP, and the bonus doubles both, so a
                // job paying 2400 adds 2500, or 5000 with the bonus.
                cash += (job[11] + 100) * (bonus ? 2 : 1);
                xp += (job[12] + 100) * (bonus ? 2 : 1);
                while (xp >= 2500 + 500 * level) level++;   // where JobCompletedMenu.SetNextXpLevel's brackets end
                Boot();
                Assert.Equal(cash, SaveLoadSystem.LoadPlayerStatus().playerCash);
                Assert.Equal(xp, PlayerPrefs.GetInt("PlayerXP"));
                Assert.Equal(level, PlayerPrefs.GetInt("PlayerXPLevel"));
                // The screen totals, read before Continue, must match the saved ones written as
                // $cash, +xp and Level-level.
                Assert.Equal(new[] { "$" + cash, "+" + xp, "Level-" + level }, shown);
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void LeavingTheCompletedJobsScreenBeforeItsCountEndsKeepsTheLevelTheBracketsGiveForTheXP()
        {
            BootAsNewPlayer("Ana");
            // XP starts 50 short of 3000, where level 1's bracket ends, so a job worth at least 50
            // XP crosses into the next level.
            PlayerPrefs.SetInt("PlayerXP", 2950);
            int[] job = TakeABoxTruckJob();
            Touch("BoxTruck(Clone)", PointName(job[6]), "Enter");
            Click("NormalParkingButton");
            Touch("BoxTruck(Clone)", PointName(job[7]), "Enter");
            Click("NormalParkingButton");
            // Continue is clicked without waiting for the count, yet the saved level must be the
            // one the brackets give for 2950 plus the job's XP.
            Click("ContinueButton");

            int level = 1;
            while (2950 + job[12] >= 2500 + 500 * level) level++;
            Assert.Equal(level, PlayerPrefs.GetInt("PlayerXPLevel"));
        }

        [Fact]
        public void AQuickJobsTruckAndTrailerWaitAtThePickUpAndTheLoadedJobGoesOnToTheDropOffAfterARestart()
        {
            BootAsNewPlayer("Ana");
            // The quick job picked has 1 in slot 2 and 0 in slot 5, and its vehicles are then
            // looked up as tT401 and a flatbed trailer.
            int[] job = TakeAQuickJob(j => j[2] == 1 && j[5] == 0);
            Transform cargo = Find("FlatbedTrailer(Clone)/CargoHolder");
            // The truck waits on the pick-up's QuickJobPosPoint with the trailer 8 away, compared
            // to three decimal places, and the cargo not yet loaded.
            Assert.Equal(Find("JobPoints/" + PointName(job[6]) + "/QuickJobPosPoint").position, Find("tT401(Clone)").position);
            Assert.Equal(8f, Vector3.Distance(Find("tT401(Clone)").position, Find("FlatbedTrailer(Clone)").position), 3);
            Assert.False(cargo.GetChild(job[8]).gameObject.activeSelf);

            // The driver boards, the trailer is coupled when its king pin enters the fifth wheel,
            // and parking at the pick-up loads the cargo.
            Touch("Driver", "tT401(Clone)/DriverDoorZone", "Enter");
            Click("DoorButton");
            Touch("tT401(Clone)/FifthWheel", "FlatbedTrailer(Clone)/KingPin", "Enter");
            Click("CoupleTrailerButton");
            Touch("tT401(Clone)", PointName(job[6]), "Enter");
            Click("NormalParkingButton");
            Assert.True(cargo.GetChild(job[8]).gameObject.activeSelf);

            // After a restart the cargo is still loaded, the pick-up point stays hidden and tT401
            // is the active vehicle.
            Boot();
            Assert.True(Find("FlatbedTrailer(Clone)/CargoHolder").GetChild(job[8]).gameObject.activeSelf);
            Assert.False(Shown("JobPoints/" + PointName(job[6])));
            Assert.Equal(Find("tT401(Clone)"), MyVehicleInputController.instance.GetReqdActiveVehicle(0));
            // 130 frames let the route line be drawn, and it must start at the truck's z and end
            // within 20 of the drop-off point.
            Host.Frames(130);
            LineRenderer route = GameObject.Find("MinimapItems/ShowRouteLine").GetComponent<LineRenderer>();
            Assert.Equal(Find("tT401(Clone)").position.z, route.GetPosition(0).z);
            Assert.True(Vector3.Distance(Find("JobPoints/" + PointName(job[7])).position, route.GetPosition(route.positionCount - 1)) < 20f);
            Touch("tT401(Clone)", PointName(job[7]), "Enter");
            Click("NormalParkingButton");
            Assert.True(Shown("Canvas/JobCompletedMenu"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ACancelledJobLeavesNoPointNorRouteAndItsTrailerCoupledToTheLevelsTruckIsLetGoSoTheTruckDrivesOn()
        {
            BootAsNewPlayer("Ana");
            int[] job = TakeAQuickJob(j => j[2] == 1 && j[5] == 0);
            // The wait lets the route line appear before it is checked.
            Host.Frames(130);
            Assert.True(Shown("ShowRouteLine"));
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");
            // The trailer is coupled to the level's own truck, Truck, and not to a job truck.
            Touch(Truck + "/FifthWheel", "FlatbedTrailer(Clone)/KingPin", "Enter");
            Click("CoupleTrailerButton");

            Click("Pause");
            Click("CancelActiveJobButton");
            Click("CloseMenuButton");
            // Cancelling hides the pick-up point and the route and removes both trailer buttons.
            Assert.False(Shown("JobPoints/" + PointName(job[6])));
            Assert.False(Shown("ShowRouteLine"));
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons/UncoupleTrailerButton"));
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons/CoupleTrailerButton"));
            Click("EngineButton");
            // With the engine on and the throttle held for 30 frames, the truck must pass a speed
            // of 1, so it drives on after the trailer is let go.
            Start.Program.Press("ThrottlePedal", true);
            Host.Frames(30);
            Assert.True(TruckVC.Speed > 1f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AVehicleInABayIsInTheBayRecordAfterARestartAndTheBayIsNoLongerOfferedAsEmpty()
        {
            BootAsNewPlayer("Ana");
            TakeABoxTruckJob();
            // One empty bay of the wanted type exists in garage 0 before the box truck parks.
            Assert.Equal(1, MyGameManager.instance.CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(0, 0));

            // The box truck and then the driver enter bay 1 of garage 0, and each adds its name to
            // that bay's entry.
            Touch("BoxTruck(Clone)", "Garage0Bay1", "Enter");
            Touch("Driver", "Garage0Bay1", "Enter");

            Boot();
            // After a restart the entry ends with tT459,Driver, and the bay is no longer counted
            // as empty.
            Assert.Equal("1*0*0*tT459,Driver", SaveLoadSystem.LoadPlayerStatus().delBaysInfoListFromOrig[0][1]);
            Assert.Equal(0, MyGameManager.instance.CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(0, 0));
            // The driver leaving removes only his name from the bay entry in the in-memory record.
            Touch("Driver", "Garage0Bay1", "Exit");
            Assert.Equal("1*0*0*tT459", MyGameManager.instance.playerRecordFile.delBaysInfoListFromOrig[0][1]);
        }
    }
}
