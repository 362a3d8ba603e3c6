// Stand-in for Unity's sound: AudioSource, AudioClip and AudioLowPassFilter (UnityEngine) and AudioMixer
// (UnityEngine.Audio) hold what is set on them; playing only marks the source as playing. There is no sound card.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, time;
        public float pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; time = 0f; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f; }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { public AudioMixer audioMixer; }

    /// <summary>Holds the exposed parameters set on it.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
