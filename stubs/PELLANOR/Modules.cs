// Stand-in for PELLANOR.VehiclePhysics2's modules: components under a VehicleController that it finds with
// GetModule. Trailer and hitch couple two vehicles; fuel holds the tank the controller draws from; cruise control
// holds the speed the controller keeps.
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using UnityEngine;
using UnityEngine.Events;

namespace PELLANOR.VehiclePhysics2.Modules
{
    public abstract class VehicleModule : MonoBehaviour
    {
        public VehicleController vc { get { return GetComponentInParent<VehicleController>(); } }
    }

    public struct ModuleManager
    {
        readonly VehicleController vc;
        public ModuleManager(VehicleController vc) { this.vc = vc; }
        public TrailerModule trailer { get { return vc != null ? vc.GetModule<TrailerModule>(true) : null; } }
    }
}

namespace PELLANOR.VehiclePhysics2.Modules.Trailer
{
    /// <summary>On a trailer: connectedVehicle is the vehicle that tows it, null when unhitched.</summary>
    public class TrailerModule : Modules.VehicleModule
    {
        public Rigidbody connector;
        public VehicleController connectedVehicle;
        UnityEvent m_OnAttach, m_OnDetach;
        /// <summary>Each trailer's own: a copy made by Instantiate gets fresh ones, as Unity copies no listeners added in code.</summary>
        public UnityEvent onAttach { get { return UnityEngine.EventSystems.UIBehaviour.Own(this, ref m_OnAttach); } }
        public UnityEvent onDetach { get { return UnityEngine.EventSystems.UIBehaviour.Own(this, ref m_OnDetach); } }
    }

    /// <summary>On a towing vehicle: hitches a trailer and lets it go.</summary>
    public class TrailerHitchModule : Modules.VehicleModule
    {
        public FixedJoint connJoint;
        public TrailerModule attachedTrailer;

        public void AttachTrailer(TrailerModule trailer)
        {
            if (attachedTrailer != null) DetachTrailer();
            attachedTrailer = trailer;
            trailer.connectedVehicle = vc;
            if (connJoint != null) connJoint.connectedBody = trailer.connector;
            trailer.onAttach.Invoke();
        }

        public void DetachTrailer()
        {
            var trailer = attachedTrailer;
            if (trailer == null) return;
            attachedTrailer = null;
            trailer.connectedVehicle = null;
            if (connJoint != null) connJoint.connectedBody = null;
            trailer.onDetach.Invoke();
        }
    }
}

namespace PELLANOR.VehiclePhysics2.Modules.Fuel
{
    /// <summary>The tank, in litres; use is litres a second at idle and added at full throttle and rpm.</summary>
    public class FuelModule : Modules.VehicleModule
    {
        public float capacity = 400f, amount = 400f, idleUse = 0.001f, fullThrottleUse = 0.03f, consumptionMultiplier = 1f;
        public float FuelPct { get { return capacity > 0f ? amount / capacity : 0f; } set { amount = Mathf.Clamp01(value) * capacity; } }
    }
}

namespace PELLANOR.VehiclePhysics2.Modules.CruiseControl
{
    /// <summary>While enabled with a set speed (m/s) above 0 and no brake, the controller holds that speed.</summary>
    public class CruiseControlModule : Modules.VehicleModule
    {
        public float setSpeed;
    }
}
