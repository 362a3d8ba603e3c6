/*
 * Checks route finding and the map display by booting a scene through the shared GameTest helpers,
 * pressing buttons and moving objects by hand, then running frames and reading back the drawn
 * route, the minimap camera and its icons. Point turns a job's pick-up or drop-off index into its
 * job-point transform, and RouteLine reads the route LineRenderer back as positions. Together they
 * let each test compare the line with waypoint, job-point or pump positions. The last two tests
 * cover the escort's braking and steering, the ferry and gull loops, and the traffic grid's
 * lookups around the truck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gley.UrbanSystem.Internal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class NavigationTests : GameTest
    {
        static Transform Point(int pointIndex)
        {
            // The true argument includes inactive children, so the index counts every JobTask
            // under JobPoints, whether it is shown or not.
            return GameObject.Find("JobPoints").GetComponentsInChildren<JobTask>(true)[pointIndex].transform;
        }

        static Vector3[] RouteLine()
        {
            LineRenderer line = GameObject.Find("MinimapItems/ShowRouteLine").GetComponent<LineRenderer>();
            // Reads every vertex of the drawn route in order. An empty line gives an empty array,
            // and the Last calls below would then throw.
            return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
        }

        [Fact]
        public void ATakenJobIsRoutedOverTheRoadsToItsPickUpAndAfterThePickUpToItsDropOff()
        {
            BootAsNewPlayer("Ana");
            int[] job = TakeABoxTruckJob();
            // Frames are run so the route is worked out and drawn before it is read.
            Host.Frames(130);

            Vector3[] line = RouteLine();
            Vector3[] roads = GameObject.Find("MapWaypoints").GetComponentsInChildren<MyWayPoint>().Select(w => w.transform.position).ToArray();
            // The line must end on the pick-up point, job[6]. Every point between its first and
            // last must sit exactly on a road waypoint; the two ends are left out of that check.
            Assert.Equal(Point(job[6]).position, line.Last());
            Assert.All(line.Skip(1).Take(line.Length - 2), p => Assert.Contains(p, roads));
            Assert.Equal(3f, GameObject.Find("MinimapItems/ShowRouteLine").GetComponent<LineRenderer>().startWidth);
            // The shown distance is the straight-line distance from the truck minus 4, rounded
            // half away from zero. At 57.5 units it becomes 53.5 and shows "54".
            float distance = Vector3.Distance(GameObject.Find("SemiTruck_PeterBilt579").transform.position, Point(job[6]).position) - 4f;
            Assert.Equal(((int)Math.Round(distance, MidpointRounding.AwayFromZero)).ToString(), TextOf("Canvas/DestDistanceText"));

            // Arriving at the pick-up and parking moves the route on, so after more frames the
            // line ends on the drop-off point, job[7].
            Touch("BoxTruck(Clone)", Point(job[6]).name, "Enter");
            Click("NormalParkingButton");
            Host.Frames(130);
            Assert.Equal(Point(job[7]).position, RouteLine().Last());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void InAJobsTruckTheMapFollowsItAndTheRecalculatedRouteStartsAtItAndItsNearestRoad()
        {
            BootAsNewPlayer("Ana");
            int[] job = TakeAQuickJob(job => job[2] == 0);
            Touch("Driver", Truck + "(Clone)/DriverDoorZone", "Enter");
            Click("DoorButton");

            Transform jobTruck = Find(Truck + "(Clone)");
            // The job truck is moved by hand. Two frames later the map icon must sit on it, and
            // the minimap camera must keep its x and z at a height of 50.
            jobTruck.position = new Vector3(200f, 0f, -90f);
            Host.Frames(2);
            Assert.Equal(jobTruck.position, Find("MinimapItems/PlayerMapIcon").position);
            Assert.Equal(new Vector3(200f, 50f, -90f), Find("MinimapCamera").position);

            Click("PauseButton");
            Click("OpenBigMiniMapButton");
            // Recalculating from the big map starts the line at the truck's x and z with a height
            // of -16. The next point is Waypoint6, the road point the route joins from there.
            Click("ReCalculateCurrRouteButton");
            Host.Frames(130);
            Vector3[] line = RouteLine();
            Assert.Equal(new Vector3(200f, -16f, -90f), line[0]);
            Assert.Equal(GameObject.Find("Waypoint6").transform.position, line[1]);

            // From the south road's end the drop-off is routed the shortest way, not round the loop.
            Click("CloseFullScreenMapButton");
            jobTruck.position = new Vector3(0f, 0f, -60f);
            Host.Frames(2);
            Touch(Truck + "(Clone)", Point(job[6]).name, "Enter");
            Click("NormalParkingButton");
            Host.Frames(130);
            // Skip(1) drops the line's start at the truck. The next four points must be Waypoints
            // 0, 1, 2 and 4 in that order.
            Assert.Equal(new[] { 0, 1, 2, 4 }.Select(w => GameObject.Find("Waypoint" + w).transform.position), RouteLine().Skip(1).Take(4));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheBigMapRoutesToTheNearestFuelPumpClearsTheRouteAndOffersThePumpAgainWhenReopened()
        {
            BootAsNewPlayer("Ana");
            TakeABoxTruckJob();
            Click("PauseButton");
            Click("OpenBigMiniMapButton");

            // After routing to the nearest pump, both the line's end and the destination flag must
            // be on FuelPump0. The big map also hides its pump button while that route is active.
            Click("GoToNearestFuelPumpButton");
            Host.Frames(130);
            Vector3 pump = GameObject.Find("FuelPump0").transform.position;
            Assert.Equal(pump, RouteLine().Last());
            Assert.Equal(pump, GameObject.Find("DestinationFlag").transform.position);
            Assert.False(Shown("Canvas/BigMapWindow/GoToNearestFuelPumpButton"));

            // The route asked for again in the same frame leaves one line, which the clear takes away.
            Start.Program.Click("ReCalculateCurrRouteButton");
            Click("ReCalculateCurrRouteButton");
            Host.Frames(130);
            Click("ClearCurrRouteButton");
            Assert.False(Shown("MinimapItems/ShowRouteLine"));
            Click("CloseFullScreenMapButton");
            Click("OpenBigMiniMapButton");
            // Clearing the route brings the pump button back when the big map is opened again.
            Assert.True(Shown("Canvas/BigMapWindow/GoToNearestFuelPumpButton"));

            // By the other pump the nearer one is chosen.
            Find(Truck).position = GameObject.Find("FuelPump1").transform.position + new Vector3(0f, 0f, -20f);
            Click("GoToNearestFuelPumpButton");
            // The flag is read straight after the click, with no extra frames run.
            Assert.Equal(GameObject.Find("FuelPump1").transform.position, GameObject.Find("DestinationFlag").transform.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ThePauseMenusMapOpensTheBigMapWithTheMapPulledOutAndBigIconsAndClosesBackToTheMinimap()
        {
            BootAsNewPlayer("Ana");
            Camera mapCamera = GameObject.Find("MinimapCamera").GetComponent<Camera>();
            Transform icon = GameObject.Find("MinimapItems/PlayerMapIcon").transform;
            Click("PauseButton");

            // Opening the big map zooms the minimap camera out from 15 to 75, scales the player's
            // icon by three and raises its label from 10 to 25. Closing it restores all three
            // values.
            Click("OpenBigMiniMapButton");
            Assert.True(Shown("Canvas/BigMapWindow"));
            Assert.Equal(75f, mapCamera.orthographicSize);
            Assert.Equal(new Vector3(3f, 3f, 3f), icon.localScale);
            Assert.Equal(25, icon.Find("PlayerMapLabel").GetComponent<Text>().fontSize);
            // A recalculation is pressed with no job taken. The error check at the end makes sure
            // that does not fail.
            Click("ReCalculateCurrRouteButton");

            Click("CloseFullScreenMapButton");
            Assert.False(Shown("Canvas/BigMapWindow"));
            Assert.Equal(15f, mapCamera.orthographicSize);
            Assert.Equal(Vector3.one, icon.localScale);
            Assert.Equal(10, icon.Find("PlayerMapLabel").GetComponent<Text>().fontSize);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheEscortWaitsForTheTruckBehindItStopsForACarInFrontInsideItsTriggerGoesOnOnceItIsBehindAndSteersAroundItOutsideTheTrigger()
        {
            Boot();
            Transform escort = GameObject.Find("Escort").transform, car = GameObject.Find("TrafficCar").transform;
            WheelCollider wheel = escort.GetComponentInChildren<WheelCollider>();
            // Left alone for 100 frames, the escort ends at z 20 with its brakes applied.
            Host.Frames(100);
            Assert.Equal(20f, escort.position.z);
            Assert.True(wheel.brakeTorque > 0f);

            // The truck ahead of it: the escort follows it, its brakes off.
            Find(Truck).position = escort.position + new Vector3(-20f, 0f, 20f);
            Host.Frames(5);
            Assert.Equal(0f, wheel.brakeTorque);

            // The car is put 12 ahead on z and an Enter trigger is fired, so the escort must brake
            // and show its brake lights.
            car.position = escort.position + new Vector3(0f, 0f, 12f);
            Touch("TrafficCar", "Escort", "Enter");
            // The car stays inside the escort's trigger over several physics steps; it counts once.
            for (int i = 0; i < 5; i++) Host.Trigger(car.GetComponent<Collider>(), escort.GetComponent<Collider>(), "Stay");
            Host.Frames(20);
            Assert.True(wheel.brakeTorque > 0f);
            Assert.True(Shown("Escort/EscortBrakeLights"));

            // The car is moved 12 behind and one Exit is fired. Because the five Stays counted
            // only once, this single Exit releases the brakes and turns the lights off.
            car.position = escort.position - new Vector3(0f, 0f, 12f);
            Touch("TrafficCar", "Escort", "Exit");
            Host.Frames(5);
            Assert.Equal(0f, wheel.brakeTorque);
            Assert.False(Shown("Escort/EscortBrakeLights"));

            // In front again but outside its trigger: it steers around the car.
            car.position = escort.position + new Vector3(0f, 0f, 8f);
            Host.Frames(5);
            Assert.False(Shown("Escort/EscortBrakeLights"));
            // A non-zero steer angle with the brake lights off shows the escort steering round the
            // car rather than braking for it.
            Assert.NotEqual(0f, wheel.steerAngle);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFerryAndTheGullLoopOverTheirRouteAndTheTrafficGridFindsTheRoadsAroundTheTruck()
        {
            Boot();
            Transform ferry = GameObject.Find("Ferry").transform, gull = GameObject.Find("Gull").transform;
            Vector3[] route = Enumerable.Range(0, 3).Select(i => GameObject.Find("FerryRoute" + i).transform.position).ToArray();
            var ferryStops = new List<int>();
            var gullStops = new List<int>();
            // Each frame, the ferry's and the gull's positions are matched exactly against the
            // three route points. An index is recorded only when it differs from the last one
            // recorded, so a stop held over many frames counts once.
            for (int frame = 0; frame < 400; frame++)
            {
                Host.Frames(1);
                int f = Array.FindIndex(route, p => p == ferry.position), g = Array.FindIndex(route, p => p == gull.position);
                if (f >= 0 && (ferryStops.Count == 0 || ferryStops.Last() != f)) ferryStops.Add(f);
                if (g >= 0 && (gullStops.Count == 0 || gullStops.Last() != g)) gullStops.Add(g);
            }
            // The ferry runs 0, 1, 2 and back to 0. The gull runs the same loop starting from
            // point 1.
            Assert.Equal(new[] { 0, 1, 2, 0 }, ferryStops.Take(4));
            Assert.Equal(new[] { 1, 2, 0, 1 }, gullStops.Take(4));

            var grid = GameObject.Find("TrafficSystem").GetComponent<GridData>();
            Vector3 truck = GameObject.Find("SemiTruck_PeterBilt579").transform.position;
            // If the grid is invalid, the error text from IsValid becomes the assertion message.
            Assert.True(grid.IsValid(out string error), error);
            Assert.Equal(new[] { 0, 1 }, grid.GetTrafficWaypointsAroundPosition(truck));
            // Both lookups around the truck must give traffic waypoints 0 and 1; the spawn lookup
            // is compared through each result's WaypointIndex.
            Assert.Equal(new[] { 0, 1 }, grid.GetTrafficSpawnWaypoipointsAroundPosition(truck, 0).Select(s => s.WaypointIndex));
            Assert.Empty(Host.Errors);
        }
    }
}
