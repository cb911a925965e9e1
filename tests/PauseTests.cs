/*
 * Plays level 2 and drives the pause menu. Pausing stops the clock and the music, hides touch
 * zones and lowers the button strip, and No, Yes and ReLoadCurrentLevel each leave the pause
 * differently. PlayingLevelTwo adds a HitZone to the HUD's touch list, so its hidden flag shows
 * whether pausing hid the touch areas. built counts how many times the level scene has been built.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    int built;
    HitZone zone = new HitZone(new Rect(0f, 0f, 100f, 100f));

    void PlayingLevelTwo()
    {
        PlayLevel(2, () =>
        {
            built++;
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
        });
        Hud.inGameToolkit.touchableSprites.Add(zone);
        // The 4.5 s wait lets the level load and its clock start before a test acts.
        Engine.Run(4.5f);
    }

    static void Pause()
    {
        Game.PauseActivated();
        Engine.Run(0.1f);
    }

    [Fact]
    public void PauseStopsTheClockAndMusicNoResumesYesQuitsToTheHighScores()
    {
        PlayingLevelTwo();
        GameObject buttons = GameObject.Find("UI-Buttons");
        Assert.True(MusicManager.Instance.channelOne.isPlaying);
        Pause();
        Assert.Equal(GameManager.GameMode.Paused, Game.gameMode);
        Assert.True(Hud.pauseMenu.gameObject.active);
        Assert.True(zone.hidden);
        // While paused, the UI-Buttons strip moves down from y -3 to -8.
        Assert.Equal(-8f, buttons.transform.position.y, 3);
        Assert.False(MusicManager.Instance.channelOne.isPlaying);
        float time = Game.totalTime;
        Engine.Run(2f);
        // totalTime counts down: it holds still for 2 s while paused, then falls by 1 over one
        // second after resuming.
        Assert.Equal(time, Game.totalTime);

        Hud.pauseMenu.No();
        Assert.Equal(GameManager.GameMode.Playing, Game.gameMode);
        Assert.False(Hud.pauseMenu.gameObject.active);
        Assert.False(zone.hidden);
        Assert.Equal(-3f, buttons.transform.position.y, 3);
        Assert.True(MusicManager.Instance.channelOne.isPlaying);
        Engine.Run(1f);
        Assert.Equal(time - 1f, Game.totalTime);

        Pause();
        // Yes leaves the level for the HighScore scene, with menu music playing on channel one.
        Hud.pauseMenu.Yes();
        Engine.Run(2.5f);
        Assert.Equal("HighScore", Application.loadedLevelName);
        Assert.Equal("menu music", MusicManager.Instance.channelOne.clip.name);
        Assert.True(MusicManager.Instance.channelOne.isPlaying);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReloadRestartsTheLevel()
    {
        PlayingLevelTwo();
        Pause();
        Hud.pauseMenu.ReLoadCurrentLevel();
        Assert.False(Hud.pauseMenu.gameObject.active);
        // Reloading sets gotHit at once, and gotHit is clear again after the level has been built
        // a second time.
        Assert.True(Game.gotHit);
        Engine.Run(7.2f);
        Assert.Equal(2, built);
        Assert.False(Game.gotHit);
    }
}
