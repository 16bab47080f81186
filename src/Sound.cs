/*
 * Serializable settings for one named clip; source holds its runtime AudioSource and stays hidden
 * in the Inspector.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[System.Serializable]
public class Sound
{
     
    public string name;

    public AudioClip clip;

    [Range(0f,1f)]public float volume;
    [Range(.1f,3f)]public float pitch;

    public bool loop;

    [HideInInspector]
    public AudioSource source;   

}
