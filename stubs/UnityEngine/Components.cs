// Stand-in for Unity's engine components and device services: cameras, lights, animators, particles and canvases
// hold what is set on them; Screen is a phone's (1920x1080); Input has no touches unless the host adds them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public Color backgroundColor = Color.black;
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main { get { foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c; return null; } }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f, shadowNearPlane = 0.2f;
        public LightShadows shadows;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public string playing { get; private set; }
        public bool isPlaying { get { return playing != null; } }
        public bool Play() { playing = clip != null ? clip.name : ""; return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }

    public class AnimationClip : Object { public float length; }

    /// <summary>Holds the parameters set on it and the last state played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public string playedState;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void Play(string stateName) { playedState = stateName; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct RefreshRate { public uint numerator, denominator; public double value { get { return denominator == 0 ? 0 : (double)numerator / denominator; } } }
    public struct Resolution
    {
        public int width, height;
        public RefreshRate refreshRateRatio;
        public int refreshRate { get { return (int)System.Math.Round(refreshRateRatio.value); } }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static float dpi = 400f;
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080, refreshRateRatio = new RefreshRate { numerator = 60, denominator = 1 } };
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 150f;
        public static int qualityLevel { get; private set; }
        public static void SetQualityLevel(int index) { qualityLevel = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { qualityLevel = index; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId, tapCount;
        public Vector2 position, deltaPosition, rawPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The touches on the screen this frame: none unless the host adds them.</summary>
        public static readonly List<Touch> HostTouches = new List<Touch>();
        public static int touchCount { get { return HostTouches.Count; } }
        public static Touch[] touches { get { return HostTouches.ToArray(); } }
        public static Touch GetTouch(int index) { return HostTouches[index]; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }

    public class Font : Object { }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
