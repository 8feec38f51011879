using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds and the background music. There is no sound device here: it records what plays and logs it.
/// </summary>
public class SoundManager
{
    private static SoundManager _instance = new SoundManager();
    public static bool openBackgroundMusic = true;
    public static bool openGameSound = true;
    // The sounds played, in order.
    public List<string> sounds = new List<string>();
    public string backgroundMusic;
    public float volume = 1f;
    public bool isPlayingBackgroundMusic;

    public static SoundManager GetInstance()
    {
        return _instance;
    }

    public void PlaySound(string name)
    {
        if (!openGameSound)
        {
            return;
        }
        sounds.Add(name);
        Debug.Log("音效 " + name);
    }

    /// <summary>
    /// The music changes; it plays when the music switch is on.
    /// </summary>
    public void SetBackgroundMusic(string name, float volume = 1f)
    {
        backgroundMusic = name;
        this.volume = volume;
        SetPlayBackgroundMusic(openBackgroundMusic);
    }

    public void SetPlayBackgroundMusic(bool b)
    {
        isPlayingBackgroundMusic = b;
        Debug.Log((b ? "播放背景音乐 " : "停止背景音乐 ") + backgroundMusic);
    }
}
