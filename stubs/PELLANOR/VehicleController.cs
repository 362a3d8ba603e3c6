// Stand-in for PELLANOR.VehiclePhysics2's VehicleController: holds its modules, powertrain and input, and in
// FixedUpdate turns the input it is given into speed, engine rpm, gear and fuel use, simply (one body along its
// forward axis, no wheels; the rigidbody's drag holds it back). Its automatic gearbox shifts by rpm, skipping gears
// unless it is the sequential one. A hitched trailer takes the speed of the vehicle that tows it, and so does a trailer
// whose connector is another vehicle's body (a set's extra trailer, on the one before).
using System.Collections.Generic;
using PELLANOR.Common.Vehicles;
using PELLANOR.VehiclePhysics2.Cameras;
using PELLANOR.VehiclePhysics2.Input;
using PELLANOR.VehiclePhysics2.Modules;
using PELLANOR.VehiclePhysics2.Modules.CruiseControl;
using PELLANOR.VehiclePhysics2.Modules.Fuel;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using PELLANOR.VehiclePhysics2.Powertrain;
using PELLANOR.VehiclePhysics2.Sound.SoundComponents;
using UnityEngine;

namespace PELLANOR.VehiclePhysics2
{
    [System.Serializable]
    public struct Axle { public GameObject leftVisual, rightVisual; }

    public static class QuaternionExtensions
    {
        /// <summary>The rotation looking along forward, or the given one where forward is zero.</summary>
        public static Quaternion SafeLookRotation(this Quaternion q, Vector3 forward) { return forward.sqrMagnitude > 1e-10f ? Quaternion.LookRotation(forward) : q; }
    }

    /// <summary>Dirt and wash extras of the game's build of the package.</summary>
    public struct VehicleAllScript
    {
        public bool IsOnGround;
        public void ResetOwnedVehicleData() { }
    }

    public class VehicleController : Vehicle
    {
        public VehicleInputHandler input = new VehicleInputHandler();
        public VehiclePowertrain powertrain = new VehiclePowertrain();
        public List<SoundComponent> soundComponents = new List<SoundComponent>();
        public Axle[] axles = new Axle[2];
        public CameraOrigin[] sideCameraOrigins = new CameraOrigin[2], topCameraOrigins = new CameraOrigin[2];
        public int externalReferenceFrame;
        public float CurrentTrailerTilt;
        public bool CamShakeIsEnabled;
        public float mass = 9000f, wheelRadius = 0.5f, wheelbase = 5f, maxSteerAngle = 35f, brakeDeceleration = 8f;
        /// <summary>ABS works while a hard brake would lock the wheels at speed, TCS while full throttle in first gear
        /// would spin them from rest.</summary>
        public bool absActive, tcsActive;

        public float CurrentPaintMaterialFinishOpacity;
        public bool isStuck, CanPlayFirstPersonGraphics;
        public VehicleAllScript MyAllript;
        public GameObject FirstPerson1stOBJ;
        public Transform BodyMaterialHoldingParent;
        public Material ThisPaintEffectsMaterial;

        public ModuleManager modules { get { return new ModuleManager(this); } }
        public VehicleInputHandler Input { get { return input; } }
        public float HandbrakeInput { get { return input.Handbrake; } }
        public float Speed { get { return speed; } }
        /// <summary>The game's build of the package saves the truck's last data here; nothing to save in the stand-in.</summary>
        public System.Collections.IEnumerator SaveTruckLastDataAndStatus() { yield break; }
        public Vehicle Vehicle { get { return this; } }

        /// <summary>The trailer hitched to this vehicle, if any.</summary>
        public Vehicle childVehicle
        {
            get { var hitch = GetModule<TrailerHitchModule>(true); return hitch != null && hitch.attachedTrailer != null ? hitch.attachedTrailer.vc : null; }
        }

        /// <summary>The vehicle last found towed by this one through its TrailerModule's connector (a set's extra trailer).</summary>
        internal VehicleController hungTrailer;

        /// <summary>The vehicle that tows this one, or this one.</summary>
        public Vehicle ParentVehicle
        {
            get { var trailer = modules.trailer; return trailer != null && trailer.connectedVehicle != null ? trailer.connectedVehicle : this; }
        }

        public T GetModule<T>(bool includeInactive = false) where T : VehicleModule { return GetComponentInChildren<T>(includeInactive); }

        public bool IsLeftWheel(int axle, int wheelNumber) { return wheelNumber % 2 == 0; }

        void Awake()
        {
            // Plain parts are copied so that a clone of a prefab does not share them with it.
            input = new VehicleInputHandler();
            powertrain = powertrain.Copy();
            soundComponents = soundComponents.FindAll(s => s != null).ConvertAll(s => s.Copy());
            if (powertrain.engine.runOnStart) powertrain.engine.StartEngine();
        }

        void Start()
        {
            foreach (var s in soundComponents) { s.vc = this; s.VC_Enable(false); }
        }

        void Update()
        {
            foreach (var s in soundComponents) s.VC_Update();
        }

        void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime, before = speed;
            var engine = powertrain.engine;
            var gearbox = powertrain.transmission;
            var trailer = modules.trailer;
            var towing = trailer == null ? null : trailer.connectedVehicle != null ? trailer.connectedVehicle
                : trailer.connector != null && trailer.connector.gameObject != gameObject ? trailer.connector.GetComponent<VehicleController>() : null;
            if (towing != null)
            {
                speed = towing.speed;
                towing.hungTrailer = this;
            }
            else
            {
                if (input.ShiftUp) { gearbox.ShiftUp(); input.ShiftUp = false; }
                if (input.ShiftDown) { gearbox.ShiftDown(); input.ShiftDown = false; }
                var fuel = GetModule<FuelModule>(true);
                if (fuel != null && fuel.amount <= 0f) engine.StopEngine();

                float throttle = engine.IsRunning ? Mathf.Clamp01(input.Throttle) : 0f;
                var cruise = GetModule<CruiseControlModule>(true);
                if (cruise != null && cruise.enabled && cruise.setSpeed > 0f && input.Brakes <= 0f && engine.IsRunning)
                    throttle = Mathf.Max(throttle, speed < cruise.setSpeed ? 1f : 0f);

                if (gearbox.transmissionType != TransmissionComponent.TransmissionType.Manual)
                {
                    float upRPM = engine.revLimiterRPM * 0.92f, downRPM = engine.idleRPM + (engine.revLimiterRPM - engine.idleRPM) * 0.3f;
                    int step = gearbox.Gear > 0 && engine.RPM > upRPM ? 1 : gearbox.Gear > 1 && engine.RPM < downRPM ? -1 : 0;
                    if (gearbox.Gear == 0 && throttle > 0f) gearbox.Gear = 1;
                    else if (step != 0)
                    {
                        // The sequential automatic takes the next gear; the other skips on while the gear after that
                        // keeps the rpm between the shift points.
                        int gear = gearbox.Gear + step;
                        while (gearbox.transmissionType == TransmissionComponent.TransmissionType.Automatic && gear + step >= 1 && gear + step <= gearbox.forwardGears.Length
                            && engine.RPM * gearbox.forwardGears[gear + step - 1] / gearbox.forwardGears[gearbox.Gear - 1] >= downRPM
                            && engine.RPM * gearbox.forwardGears[gear + step - 1] / gearbox.forwardGears[gearbox.Gear - 1] <= upRPM)
                            gear += step;
                        gearbox.ShiftInto(gear);
                    }
                }

                float ratio = gearbox.CurrentRatio;
                if (!engine.IsRunning) engine.RPM = Mathf.MoveTowards(engine.RPM, 0f, 1500f * dt);
                else if (ratio == 0f) engine.RPM = Mathf.MoveTowards(engine.RPM, engine.idleRPM + throttle * (engine.revLimiterRPM - engine.idleRPM), 3000f * dt);
                else engine.RPM = Mathf.Clamp(Mathf.Abs(speed) / wheelRadius * Mathf.Abs(ratio) * 60f / (2f * Mathf.PI), engine.idleRPM, engine.revLimiterRPM);

                var rb = GetComponent<Rigidbody>();
                float m = rb != null && rb.mass > 1f ? rb.mass : mass;
                float drive = engine.RPM < engine.revLimiterRPM ? throttle * engine.maxTorque * ratio / wheelRadius : 0f;
                float resist = 3.84f * speed * speed + 0.01f * m * 9.81f;
                speed += (drive - Mathf.Sign(speed) * resist) / m * dt - speed * (rb != null ? rb.drag : 0f) * dt;
                float stop = (Mathf.Clamp01(input.Brakes) * brakeDeceleration + Mathf.Clamp01(input.Handbrake) * 5f) * dt;
                if (speed * before <= 0f && drive == 0f) speed = 0f;
                speed = Mathf.Abs(speed) <= stop ? 0f : speed - Mathf.Sign(speed) * stop;
                absActive = input.Brakes > 0.5f && Mathf.Abs(speed) > 2f;
                tcsActive = throttle > 0.5f && gearbox.Gear == 1 && Mathf.Abs(speed) < 2f;

                if (fuel != null && engine.IsRunning)
                    fuel.amount = Mathf.Max(0f, fuel.amount - (fuel.idleUse + fuel.fullThrottleUse * throttle * engine.RPM / engine.revLimiterRPM) * fuel.consumptionMultiplier * dt);
                float steer = Mathf.Clamp(input.Steering, -1f, 1f) * maxSteerAngle * Mathf.Deg2Rad;
                transform.Rotate(0f, speed * Mathf.Tan(steer) / wheelbase * Mathf.Rad2Deg * dt, 0f);
            }
            localAcceleration = new Vector3(0f, 0f, (speed - before) / dt);
            transform.position += transform.forward * speed * dt;
            var body = GetComponent<Rigidbody>();
            if (body != null) body.velocity = transform.forward * speed;
        }
    }
}

namespace PELLANOR.VehiclePhysics2.Cameras
{
    [System.Serializable]
    public struct CameraOrigin { public Camera cameraObject; public bool cameraFixed; }
}

namespace PELLANOR.VehiclePhysics2.Input
{
    /// <summary>The inputs the vehicle drives by; ShiftUp/ShiftDown are taken once and cleared.</summary>
    public class VehicleInputHandler
    {
        public float Steering, Throttle, Brakes, Handbrake;
        public bool Horn, ShiftUp, ShiftDown;
        public static implicit operator bool(VehicleInputHandler h) { return h != null; }
    }
}
