// Stand-in for PELLANOR's vehicle base (PELLANOR.Common.Vehicles.Vehicle): a component that holds what the game reads
// of a moving vehicle (speed, acceleration, heading); VehicleController derives from it and keeps it up to date.
using UnityEngine;

namespace PELLANOR.Common.Vehicles
{
    public class Vehicle : MonoBehaviour
    {
        /// <summary>Signed speed along the vehicle's forward axis, m/s.</summary>
        public float speed;
        public Vector3 localAcceleration;
        public Vector3 roadNormal = Vector3.up;
        public Vector3 forwardVector { get { return transform.forward; } }
        public MonoBehaviour behavior { get { return this; } }
        /// <summary>Getters of the game's build of the package, read by its escort vehicle.</summary>
        public float GetSetTotalSpeed() { return speed; }
        /// <summary>The trailers hitched one behind another to this vehicle.</summary>
        public int totalConnectedTrailers
        {
            get { int n = 0; for (var v = (this as VehiclePhysics2.VehicleController)?.childVehicle; v != null && n < 16; v = (v as VehiclePhysics2.VehicleController)?.childVehicle) n++; return n; }
        }
        public float GetSetMaxSteeringAngle() { var vc = this as VehiclePhysics2.VehicleController; return vc != null ? vc.maxSteerAngle : 0f; }
        public float GetSetFrontMotorTorque() { var vc = this as VehiclePhysics2.VehicleController; return vc != null ? vc.powertrain.engine.maxTorque : 0f; }
    }
}
