/*
 * Plays the background music and the sound effects by clip name, through two separate
 * AudioSources. A single instance is kept across scene loads. A SoundManager built by a later load
 * of the menu finds Instance already set and destroys itself.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the music and the sounds by clip name; kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip[] clips;

    public AudioSource bgmSource;

    public AudioSource audioSource;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // The return skips DontDestroyOnLoad, so only the first instance outlives a scene
            // load.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public bool MusicMute
    {
        get { return bgmSource.mute; }
        // One flag mutes both sources, so the getter reads only bgmSource.
        set
        {
            bgmSource.mute = value;
            audioSource.mute = value;
        }
    }

    public void PlayBGM(string name)
    {
        bgmSource.clip = GetClip(name);
        bgmSource.loop = true;
        bgmSource.Play();
    }

    public void PlayAudio(string name)
    {
        audioSource.clip = GetClip(name);
        audioSource.Play();
    }

    AudioClip GetClip(string name)
    {
        // Array.Find gives null when no clip has that name.
        return Array.Find(clips, c => c.name == name);
    }
}
