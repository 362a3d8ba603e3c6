/*
 * Plays an engine brake sound whose pitch follows engine rpm while CanPlaySound is set. VC_Enable
 * creates the audio source on the engine sound object and routes it to that object's mixer group,
 * so it must run before VC_Update, VC_Disable or AssignMyClip touch the source.
 */
using UnityEngine;
using UnityEngine.Audio;
namespace PELLANOR.VehiclePhysics2.Sound.SoundComponents
{
	[System.Serializable]
	public class EngineBrakeComponent : SoundComponent
	{
		[Tooltip("Starting sound pitch at idle RPM.")]
		public float basePitch;
		
		[Tooltip("Pitch range, redline pitch equals basePitch + pitchRange.")]
		[Range(0f, 4f)]
		public float pitchRange;
		
		[HideInInspector]
		public bool CanPlaySound;
		
		/// <summary>
		/// The engine brake sounds from the engine's sound object, through the engine's mixer group.
		/// </summary>
		public override GameObject ContainerGO { get { return vc.GetComponentInChildren<SoldaTec.RealisticEngineSound>(true).gameObject; } }
		public override AudioMixerGroup AudioMixerGroup { get { return vc.GetComponentInChildren<SoldaTec.RealisticEngineSound>(true).audioMixGroup; } }
		public override int Priority { get { return 0; } }
		public override bool InitLoop { get { return false; } }
		
		public override bool VC_Enable(bool calledByParent)
		{
			// Each call adds another AudioSource to the container object and keeps only the newest
			// one in source.
			source = ContainerGO.AddComponent<AudioSource>();
			source.outputAudioMixerGroup = AudioMixerGroup;
			return true;
		}
		
		public override bool VC_Disable(bool calledByParent)
		{
			source.Stop();
			return true;
		}
		
		public override void VC_SetDefaults()
		{
			basePitch = 0.8f;
			pitchRange = 1.2f;
		}
		
		/// <summary>
		/// Sounds while CanPlaySound, its pitch rising with the engine's rpm toward the redline.
		/// </summary>
		public override void VC_Update()
		{
			if (!CanPlaySound)
			{
				if (source.isPlaying) source.Stop();
				return;
			}
			
			// With the defaults 0.8 and 1.2, half the rev limiter rpm gives a pitch of 1.4, and
			// any rpm at or above the limiter is clamped to 2.0.
			source.pitch = basePitch + pitchRange * Mathf.Clamp01(vc.powertrain.engine.RPM / vc.powertrain.engine.revLimiterRPM);
			source.volume = volume;
			if (!source.isPlaying) source.Play();
		}
		
		public void AssignMyClip(AudioClip MyNewClip)
		{
			source.clip = MyNewClip;
		}
	}
}
