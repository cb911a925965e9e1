/*
 * Each test builds level 2 with the princess at x 1.2 and a row of pickups 0.4 apart, starting at
 * 1.6, one per tile. It then presses right once so she faces them, and every further press walks
 * her onto the next pickup. The tests check the score each pickup type adds and its effect on the
 * HUD or an achievement.
 */
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
    static void RowOfPickups(params string[] tags)
    {
        PlayLevel(2, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            for (int i = 0; i < tags.Length; i++) Pickup(tags[i], new Vector3(1.6f + 0.4f * i, 1.2f, 0f));
        });
        // This first press only turns her to face right.
        Press(Game.RightActivated);
    }

    [Fact]
    public void HammersScoreAndShowTheirMarkerAndCounter()
    {
        RowOfPickups("Hammer", "Hammer");
        float hidden = GameObject.Find("HUDHammer").transform.position.y;

        Press(Game.RightActivated);
        Assert.Equal(500, Game.totalScore);
        Assert.Equal(1, Game.hasHammer);
        Assert.Equal(hidden + 1f, GameObject.Find("HUDHammer").transform.position.y, 3);
        // The counter stays blank with one hammer and shows x2 from the second.
        Assert.Equal(string.Empty, Hud.hammersTxt.text);

        Press(Game.RightActivated);
        Assert.Equal(1000, Game.totalScore);
        Assert.Equal("x2", Hud.hammersTxt.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASundialAddsFiftyOneSecondsOnTheNextTick()
    {
        RowOfPickups("Sundial");
        float ticked = Game.totalTime;
        while (Game.totalTime == ticked) Engine.Step();
        Press(Game.RightActivated, 0.5f);
        Assert.Equal(200, Game.totalScore);
        Assert.True(Game.increaseTime);
        float before = Game.totalTime;

        Engine.Run(1f);
        // With increaseTime set, the next tick raises the clock by 50 instead of lowering it by 1,
        // and the tick after that counts down as usual.
        Assert.Equal(before + 50f, Game.totalTime);
        Engine.Run(1f);
        Assert.Equal(before + 49f, Game.totalTime);
    }

    [Fact]
    public void AFlowerOnACampaignRunShowsItsAchievementAndPays()
    {
        RowOfPickups("Flower", "Flower");
        Game.startedFromBeginning = true;
        Press(Game.RightActivated);
        // On a run started from the beginning, the first flower pays 35000 and moves the AchFlower
        // 1 banner to z -0.015.
        Assert.Equal(35000, Game.totalScore);
        Assert.Equal(-0.015f, GameObject.Find("AchFlower 1").transform.position.z);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowFlower", 0));

        Game.startedFromBeginning = false;
        Press(Game.RightActivated);
        // With startedFromBeginning off, the second flower adds nothing.
        Assert.Equal(35000, Game.totalScore);
    }
}
