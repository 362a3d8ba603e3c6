/*
 * Checks the truck's running costs and cab features through the UI: pump and emergency fuel,
 * washing, rain glass and wipers, screenshots, the functions menu's cab window, dirt and engine
 * sounds. The static properties reach the truck's fuel module, its dirt manager and the player's
 * cash afresh on every use. The tests click named buttons, hold inputs for a number of frames, and
 * then assert on scene objects, the rendered screen text and the saved vehicle file. Prices are
 * read from cash changes, starting from the empty purse that the failing purchases leave at 0.
 */
using System.IO;
using PELLANOR.VehiclePhysics2.Modules.Fuel;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The truck's fuel, wash, rain, screenshot, functions menu and cab window, dirt and engine sounds.</summary>
    public class TruckCareTests : GameTest
    {
        static FuelModule Tank { get { return TruckVC.GetModule<FuelModule>(); } }
        static MyVehicleDirtManager Dirt { get { return GameObject.Find(Truck).GetComponent<MyVehicleDirtManager>(); } }
        static int Cash { get { return MyGameManager.instance.playerCash; } }

        static AudioSource Sound(string path) { return GameObject.Find(path).GetComponent<AudioSource>(); }

        /// <summary>The engine runs on the little fuel left until the tank is empty.</summary>
        static void RunOutOfFuel()
        {
            Tank.amount = 0.2f;
            Click("Engine");
            Press("ThrottlePedal", 60);
        }

        [Fact]
        public void AnEmptyTankStopsTheEngineAndTheEmergencyFuelComesForAnAdOrForItsPrice()
        {
            BootAndEnterTheTruck();
            Click("Allow Ads");
            RunOutOfFuel();
            Assert.False(TruckVC.powertrain.engine.IsRunning);
            // An empty tank stops the engine and also dims the Engine button on screen.
            Assert.Contains("[Engine] (dim)", Start.ScreenText.Render());
            Assert.True(Shown("Canvas/EmergencyFuelMenu"));

            Click("Emergency Fuel (Ad)");
            // Either route to emergency fuel puts exactly 25 in the tank and closes the menu.
            Assert.Equal(25f, Tank.amount);
            Assert.False(Shown("Canvas/EmergencyFuelMenu"));

            MyGameManager.instance.AddRemoveCash(800);
            RunOutOfFuel();
            Click("Buy Emergency Fuel");
            Assert.Equal(25f, Tank.amount);
            // The 800 added leaves 300, so the emergency fuel costs 500.
            Assert.Equal(300, Cash);
            Assert.False(Shown("Canvas/EmergencyFuelMenu"));
            Click("Engine");
            Assert.True(TruckVC.powertrain.engine.IsRunning);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFuelPumpFillsTheTankForItsChargeOrForAnAdAndClosesWhenTheDriverWalksAway()
        {
            BootAndEnterTheTruck();
            Click("Allow Ads");
            Vector3 parked = Find(Truck).position;
            Click("Fuel Menu");
            Assert.True(Shown("Canvas/FuelPumpMenu"));
            // Opening the pump from the driving HUD must not move the parked truck.
            Assert.Equal(parked, Find(Truck).position);
            Click("Close Pump");
            Click("DoorButton");
            Tank.amount = 40f;
            MyGameManager.instance.AddRemoveCash(700);
            Assert.False(Shown("Canvas/FuelPumpMenu"));
            Touch("Driver", "FuelPump", "Enter");
            // With 40 of 100 in the tank, the charge shown is 600, so each missing unit costs 10.
            // Buying leaves 100 of the 700 added.
            Assert.Equal("Current Fuel Amount: 40 / 100", TextOf("Canvas/FuelPumpMenu/CurrFuelAmountText"));
            Assert.Equal("600 $ ", TextOf("Canvas/FuelPumpMenu/FuelChargeText"));

            Click("Buy Fuel");
            // The fill runs over time, so 260 frames pass before the tank reads 100 and the level
            // also appears in the saved vehicle file.
            Host.Frames(260);
            Assert.Equal(100f, Tank.amount);
            Assert.Equal(100, Cash);
            Assert.Equal("Current Fuel Amount: 100 / 100", TextOf("Canvas/FuelPumpMenu/CurrFuelAmountText"));
            Assert.Equal(100f, SaveLoadSystem.LoadVehicleFile("tT380").fuelLevel);

            Tank.amount = 70f;
            // The ad fills the tank from 70 to 100 without changing the cash.
            Click("Free Fuel (Ad)");
            Assert.Equal(100f, Tank.amount);
            Assert.Equal(100, Cash);
            Touch("Driver", "FuelPump", "Exit");
            Assert.False(Shown("Canvas/FuelPumpMenu"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WithTooLittleCashNoFuelIsSoldNorIsTheTruckWashedAndAnEmptyTankStopsTheEngineAgain()
        {
            BootAndEnterTheTruck();
            RunOutOfFuel();
            Click("Buy Emergency Fuel");
            // Without cash, the emergency purchase opens the Not Enough Cash menu and adds
            // nothing. The engine still won't start, and the buy button stays offered.
            Assert.True(Shown("Canvas/EmergencyFuelMenu/NotEnoughCashMenu"));
            Assert.Equal(0f, Tank.amount);
            Click("OK");
            Click("Engine");
            Assert.False(TruckVC.powertrain.engine.IsRunning);
            Assert.True(Shown("Canvas/EmergencyFuelMenu/BuyEmergencyFuelButton"));

            Click("DoorButton");
            Touch("Driver", "FuelPump", "Enter");
            Click("Buy Fuel");
            // Even 300 frames, more than a full fill needs, leave the tank empty, so the pump
            // sells nothing without cash.
            Host.Frames(300);
            Assert.Equal(0f, Tank.amount);

            Dirt.SetReqdDirtOpacity(0.5f);
            Touch(Truck, "WashBay", "Enter");
            Click("Wash Truck");
            Click("Wash");
            // The wash does not start either: its menu stays open, the dirt stays at 0.5 or above
            // and the cash stays at 0.
            Host.Frames(200);
            Assert.True(Shown("Canvas/WashMenu"));
            Assert.True(Dirt.GetCurrDirtOpacity() >= 0.5f);
            Assert.Equal(0, Cash);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheWashBayWashesTheTruckForItsPriceAndHoldsItMeanwhile()
        {
            BootAndEnterTheTruck();
            Dirt.SetReqdDirtOpacity(0.5f);
            MyGameManager.instance.AddRemoveCash(250);
            Assert.False(Shown("Canvas/DrivingHUD/OpenWashMenuButton"));
            Touch(Truck, "WashBay", "Enter");
            Click("Wash Truck");
            Assert.Contains("Wash: $100", Start.ScreenText.Render());
            Click("Wash");
            Assert.Equal(150, Cash);
            Assert.False(Shown("Canvas/WashMenu"));
            // The truck's brakes are held fully on during the wash and are released once the 160
            // frames have cleaned it to zero dirt.
            Assert.Equal(1f, TruckVC.input.Brakes);

            Host.Frames(160);
            Assert.Equal(0f, Dirt.GetCurrDirtOpacity());
            // The body material's _FinishOpacity follows the dirt manager, so both read 0.
            Assert.Equal(0f, GameObject.Find(Truck + "/Body").GetComponent<MeshRenderer>().sharedMaterials[0].GetFloat("_FinishOpacity"));
            Assert.Equal(0f, TruckVC.input.Brakes);
            Touch(Truck, "WashBay", "Exit");
            Assert.False(Shown("Canvas/DrivingHUD/OpenWashMenuButton"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheRainPutsTheRainGlassOnTheTruckAndItsWipersKeepSweepingWhileOn()
        {
            BootAndEnterTheTruck();
            MeshRenderer windscreen = GameObject.Find(Truck + "/Cabin/Windscreen").GetComponent<MeshRenderer>();
            Start.Program.Set("Weather", "startRainManually", "true");
            Host.Frames(5);
            Assert.Equal("WindscreenRainGlass", windscreen.sharedMaterials[0].name);

            // The second speed, chosen during the first's sweep: one run of the wipers, a sweep and its pause in 5/3 s.
            Click("Wipers");
            Click("Wipers");
            Transform wiper = GameObject.Find(Truck + "/Cabin/LeftWiper").transform;
            int sweeps = 0;
            float last = wiper.localEulerAngles.z;
            for (int i = 0; i < 400; i++)
            {
                Host.Frames(1);
                // A drop of more than 30 degrees between two frames counts as the wiper returning
                // from a sweep; smaller changes are the sweep itself.
                if (wiper.localEulerAngles.z < last - 30f) sweeps++;
                last = wiper.localEulerAngles.z;
            }
            Assert.Equal(5, sweeps);

            // Switched off, the wipers end their sweep and park at rest, hidden; on again they show and sweep.
            Click("Wipers");
            Host.Frames(300);
            Assert.False(Shown(Truck + "/Cabin/LeftWiper"));
            // After 300 frames the switched-off wiper is hidden at an angle of exactly 0.
            Assert.Equal(0f, wiper.localEulerAngles.z);
            Click("Wipers");
            Host.Frames(60);
            Assert.True(Shown(Truck + "/Cabin/LeftWiper"));

            Start.Program.Set("Weather", "stopRainManually", "true");
            Host.Frames(5);
            // Stopping the rain swaps the windscreen's first material back to plain glass.
            Assert.Equal("WindscreenGlass", windscreen.sharedMaterials[0].name);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AScreenshotIsTakenWithoutTheCanvasAndSavedAsAPictureInTheDataFolder()
        {
            Boot();
            Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
            Start.Program.Click("Screenshot");
            // The canvas is disabled within the same click, so it is left out of the picture, and
            // it is enabled again one frame later.
            Assert.False(canvas.enabled);
            Host.Frames(1);
            Assert.True(canvas.enabled);
            Assert.True(Shown("Canvas/ScreenshotSavedMsg"));
            string[] shots = Directory.GetFiles(Path.Combine(DataFolder, "Screenshots"), "*.png");
            // Exactly one PNG must exist, it must decode, and its width must match the screen's.
            Assert.Single(shots);
            var picture = new Texture2D(2, 2);
            Assert.True(picture.LoadImage(File.ReadAllBytes(shots[0])));
            Assert.Equal(Screen.width, picture.width);

            // The saved message hides itself within 110 frames.
            Host.Frames(110);
            Assert.False(Shown("Canvas/ScreenshotSavedMsg"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFunctionsMenuOpensTheCabWindowsButtonsAndTheWindowMovesOnlyWhileOneIsHeld()
        {
            BootAndEnterTheTruck();
            const string menu = "Canvas/DrivingHUD/DrivingButtons/VehicleFunctions/FunctionsMenu";
            Click("Functions");
            Click("Cab Window");
            Assert.True(Shown(menu + "/CabWindowMenu"));
            Transform window = GameObject.Find(Truck + "/Cabin/CabWindow").transform;

            Press("WindowUpButton", 25);
            float raised = window.localPosition.y;
            // Holding the button for 25 frames raises the window by 0.09 to 0.13. Thirty idle
            // frames must leave it exactly in place, and 10 frames down lower it by 0.03 to 0.07.
            Assert.InRange(raised, 0.09f, 0.13f);
            Host.Frames(30);
            Assert.Equal(raised, window.localPosition.y);
            Press("WindowDownButton", 10);
            Assert.InRange(window.localPosition.y, raised - 0.07f, raised - 0.03f);

            Click("Functions");
            Assert.False(Shown(menu));
            Click("Functions");
            // Closing Functions hides the whole menu, and reopening it does not bring the cab
            // window menu back.
            Assert.False(Shown(menu + "/CabWindowMenu"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DirtBuildsUpAsTheTruckGoesAndIsKeptInItsFile()
        {
            BootAndEnterTheTruck();
            Click("Engine");
            Press("ThrottlePedal", 150);
            Press("BrakePedal", 200);
            float dirt = Dirt.GetCurrDirtOpacity();
            // Driving and then braking leaves some dirt, and the body material shows the same
            // value.
            Assert.True(dirt > 0f);
            Assert.Equal(dirt, GameObject.Find(Truck + "/Body").GetComponent<MeshRenderer>().sharedMaterials[0].GetFloat("_FinishOpacity"));
            Click("DoorButton");
            // Leaving through the door saves the dirt to the vehicle file as the manager's value
            // times 100.
            Assert.Equal(dirt * 100f, SaveLoadSystem.LoadVehicleFile("tT380").dirtOpacityValue, 3);

            BootAndEnterTheTruck();
            // After the new boot, two frames let the saved dirt be applied before it is compared
            // to five decimals.
            Host.Frames(2);
            Assert.Equal(dirt, Dirt.GetCurrDirtOpacity(), 5);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheExhaustCracklesOffTheThrottleTheEngineBrakeSoundsWhileItHoldsAndTheHornWhileHeld()
        {
            BootAndEnterTheTruck();
            AudioSource crackle = Sound(Truck + "/--> EngineSoundController/Sound5/Sound5_3/Exhaust");
            AudioSource engineBrake = Sound(Truck + "/--> EngineSoundController/Sound5/Sound5_3");
            AudioSource horn = Sound(Truck);
            Click("Engine");
            Click("EngineBrake");
            Start.Program.Press("ThrottlePedal", true);
            Host.Frames(100);
            // Neither the crackle nor the engine brake plays while the throttle is held. Releasing
            // it starts both within 3 frames, with the engine brake's pitch above 0.8.
            Assert.False(crackle.isPlaying || engineBrake.isPlaying);
            Start.Program.Press("ThrottlePedal", false);
            Host.Frames(3);
            Assert.True(crackle.isPlaying);
            Assert.Equal("CrackleClip", crackle.clip.name);
            Assert.True(engineBrake.isPlaying);
            Assert.Equal("EngineBrakeClip", engineBrake.clip.name);
            Assert.True(engineBrake.pitch > 0.8f);

            // Two hundred frames of braking stop the engine brake sound.
            Press("BrakePedal", 200);
            Assert.False(engineBrake.isPlaying);
            // The horn plays from the truck's root AudioSource only while its button is held.
            Start.Program.Press("HornButton", true);
            Host.Frames(3);
            Assert.True(horn.isPlaying);
            Assert.Equal("HornClip", horn.clip.name);
            Start.Program.Press("HornButton", false);
            Host.Frames(3);
            Assert.False(horn.isPlaying);
            Assert.Empty(Host.Errors);
        }
    }
}
