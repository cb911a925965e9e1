using System;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine: builds the first scene, runs three seconds of frames
/// and tells where the game ended up.
/// </summary>
public static class Program
{
    public static void Main()
    {
        FirstScene.Build();
        Engine.Run(3f);
        AudioSource music = MusicManager.Instance.channelOne;
        Console.WriteLine("Scene: " + Application.loadedLevelName + ", music: " + music.clip.name + (music.isPlaying ? " (playing)" : " (stopped)"));
    }
}
