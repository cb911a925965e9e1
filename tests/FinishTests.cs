/*
 * Plays level 1 with three crystals placed next to their spots and moves each crystal in. It then
 * follows the finish: the level is marked complete, the level bonus is paid, the remaining time is
 * counted into the score, progress is saved, and level 2 loads.
 */
using UnityEngine;
using Xunit;

public class FinishTests : GameTest
{
    static void ThreeCrystalsOnTheirSpots()
    {
        PlayLevel(1, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            Vector3[] around = { new Vector3(1.6f, 1.2f, 0f), new Vector3(1.2f, 1.6f, 0f), new Vector3(0.8f, 1.2f, 0f) };
            // Each spot's number is carried in its z coordinate.
            float[] spotNumbers = { 0.0053f, 0.0054f, 0.0055f };
            for (int i = 0; i < 3; i++)
            {
                Crystal(around[i]);
                Thing("MagicCrystalSpot", new Vector3(around[i].x, around[i].y, spotNumbers[i]), 0.3f);
            }
        });
        Engine.Run(4f);
    }

    /// <summary>
    /// Faces one crystal and presses interact twice, 0.1 s apart, which moves that crystal onto its
    /// spot.
    /// </summary>
    static void PlaceTheCrystal(System.Action turn)
    {
        Press(turn);
        Press(Game.InteractActivated, 0.1f);
        Press(Game.InteractActivated, 0.1f);
    }

    [Fact]
    public void FillingTheSpotsCompletesTheLevelPaysTheTimeAndSavesTheNextLevel()
    {
        bool loaded = false;
        Engine.AddScene("Level2", () => loaded = true);
        ThreeCrystalsOnTheirSpots();
        PlaceTheCrystal(Game.RightActivated);
        PlaceTheCrystal(Game.UpActivated);
        PlaceTheCrystal(Game.LeftActivated);
        Assert.True(Game.levelCompleted);
        // The score is 4500 before any bonus, and the 25000 level bonus then brings it to 29500.
        Assert.Equal(4500, Game.totalScore);
        float left = Game.totalTime;

        Engine.Run(1.1f);
        Assert.Equal("Level completed!\n+25000", Hud.gameTxt.text);
        Assert.Equal(29500, Game.totalScore);

        // Waits 6 s plus a hundredth of a second for each second left, while the remaining time
        // turns into 10 points a second; for example, 100 s left adds 1000.
        Engine.Run(6f + left / 100f);
        Assert.Equal(0f, Game.totalTime);
        Assert.Equal(29500 + 10 * (int)left, Game.totalScore);
        // Progress is saved as level 2, along with the final score, before the next scene loads.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel", 0));
        Assert.Equal(Game.totalScore, PlayerPrefs.GetInt("CurrentScore", 0));

        Engine.Run(2.5f);
        Assert.True(loaded);
        Assert.Equal(2, Game.currentLevel);
        Assert.Empty(Engine.Errors);
    }
}
