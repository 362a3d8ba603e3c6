// Stand-in for the Realistic Engine Sound component (namespace SoldaTec): holds its mixer group and volumes; each frame it
// takes the engine's rpm, the throttle and the gear from the vehicle controller above it, as the asset's vehicle link
// does; no sound.
using UnityEngine;
using UnityEngine.Audio;

namespace SoldaTec
{
    public class RealisticEngineSound : MonoBehaviour
    {
        public AudioMixerGroup audioMixGroup;
        public float lowerEngineIdleVol = 1f, lowerEngineIdleVolInitial = 1f, higherEngineIdleVol = 1f, higherEngineIdleVolInitial = 1f, hissVolume = 1f, hissVolumeInitial = 1f;
        public float gasPedalInput, engineCurrentRPM, maxRPMLimit = 7000f;
        public int currentGear;

        void Update()
        {
            var vc = GetComponentInParent<PELLANOR.VehiclePhysics2.VehicleController>();
            if (vc == null) return;
            engineCurrentRPM = vc.powertrain.engine.RPM;
            maxRPMLimit = vc.powertrain.engine.revLimiterRPM;
            gasPedalInput = vc.input.Throttle;
            currentGear = vc.powertrain.transmission.Gear;
        }
    }
}
