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
        /// <summary>The trailers one behind another to this vehicle: each hitched to the one before it, or hung on it by its
        /// TrailerModule's connector (a set's extra trailers).</summary>
        public int totalConnectedTrailers
        {
            get { int n = 0; for (var v = NextTrailer(this); v != null && n < 16; v = NextTrailer(v)) n++; return n; }
        }
        static Vehicle NextTrailer(Vehicle vehicle)
        {
            var vc = vehicle as VehiclePhysics2.VehicleController;
            if (vc == null || vc.childVehicle != null) return vc?.childVehicle;
            var hung = vc.hungTrailer;
            var trailer = hung != null ? hung.modules.trailer : null;
            return trailer != null && trailer.connector != null && trailer.connector.gameObject == vc.gameObject ? hung : null;
        }
        public float GetSetMaxSteeringAngle() { var vc = this as VehiclePhysics2.VehicleController; return vc != null ? vc.maxSteerAngle : 0f; }
        public float GetSetFrontMotorTorque() { var vc = this as VehiclePhysics2.VehicleController; return vc != null ? vc.powertrain.engine.maxTorque : 0f; }
    }
}
