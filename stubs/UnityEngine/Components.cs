// Stand-in for Unity's engine components and device services: cameras, lights, particles, canvases and joints hold
// what is set on them; Screen is a phone's (1920x1080, 60 Hz); Input has no touches or keys unless the host adds them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f;
        public RenderTexture targetTexture;
        public RenderTexture activeTexture { get { return targetTexture; } }
        /// <summary>The first enabled camera tagged MainCamera, as in Unity.</summary>
        public static Camera main { get { foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c; return null; } }
    }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public LightShadows shadows;
        public float shadowNearPlane = 0.2f;
        public float intensity = 1f;
    }

    /// <summary>Plays its default clip: the host runs no clips, so it is played from the call on.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { return isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
        /// <summary>As in Unity, a view of its particle system: setting a value on a copy sets it on the system.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }
        bool emissionEnabled = true;
        MinMaxCurve emissionRate = new MinMaxCurve(10f);
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public struct LightsModule { internal ParticleSystem system; public Light light { get { return system.lightsLight; } set { system.lightsLight = value; } } }
        Light lightsLight;
        public LightsModule lights { get { return new LightsModule { system = this }; } }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }
    public class FixedJoint : Joint { }

    public class Canvas : Behaviour { }

    /// <summary>interactable false makes the Selectables under it not interactable, as in Unity.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, ignoreParentGroups;
    }

    public struct RefreshRate { public uint numerator, denominator; public double value { get { return denominator == 0 ? 0 : (double)numerator / denominator; } } }
    public struct Resolution { public int width, height; public RefreshRate refreshRateRatio; }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080, refreshRateRatio = new RefreshRate { numerator = 60, denominator = 1 } };
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 150f;
        public static int qualityLevel { get; private set; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { qualityLevel = index; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The touches on the screen this frame: none unless the host adds them.</summary>
        public static readonly List<Touch> HostTouches = new List<Touch>();
        public static int touchCount { get { return HostTouches.Count; } }
        public static Touch[] touches { get { return HostTouches.ToArray(); } }
        /// <summary>On a phone, where the first finger is.</summary>
        public static Vector3 mousePosition { get { return HostTouches.Count > 0 ? (Vector3)HostTouches[0].position : Vector3.zero; } }
        /// <summary>The keys pressed down this frame: none unless the host adds them (the phone's back key is Escape).</summary>
        public static readonly List<KeyCode> HostKeysDown = new List<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return HostKeysDown.Contains(key); }
        /// <summary>The keyboard's axes and the phone's tilt: at rest unless the host sets them.</summary>
        public static readonly Dictionary<string, float> HostAxes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { return HostAxes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static Vector3 acceleration;
    }

    public enum KeyCode { Escape }
}
