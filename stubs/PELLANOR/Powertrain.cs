// Stand-in for PELLANOR.VehiclePhysics2's powertrain: the engine and the gearbox that the VehicleController drives.
using UnityEngine;

namespace PELLANOR.VehiclePhysics2.Powertrain
{
    [System.Serializable]
    public class VehiclePowertrain
    {
        public EngineComponent engine = new EngineComponent();
        public TransmissionComponent transmission = new TransmissionComponent();
        internal VehiclePowertrain Copy() { return new VehiclePowertrain { engine = engine.Copy(), transmission = transmission.Copy() }; }
    }

    [System.Serializable]
    public class EngineComponent
    {
        public float idleRPM = 650f, revLimiterRPM = 2100f, maxTorque = 1500f, RPM;
        public bool runOnStart = true;
        public bool IsRunning { get; private set; }
        public void StartEngine() { IsRunning = true; if (RPM < idleRPM) RPM = idleRPM; }
        public void StopEngine() { IsRunning = false; }
        internal EngineComponent Copy() { return (EngineComponent)MemberwiseClone(); }
    }

    /// <summary>Gear: -1 reverse, 0 neutral, 1..n forward. Automatic types shift by rpm.</summary>
    [System.Serializable]
    public class TransmissionComponent
    {
        public enum TransmissionType { Manual, Automatic, AutomaticSequential }
        public TransmissionType transmissionType = TransmissionType.Automatic;
        public float[] forwardGears = { 7f, 4.5f, 3f, 2f, 1.4f, 1f, 0.8f };
        public float reverseGear = 7f, finalGearRatio = 3f;
        public int Gear;
        public float CurrentRatio { get { return Gear < 0 ? -reverseGear * finalGearRatio : Gear == 0 ? 0f : forwardGears[Gear - 1] * finalGearRatio; } }
        public void ShiftUp() { ShiftInto(Gear + 1); }
        public void ShiftDown() { ShiftInto(Gear - 1); }
        public void ShiftInto(int gear) { Gear = Mathf.Clamp(gear, -1, forwardGears.Length); }
        internal TransmissionComponent Copy() { return (TransmissionComponent)MemberwiseClone(); }
    }
}
