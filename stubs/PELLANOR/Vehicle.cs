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
    }
}
