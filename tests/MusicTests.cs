/*
 * Runs MusicManager's singleton through one long sequence. Menu music fades out on channel one,
 * then level and credits music fade in there, and effects play on channel two. Engine.Run advances
 * game time, so each fade is checked part way through and again after about a second.
 */
using UnityEngine;
using Xunit;

public class MusicTests : GameTest
{
    [Fact]
    public void MusicFadesInAndOutOnChannelOneAndEffectsPlayOnChannelTwo()
    {
        Boot();
        MusicManager music = MusicManager.Instance;
        AudioSource one = music.channelOne, two = music.channelTwo;
        Engine.Run(1f);

        music.StopMenuMusic();
        Engine.Run(0.5f);
        Assert.True(one.isPlaying);
        // Half a second into the fade-out, the volume is still between 0.5 and 1 and the source is
        // still playing.
        Assert.InRange(one.volume, 0.5f, 1f);
        Engine.Run(0.6f);
        Assert.False(one.isPlaying);
        Assert.Equal(0f, one.volume);

        music.PlayLevelMusic();
        Assert.Equal("level music", one.clip.name);
        Assert.True(one.isPlaying);
        Engine.Run(1.1f);
        // Level music fades in to a volume of 1.5, checked to two decimals.
        Assert.Equal(1.5f, one.volume, 2);

        music.StopLevelMusic();
        music.PlayCreditsMusic();
        Assert.Equal("credits music", one.clip.name);
        Engine.Run(1.1f);
        Assert.True(one.isPlaying);

        AudioClip chime = new AudioClip("chime", 0.5f);
        music.StartFX(chime);
        // StartFX records the clip as played on channel two but leaves the channel stopped, unlike
        // StartFXSecond.
        Assert.Same(chime, two.played[two.played.Count - 1]);
        Assert.False(two.isPlaying);
        music.StartFXSecond(chime);
        Assert.True(two.isPlaying);
        Engine.Run(0.6f);
        // The 0.5 s chime ends within 0.6 s, and the music on channel one keeps playing.
        Assert.False(two.isPlaying);
        Assert.True(one.isPlaying);
    }
}
