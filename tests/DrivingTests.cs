/*
 * Plays the truck through its HUD: getting in and out at the door, the pedals, cruise control and
 * the engine brake, the function and light buttons, the gauges and warning lights, and the control
 * settings. It also checks what is saved and given back across a restart or quit. Click presses a
 * button once, Press holds it for a number of frames, and Host.Frames lets the physics run between
 * checks. Dim reads a button's state from the screen text. GearsFromRest boots into the cab with a
 * chosen gear-skip setting and records the gears the automatic passes through. The saving cases
 * expect the truck file "tT380" and the next Boot to agree.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DrivingTests : GameTest
    {
        /// <summary>
        /// True when the button's screen-text description contains "(dim)", the mark of a
        /// switched-off function. GameObject.Find returns only active objects, so a hidden button
        /// makes this throw rather than return false.
        /// </summary>
        static bool Dim(string button)
        {
            return Start.ScreenText.Describe(GameObject.Find(button).transform).Contains("(dim)");
        }

        [Fact]
        public void TheDriverEntersAtTheDoorCannotLeaveAtSpeedAndLeavesAndEntersAgainWhenStopped()
        {
            Boot();
            Assert.False(Shown("Canvas/DrivingHUD/DoorButton"));
            // The door button appears only once the driver's trigger enters the door zone.
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");
            // Getting in makes the truck active vehicle 0, hides the walking body and turns off
            // MyTruckDriver so the stick no longer moves him.
            Assert.Same(GameObject.Find(Truck).transform, MyVehicleInputController.instance.GetReqdActiveVehicle(0));
            Assert.False(Shown("Driver/DriverBody"));
            Assert.False(GameObject.Find("Driver").GetComponent<MyTruckDriver>().enabled);
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons"));

            Click("Engine");
            // Fifty frames of throttle get the truck moving, and the door button must then be
            // unusable; 200 frames of brake stop the truck so the door works again.
            Press("ThrottlePedal", 50);
            Assert.False(GameObject.Find("Canvas/DrivingHUD/DoorButton").GetComponent<UnityEngine.UI.Button>().interactable);
            Press("BrakePedal", 200);
            Click("DoorButton");
            Assert.True(Shown("Driver/DriverBody"));
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons"));
            // Getting out puts the driver exactly on the truck's exit point.
            Assert.Equal(GameObject.Find(Truck + "/--> DriverExitPoint").transform.position, GameObject.Find("Driver").transform.position);

            // Getting back in needs no new door-zone Enter, because the button is still shown
            // after getting out.
            Click("DoorButton");
            Assert.False(Shown("Driver/DriverBody"));
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheDoorButtonShowsOnlyAtTheDoorToTheDriverOnFootAndStaysWhileHeDrives()
        {
            Boot();
            Touch("Driver", "DriverDoorZone", "Enter");
            Touch("Driver", "DriverDoorZone", "Exit");
            Assert.False(Shown("Canvas/DrivingHUD/DoorButton"));
            // A driver without the lowercase "player" tag must not bring up the button, so the tag
            // is part of the trigger's check.
            GameObject.Find("Driver").tag = "Untagged";
            Touch("Driver", "DriverDoorZone", "Enter");
            Assert.False(Shown("Canvas/DrivingHUD/DoorButton"));

            GameObject.Find("Driver").tag = "player";
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");
            // Leaving the zone while driving must not hide the button, since it is the way out of
            // the cab.
            Touch("Driver", "DriverDoorZone", "Exit");
            Assert.True(Shown("Canvas/DrivingHUD/DoorButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheBrakeLetsTheCruiseControlGoAndTheEngineBrakeHoldsTheRollingTruckBack()
        {
            BootAndEnterTheTruck();
            Click("Engine");
            Press("ThrottlePedal", 60);
            // The speed at the moment cruise is set is its target; 50 frames later the truck must
            // be at or above that target, less 0.05.
            float setSpeed = TruckVC.Speed;
            Click("CruiseControl");
            Host.Frames(50);
            Assert.True(setSpeed > 5f && TruckVC.Speed >= setSpeed - 0.05f);
            // Two frames of brake are enough to let cruise go, which shows as its button turning
            // dim.
            Press("BrakePedal", 2);
            Assert.True(Dim("CruiseControlButton"));

            // The engine brake is judged against the truck's own roll. The loss over 50 free
            // frames is the baseline, and the loss over the next 50 with the engine brake must
            // beat it by 20 percent: a free loss of 1.0 needs more than 1.2.
            float rolling = TruckVC.Speed;
            Host.Frames(50);
            float freeRollLoss = rolling - TruckVC.Speed;
            Click("EngineBrake");
            float before = TruckVC.Speed;
            Host.Frames(50);
            Assert.True(before - TruckVC.Speed > freeRollLoss * 1.2f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePedalsDriveTheTruckThroughTheGearsAndTheTapButtonsSteerIt()
        {
            BootAndEnterTheTruck();
            Click("Engine");
            // A hundred frames of full throttle must pass speed 5 and shift beyond gear 1, so the
            // automatic shifts on its own.
            Press("ThrottlePedal", 100);
            Assert.True(TruckVC.Speed > 5f);
            Assert.True(TruckVC.powertrain.transmission.Gear > 1);

            // Type 1 brings in the tap buttons for steering; holding the right one for 30 frames
            // must raise the heading.
            MyVehicleInputController.instance.SelectSteeringType(1);
            float heading = GameObject.Find(Truck).transform.eulerAngles.y;
            Press("SteerRightButton", 30);
            Assert.True(GameObject.Find(Truck).transform.eulerAngles.y > heading);

            Press("BrakePedal", 200);
            // Two hundred frames of brake must bring the speed to exactly zero.
            Assert.Equal(0f, TruckVC.Speed);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFunctionAndLightButtonsWorkTheTruckAndShowTheirState()
        {
            BootAndEnterTheTruck();
            // The engine button is dim while the engine is off and lights up once it runs.
            Assert.True(Dim("EngineButton"));
            Click("Engine");
            Assert.True(TruckVC.powertrain.engine.IsRunning);
            Assert.False(Dim("EngineButton"));

            // The head lights are checked on their child lights: the first click turns on the
            // normal beam and the tail light, and the second turns the beam off.
            GameObject headLight = GameObject.Find(Truck + "/--> HeadLights").transform.Find("NormalBeamLight").gameObject;
            Click("HeadLights");
            Assert.True(headLight.activeSelf);
            Assert.True(GameObject.Find(Truck + "/--> TailLights").transform.Find("TailLight").gameObject.activeSelf);
            Click("HeadLights");
            Assert.False(headLight.activeSelf);

            GameObject leftBlinker = GameObject.Find(Truck + "/--> HeadLights").transform.Find("LeftBlinkerLight").gameObject;
            Click("LeftIndicator");
            // A blinker flashes, so one frame proves nothing; over 60 frames the light must be
            // seen both on and off.
            bool seenOn = false, seenOff = false;
            for (int i = 0; i < 60; i++) { Host.Frames(1); seenOn |= leftBlinker.activeSelf; seenOff |= !leftBlinker.activeSelf; }
            Assert.True(seenOn && seenOff);
            // The hazard takes over the blinkers, leaving the left indicator dim.
            Click("Hazard");
            Assert.True(Dim("LeftIndicatorButton"));

            Click("Handbrake");
            Assert.Equal(1f, TruckVC.input.Handbrake);
            Click("Wipers");
            // Two clicks step the wipers lever; its knob must end at local height -0.01, to four
            // decimals.
            Click("Wipers");
            Assert.Equal(-0.01f, GameObject.Find(Truck + "/Cabin/WipersLever/Knob").transform.localPosition.y, 4);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheGaugesAndTheDashFollowTheTruckAndTheWarningLightsComeOn()
        {
            BootAndEnterTheTruck();
            // The dash display stays off until the engine starts.
            Assert.False(Shown(Truck + "/Cabin/DashBoard/DashDisplay"));
            Click("Engine");
            Assert.True(Shown(Truck + "/Cabin/DashBoard/DashDisplay"));
            // The throttle is held down directly rather than through Press, so it stays down
            // across the frames; three frames from rest bring on the traction-control warning.
            Start.Program.Press("ThrottlePedal", true);
            Host.Frames(3);
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons/TCSWarning"));
            Host.Frames(97);
            // After 100 frames the HUD text must match the truck. Speed shows in km/h, the m/s
            // value times 3.6, so 25 m/s reads 90, and RPM is rounded to a whole number.
            string hud = Start.ScreenText.Render();
            Assert.Contains("GearGauge: " + TruckVC.powertrain.transmission.Gear, hud);
            Assert.Contains("SpeedGauge: " + (TruckVC.Speed * 3.6f).ToString("0"), hud);
            Assert.Contains("RPMGauge: " + TruckVC.powertrain.engine.RPM.ToString("0"), hud);
            Assert.Contains("DashGearGauge: " + TruckVC.powertrain.transmission.Gear, hud);
            Start.Program.Press("ThrottlePedal", false);

            // Sets the fuel module's amount directly; 30 frames later the low fuel warning is up
            // and the gauge reads 10%.
            TruckVC.GetModule<PELLANOR.VehiclePhysics2.Modules.Fuel.FuelModule>().amount = 10f;
            Host.Frames(30);
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons/LOWFUELWarning"));
            Assert.Contains("FuelGauge: 10%", Start.ScreenText.Render());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheControlSettingsReachTheTruckAndAreKeptOverARestart()
        {
            BootAndEnterTheTruck();
            Click("Pause");
            Click("Settings");
            // Each selection takes effect at once: the one-by-one gear skip makes the automatic
            // sequential before the transmission is switched to manual.
            Select("SteeringControls", "Tap");
            Select("PaddleControls", "Keyboard");
            Select("AutoTransGearSkip", "One By One");
            Assert.Equal(PELLANOR.VehiclePhysics2.Powertrain.TransmissionComponent.TransmissionType.AutomaticSequential, TruckVC.powertrain.transmission.transmissionType);
            // Manual brings in the gear-up button, and Tap swaps the steering wheel for tap
            // steering.
            Select("TransmissionTypes", "Manual");
            Assert.True(Shown("Canvas/DrivingHUD/SteeringControls/TapSteering"));
            Assert.False(Shown("Canvas/DrivingHUD/SteeringControls/WheelSteering"));
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons/GearUpButton"));
            Assert.Equal(PELLANOR.VehiclePhysics2.Powertrain.TransmissionComponent.TransmissionType.Manual, TruckVC.powertrain.transmission.transmissionType);

            // The restart finds the driver in the cab.
            Boot();
            Assert.True(Shown("Canvas/DrivingHUD/SteeringControls/TapSteering"));
            // With Keyboard chosen for the pedals, the on-screen pedals stay hidden after the
            // restart.
            Assert.False(Shown("Canvas/DrivingHUD/DrivingButtons/OnScreenPedals"));
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons/GearUpButton"));
            Assert.Equal(PELLANOR.VehiclePhysics2.Powertrain.TransmissionComponent.TransmissionType.Manual, TruckVC.powertrain.transmission.transmissionType);
            Click("Pause");
            Click("Settings");
            // The settings menu must also show the kept choices by name, not only the HUD.
            Assert.Contains("SteeringControls: Tap", Start.ScreenText.Render());
            Assert.Contains("TransmissionTypes: Manual", Start.ScreenText.Render());
            Assert.True(Shown("Canvas/DrivingHUD/SteeringControls/TapSteering"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void LeavingTheTruckSavesItsStateAndTheNextStartGivesItBack()
        {
            BootAndEnterTheTruck();
            Click("Engine");
            Click("FogLights");
            Press("ThrottlePedal", 100);
            Press("BrakePedal", 200);
            // Fuel is read after the brake has stopped the truck; it must be below 100, so some
            // was burned.
            float fuel = MyVehicleInputController.instance.GetCurrFuellevel();
            Assert.True(fuel < 100f);
            Click("DoorButton");
            // Getting out writes the truck file, and its mileage must be above zero after the
            // drive.
            float mileage = SaveLoadSystem.LoadVehicleFile("tT380").dashDisplayMilage;
            Assert.True(mileage > 0f);

            // Entering again must bring back the running engine, the fog lights and their button,
            // the fuel to two decimals and the mileage to four.
            BootAndEnterTheTruck();
            Assert.True(TruckVC.powertrain.engine.IsRunning);
            Assert.False(Dim("EngineButton"));
            Assert.False(Dim("FogLightsButton"));
            Assert.True(GameObject.Find(Truck + "/--> HeadLights").transform.Find("FogLight").gameObject.activeSelf);
            Assert.Equal(fuel, MyVehicleInputController.instance.GetCurrFuellevel(), 2);
            Assert.Equal(mileage, MyVehicleInputController.instance.GetReqdActiveVehicle(0).GetComponent<MyVehicleFunctions>().GetTruckRecordFile().dashDisplayMilage, 4);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void GoingToTheGarageFromTheCabSavesTheTrucksStateAndTheNextLevelShowsIt()
        {
            BootAndEnterTheTruck();
            Click("Engine");
            Click("TagLift");
            Click("HeadLights");
            Press("ThrottlePedal", 100);
            Click("Pause");
            // Fuel is read while paused, just before going to the garage, and the saved file must
            // match it to three decimals.
            float fuel = MyVehicleInputController.instance.GetCurrFuellevel();
            Click("Garage");
            VehicleStatus file = SaveLoadSystem.LoadVehicleFile("tT380");
            // The two mechanical flags and the light flag at these indexes must read 1 after the
            // clicks above.
            Assert.Equal(new[] { 1, 1 }, new[] { file.mechFuncStatus[1], file.mechFuncStatus[3] });
            Assert.Equal(1, file.lightsFuncStatus[0]);
            Assert.Equal(fuel, file.fuelLevel, 3);
            Assert.True(file.dashDisplayMilage > 0f);

            // A plain Boot after the garage finds the driver in the cab, with the engine, tag lift
            // and head lights as they were saved.
            Boot();
            Assert.True(TruckVC.powertrain.engine.IsRunning);
            Assert.False(Dim("TagLiftButton"));
            Assert.False(Dim("HeadLightsButton"));
            Assert.Equal(fuel, MyVehicleInputController.instance.GetCurrFuellevel(), 3);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void EndingTheGameInTheCabKeepsTheTruckAndTheStaminaAndTheNextStartFindsTheDriverInTheCab()
        {
            BootAndEnterTheTruck();
            Click("FogLights");
            Host.Frames(200);
            var staminaBar = GameObject.Find("Canvas/DriverStaminaAndSleepMenu/DriverStaminaBar").GetComponent<UnityEngine.UI.Image>();
            float stamina = staminaBar.fillAmount;
            // Host.Quit ends the session from the cab with the fog lights on.
            Host.Quit();

            Boot();
            Assert.Same(GameObject.Find(Truck).transform, MyVehicleInputController.instance.GetReqdActiveVehicle(0));
            Assert.False(Shown("Driver/DriverBody"));
            Assert.True(Shown("Canvas/DrivingHUD/DrivingButtons"));
            Assert.True(Shown("Canvas/DrivingHUD/DoorButton"));
            Assert.False(Dim("FogLightsButton"));
            // The bar is found again after the boot rather than kept from the ended session. The
            // kept stamina may be up to 0.002 lower, for drain before the read, but never higher.
            staminaBar = GameObject.Find("Canvas/DriverStaminaAndSleepMenu/DriverStaminaBar").GetComponent<UnityEngine.UI.Image>();
            Assert.InRange(staminaBar.fillAmount, stamina - 0.002f, stamina);
            Assert.Empty(Host.Errors);
        }

        /// <summary>The gears the automatic takes at full throttle from rest, with this gear-skip choice, after a restart in the cab.</summary>
        string GearsFromRest(string gearSkip)
        {
            Boot();
            Click("Pause");
            Click("Settings");
            Select("AutoTransGearSkip", gearSkip);
            Click("CloseSettingsButton");
            Click("CloseMenuButton");
            Click("Engine");
            // Held down directly so the throttle stays down through every frame below.
            Start.Program.Press("ThrottlePedal", true);
            string gears = "";
            // At 50 frames a second, 900 frames are 18 s of full throttle. A gear is added only
            // when it differs from the last one recorded, so frames reading 0, 0, 1, 1, 2 give
            // "012".
            for (int i = 0; i < 900; i++)
            {
                Host.Frames(1);
                string gear = TruckVC.powertrain.transmission.Gear.ToString();
                if (!gears.EndsWith(gear)) gears += gear;
            }
            return gears;
        }

        [Fact]
        public void TheAutomaticSkipsGearsOrTakesThemOneByOneAsChosen()
        {
            BootAndEnterTheTruck();
            // Both settings take the same gears until the last shift: one by one goes from 5 to 6,
            // while skipping goes from 5 straight to 7.
            Assert.Equal("0123456", GearsFromRest("One By One"));
            Assert.Equal("0123457", GearsFromRest("Skip Gears"));
            Assert.Empty(Host.Errors);
        }
    }
}
