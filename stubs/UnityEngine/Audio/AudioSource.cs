// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: no sound; the source keeps its clip, volume and
// play state.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public float time { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>
        /// Stays true here until Stop or Pause, and time never moves; Unity clears it when a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        /// <summary>
        /// Starts at once here; Unity waits the delay first.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) => PlayOneShot(clip);
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
    }
}
