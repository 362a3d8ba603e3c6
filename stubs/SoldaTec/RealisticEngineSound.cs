// Stand-in for the Realistic Engine Sound component (namespace SoldaTec): holds its mixer group, volumes and the engine values set on it; no sound.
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
    }
}
