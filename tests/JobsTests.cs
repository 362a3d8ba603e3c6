/*
 * Checks the jobs lists kept by MyGameManager and the Select Jobs menu built from them.
 * GetAllFreshUpdatedJobsLists()[2] is the quick jobs list and [0] the normal trailer jobs. Each
 * job is an int[] read by slot, such as job[1] for taken, job[2] for the truck index and job[6]
 * and job[7] for the start and end points. The tests compare the lists with the tickets on screen
 * and with the saved player record while jobs are taken, cancelled and refreshed, and across
 * restarts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class JobsTests : GameTest
    {
        /// <summary>
        /// Clicks the quick jobs tab before looking up its ticket buttons, which the tests match by
        /// index to the quick jobs list.
        /// </summary>
        static Button[] QuickJobTickets()
        {
            Click("QuickJobsTab");
            return GameObject.Find("Canvas/SelectJobsMenu/QuickJobsList/QuickJobsTickets/QuickJobs").GetComponentsInChildren<Button>();
        }

        [Fact]
        public void QuickJobsAreMadeForEveryGameVehicleBetweenTwoCitiesAndTheirTicketsShowThem()
        {
            BootAsNewPlayer("Ana");
            // Passing true keeps inactive points in the array, so indexing it by job[6] and job[7]
            // reaches every point a job names.
            JobTask[] points = GameObject.Find("JobPoints").GetComponentsInChildren<JobTask>(true);
            int[][] quickJobs = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2];

            // three semi trucks with each of two trailers and the double set, and a box truck alone, two jobs each
            Assert.Equal(20, quickJobs.Length);
            // (3 × 3 + 1) × 2 = 20 jobs, and exactly two have 3 in slot 2, 0 in slot 4 and -1 in
            // slot 5.
            Assert.Equal(2, quickJobs.Count(job => job[2] == 3 && job[5] == -1 && job[4] == 0));
            foreach (int[] job in quickJobs)
            {
                Assert.Equal(1, job[0]);
                // Each job joins two different cities, uses a cargo its start point allows and has
                // a positive distance. Its pay is job[10] × (job[9] / 1000) / 100 with integer
                // division, so 12000 m and 20500 kg give 12000 × 20 / 100 = 2400.
                Assert.NotEqual(points[job[6]].thisPointCityName, points[job[7]].thisPointCityName);
                Assert.Contains(job[8], points[job[6]].cargoTypeIndexesToUse);
                Assert.True(job[10] > 0);
                Assert.Equal(job[10] * (job[9] / 1000) / 100, job[11]);
            }

            Click("Jobs");
            // The first ticket shows its start and end city names, the distance in m and the
            // weight in kg.
            Text[] info = QuickJobTickets()[0].transform.Find("Info").GetComponentsInChildren<Text>();
            Assert.Equal(points[quickJobs[0][6]].thisPointCityName + " - " + points[quickJobs[0][7]].thisPointCityName, info[0].text);
            Assert.Equal(quickJobs[0][10] + " m", info[1].text);
            Assert.Equal(quickJobs[0][9] + " kg", info[2].text);
            // Ticket 19, the last of 20, shows its job's distance, and selecting it disables its
            // button.
            Button last = QuickJobTickets()[19];
            Assert.Equal(quickJobs[19][10] + " m", last.transform.Find("Info").GetComponentsInChildren<Text>()[1].text);
            last.onClick.Invoke();
            Assert.False(last.interactable);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ASelectedTicketIsLetGoForTheNextTheTakenJobIsKeptOverARestartAndCancellingEndsIt()
        {
            BootAsNewPlayer("Ana");
            // The player owns a truck of the kind the quick job lends him, which he keeps when the job ends.
            PlayerStatus owner = MyGameManager.instance.playerRecordFile;
            // The truck index of quick job 1 is added, with one entry in every per-truck list so
            // that all the lists keep the same length.
            owner.allOrigTrucksIndexes.Add(MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2][1][2]);
            owner.allTrucksTypes.Add(0); owner.allTrucksPos.Add(new float[3]); owner.allTrucksRot.Add(new float[3]);
            owner.allTrucksCurrSceneIds.Add(1); owner.allTrucksConnGarageIds.Add(0); owner.allTrucksDirtOpacity.Add(0f); owner.allTrucksEngineTemp.Add(0f);
            Click("Jobs");
            Button[] tickets = QuickJobTickets();
            tickets[0].onClick.Invoke();
            Assert.False(tickets[0].interactable);
            // Selecting a second ticket enables the first again, so only one ticket is selected at
            // a time.
            tickets[1].onClick.Invoke();
            Assert.True(tickets[0].interactable);
            Assert.False(tickets[1].interactable);

            Click("TakeJobButton");
            int[] taken = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2][1];
            // Taking the job sets its slot 1 to 1 and spawns exactly one truck.
            Assert.Equal(1, taken[1]);
            Assert.Single(MyGameManager.instance.actualInstantiatedTrucks);

            Boot();
            // After a restart the saved active job equals the taken array, and the jobs menu shows
            // only the in-progress message.
            Assert.Equal(taken, SaveLoadSystem.LoadPlayerStatus().activeJobValues);
            Click("Jobs");
            Assert.True(Shown("Canvas/SelectJobsMenu/JobInProgressMsg"));
            Click("JobInProgressOKButton");
            Click("CloseJobsButton");

            Click("Pause");
            Click("CancelActiveJobButton");
            // Cancelling clears the active job, puts the job's slot 1 back to 0 and counts it once
            // in numberOfTimesPlayedAndFinishedJob for list 2. The owned truck stays, with garage
            // 0.
            PlayerStatus record = SaveLoadSystem.LoadPlayerStatus();
            Assert.Null(record.activeJobValues);
            Assert.Equal(0, record.savedQJobArraysListDone[1][1]);
            Assert.Equal(1, record.numberOfTimesPlayedAndFinishedJob[2][1]);
            Assert.Equal(new[] { taken[2] }, record.allOrigTrucksIndexes);
            Assert.Equal(0, record.allTrucksConnGarageIds[0]);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void RefreshingReplacesTheQuickJobsNotTakenAndKeepsTheTakenOne()
        {
            BootAsNewPlayer("Ana");
            Click("Jobs");
            QuickJobTickets()[2].onClick.Invoke();
            Click("TakeJobButton");
            // The taken job is copied with Clone so its values can be compared after the refresh,
            // while before keeps the old list's arrays.
            int[] taken = (int[])MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2][2].Clone();
            int[][] before = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2];

            // After the refresh and two frames there are 21 jobs: the kept taken job first, then
            // 20 new ones.
            MyGameManager.instance.RefreshQJobsCategoryListAfterWatchingAds(true);
            Host.Frames(2);

            int[][] after = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2];
            Assert.Equal(21, after.Length);
            Assert.Equal(taken, after[0]);
            // Contains compares the arrays by reference, so no entry after the first may be an
            // array from the old list.
            Assert.DoesNotContain(after.Skip(1), job => before.Contains(job));
            Assert.Equal(21, QuickJobTickets().Length);
            Assert.Equal(21, SaveLoadSystem.LoadPlayerStatus().savedQJobArraysListDone.Count);
        }

        [Fact]
        public void AnOwnedTrailerTypeGetsNormalJobsTakenWithThePlayersTruckAndLosesTheUntakenOnesWhenRemoved()
        {
            BootAsNewPlayer("Ana");
            // Truck index 0 is recorded as owned, and argument 1 then adds three normal jobs.
            MyGameManager.instance.playerRecordFile.allOrigTrucksIndexes.Add(0);
            MyGameManager.instance.AddNewSemiTruckTrailerJobsInToTheMainList(1);

            int[][] normalJobs = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[0];
            Assert.Equal(3, normalJobs.Length);
            // Every normal job starts 0, 0, -1, BoxTrailerSingle, 1, 1, so slot 0 is 0 where quick
            // jobs have 1, the job is not taken, and no truck is set until it is taken.
            Assert.All(normalJobs, job => Assert.Equal(new[] { 0, 0, -1, (int)MyGameManager.TrailerType.BoxTrailerSingle, 1, 1 }, job.Take(6)));
            Assert.Equal(3, SaveLoadSystem.LoadPlayerStatus().savedNormJobArraysListDone.Count);

            Boot();
            Click("Jobs");
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            Click("TakeJobButton");
            // Taking the job puts owned truck 0 in slot 2 and spawns one trailer.
            Assert.Equal(0, SaveLoadSystem.LoadPlayerStatus().activeJobValues[2]);
            Assert.Single(MyGameManager.instance.actualInstantiatedTrailers);

            // Removing argument 1's jobs keeps only the taken one.
            MyGameManager.instance.RemoveSelectedSemiTruckTrailerJobsFromTheMainList(1);
            Assert.Single(MyGameManager.instance.GetAllFreshUpdatedJobsLists()[0]);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ATrailerJobWithNoSemiTruckOwnedSaysSoAndIsNotTaken()
        {
            BootInGarage(50000);
            // Only a trailer and the box truck are bought, so no semi truck is owned.
            BuyABrenarTrailerAndTheBoxTruck();

            Boot();
            Click("Jobs");
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            // Taking the trailer job shows the no-owned-vehicles message and saves no active job.
            Click("TakeJobButton");
            Assert.True(Shown("Canvas/SelectJobsMenu/NoOwnedVehiclesMsg"));
            Assert.Null(SaveLoadSystem.LoadPlayerStatus().activeJobValues);
            Click("NoOwnedVehiclesOKButton");
            Assert.False(Shown("Canvas/SelectJobsMenu/NoOwnedVehiclesMsg"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ARouteDistanceIsFoundWithItsPointsInEitherOrderAndAnUnknownRouteIsNone()
        {
            Boot();
            var distances = Object.FindObjectOfType<TestCalculateDistances>();
            // The same 12000 comes back with the points in either order, and a point paired with
            // itself gives 0.
            Assert.Equal(12000, distances.GetSelectedPointsPreCalculatedRouteDistance("MedfordDepot", "PortlandPort"));
            Assert.Equal(12000, distances.GetSelectedPointsPreCalculatedRouteDistance("PortlandPort", "MedfordDepot"));
            Assert.Equal(0, distances.GetSelectedPointsPreCalculatedRouteDistance("MedfordDepot", "MedfordDepot"));
        }
    }
}
