using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays named sound effects through one AudioSource on this object; a new clip cuts off any clip
/// still playing.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public List<Clip> audioClips;
    private AudioSource audio;

    private void Start()
    {
        LoadClips();
        audio = this.GetComponent<AudioSource>();
        audio.loop = false;
    }

    public void PlayClip(string clipName)
    {
        foreach (var audioClip in audioClips)
        {
            if (audioClip.Name == clipName)
                PlayAudioClip(audioClip.MyClip as AudioClip, Random.Range(0.2f, audioClip.Volume));
        }
    }

    private void PlayAudioClip(AudioClip clip, float volume = 1)
    {
        audio.clip = clip;
        audio.volume = volume;
        // Slight random pitch keeps repeated hits from sounding identical.
        audio.pitch = Random.Range(0.85f, 1f);

        audio.Play(); // start the sound
    }

    private void LoadClips()
    {
        // Replaces any clips assigned in the inspector; only these three names can be played.
        audioClips = new List<Clip>();

        Clip _tmpObj = new Clip();
        _tmpObj.Name = "Glass Ping";
        _tmpObj.Volume = 1f;
        _tmpObj.MyClip = Resources.Load("glassPing") as AudioClip;
        audioClips.Add(_tmpObj);

        Clip _tmpObj1 = new Clip();
        _tmpObj1.Name = "Swoop";
        _tmpObj1.Volume = 1f;
        _tmpObj1.MyClip = Resources.Load("swoop") as AudioClip;
        audioClips.Add(_tmpObj1);

        Clip _tmpObj2 = new Clip();
        _tmpObj2.Name = "Jar Glass Break";
        _tmpObj2.Volume = 1f;
        _tmpObj2.MyClip = Resources.Load("jarGlassBreak") as AudioClip;
        audioClips.Add(_tmpObj2);
    }
}
