using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class OwnedJobTests : GameTest
    {
        [Fact]
        public void AnOwnedJobWithTheLevelsTruckShowsWhatItsFileHoldsOnceTheTruckWasDriven()
        {
            BootAsNewPlayer("Ana");
            MyGameManager.instance.playerRecordFile.allOrigTrucksIndexes.Add(0);
            MyGameManager.instance.AddNewSemiTruckTrailerJobsInToTheMainList(1);
            // Getting out of the level's truck writes its file.
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");
            Click("DoorButton");

            Boot();
            Click("Jobs");
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            Click("TakeJobButton");
            Assert.True(Shown("SemiTruck_PeterBilt579(Clone)/Wheels/Steelrims"));
            Assert.Empty(Host.Errors);
        }
    }
}
