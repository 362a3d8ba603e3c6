/*
 * Boots the game and checks the world along the road, which runs on timers and trigger events.
 * Each test simulates collider touches or sets values, then advances frames. Where the timing is
 * not fixed, a bounded loop polls for the expected state and stops as soon as it appears. Each
 * loop has a cap, so a missing change ends the loop and shows up as a failed assertion rather than
 * a hang. Positions, angles, render and quality settings and audio state are read straight from
 * the scene after each step.
 */
using PELLANOR.VehiclePhysics2;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The world along the road: weather, the railway crossing, the animals, the stations and the tunnel.</summary>
    public class WorldTests : GameTest
    {
        /// <summary>
        /// Unity reports local Euler angles in the range 0 to 360, so a turn just below zero reads
        /// as about 359, which is why the barrier checks below allow for wrap-around.
        /// </summary>
        static float Turned(string path, int axis) { return Find(path).localEulerAngles[axis]; }

        [Fact]
        public void TheWeatherCountdownRunsFromItsStartValueAndThenTurnsTheClearSkyToFog()
        {
            Boot();
            Host.Frames(200);
            Assert.False(RenderSettings.fog);

            // The loop allows at most 170 × 50 = 8500 frames and stops as soon as fog switches on,
            // and the extra 50 frames let the density settle before it is compared.
            for (int i = 0; i < 170 && !RenderSettings.fog; i++) Host.Frames(50);
            Host.Frames(50);
            Assert.True(RenderSettings.fog);
            Assert.Equal(0.7f, RenderSettings.fogDensity, 3);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void RainWetsTheRoadsAndBringsThunderWithASoundAndALightBeforeItEndsAndStoppingItClearsThemAgain()
        {
            Boot();
            var rain = GameObject.Find("Weather/Rain").GetComponent<ParticleSystem>();
            var thunderSound = GameObject.Find("Weather/ThunderSound").GetComponent<AudioSource>();
            GameObject thunderLight = Find("Weather").Find("ThunderLight").gameObject;
            // Starting the rain through this setting skips the countdown, so the sky stays clear
            // of fog while it rains.
            Start.Program.Set("Weather", "startRainManually", "true");
            Host.Frames(100);
            Assert.False(RenderSettings.fog);
            Assert.True(rain.isPlaying);
            Assert.Equal(30f, rain.emission.rateOverTime.constantMax, 3);
            Assert.True(rain.lights.light.enabled);
            Assert.Equal(1f, RainManager.instance.RainingEffectSound.volume);

            // The rain lasts as long as the countdown runs, and its thunder strikes before then; its light shows a few
            // seconds after the sound.
            for (int i = 0; i < 800 && !thunderSound.isPlaying; i++) Host.Frames(10);
            Assert.True(rain.isPlaying && thunderSound.isPlaying && thunderSound.enabled);
            Assert.NotNull(thunderSound.clip);
            // Polling one frame at a time catches the light as soon as it appears after the sound.
            for (int i = 0; i < 600 && !thunderLight.activeSelf; i++) Host.Frames(1);
            Assert.True(thunderLight.activeSelf);
            Assert.Equal(2f, RainManager.instance.cloudsMat.GetFloat("_TopCloudiness"));

            // The 200 frames that follow give the stopped rain time to shut off its particles,
            // light, thunder and rain sound.
            RainManager.instance.StopTheRain();
            Host.Frames(200);
            Assert.False(rain.isPlaying);
            Assert.False(rain.lights.light.enabled);
            Assert.False(thunderSound.enabled);
            Assert.Equal(0f, RainManager.instance.RainingEffectSound.volume);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheCrossingClosesItsBarriersForTheTrainItSendsAndOpensThemWhenTheTrainHasGoneBy()
        {
            // Each barrier takes its second to turn and stops within a frame's step (1.8 degrees) past its end.
            Boot();
            Host.Frames(60);
            // Barrier0 closes to 90 degrees on z with up to 1.8 of overshoot, while Barrier1
            // closes to 359, which is minus one degree.
            Assert.InRange(Turned("RailwayCrossing/CrossingBarrier0", 2), 90f, 91.8f);
            Assert.Equal(359f, Turned("RailwayCrossing/CrossingBarrier1", 2), 1);
            Assert.True(Find("RailwayCrossing/WarningSound").GetComponent<AudioSource>().isPlaying);
            // The train must still be approaching, somewhere between x = -99 and 0.
            Assert.InRange(Find("Train").position.x, -99f, 0f);

            Touch("Train", "RailwayCrossing", "Enter");
            Touch("Train", "RailwayCrossing", "Exit");
            Host.Frames(60);
            // An open Barrier0 may stop just below zero, so 1 is added and the result wrapped: a
            // reading of 359.5 becomes 360.5 % 360 = 0.5, which falls inside 0 to 2.
            Assert.InRange((Turned("RailwayCrossing/CrossingBarrier0", 2) + 1f) % 360f, 0f, 2f);
            Assert.InRange(Turned("RailwayCrossing/CrossingBarrier1", 2), 89f, 90.8f);
            Host.Frames(60);
            Assert.False(Find("RailwayCrossing/WarningSound").GetComponent<AudioSource>().isPlaying);

            Host.Frames(500);
            // After the train has gone by, it ends exactly at this point.
            Assert.Equal(new Vector3(100f, 0f, 60f), Find("Train").position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTrainBrakesAtAControlColliderAndHoldsWhileAStopColliderAimedAtItOverlaps()
        {
            Boot();
            Host.Frames(200);
            Touch("Train", "TrainStopCollider", "Enter");
            Host.Frames(150);
            // The train counts as held only if its x stays the same over the next 50 frames.
            float heldAt = Find("Train").position.x;
            Host.Frames(50);
            Assert.Equal(heldAt, Find("Train").position.x);

            Touch("Train", "TrainStopCollider", "Exit");
            Host.Frames(100);
            Assert.True(Find("Train").position.x > heldAt);
            Touch("Train", "TrainControl", "Enter");
            Host.Frames(150);
            float stoppedAt = Find("Train").position.x;
            Host.Frames(50);
            Assert.Equal(stoppedAt, Find("Train").position.x);
            // The train must stop short of x = 100, where it ends when nothing halts it.
            Assert.True(stoppedAt < 100f);
            Assert.True(Find("Train/emergencyBrakeSound").GetComponent<AudioSource>().isPlaying);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnAnimalFleesFromThePlayersVehicleCrossesTheRoadAndIsPutBackHiddenButIgnoresOtherLayers()
        {
            Boot();
            Touch("Driver", "Cow", "Enter");
            // A touch from the driver leaves the cow at its start point, the same point it is put
            // back to at the end.
            Assert.Equal(new Vector3(0f, 0f, -2f), Find("Cow").position);

            Touch(Truck, "Cow", "Enter");
            bool fled = false, crossed = false;
            for (int i = 0; i < 1000 && GameObject.Find("Cow") != null; i++)
            {
                // Crossing only counts after fleeing has been seen, so the order is checked. The
                // loop ends when GameObject.Find stops finding the cow once it is inactive.
                fled |= Find("Cow").position == new Vector3(4f, 0f, -8f);
                crossed |= fled && Find("Cow").position == new Vector3(4f, 0f, 10f);
                Host.Frames(1);
            }
            Assert.True(crossed);
            Assert.Null(GameObject.Find("Cow"));
            // Passing true to FindObjectsOfType includes inactive objects, which is the only way
            // to reach the hidden cow.
            var cow = ((MyRoadAnimals)Object.FindObjectsOfType<MyRoadAnimals>(true)[0]).transform;
            Assert.Equal(new Vector3(0f, 0f, -2f), cow.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnAnimalTouchedAgainWhileWalkingBackFleesAgainAndThenCrossesAsBefore()
        {
            Boot();
            Touch(Truck, "Cow", "Enter");
            // After 150 frames the cow is partway back when it is touched a second time.
            Host.Frames(150);
            Touch(Truck, "Cow", "Enter");
            bool fledAgain = false, crossed = false;
            for (int i = 0; i < 1000 && GameObject.Find("Cow") != null; i++)
            {
                fledAgain |= Find("Cow").position == new Vector3(4f, 0f, -8f);
                crossed |= fledAgain && Find("Cow").position == new Vector3(4f, 0f, 10f);
                Host.Frames(1);
            }
            Assert.True(crossed);
            Assert.Null(GameObject.Find("Cow"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AtTheTollStationTheTollIsChargedAndStoppingThereLoadsTheNextCity()
        {
            BootAsNewPlayer("Ana");
            MyGameManager.instance.AddRemoveCash(1000);
            var truck = GameObject.Find(Truck).GetComponent<VehicleController>();
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");
            Click("Engine");
            Start.Program.Press("ThrottlePedal", true);
            Host.Frames(20);
            Start.Program.Press("ThrottlePedal", false);

            Touch(Truck, "TollStation", "Enter");
            Assert.True(Shown("Canvas/TollChargesMsg"));
            // 1000 cash minus the 50 toll gives 950, and the saved status already shows the
            // charge.
            Assert.Equal(950, SaveLoadSystem.LoadPlayerStatus().playerCash);
            Start.Program.Press("BrakePedal", true);
            Host.Frames(50);
            // Unity's overloaded == reports the destroyed controller as null once the next city's
            // scene replaces the old one.
            Assert.True(truck == null);
            Assert.Equal(LevelSceneBuildIndex, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.False(Shown("Canvas/TollChargesMsg"));
            Assert.Equal(950, MyGameManager.instance.playerCash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OnlyAMovingVehicleStartsTheTollStationsWaitWhileTheWeightStationLoadsTheNextCityForAnyRunningOne()
        {
            Boot();
            var truck = GameObject.Find(Truck).GetComponent<VehicleController>();
            // The truck is not moving here, so entering the toll station starts no wait and
            // nothing loads.
            Touch(Truck, "TollStation", "Enter");
            Host.Frames(100);
            Assert.True(truck != null);

            Touch(Truck, "WeightStation", "Enter");
            Host.Frames(95);
            Assert.True(truck != null);
            // At 95 frames the weight station barrier has turned to 180 degrees on y, and 5 frames
            // later the scene has changed.
            Assert.Equal(180f, Turned("WeightStation/WeightStationBarrier", 1), 1);
            Host.Frames(5);
            Assert.True(truck == null);

            // The weigh point, with no barrier, loads it too.
            truck = GameObject.Find(Truck).GetComponent<VehicleController>();
            Touch(Truck, "WeighPoint", "Enter");
            Host.Frames(100);
            Assert.True(truck == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTollBoothBarrierClosesOnlyWhenTheLastOfThePlayerAndTheVehiclesHasLeft()
        {
            Boot();
            Touch("Driver", "TollStation", "Enter");
            Touch(Truck, "TollStation", "Enter");
            Host.Frames(50);
            Touch("Driver", "TollStation", "Exit");
            Host.Frames(60);
            Assert.Equal(90f, Turned("TollStation/TollBoothBarrier", 2), 1);
            // The game booted without added cash, and both the driver and the truck entered, yet
            // cash is -50, so the toll is charged only once.
            Assert.Equal(-50, MyGameManager.instance.playerCash);

            Touch(Truck, "TollStation", "Exit");
            Host.Frames(60);
            Assert.Equal(0f, Turned("TollStation/TollBoothBarrier", 2), 1);
            Assert.False(Shown("Canvas/TollChargesMsg"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void InsideATunnelTheShadowsAreDrawnNearOnlyAndOutsideAsFarAsBefore()
        {
            Boot();
            // A known starting value lets the test check that leaving the tunnel restores exactly
            // what was there before.
            QualitySettings.shadowDistance = 85f;
            Touch(Truck, "Tunnel", "Enter");
            Assert.Equal(20f, QualitySettings.shadowDistance);
            Touch(Truck, "Tunnel", "Exit");
            Assert.Equal(85f, QualitySettings.shadowDistance);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// This is the build index the active scene must have once the next city has loaded.
        /// </summary>
        const int LevelSceneBuildIndex = 0;
    }
}
