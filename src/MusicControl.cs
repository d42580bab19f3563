/*
 * Plays the AudioSource assigned by the scene when StartMusic is called.
 */
using UnityEngine;
using Utility;

public class MusicControl : Singleton<MusicControl>
{
    public AudioSource music;

    public void StartMusic()
    {
        music.Play();
    }
}
