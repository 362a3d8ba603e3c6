/*
 * Exercises the game's cameras from outside: clicks, touches put in the static Input.HostTouches
 * list and a set number of host frames, then checks on positions, rotations and private fields
 * read through reflection. Tests that change static input or global settings put them back in
 * finally blocks, so later tests start from the defaults.
 */
using System.Linq;
using System.Reflection;
using PELLANOR.VehiclePhysics2;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests : GameTest
    {
        /// <summary>
        /// Reads a private instance field by name. GetField does not see private fields declared on
        /// a base class, so a missing or inherited name gives a null FieldInfo and a
        /// NullReferenceException, and a wrong T gives an InvalidCastException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void TheCameraButtonSwitchesToTheTrucksNextCameraAndAfterTheCabCameraBackToTheFirst()
        {
            Boot();
            Transform list = GameObject.Find(Truck + "/MyMainCamerasList").transform;
            var truck = GameObject.Find(Truck).GetComponent<VehicleController>();
            Touch("Driver", "DriverDoorZone", "Enter");
            Click("DoorButton");

            // After entering the truck, one press moves from Cam0 to Cam1, which is also the
            // camera used by the truck's first side camera origin.
            Click("CameraButton");
            Assert.Equal(new[] { "Cam1" }, list.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
            Assert.Equal(list.GetChild(1).GetComponent<Camera>(), truck.sideCameraOrigins[0].cameraObject);
            // Nine more presses, ten in all, bring the cycle back to Cam0 with only that camera
            // active.
            for (int i = 0; i < 9; i++) Click("CameraButton");
            Assert.Equal(new[] { "Cam0" }, list.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheOrbitCameraStandsFartherOffOnceATrailerIsCoupled()
        {
            BootAndEnterTheTruck();
            Host.Frames(300);
            Transform orbit = Find("OrbitCamera"), truck = Find(Truck);
            // This is the distance from the truck after 300 frames with no trailer; coupling must
            // push the camera out by more than one unit.
            float alone = Vector3.Distance(orbit.position, truck.position);
            Touch(Truck + "/FifthWheel", "SemiTrailer/KingPin", "Enter");
            Click("CoupleTrailerButton");
            Host.Frames(300);
            Assert.True(Vector3.Distance(orbit.position, truck.position) > alone + 1f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTrucksCameraTakesTheSettingsMenusRotationAndSpeedAfterARestartAndZoomsWithTwoFingers()
        {
            Boot();
            // These are set on the manager and saved before the restart, and the camera's private
            // fields must carry them after the reboot; the globals set next are what the second
            // Boot starts with.
            CamerasManager.instance.ic.rotateWithSteering = true;
            CamerasManager.instance.ic.intCamRotSpeed = 3f;
            PlayerPrefs.Save();
            GlobalVariables.ThisGameCamSpeed = 0f;
            GlobalVariables.RotateCamByTouch = 1;
            Boot();
            Host.Frames(160);
            var camera = GameObject.Find(Truck + "/MyMainCamerasList/Cam0").GetComponent<MyVehicleCamera>();
            try
            {
                Assert.True(Field<bool>(camera, "allowRotationWithSteering"));
                Assert.Equal(3f, Field<float>(camera, "myTouchSpeedSliderValue"));

                // Two fingers pinching in, 20 px closer each frame, pull the camera back.
                UnityEngine.Input.HostTouches.Add(new UnityEngine.Touch { fingerId = 0, position = new Vector2(100f, 300f), phase = UnityEngine.TouchPhase.Stationary });
                UnityEngine.Input.HostTouches.Add(new UnityEngine.Touch { fingerId = 1, position = new Vector2(300f, 300f), deltaPosition = new Vector2(-20f, 0f), phase = UnityEngine.TouchPhase.Moved });
                Host.Frames(5);
                Assert.Equal(2f, Field<float>(camera, "maxDistance"), 3);

                // A finger dragged 200 px turns it by 6 degrees at speed 3, which its sixfold swing past the truck's heading
                // shows as 30, and it stays turned.
                UnityEngine.Input.HostTouches.Clear();
                Quaternion before = camera.transform.rotation;
                Start.Program.Drag(200f, 0f);
                Host.Frames(5);
                Assert.Equal(30f, Quaternion.Angle(before, camera.transform.rotation), 1);
            }
            finally
            {
                // The touch list and the globals are static, so they are reset here even when an
                // assertion fails; otherwise the next test would start with fingers down and touch
                // rotation on.
                UnityEngine.Input.HostTouches.Clear();
                GlobalVariables.RotateCamByTouch = 0;
                GlobalVariables.ThisGameCamSpeed = 0f;
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTestCameraTurnsWithOneFingerAndZoomsAlongTheTrucksOwnForwardWithTwo()
        {
            Boot();
            Transform truck = Find(Truck), camera = Find("TestCamera");
            // The truck is yawed 90 degrees, so its forward is world +x, and the zoom offset
            // checked below must follow that and not world z.
            truck.rotation = Quaternion.Euler(0f, 90f, 0f);
            Host.Frames(20);
            Start.Program.Drag(100f, 0f);
            // A 100 px drag turns the camera to a yaw of 50 degrees, to one decimal place, while
            // one finger leaves the position offset at zero.
            Assert.Equal(50f, camera.eulerAngles.y, 1);
            Assert.Equal(Vector3.zero, Field<Vector3>(camera.GetComponent<CameraTest>(), "targetPositionOffset"));

            // The second finger lands a frame after the first, then the two spread by 100 px: 2.5 cm along the truck's forward.
            var touches = UnityEngine.Input.HostTouches;
            touches.Add(new UnityEngine.Touch { fingerId = 0, position = new Vector2(860f, 540f), phase = UnityEngine.TouchPhase.Began });
            Host.Frames(1);
            // Touch is a struct, so a finger's next state replaces its list entry; changing a copy
            // would not reach the input.
            touches[0] = new UnityEngine.Touch { fingerId = 0, position = new Vector2(860f, 540f), phase = UnityEngine.TouchPhase.Stationary };
            touches.Add(new UnityEngine.Touch { fingerId = 1, position = new Vector2(1060f, 540f), phase = UnityEngine.TouchPhase.Began });
            Host.Frames(1);
            touches[1] = new UnityEngine.Touch { fingerId = 1, position = new Vector2(1160f, 540f), deltaPosition = new Vector2(100f, 0f), phase = UnityEngine.TouchPhase.Moved };
            Host.Frames(60);
            touches.Clear();
            // The target point sits 0.075 along the truck's right plus 0.3 of its up. At unit
            // scale with the 90 degree yaw, the local offset (0, 0.0125, 0.025) becomes world
            // (0.025, 0.0125, 0), and the camera must lie within 1 mm of that point.
            Vector3 lookAt = truck.position + (truck.right + truck.up * 0.3f) * 0.075f;
            Assert.True(Vector3.Distance(lookAt + truck.TransformVector(new Vector3(0f, 1f / 80f, 0.025f)), camera.position) < 0.001f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheMinimapCameraFollowsTheTruckAndOverTheBigMapGlidesAfterIt()
        {
            BootAsNewPlayer("Ana");
            Transform truck = GameObject.Find(Truck).transform, mapCamera = GameObject.Find("MinimapCamera").transform;
            truck.position = new Vector3(40f, 0f, -50f);
            // Two frames on, the map camera is straight over the truck at 50 above it, so (40, 0,
            // -50) gives (40, 50, -50).
            Host.Frames(2);
            Assert.Equal(new Vector3(40f, 50f, -50f), mapCamera.position);

            Click("PauseButton");
            Click("OpenBigMiniMapButton");
            // The pause menu closed, the game runs on under the big map.
            Click("CloseMenuButton");
            truck.position = new Vector3(140f, 0f, -50f);
            // After 25 frames the camera is still on its way from x 40 to x 140; after 75 frames
            // it has arrived and is now 150 up, over the big map.
            Host.Frames(25);
            Assert.InRange(mapCamera.position.x, 60f, 120f);
            Host.Frames(50);
            Assert.Equal(new Vector3(140f, 150f, -50f), mapCamera.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheFlagFacesTheActiveCameraTheMapIconFollowsTheTruckAndTheAirCableHangsAtItsTargetLength()
        {
            Boot();
            Host.Frames(100);

            // The flag at the origin turns to the truck's active camera, at the truck.
            Vector3 toCamera = GameObject.Find(Truck + "/MyMainCamerasList/Cam0").transform.position - GameObject.Find("DestinationFlag").transform.position;
            // Atan2(x, z) in degrees is the heading from +z toward +x, so the flag's yaw must
            // point at Cam0, to two decimal places.
            Assert.Equal(Mathf.Atan2(toCamera.x, toCamera.z) * Mathf.Rad2Deg, GameObject.Find("DestinationFlag").transform.eulerAngles.y, 2);
            Assert.Equal(GameObject.Find(Truck).transform.position, GameObject.Find("PlayerMapIcon").transform.position);
            var rope = GameObject.Find(Truck + "/AirCable").GetComponent<SyvoVan.Rope>();
            var line = rope.GetComponent<LineRenderer>();
            // The cable rests at length 5, its line runs from CableStart to CableEnd, and its
            // fifth point hangs below a height of 0.5.
            Assert.Equal(5f, rope.restLength, 2);
            Assert.Equal(GameObject.Find(Truck + "/CableStart").transform.position, line.GetPosition(0));
            Assert.Equal(GameObject.Find(Truck + "/CableEnd").transform.position, line.GetPosition(line.positionCount - 1));
            Assert.True(line.GetPosition(4).y < 0.5f);
            Assert.Empty(Host.Errors);
        }
    }
}
