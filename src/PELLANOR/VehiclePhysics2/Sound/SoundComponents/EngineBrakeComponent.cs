using UnityEngine;
using UnityEngine.Audio;
namespace PELLANOR.VehiclePhysics2.Sound.SoundComponents
{
	[System.Serializable]
	public class EngineBrakeComponent : SoundComponent
	{
		[Tooltip("Starting sound pitch at idle RPM.")]
		public float basePitch;
		
		/// <summary>
		/// With basePitch 0.8 and pitchRange 1.2, redline pitch is 2.0; the slider limits the rise
		/// above basePitch to 4.
		/// </summary>
		[Tooltip("Pitch range, redline pitch equals basePitch + pitchRange.")]
		[Range(0f, 4f)]
		public float pitchRange;
		
		/// <summary>
		/// Not shown in the Inspector, so it is set from script rather than edited there.
		/// </summary>
		[HideInInspector]
		public bool CanPlaySound;
		
		public override GameObject ContainerGO { get { return null; } }
		public override AudioMixerGroup AudioMixerGroup { get { return null; } }
		public override int Priority { get { return 0; } }
		public override bool InitLoop { get { return false; } }
		
		public override bool VC_Enable(bool calledByParent) { return false; }
		public override bool VC_Disable(bool calledByParent) { return false; }
		public override void VC_SetDefaults() { }
		public override void VC_Update() { }
		public void AssignMyClip(AudioClip MyNewClip) { }
	}
}
