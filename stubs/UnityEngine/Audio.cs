// Stand-in for the Unity engine's sound: sources keep their clip, volume and play state, the listener its
// pause flag, the mixer its parameters by name. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sound asset.</summary>
    public class AudioClip : Object { }

    /// <summary>Plays clips.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] float m_Volume = 1f;
        bool playing, paused;

        /// <summary>Kept in 0..1.</summary>
        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        /// <summary>True from Play until Stop, except while paused.</summary>
        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() => playing = paused = false;

        /// <summary>Plays a clip over whatever is playing; it leaves clip and isPlaying as they are.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Hears the scene; pausing it pauses all sound.</summary>
    public class AudioListener : Behaviour
    {
        public static bool pause;

        public static void ResetState() => pause = false;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer whose exposed parameters are set and read by name.</summary>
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
