// Stand-in for Unity's post-processing volume (UnityEngine.Rendering) and URP's Bloom (UnityEngine.Rendering.Universal):
// a profile holds the effects added to it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject { public bool active = true; }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public T Add<T>(bool overrides = false) where T : VolumeComponent { var c = CreateInstance<T>(); components.Add(c); return c; }
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (var c in components) if (c is T t) { component = t; return true; }
            component = null;
            return false;
        }
    }

    /// <summary>As Unity's: profile makes an instance (from sharedProfile's effects, if any) the first time it is read.</summary>
    public class Volume : Behaviour
    {
        VolumeProfile instance;
        public VolumeProfile sharedProfile;
        public float weight = 1f;
        public bool isGlobal = true;
        public VolumeProfile profile
        {
            get
            {
                if (instance == null) { instance = ScriptableObject.CreateInstance<VolumeProfile>(); if (sharedProfile != null) instance.components.AddRange(sharedProfile.components); }
                return instance;
            }
            set { instance = value; }
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Bloom : VolumeComponent { }
}
