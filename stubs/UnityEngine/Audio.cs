// Stand-in for Unity's audio module: AudioClip and AudioSource hold their state; nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { name = ""; }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private bool paused;
        private float oneShotEnd;   // when the last one-shot's clip runs out

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public bool mute { get; set; }
        /// <summary>
        /// Stays where it was set while playing, since no clock advances it; in Unity it tracks the
        /// playback position.
        /// </summary>
        public float time { get; set; }

        // True from Play until Stop or Pause (no clock runs the clip out), and while a one-shot's clip lasts.
        public bool isPlaying { get { return playing || Time.time < oneShotEnd; } }

        public void Play()
        {
            playing = true;
            paused = false;
            time = 0f;
        }

        /// <summary>
        /// The delay is ignored and the clip starts at once; in Unity playback waits that many
        /// samples at 44.1 kHz.
        /// </summary>
        public void Play(ulong delay) { Play(); }

        public void PlayOneShot(AudioClip clip) { oneShotEnd = Mathf.Max(oneShotEnd, Time.time + (clip != null ? clip.length : 0f)); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0f;
            paused = false;
            time = 0f;
        }

        public void Pause()
        {
            if (playing) paused = true;
            playing = false;
        }

        public void UnPause()
        {
            if (paused) playing = true;
            paused = false;
        }
    }
}
