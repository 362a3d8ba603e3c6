// Stand-in for Unity's physics: rigidbodies and colliders hold their values; raycasts hit nothing unless the host
// says so (Physics.Hits), and trigger contacts come from Host.Trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public int solverIterations = 6, solverVelocityIterations = 1;
        public float mass = 1f, drag;
        public bool isKinematic;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode) { velocity += mode == ForceMode.VelocityChange ? f : mode == ForceMode.Impulse ? f / mass : f * Time.fixedDeltaTime / (mode == ForceMode.Acceleration ? 1f : mass); }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// Unity computes a world-space box from the collider's shape, but here the bounds are just
        /// centered on the transform's position with its lossyScale as the size.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1; }



    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "Player", "Traffic" };
        /// <summary>
        /// An unknown non-empty name is added as a new layer and gets its index, unlike Unity,
        /// which returns -1.
        /// </summary>
        public static int NameToLayer(string name) { int i = names.IndexOf(name); if (i < 0 && !string.IsNullOrEmpty(name)) { names.Add(name); i = names.Count - 1; } return i; }
    }

    public static class Physics
    {
        /// <summary>What a raycast hits: the host sets it; by default nothing is hit.</summary>
        public static Func<Ray, float, RaycastHit?> Hits = (ray, max) => null;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// Every Raycast overload ends up here, and the layerMask and QueryTriggerInteraction
        /// arguments are dropped along the way, unlike Unity, which filters hits by both.
        /// </summary>
        static bool Cast(Ray ray, out RaycastHit hit, float max)
        {
            RaycastHit? h = Hits(ray, max);
            hit = h ?? default(RaycastHit);
            return h.HasValue;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Cast(new Ray(origin, direction), out _, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(new Ray(origin, direction), out _, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), out _, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Cast(new Ray(origin, direction), out hit, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Cast(new Ray(origin, direction), out hit, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), out hit, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction q) { return Cast(new Ray(origin, direction), out hit, maxDistance); }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray, out hit, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Cast(ray, out hit, maxDistance); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Cast(ray, out hit, maxDistance); }
    }
}
