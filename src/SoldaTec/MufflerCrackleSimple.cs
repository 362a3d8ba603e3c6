/*
 * Plays an exhaust crackle through a 3D AudioSource that it adds to its own GameObject, reading
 * engine state from a RealisticEngineSound found on a parent. Start sets up the engine reference
 * and the audio source and caches the wait object, then Update polls the engine each frame and
 * starts the WaitForCrackle coroutine once its conditions hold.
 */
using System;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Audio;

namespace SoldaTec
{
    public partial class MufflerCrackleSimple : MonoBehaviour
    {

        private RealisticEngineSound res;
        [Range(0.1f, 1f)]
        public float masterVolume = 0.5f;
        public float minDistance = 4f;
        public float maxDistance = 20f;
        public AudioMixerGroup audioMixer;
        AudioMixerGroup _audioMixer;
        [Range(.5f, 2f)]
        public float pitchMultiplier = 1f;
        [Range(0.5f, 4f)]
        public float playTime = 1f;
        float playTime_;
        public AudioClip crackleClip;
        AudioClip _crackleClip;
        AudioSource crackleSound;
        public AnimationCurve crackleVolCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(.5f, .1f), new Keyframe(1f, .4f));
        float clipsValue;
        int oneShotController = 0;
        /// <summary>
        /// Cached yield instruction built by UpdateWaitTime, so a new WaitForSeconds is not
        /// allocated on every wait.
        /// </summary>
        WaitForSeconds _playtime;
        bool isGasPedalPressing = false;

        private float[] audioFloats = new float[5];
        private float[] dynamicFloats = new float[5];

        void Start()
        {
            res = GetComponentInParent<RealisticEngineSound>();
            if (!res)
            {
                Debug.LogError("There is no exhaust gas system in this object!");
            }
            crackleSound = gameObject.AddComponent<AudioSource>();
            // A spatial blend of 1 makes the sound fully 3D, so minDistance and maxDistance
            // control how it fades with distance.
            crackleSound.spatialBlend = 1f;
            crackleSound.minDistance = minDistance;
            crackleSound.maxDistance = maxDistance;
            UpdateWaitTime();
        }

        void Update()
        {
            // For example, a gas input of 0.3 in gear 2 passes this check, while an input of 0.2,
            // or any input in gear 1, does not.
            if (!isGasPedalPressing && (crackleClip != null) && res.gasPedalInput > 0.25f && res.currentGear > 1f)
            {
                // A new coroutine starts only while oneShotController is zero.
                if (oneShotController == 0)
                {
                    StartCoroutine(WaitForCrackle());
                }
            }
        }
        void OnEnable()
        {
          
        }
        void OnDisable()
        {
            
        }

        /// <summary>
        /// The duration comes from playTime_, not the inspector field playTime. WaitForSeconds
        /// fixes its duration when it is built, so this must be called again whenever playTime_
        /// changes.
        /// </summary>
        void UpdateWaitTime()
        {
            _playtime = new WaitForSeconds(playTime_);
        }
    }
}
