// Stand-in for Unity's Input System package: TouchPhase, EnhancedTouch's Touch (made from the touches the host put in
// UnityEngine.Input.HostTouches; as in the package, reading them needs EnhancedTouchSupport enabled) and the OnScreen
// namespace. There is no touch screen.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum TouchPhase { None, Began, Moved, Ended, Canceled, Stationary }
}

namespace UnityEngine.InputSystem.EnhancedTouch
{
    public class Finger { public int index; }

    public static class EnhancedTouchSupport
    {
        public static bool enabled { get; private set; }
        public static void Enable() { enabled = true; }
    }

    public struct Touch
    {
        readonly UnityEngine.Touch touch;
        Touch(UnityEngine.Touch touch) { this.touch = touch; }

        /// <summary>The host's touches (UnityEngine.Input.HostTouches), as the Input System reports them.</summary>
        public static IReadOnlyList<Touch> activeTouches
        {
            get
            {
                if (!EnhancedTouchSupport.enabled) throw new System.InvalidOperationException("Enhanced Touch API is not enabled; call EnhancedTouchSupport.Enable()");
                var list = new List<Touch>(); foreach (var t in UnityEngine.Input.HostTouches) list.Add(new Touch(t));
                return list;
            }
        }
        public Finger finger { get { return new Finger { index = touch.fingerId }; } }
        public Vector2 screenPosition { get { return touch.position; } }
        public Vector2 delta { get { return touch.deltaPosition; } }
        public TouchPhase phase
        {
            get
            {
                switch (touch.phase)
                {
                    case UnityEngine.TouchPhase.Began: return TouchPhase.Began;
                    case UnityEngine.TouchPhase.Moved: return TouchPhase.Moved;
                    case UnityEngine.TouchPhase.Stationary: return TouchPhase.Stationary;
                    case UnityEngine.TouchPhase.Ended: return TouchPhase.Ended;
                    default: return TouchPhase.Canceled;
                }
            }
        }
    }
}

namespace UnityEngine.InputSystem.OnScreen
{
    public abstract class OnScreenControl : MonoBehaviour { }
}
