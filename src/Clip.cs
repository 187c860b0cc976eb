/*
 * Serializable record pairing a name with an audio clip and volume.
 */
using System;
using UnityEngine;

[Serializable]
public struct Clip {
    public string Name;
    public AudioClip MyClip;
    public float Volume;
}
