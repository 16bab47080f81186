using System;
using UnityEngine;

/// <summary>
/// Gives each Sound its own AudioSource and plays or times it by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }

    /// <summary>
    /// Playback time of the named sound, in seconds.
    /// </summary>
    public float GetTimer(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        return s.source.time;
    }
}
