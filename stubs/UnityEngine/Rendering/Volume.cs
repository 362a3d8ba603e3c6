// Stand-in for Unity's post-processing volume (UnityEngine.Rendering) and URP's Bloom (UnityEngine.Rendering.Universal):
// a profile holds the effects added to it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject { public bool active = true; }

    public class VolumeProfile : ScriptableObject
    {
        public readonly List<VolumeComponent> components = new List<VolumeComponent>();
        public T Add<T>(bool overrides = false) where T : VolumeComponent { var c = CreateInstance<T>(); components.Add(c); return c; }
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (var c in components) if (c is T t) { component = t; return true; }
            component = null;
            return false;
        }
    }

    public class Volume : Behaviour { public VolumeProfile profile = ScriptableObject.CreateInstance<VolumeProfile>(); }
}

namespace UnityEngine.Rendering.Universal
{
    public class Bloom : VolumeComponent { }
}
