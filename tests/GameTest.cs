using System;
using System.IO;
using PELLANOR.VehiclePhysics2;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts the game on a data folder of its own.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>The level's truck.</summary>
        protected const string Truck = "SemiTruck_PeterBilt579";

        /// <summary>The level's truck's vehicle controller.</summary>
        protected static VehicleController TruckVC { get { return GameObject.Find(Truck).GetComponent<VehicleController>(); } }

        protected void Boot()
        {
            Start.Scenes.Boot(DataFolder);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Click(string name)
        {
            Start.Program.Click(name);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Type(string name, string text)
        {
            Start.Program.Type(name, text);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Select(string name, string option)
        {
            Start.Program.Select(name, option);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Touch(string name, string zone, string phase)
        {
            Start.Program.Touch(name, zone, phase);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        /// <summary>Holds the button down for these frames, then lets it go.</summary>
        protected static void Press(string name, int frames)
        {
            Start.Program.Press(name, true);
            Host.Frames(frames);
            Start.Program.Press(name, false);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        /// <summary>One finger on the screen at X, Y pixels for a frame.</summary>
        protected static void Tap(float x, float y)
        {
            Start.Program.Tap(x, y);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        /// <summary>The phone's back key.</summary>
        protected static void Back()
        {
            Start.Program.Back();
            Host.Frames(Start.Program.FramesAfterInput);
        }

        /// <summary>A new player's first launch through the profile and language menus.</summary>
        protected void BootAsNewPlayer(string name)
        {
            Boot();
            Type("PlayerNameInput", name);
            Click("SaveProfileButton");
            Click("English");
        }

        /// <summary>The driver gets into the level's truck at its door.</summary>
        protected void BootAndEnterTheTruck()
        {
            Boot();
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");
        }

        /// <summary>A player with this cash, in the garage scene.</summary>
        protected void BootInGarage(int cash)
        {
            Boot();
            MyGameManager.instance.AddRemoveCash(cash);
            MyGameManager.instance.SavePlayerCashAndFile();
            Click("Pause");
            Click("Garage");
        }

        /// <summary>Buys the paint shop ($25000) from the garage's main menu and closes its message.</summary>
        protected static void BuyThePaintShop()
        {
            Click("Paint Shop");
            Click("Buy Paint Shop");
            Click("ClosePaintShopButton");
        }

        /// <summary>A player with this cash who has bought a Volvo (40000) or, with trailer, a Brenar trailer (15000), shown in the garage.</summary>
        protected void BuyAVehicleInTheGarage(int cash, bool trailer = false)
        {
            BootInGarage(cash);
            // The new player's profile, open over the garage, would take the back key first.
            Click("CloseProfileButton");
            Click("BuyVehiclesMenu");
            Click(trailer ? "Trailers" : "Semi Trucks");
            Click(trailer ? "Brenar" : "Volvo");
            BuyTheShownVehicle();
            Back();
        }

        /// <summary>The Volvos of an open vehicles menu.</summary>
        protected static void ShowVolvos()
        {
            Click("Semi Trucks");
            Click("Volvo");
        }

        /// <summary>Buys the vehicle the buy menu shows into Garage 2.</summary>
        protected static void BuyTheShownVehicle()
        {
            Click("BuyVehicleButton");
            Click("Garage 2");
            Click("ConfirmPurchaseButton");
        }

        /// <summary>Buys the first Brenar trailer (the flatbed, sT200) and, with the showroom's fourth Volvo list entry, the box
        /// truck, each into Garage 2.</summary>
        protected static void BuyABrenarTrailerAndTheBoxTruck()
        {
            Click("BuyVehiclesMenu");
            Click("TrailersTab");
            Click("BrenarButton");
            BuyTheShownVehicle();
            Click("TruckTypesTab");
            ShowVolvos();
            for (int i = 0; i < 3; i++) Click("NextVehicleButton");
            BuyTheShownVehicle();
        }

        /// <summary>The name of a job point by its index.</summary>
        protected static string PointName(int pointIndex)
        {
            return GameObject.Find("JobPoints").GetComponentsInChildren<JobTask>(true)[pointIndex].name;
        }

        /// <summary>Takes the first quick job of the box truck, whose cargo rides on the truck itself.</summary>
        protected static int[] TakeABoxTruckJob() { return TakeAQuickJob(job => job[2] == 3); }

        /// <summary>Takes the first quick job that matches, from its ticket under QuickJobs.</summary>
        protected static int[] TakeAQuickJob(Predicate<int[]> match)
        {
            Click("Jobs");
            Click("QuickJobsTab");
            int[][] quickJobs = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[2];
            int jobIndex = Array.FindIndex(quickJobs, match);
            GameObject.Find("Canvas/SelectJobsMenu/QuickJobsList/QuickJobsTickets/QuickJobs").GetComponentsInChildren<UnityEngine.UI.Button>()[jobIndex].onClick.Invoke();
            Click("TakeJobButton");
            Click("CloseJobsButton");
            return quickJobs[jobIndex];
        }

        /// <summary>Where a vehicle's file lies in the data folder.</summary>
        protected string VehicleFile(string name) { return Path.Combine(DataFolder, "Vehicles", name + ".sav"); }

        protected static string TextOf(string path)
        {
            return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static bool Shown(string path)
        {
            return GameObject.Find(path) != null;
        }

        /// <summary>Whether the button at this path takes clicks.</summary>
        protected static bool Interactable(string path)
        {
            return GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().interactable;
        }

        /// <summary>The transform of the object at this path.</summary>
        protected static Transform Find(string path) { return GameObject.Find(path).transform; }

        public void Dispose()
        {
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
