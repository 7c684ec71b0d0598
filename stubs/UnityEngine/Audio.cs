// Stand-in for Unity's audio (UnityEngine, UnityEngine.Audio): no sound is played; each sound started is one line on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Here isPlaying stays true until Stop or Pause, whatever the clip's length; in Unity
            // it turns false once a clip that does not loop ends.
            isPlaying = clip != null;
            Announce(clip);
        }

        public void PlayOneShot(AudioClip clip) => Announce(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Announce(clip);
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;

        static void Announce(AudioClip clip)
        {
            if (clip != null) Console.Out.WriteLine("Sound: " + clip.name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
