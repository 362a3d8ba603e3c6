/*
 * Covers coupling a trailer at the truck's fifth wheel and everything that depends on it: the
 * stand, cables and lights, keeping the coupling across restarts, washing and driving with a
 * trailer, double-trailer jobs and the hand-worked stand mode. Most tests boot into the truck and
 * touch the fifth wheel to the trailer's king pin, which shows the coupling camera and the Couple
 * button. They click it and wait about 150 frames for the stand and cables to finish moving. The
 * static properties find their objects again on every use, so they stay valid after Boot rebuilds
 * the scene.
 */
using System;
using PELLANOR.VehiclePhysics2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TrailerTests : GameTest
    {
        /// <summary>
        /// Stand ends in a slash, so child names can be appended to it directly.
        /// </summary>
        const string Trailer = "SemiTrailer", Stand = Trailer + "/--> TrailerStandAndCables/";

        static VehicleProfiles TruckProfile { get { return GameObject.Find(Truck).GetComponent<VehicleProfiles>(); } }
        /// <summary>
        /// The stand's local height reads 0.5 once raised for towing and 0 once lowered. The tests
        /// compare it to three decimals.
        /// </summary>
        static float StandHeight { get { return GameObject.Find(Stand + "TrailerStand").transform.localPosition.y; } }
        static Transform Lamp(string name) { return GameObject.Find(Trailer + "/--> TrailerLights").transform.Find(name); }

        void BootAndBackTheTruckUnderTheTrailer()
        {
            BootAndEnterTheTruck();
            // Touching the fifth wheel's trigger to the king pin is what brings up the coupling
            // camera and the Couple button.
            Touch(Truck + "/FifthWheel", Trailer + "/KingPin", "Enter");
        }

        static void Press(string name, bool down)
        {
            // Each press is followed by the frames the program needs before an input takes effect,
            // so the next assertion sees its result.
            Start.Program.Press(name, down);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        [Fact]
        public void TheTruckCouplesTheTrailerAtItsFifthWheelWhoseStandCablesAndLightsFollowThenUncouplesIt()
        {
            BootAndBackTheTruckUnderTheTrailer();
            Assert.True(Shown("Canvas/DrivingHUD/FifthWheelCamDisplay"));
            Click("CoupleTrailerButton");
            Host.Frames(150);
            Assert.Same(GameObject.Find(Trailer).transform, TruckProfile.ConnectedTrailer);
            Assert.Equal(0.5f, StandHeight, 3);
            Assert.True(Shown(Stand + "RealCables"));
            Assert.False(Shown(Stand + "FakeCables"));
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons/CoupleTrailerButton"));

            // The trailer's brake lamp follows the truck's brake pedal: its renderer is on while
            // the pedal is held and off after release.
            Press("BrakePedal", true);
            Assert.True(Lamp("TrailerBrakeLight").GetComponent<MeshRenderer>().enabled);
            Press("BrakePedal", false);
            Assert.False(Lamp("TrailerBrakeLight").GetComponent<MeshRenderer>().enabled);

            Click("LeftIndicator");
            // The blinker must be seen both on and off within 60 frames, since any single frame
            // could fall in either phase.
            bool seenOn = false, seenOff = false;
            for (int i = 0; i < 60; i++) { Host.Frames(1); seenOn |= Lamp("TrailerLeftBlinker0").gameObject.activeSelf; seenOff |= !Lamp("TrailerLeftBlinker0").gameObject.activeSelf; }
            Assert.True(seenOn && seenOff);
            Click("LeftIndicator");
            // Forty frames let a blink that is already running finish; after that, every one of
            // the next 60 frames must show the lamp off.
            Host.Frames(40);
            for (int i = 0; i < 60; i++) { Host.Frames(1); Assert.False(Lamp("TrailerLeftBlinker0").gameObject.activeSelf); }

            Click("UncoupleTrailerButton");
            Host.Frames(150);
            Assert.Null(TruckProfile.ConnectedTrailer);
            // Uncoupling clears both links: the truck's trailer reference and the trailer module's
            // connected vehicle.
            Assert.Null(GameObject.Find(Trailer).GetComponent<VehicleController>().modules.trailer.connectedVehicle);
            Assert.Equal(0f, StandHeight, 3);
            Assert.True(Shown(Stand + "FakeCables"));
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons/CoupleTrailerButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheCouplingIsKeptAcrossARestartUntilTheGarageDisconnectsTheTrailer()
        {
            BootAndBackTheTruckUnderTheTrailer();
            Click("CoupleTrailerButton");

            // The restart finds the driver in the cab.
            Boot();
            // The 150 frames give the restored coupling time to raise the stand and connect the
            // real cables again.
            Host.Frames(150);
            Assert.Same(GameObject.Find(Trailer).transform, TruckProfile.ConnectedTrailer);
            Assert.Equal(0.5f, StandHeight, 3);
            Assert.True(Shown(Stand + "RealCables"));
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons/UncoupleTrailerButton"));

            Boot();
            // The disconnect happens between two boots, so the second boot shows that the change
            // was saved and that no coupling is restored.
            MyGameManager.instance.DisconnectTrailerManually(99);
            Boot();
            Assert.Null(TruckProfile.ConnectedTrailer);
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons/UncoupleTrailerButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AWashWithTheTrailerCoupledCleansTruckAndTrailerForTwoVehiclesAndTheTruckDrivesOn()
        {
            BootAndBackTheTruckUnderTheTrailer();
            Click("CoupleTrailerButton");
            var trailerDirt = GameObject.Find(Trailer).GetComponent<MyVehicleDirtManager>();
            trailerDirt.SetReqdDirtOpacity(0.5f);
            GameObject.Find(Truck).GetComponent<MyVehicleDirtManager>().SetReqdDirtOpacity(0.5f);
            MyGameManager.instance.AddRemoveCash(250);
            Touch(Truck, "WashBay", "Enter");
            Click("Wash Truck");
            Click("Wash");
            // The 250 added drops to 50, which is twice the $100 truck wash, because the coupled
            // trailer is charged as a second vehicle.
            Assert.Equal(50, MyGameManager.instance.playerCash);

            Host.Frames(160);
            Assert.Equal(0f, trailerDirt.GetCurrDirtOpacity());
            Assert.Equal(0f, GameObject.Find(Trailer + "/Body").GetComponent<MeshRenderer>().sharedMaterials[0].GetFloat("_FinishOpacity"));
            Assert.Equal(0f, GameObject.Find(Truck).GetComponent<MyVehicleDirtManager>().GetCurrDirtOpacity());
            Click("EngineButton");
            Press("ThrottlePedal", true);
            Host.Frames(30);
            // The trailer gaining speed shows that the truck was released after the wash and still
            // tows it.
            Assert.True(GameObject.Find(Trailer).GetComponent<VehicleController>().Speed > 1f);
            Press("ThrottlePedal", false);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ADoubleSetsQuickJobStandsItsSecondTrailerBehindTheFirstFollowingTheTruckWashedAsTwoTrailersWithTheCargoAcrossARestartUntilTheJobEnds()
        {
            BootAsNewPlayer("Ana");
            // The returned job array also supplies the destination point at index 6 and the cargo
            // index at index 8, which are used below.
            int[] job = TakeAQuickJob(j => j[2] == 0 && j[5] == 2);
            Transform first = Find("DoubleTrailer(Clone)"), second = Find("SecondTrailer");
            // The second trailer is its own root object, placed 14 units behind the first along
            // the first trailer's forward direction. After driving, the distance still rounds to
            // 14.
            Assert.Null(second.parent);
            Assert.Equal(first.position - 14f * first.forward, second.position);

            Touch("Driver", Truck + "(Clone)/DriverDoorZone", "Enter");
            Click("DoorButton");
            Touch(Truck + "(Clone)/FifthWheel", "DoubleTrailer(Clone)/KingPin", "Enter");
            Click("CoupleTrailerButton");
            MyGameManager.instance.AddRemoveCash(300);
            Touch(Truck + "(Clone)", "WashBay", "Enter");
            Click("Wash Truck");
            Click("Wash");
            // The 300 added pays for three vehicles at 100 each: the truck and both trailers.
            Assert.Equal(0, MyGameManager.instance.playerCash);
            Host.Frames(160);
            Click("EngineButton");
            Press("ThrottlePedal", true);
            Host.Frames(60);
            Assert.True(second.GetComponent<VehicleController>().Speed > 1f);
            Assert.Equal(14f, Vector3.Distance(first.position, second.position), 0);
            Press("ThrottlePedal", false);

            Touch(Truck + "(Clone)", PointName(job[6]), "Enter");
            Click("NormalParkingButton");
            foreach (Transform cargo in new[] { first.Find("CargoHolder"), second.Find("CargoHolder") })
                for (int i = 0; i < cargo.childCount; i++) Assert.Equal(i == job[8], cargo.GetChild(i).gameObject.activeSelf);

            Boot();
            foreach (Transform cargo in new[] { Find("DoubleTrailer(Clone)/CargoHolder"), Find("SecondTrailer/CargoHolder") })
                for (int i = 0; i < cargo.childCount; i++) Assert.Equal(i == job[8], cargo.GetChild(i).gameObject.activeSelf);

            Click("Pause");
            Click("CancelActiveJobButton");
            // Cancelling the job hides the second trailer and shows the driver again.
            Assert.False(Shown("SecondTrailer"));
            Assert.True(Shown("Driver"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ABoughtDoubleSetsJobShowsTheAttachmentInstalledOnItOnBothTrailers()
        {
            BootInGarage(70000);
            Click("BuyVehiclesMenu");
            ShowVolvos();
            BuyTheShownVehicle();
            Click("Trailers");
            Click("Brenar");
            Click("Next");
            Click("Next");
            BuyTheShownVehicle();
            Back();
            Click("AttachmentsMenuButton");
            Click("Trailer Exterior");
            Click("Lights Section");
            Click("LED Strips");
            Click("Buy Trailer Attachment");
            Click("Install Trailer Attachment");

            Boot();
            Click("Jobs");
            // The first normal job ticket has no name to click, so its button is invoked directly.
            GameObject.Find("Canvas/SelectJobsMenu/TrailerJobsList/TrailerJobsTickets/NormalJobs").GetComponentInChildren<Button>().onClick.Invoke();
            Click("TakeJobButton");
            // The LED strips installed on the bought trailer appear on both of the job's trailers.
            Assert.True(Shown("DoubleTrailer(Clone)/ExtAttachments/LEDstrips"));
            Assert.True(Shown("SecondTrailer/ExtAttachments/LEDstrips"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ATrailerSetToBeWorkedByHandKeepsItsStandAndCablesUntilTheirButtonsAndStaysCoupledAtSpeed()
        {
            BootAndBackTheTruckUnderTheTrailer();
            // With auto operation off, coupling leaves the stand down and the real cables hidden
            // until their two buttons are pressed.
            GameObject.Find(Trailer).GetComponentInChildren<MyTrailerStandAndCables>().autoOperationIsSelected = false;
            Click("CoupleTrailerButton");
            Host.Frames(150);
            Assert.Equal(0f, StandHeight, 3);
            Assert.False(Shown(Stand + "RealCables"));

            Click("TrailerStandButton");
            Click("TrailerCablesButton");
            Host.Frames(150);
            Assert.Equal(0.5f, StandHeight, 3);
            // Once connected, the air cable ends at the first child of the truck's cable
            // connection points.
            Assert.Same(GameObject.Find(Truck + "/--> TrailerCablesConnPoints").transform.GetChild(0), GameObject.Find(Stand + "RealCables/AirCable").GetComponent<SyvoVan.Rope>().endPoint);

            Click("EngineButton");
            Press("ThrottlePedal", true);
            Host.Frames(60);
            // While moving, the Uncouple button is not interactable, and a trailer speed above 5
            // shows that the coupling held.
            Assert.False(GameObject.Find("Canvas/DrivingHUD/DrivingButtons/UncoupleTrailerButton").GetComponent<Button>().interactable);
            Assert.True(GameObject.Find(Trailer).GetComponent<VehicleController>().Speed > 5f);
            Press("ThrottlePedal", false);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFifthWheelsCameraAndTheCoupleButtonGoWhenTheTrailerIsLeftAndOnlyAFreshTrailerIsAMismatch()
        {
            BootAndBackTheTruckUnderTheTrailer();
            // Backing under a fresh trailer logs a colour mismatch, and leaving the king pin hides
            // both the camera and the Couple button.
            Assert.Contains(Host.Log, l => l.Contains("colour mismatch"));
            Touch(Truck + "/FifthWheel", Trailer + "/KingPin", "Exit");
            Assert.False(Shown("Canvas/DrivingHUD/FifthWheelCamDisplay"));
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons/CoupleTrailerButton"));

            Touch(Truck + "/FifthWheel", Trailer + "/KingPin", "Enter");
            Click("CoupleTrailerButton");
            // After a coupling and a new boot into the truck, touching again shows the camera but
            // logs no mismatch, so only a fresh trailer triggers it.
            BootAndEnterTheTruck();
            Touch(Truck + "/FifthWheel", Trailer + "/KingPin", "Enter");
            Assert.True(Shown("Canvas/DrivingHUD/FifthWheelCamDisplay"));
            Assert.DoesNotContain(Host.Log, l => l.Contains("colour mismatch"));
            Assert.Empty(Host.Errors);
        }
    }
}
