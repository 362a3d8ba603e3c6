/*
 * Plays one muffler crackle per throttle release: sets oneShotController and isGasPedalPressing
 * for the run, passes a changed clip, mixer or play time on to the audio source, waits for gas
 * input to drop to 0.25 or below, plays at an RPM-scaled volume, then stops and resets both flags.
 */
using System.Collections;
using UnityEngine;

namespace SoldaTec
{
    public partial class MufflerCrackleSimple
    {
        IEnumerator WaitForCrackle()
        {
            oneShotController = 1;
            isGasPedalPressing = true;

            // Clip, mixer and play time are copied when they were changed since the last crackle.
            if (_crackleClip != crackleClip)
            {
                _crackleClip = crackleClip;
                crackleSound.clip = _crackleClip;
            }
            if (_audioMixer != audioMixer)
            {
                _audioMixer = audioMixer;
                crackleSound.outputAudioMixerGroup = _audioMixer;
            }
            if (playTime_ != playTime)
            {
                playTime_ = playTime;
                UpdateWaitTime();
            }

            // The crackle comes when the throttle is let go.
            yield return new WaitWhile(() => res.gasPedalInput > 0.25f);

            // RPM as a share of the limit, e.g. 4000 of 5000 gives 0.8, picks the volume on
            // crackleVolCurve.
            clipsValue = res.engineCurrentRPM / res.maxRPMLimit;
            crackleSound.pitch = pitchMultiplier;
            crackleSound.volume = masterVolume * crackleVolCurve.Evaluate(clipsValue);
            crackleSound.Play();

            yield return _playtime;

            crackleSound.Stop();
            isGasPedalPressing = false;
            oneShotController = 0;
        }
    }
}
