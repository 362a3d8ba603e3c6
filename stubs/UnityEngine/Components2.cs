// Stand-in for more of Unity's engine: Animator, WheelCollider, Font and RenderSettings hold what is set on them; an
// animator plays no motion (its state times advance with the game time), a wheel collider's pose is its own transform's,
// and the wheels drive their rigidbody simply (one body along its forward axis, no tyres); Gizmos draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo { public float normalizedTime; }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        /// <summary>Each state loops over stateLength seconds (scaled time). A changed parameter starts a transition of
        /// transitionLength, again if one is under way; when it ends, the new state begins at normalizedTime 0, as Unity reports it.</summary>
        public float stateLength = 1f, transitionLength = 0.25f;
        float stateStart, transitionEnd = -1f;
        public void SetInteger(string name, int value)
        {
            integers.TryGetValue(name, out int old);
            integers[name] = value;
            if (old != value) transitionEnd = Time.time + transitionLength;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (transitionEnd >= 0f && Time.time >= transitionEnd) { stateStart = Time.time; transitionEnd = -1f; }
            return new AnimatorStateInfo { normalizedTime = (Time.time - stateStart) / stateLength };
        }
        public void Rebind() { integers.Clear(); stateStart = Time.time; transitionEnd = -1f; }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque, radius = 0.5f;
        public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }

        /// <summary>After the scripts' FixedUpdate: each rigidbody with wheels that have a torque or a brake on, or that
        /// is moving, is pushed along its forward axis (its drag slowing it), turned by the wheels' mean steer angle over
        /// the spread of its wheels, and moved.</summary>
        internal static void DriveBodies(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>();
                float drive = 0f, brake = 0f, steer = 0f, front = float.MinValue, back = float.MaxValue;
                foreach (WheelCollider w in wheels)
                {
                    drive += w.motorTorque / w.radius;
                    brake += Mathf.Abs(w.brakeTorque) / w.radius;
                    steer += w.steerAngle / wheels.Length;
                    float z = body.transform.InverseTransformPoint(w.transform.position).z;
                    front = Mathf.Max(front, z);
                    back = Mathf.Min(back, z);
                }
                if (body.isKinematic || wheels.Length == 0 || drive == 0f && brake == 0f && body.velocity == Vector3.zero) continue;
                Transform t = body.transform;
                float speed = Vector3.Dot(body.velocity, t.forward) * (1f - body.drag * dt) + drive / body.mass * dt;
                float stop = brake / body.mass * dt;
                speed = Mathf.Abs(speed) <= stop ? 0f : speed - Mathf.Sign(speed) * stop;
                t.Rotate(0f, speed * Mathf.Tan(steer * Mathf.Deg2Rad) / (front > back ? front - back : 2.5f) * Mathf.Rad2Deg * dt, 0f);
                t.position += t.forward * speed * dt;
                body.velocity = t.forward * speed;
            }
        }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f);
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f, reflectionIntensity = 1f;
        public static Light sun;
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
