// Stand-in for the smaller parts of PELLANOR.VehiclePhysics2 that the game names: the sound component base (the
// VehicleController enables and updates the ones in its list) and the horn, sound and effect controllers, wheel visuals
// and the dashboard gauges; plain holders.
using UnityEngine;
using UnityEngine.Audio;

namespace PELLANOR.VehiclePhysics2
{
    public enum WheelAxle { Axle0, Axle1, Axle2, Axle3 }
    public enum WheelNumber { Left, Right, LeftOuter, RightOuter }

    public class LocalMeshVisualWheel : MonoBehaviour
    {
        public WheelAxle axle;
        public WheelNumber wheelNumber;
    }
}

namespace PELLANOR.VehiclePhysics2.Sound
{
    public class SoundController : MonoBehaviour { }
}

namespace PELLANOR.VehiclePhysics2.Sound.SoundComponents
{
    [System.Serializable]
    public abstract class SoundComponent
    {
        [System.NonSerialized] public VehicleController vc;
        public AudioSource source;
        public float volume = 0.1f;

        public virtual GameObject ContainerGO { get { return vc != null ? vc.gameObject : null; } }
        public virtual AudioMixerGroup AudioMixerGroup { get { return null; } }
        public virtual int Priority { get { return 100; } }
        public virtual bool InitLoop { get { return true; } }
        public virtual bool VC_Enable(bool calledByParent) { return true; }
        public virtual bool VC_Disable(bool calledByParent) { return true; }
        public virtual void VC_SetDefaults() { }
        public virtual void VC_Update() { }
        internal SoundComponent Copy() { return (SoundComponent)MemberwiseClone(); }
    }

    /// <summary>The horn: its clip sounds from the vehicle while the horn input is held.</summary>
    [System.Serializable]
    public class HornComponent : SoundComponent
    {
        public AudioClip clip;
        public override bool VC_Enable(bool calledByParent) { source = ContainerGO.AddComponent<AudioSource>(); return true; }
        public override void VC_Update()
        {
            if (vc.input.Horn && !source.isPlaying) { source.clip = clip; source.Play(); }
            else if (!vc.input.Horn && source.isPlaying) source.Stop();
        }
    }
}

namespace PELLANOR.VehiclePhysics2.Effects
{
    public class TyreScreechController : MonoBehaviour { }
}

namespace PELLANOR.VehiclePhysics2.VehicleGUI
{
    public class AnalogGauge : MonoBehaviour { public float Value; }
    public class DigitalGauge : MonoBehaviour { public float numericalValue; public string stringValue; }
}
