/*
 * Checks the start-up path: the first scene leads through HighScore to Menu and the black overlay
 * fades out, with menu music starting only later. It also checks that a scene holding LoadMainMenu
 * reaches Menu through the fade.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootGoesThroughHighScoreToMenuFadesInAndPlaysMenuMusic()
    {
        List<string> loaded = new List<string>();
        Engine.AddScene("HighScore", () => loaded.Add("HighScore"));
        Engine.AddScene("Menu", () => loaded.Add("Menu"));
        GameObject root = FirstScene.Build();
        Engine.Run(0.5f);

        Assert.Equal(new[] { "HighScore", "Menu" }, loaded);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(root);
        Assert.False(Game.black.active);
        Assert.Equal(0f, Game.black.guiTexture.color.a);
        // The music is off at 0.5 s but on by 1.1 s, so it starts after a delay somewhere in
        // between.
        Assert.False(MusicManager.Instance.channelOne.isPlaying);

        Engine.Run(0.6f);
        Assert.True(MusicManager.Instance.channelOne.isPlaying);
        Assert.Equal("menu music", MusicManager.Instance.channelOne.clip.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASceneHoldingLoadMainMenuReachesTheMenuThroughTheFade()
    {
        Boot();
        Engine.AddScene("Splash", () => new GameObject("Loader").AddComponent<LoadMainMenu>());
        Application.LoadLevel("Splash");
        Engine.Step();
        Assert.Equal("Splash", Application.loadedLevelName);

        // At 0.1 s the black overlay is up while Splash is still loaded; by 0.4 s the fade is done
        // and Menu has replaced it.
        Engine.Run(0.1f);
        Assert.True(Game.black.active);
        Assert.Equal("Splash", Application.loadedLevelName);
        Engine.Run(0.3f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }
}
