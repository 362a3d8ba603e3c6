// Stand-in for Unity's physics: rigidbodies and colliders hold their values; raycasts hit nothing unless the host
// says so (Physics.Hits), and trigger contacts come from Host.Trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass, inertiaTensor;
        public int solverIterations = 6, solverVelocityIterations = 1;
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f, sleepThreshold;
        public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode) { velocity += mode == ForceMode.VelocityChange ? f : mode == ForceMode.Impulse ? f / mass : f * Time.fixedDeltaTime / (mode == ForceMode.Acceleration ? 1f : mass); }
        public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
        public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
        public void AddTorque(Vector3 t) { }
        public void AddTorque(Vector3 t, ForceMode mode) { }
        public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForce(f); }
        public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode) { AddForce(f, mode); }
        public Vector3 GetPointVelocity(Vector3 p) { return velocity; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        public bool IsSleeping() { return velocity == Vector3.zero; }
        public void ResetCenterOfMass() { centerOfMass = Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public PhysicMaterial material, sharedMaterial;
        public Vector3 ClosestPoint(Vector3 p) { return bounds.ClosestPoint(p); }
    }

    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1; }
    public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }
    public class PhysicMaterial : Object { public float dynamicFriction, staticFriction, bounciness; }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider?.gameObject; } }
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public ContactPoint GetContact(int i) { return contacts[i]; }
        public int contactCount { get { return contacts.Length; } }
    }

    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
        public Vector2 textureCoord;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name) { int i = names.IndexOf(name); if (i < 0 && !string.IsNullOrEmpty(name)) { names.Add(name); i = names.Count - 1; } return i; }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) m |= 1 << NameToLayer(n); return m; }
    }

    public static class Physics
    {
        /// <summary>What a raycast hits: the host sets it; by default nothing is hit.</summary>
        public static Func<Ray, float, RaycastHit?> Hits = (ray, max) => null;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool autoSimulation = true;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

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
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return Cast(ray, out RaycastHit h, maxDistance) ? new[] { h } : new RaycastHit[0]; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance) { return Cast(new Ray(origin, direction), out hit, maxDistance); }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) { return new Collider[0]; }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) { return new Collider[0]; }
        public static void IgnoreCollision(Collider a, Collider b) { }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
        public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
        public static void SyncTransforms() { }
    }
}
