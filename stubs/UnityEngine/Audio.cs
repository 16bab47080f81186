// Stand-in for the Unity engine: audio clips and sources. Nothing is heard; a playing source only
// advances its time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        /// <summary>Wraps when it loops past the clip's end, stops there otherwise.</summary>
        internal void Advance(float deltaTime)
        {
            if (!isPlaying || clip == null)
            {
                return;
            }
            time += deltaTime * pitch;
            if (time >= clip.length && loop)
            {
                time -= clip.length;
            }
            else if (time >= clip.length)
            {
                time = 0;
                isPlaying = false;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
