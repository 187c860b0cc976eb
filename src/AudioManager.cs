/*
 * Plays named sound effects through the object's one AudioSource. Start builds a fixed list of
 * name and clip pairs from Resources, and PlayClip looks a name up in it and plays each match with
 * a random volume and pitch.
 */
using System.Collections.Generic;
using UnityEngine;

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
                PlayAudioClip(audioClip.MyClip, Random.Range(0.2f, audioClip.Volume));
        }
    }

    private void PlayAudioClip(AudioClip clip, float volume = 1)
    {
        audio.clip = clip;
        audio.volume = volume;
        audio.pitch = Random.Range(0.85f, 1f);

        audio.Play(); // start the sound
    }

    private void LoadClips()
    {
        // This replaces any list assigned in the Inspector. A missing or non-audio resource leaves
        // MyClip null because of the as cast.
        audioClips = new List<Clip>();

        Clip glassPing = new Clip();
        glassPing.Name = "Glass Ping";
        glassPing.Volume = 1f;
        glassPing.MyClip = Resources.Load("glassPing") as AudioClip;
        audioClips.Add(glassPing);

        Clip swoop = new Clip();
        swoop.Name = "Swoop";
        swoop.Volume = 1f;
        swoop.MyClip = Resources.Load("swoop") as AudioClip;
        audioClips.Add(swoop);

        Clip jarGlassBreak = new Clip();
        jarGlassBreak.Name = "Jar Glass Break";
        jarGlassBreak.Volume = 1f;
        jarGlassBreak.MyClip = Resources.Load("jarGlassBreak") as AudioClip;
        audioClips.Add(jarGlassBreak);
    }
}
