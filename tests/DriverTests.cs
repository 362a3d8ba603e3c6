/*
 * Drives the game through its UI and input helpers to check the driver walking, the driver moving
 * in the sleep cab, teleporting to an owned garage, paid and free truck recovery, and the stamina,
 * sleep and blackout rules. Each case boots, or boots into the truck, first. It steps frames with
 * Host.Frames so the game's own updates run between inputs, and ends by requiring Host.Errors to
 * be empty. Stick and Release work the on-screen joysticks. GoToTheSleeperBed opens the cab and
 * fires the bed's trigger, which the sleep cases need before the Sleep button works.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The driver on foot and in the sleep cab, his teleport to a garage, his stamina and sleep, and the truck's recovery.</summary>
    public class DriverTests : GameTest
    {
        const string Recovery = "Canvas/VehicleRecoveryMenu";

        /// <summary>
        /// Reads the stamina bar's fill as a fraction from 0 to 1. GameObject.Find returns only
        /// active objects, so this throws if the stamina menu is hidden when it is read.
        /// </summary>
        static float StaminaBar { get { return GameObject.Find("Canvas/DriverStaminaAndSleepMenu/DriverStaminaBar").GetComponent<UnityEngine.UI.Image>().fillAmount; } }

        /// <summary>
        /// Holds the stick at the given deflection while the given number of frames pass. The stick
        /// is not let go, so a later Stick call changes direction with no release in between.
        /// </summary>
        static void Stick(string joystick, float x, float y, int frames)
        {
            Start.Program.Stick(joystick, x, y);
            Host.Frames(frames);
        }

        /// <summary>
        /// Lets a joystick go through the same Press call the buttons use, then waits
        /// Start.Program.FramesAfterInput frames so the release is processed before anything is
        /// checked.
        /// </summary>
        static void Release(string joystick)
        {
            Start.Program.Press(joystick, false);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        void GoToTheSleeperBed()
        {
            // The bed's Enter trigger is what makes the Sleep button usable, as the sleep-cab case
            // shows, so the sleep cases call this before clicking Sleep.
            Click("Sleep Cab");
            Touch("BodyCollider", "SleeperBed", "Enter");
        }

        [Fact]
        public void TheMoveStickWalksAndTurnsTheDriverWhoKeepsHisHeadingWhenItIsLetGo()
        {
            Boot();
            Transform driver = Find("Driver");
            // Twenty idle frames let the driver settle; he starts facing 180 degrees, checked to
            // one decimal place.
            Host.Frames(20);
            Assert.Equal(180f, driver.eulerAngles.y, 1);

            Stick("MoveDriverJoystick", 0f, 100f, 5);
            Assert.Equal(new Vector3(0f, 0f, 3f), driver.GetComponent<Rigidbody>().velocity);
            // Three frames of full sideways stick must turn the heading away from 180.
            Stick("MoveDriverJoystick", 100f, 0f, 3);
            float heading = driver.eulerAngles.y;
            Assert.NotEqual(180f, heading, 1);
            // After the release and 20 frames the velocity is back to zero, but the heading stays
            // where the turn left it and does not snap back to 180.
            Release("MoveDriverJoystick");
            Host.Frames(20);
            Assert.Equal(Vector3.zero, driver.GetComponent<Rigidbody>().velocity);
            Assert.Equal(heading, driver.eulerAngles.y, 1);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheDriverWalksInTheSleepCabAndTheSleeperBedOffersSleep()
        {
            BootAndEnterTheTruck();
            Click("Sleep Cab");
            Transform cabDriver = Find(Truck + "/--> SleepCabDriver");
            Assert.True(Shown("Canvas/DriverJoysticks"));

            Stick("MoveDriverJoystick", 0f, 100f, 10);
            // Ten frames of forward stick must give the cab driver more than 0.5 forward speed;
            // this is the SleepCabDriver object under the truck, not the walking Driver.
            Assert.True(cabDriver.GetComponent<Rigidbody>().velocity.z > 0.5f);
            Stick("RotateDriverJoystick", 100f, 0f, 2);
            Assert.NotEqual(0f, cabDriver.eulerAngles.y, 1);

            // The Sleep button follows the bed trigger: it is usable only between Enter and Exit.
            Assert.False(GameObject.Find("Canvas/DriverStaminaAndSleepMenu/SleepButton").GetComponent<UnityEngine.UI.Button>().interactable);
            Touch("BodyCollider", "SleeperBed", "Enter");
            Assert.True(GameObject.Find("Canvas/DriverStaminaAndSleepMenu/SleepButton").GetComponent<UnityEngine.UI.Button>().interactable);
            Touch("BodyCollider", "SleeperBed", "Exit");
            Assert.False(GameObject.Find("Canvas/DriverStaminaAndSleepMenu/SleepButton").GetComponent<UnityEngine.UI.Button>().interactable);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheDriverTeleportsToAnOwnedGarageAndWalksOnFromThere()
        {
            Boot();
            // With only this asset bought, the first garage's teleport button must stay unusable,
            // and the open teleport menu must have switched off the vehicle input.
            MyGameManager.instance.JustBoughtAnAssett(4, 1);
            Click("Teleport");
            Assert.False(GameObject.Find("Canvas/TeleportDriverMenu/TeleportToGarage0Button").GetComponent<UnityEngine.UI.Button>().interactable);
            Assert.False(MyVehicleInputController.instance.enabled);

            Click("Garage 2");
            Assert.False(Shown("Canvas/TeleportDriverMenu"));
            // The "Garage 2" button puts the driver on the driver point under Garage1DelBays.
            // Input comes back on, so he walks at the usual speed of 3.
            Assert.Equal(Find("Garage1DelBays/Garage1DriverPoint").position, Find("Driver").position);
            Assert.True(MyVehicleInputController.instance.enabled);
            Stick("MoveDriverJoystick", 0f, 100f, 5);
            Assert.Equal(3f, Find("Driver").GetComponent<Rigidbody>().velocity.magnitude, 2);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APaidRecoveryTakesItsPriceAndPutsTheTruckAtTheNearestCityPointAndTooLittleCashIsRefused()
        {
            BootAndEnterTheTruck();
            // Cash of 300 against a price of 250: the first recovery leaves 300 - 250 = 50. The
            // second, with only 50 left, must be refused without moving the truck or changing the
            // cash.
            MyGameManager.instance.AddRemoveCash(300);
            Click("Recovery");
            Click("Recover ($250)");
            Assert.False(Shown(Recovery));
            Assert.Equal(Find("MedfordTeleportPoint").position, Find(Truck).position);
            Assert.Equal(50, MyGameManager.instance.playerRecordFile.playerCash);

            // Moving the truck to a known spot shows that the refused recovery leaves its position
            // as it was.
            Find(Truck).position = new Vector3(-250f, 0f, -500f);
            Click("Recovery");
            Click("Recover ($250)");
            Assert.True(Shown(Recovery + "/RecoveryRejectMenu"));
            Assert.Equal(new Vector3(-250f, 0f, -500f), Find(Truck).position);
            Assert.Equal(50, MyGameManager.instance.playerRecordFile.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AFreeRecoveryAfterTheAdPutsTheTruckInAGarageBay()
        {
            BootAndEnterTheTruck();
            Click("Allow Ads");
            // Owning this asset with ads allowed makes the first garage offer two free bays and a
            // free recovery after an ad; cash stays at zero because nothing is charged.
            MyGameManager.instance.JustBoughtAnAssett(4, 0);
            Click("Recovery");
            Assert.Equal("2", TextOf(Recovery + "/GarageRecovery/Garage0/FreeBays"));
            Click("Garage 1 Free (Ad)");
            Assert.False(Shown(Recovery));
            Assert.Equal(Find("Garage0DelBays/Garage0Bay1").position, Find(Truck).position);
            Assert.Equal(0, MyGameManager.instance.playerRecordFile.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OnlyOwnedGaragesWithRoomAreOfferedAndNoneDuringAJob()
        {
            BootAndEnterTheTruck();
            MyGameManager.instance.JustBoughtAnAssett(4, 1);
            // Records another vehicle in both bays of the second garage so it has no free bay. The
            // unowned first garage also reads 0, and the buy button for the full garage stays
            // unusable.
            foreach (string bay in new[] { "Garage1Bay0", "Garage1Bay1" })
                GameObject.Find(bay).GetComponent<DeliveryBayCheck>().AddVehicleOrDriverToRecord("OtherTruck" + bay);
            Click("Recovery");
            Assert.Equal("0", TextOf(Recovery + "/GarageRecovery/Garage0/FreeBays"));
            Assert.Equal("0", TextOf(Recovery + "/GarageRecovery/Garage1/FreeBays"));
            Assert.False(GameObject.Find(Recovery + "/GarageRecovery/Garage1/BuyGarage1RecoveryButton").GetComponent<UnityEngine.UI.Button>().interactable);
            Click("Close Recovery");

            // An active-job array on the record hides the garage choices and leaves only the paid
            // recovery.
            MyGameManager.instance.playerRecordFile.activeJobValues = new int[8];
            Click("Recovery");
            Assert.False(Shown(Recovery + "/GarageRecovery"));
            Assert.True(Shown(Recovery + "/BuyRecoveryButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void StaminaDrainsAndASleepAtTheBedRefillsIt()
        {
            BootAndEnterTheTruck();
            // At 50 frames a second (500 frames make 10 s, as noted below), 1000 frames are 20 s
            // of drain at about 0.2 a second. That is about 4 points of 100, so the bar sits near
            // 0.96.
            Host.Frames(1000);
            Assert.InRange(StaminaBar, 0.95f, 0.97f);
            GoToTheSleeperBed();
            Click("Sleep");
            Click("Sleep Now");
            // The sleeping screen covers the sleep; 200 frames later it is gone and stamina is
            // full or very nearly full.
            Assert.True(Shown("Canvas/DriverStaminaAndSleepMenu/SleepingScreen"));
            Host.Frames(200);
            Assert.False(Shown("Canvas/DriverStaminaAndSleepMenu/SleepingScreen"));
            Assert.InRange(StaminaBar, 0.99f, 1f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheSleepsSixHoursOfGameTimeGoOnTheWeathersCountdown()
        {
            BootAndEnterTheTruck();
            Click("Allow Ads");
            // Reads RainManager's private countdown by reflection. If the field were renamed,
            // GetField would return null and GetValue would throw, and the cast below needs the
            // field to be a float.
            var countDown = typeof(RainManager).GetField("RainOrFogCountDownTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            GoToTheSleeperBed();
            Click("Sleep");
            // Read after the Sleep menu opens and just before Sleep Now, so the difference holds
            // only the sleep itself.
            float before = (float)countDown.GetValue(RainManager.instance);
            Click("Sleep Now");
            Host.Frames(100);
            Assert.False(Shown("Canvas/DriverStaminaAndSleepMenu/SleepingScreen"));
            // Six hours are 6 × 3600 = 21600 s of game time. The lower bound allows for about 2 s,
            // the 100 frames at 50 a second, that the countdown may run down while the sleep
            // plays.
            Assert.InRange((float)countDown.GetValue(RainManager.instance) - before, 21598f, 21600f);

            // Each skip by ad puts its own six hours on, not the session's total again.
            for (int skip = 0; skip < 2; skip++)
            {
                Click("Sleep");
                before = (float)countDown.GetValue(RainManager.instance);
                Click("Watch Ad to Skip Sleep");
                Assert.InRange((float)countDown.GetValue(RainManager.instance) - before, 21599f, 21600f);
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SkippingSleepAfterTheAdRefillsAtOnceAndLeavesOneDrainGoing()
        {
            BootAndEnterTheTruck();
            Click("Allow Ads");
            Host.Frames(200);
            GoToTheSleeperBed();
            Click("Sleep");
            // The ad skip refills the bar at once, with no sleeping frames needed; the second skip
            // straight after it must not start a second drain.
            Click("Watch Ad to Skip Sleep");
            Assert.InRange(StaminaBar, 0.999f, 1f);
            Click("Watch Ad to Skip Sleep");

            // One drain loses about 0.2 a second when rested: 2 in the 10 s that 500 frames make.
            Host.Frames(500);
            Assert.InRange(StaminaBar, 0.975f, 0.985f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheKeptStaminaComesBackAfterARestartAndBelowItsThresholdTheDriverBlacksOut()
        {
            Boot();
            Host.Frames(200);
            float stamina = StaminaBar;
            Click("Pause");
            Click("Garage");
            Boot();
            // The stamina left after 200 frames must survive going to the garage and booting
            // again, to two decimal places.
            Assert.Equal(stamina, StaminaBar, 2);

            // Writes the kept stamina straight into PlayerPrefs under the key the boot reads. 30.5
            // sits just above the blackout point, so none shows at boot and 200 frames of drain
            // bring it on.
            PlayerPrefs.SetFloat("DriverStaminaLevel", 30.5f);
            Boot();
            Assert.False(Shown("Canvas/DriverStaminaAndSleepMenu/SleepBlackout"));
            Host.Frames(200);
            Assert.True(Shown("Canvas/DriverStaminaAndSleepMenu/SleepBlackout"));
        }
    }
}
