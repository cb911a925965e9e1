/*
 * Checks GameManager rules that run after only a boot or in a bare level: the score cap, the
 * countdown, crystals and time for each level, the route into and out of the secret level, the
 * campaign achievements and the level 51 waterfall. Most tests set public fields directly, call
 * one method and read the fields straight back.
 */
using UnityEngine;
using Xunit;

public class GameRuleTests : GameTest
{
    [Fact]
    public void TheScoreIsCappedAt9999999()
    {
        Boot();
        Game.totalScore = 9990000;
        Game.UpdateScore(25000);
        // 9990000 plus 25000 would be 10015000, so the total is clipped to 9999999 and stays
        // there, while small totals add normally.
        Assert.Equal(9999999, Game.totalScore);
        Game.UpdateScore(1);
        Assert.Equal(9999999, Game.totalScore);
        Game.totalScore = 100;
        Game.UpdateScore(50);
        Assert.Equal(150, Game.totalScore);
    }

    [Fact]
    public void TheCountdownStopsAtZeroAndTracksTheOnTimeAchievement()
    {
        Boot();
        Game.totalTime = 51f;
        Game.gameMode = GameManager.GameMode.Playing;
        Game.ReStartCountDown();
        // 1.2 s of countdown from 51 gives 49, so time drops in whole seconds, and at 49
        // alwaysOnTime reads false.
        Engine.Run(1.2f);
        Assert.Equal(49f, Game.totalTime);
        Assert.False(Game.alwaysOnTime);

        // With increaseTime set, one second takes the time from 49 to 99, a gain of 50, and
        // alwaysOnTime then reads true.
        Game.increaseTime = true;
        Engine.Run(1f);
        Assert.Equal(99f, Game.totalTime);
        Assert.True(Game.alwaysOnTime);

        Game.totalTime = 2f;
        // Starting from 2 s, the countdown stops at 0 instead of going below it, sets timeRunOut
        // and shows 0 on the HUD.
        Engine.Run(3f);
        Assert.Equal(0f, Game.totalTime);
        Assert.True(Game.timeRunOut);
        Assert.Equal("0", Hud.timeTxt.text);

        // While the game is paused, a restarted countdown does not tick.
        Game.gameMode = GameManager.GameMode.Paused;
        Game.totalTime = 5f;
        Game.ReStartCountDown();
        Engine.Run(2f);
        Assert.Equal(5f, Game.totalTime);
    }

    [Fact]
    public void AFinishAfterTheTimeRanOutPaysNoTimeBonus()
    {
        Boot();
        Game.gameMode = GameManager.GameMode.Playing;
        Game.saveCurrentLevel = Game.currentLevel = 3;
        Game.totalTime = 0f;
        Game.timeRunOut = true;
        Game.FinishCompletedLevel();
        // Only the 25000 level bonus is paid, 4.2 s later nothing more has come in, and level 4 is
        // saved as the next one.
        Assert.Equal(25000, Game.totalScore);
        Engine.Run(4.2f);
        Assert.Equal(25000, Game.totalScore);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel", 0));
    }

    /// <summary>
    /// Each row gives a level, the crystals it needs and its starting seconds: from level 6 on,
    /// crystals rise by one per row and time by 100 every two rows, so level 5 gets 3 and 199 and
    /// level 6 gets 4 and 299.
    /// </summary>
    [Theory]
    [InlineData(5, 3, 199)]
    [InlineData(6, 4, 299)]
    [InlineData(12, 5, 299)]
    [InlineData(17, 6, 399)]
    [InlineData(24, 7, 399)]
    [InlineData(30, 8, 499)]
    [InlineData(32, 9, 499)]
    [InlineData(37, 10, 599)]
    [InlineData(41, 11, 599)]
    [InlineData(44, 12, 699)]
    [InlineData(47, 13, 699)]
    [InlineData(49, 14, 799)]
    [InlineData(51, 15, 799)]
    public void EachLevelGetsTheCrystalsAndTimeOfItsTier(int level, int crystals, float time)
    {
        Boot();
        Game.saveCurrentLevel = level;
        // ReLoadLevel starts the saved level, and 2.1 s later its crystal and time values are in
        // place.
        Game.ReLoadLevel();
        Engine.Run(2.1f);
        Assert.Equal(level, Game.currentLevel);
        Assert.Equal(crystals, Game.totalMagicCrystals);
        Assert.Equal(time, Game.totalTime);
    }

    [Fact]
    public void TheSecretLevelFallsBackTo46UnlessAllThreeItemsWereFound()
    {
        Boot();
        Game.saveCurrentLevel = 52;
        Game.ReLoadLevel();
        Engine.Run(2.1f);
        // Without allThreeItemAchFound, a request for level 52 lands on 46.
        Assert.Equal(46, Game.currentLevel);

        Game.allThreeItemAchFound = true;
        Game.saveCurrentLevel = 52;
        Game.ReLoadLevel();
        Engine.Run(2.1f);
        Assert.Equal(52, Game.currentLevel);
        Assert.Equal(1, Game.totalMagicCrystals);
        // Level 52 needs one crystal and gives 999 s.
        Assert.Equal(999f, Game.totalTime);
    }

    [Fact]
    public void LevelsAfter45And52FollowTheSecretLevelRule()
    {
        Boot();
        Game.allThreeItemAchFound = true;
        Game.currentLevel = 45;
        // With addingTimeBonus set and one second left, UpdateTime ends the bonus and saves the
        // next level: 52 after 45 when all three items were found, and 46 after 52.
        Game.addingTimeBonus = true;
        Game.totalTime = 1f;
        Game.UpdateTime();
        Assert.Equal(52, PlayerPrefs.GetInt("CurrentLevel", 0));

        Game.currentLevel = 52;
        Game.totalTime = 1f;
        Game.UpdateTime();
        Assert.Equal(46, PlayerPrefs.GetInt("CurrentLevel", 0));
    }

    [Fact]
    public void CampaignAchievementsAreAwardedByTheirCounts()
    {
        PlayLevel(3, LevelParts);
        Game.startedFromBeginning = true;
        // 346 objects leave the score at 0, the 347th pays 35000 and saves ShowObjects, and a
        // 348th pays nothing more.
        for (int i = 0; i < 346; i++) Game.UpdateObjects();
        Assert.Equal(0, Game.totalScore);
        Game.UpdateObjects();
        Assert.Equal(35000, Game.totalScore);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowObjects", 0));
        Game.UpdateObjects();
        Assert.Equal(35000, Game.totalScore);

        // The bridges achievement pays 35000 on the 16th call and on no later one.
        for (int i = 0; i < 15; i++) Game.UpdateBridges();
        Assert.Equal(35000, Game.totalScore);
        Game.UpdateBridges();
        Assert.Equal(70000, Game.totalScore);
        Game.UpdateBridges();
        Assert.Equal(70000, Game.totalScore);

        // Two traps are enough for the next 35000.
        Game.UpdateTrap();
        Game.UpdateTrap();
        Assert.Equal(105000, Game.totalScore);

        // After stone, air and flower the flag is still false; it turns true on a second stone
        // call and is saved as ThreeItemAch.
        Game.UpdateStone();
        Assert.False(Game.allThreeItemAchFound);
        Game.UpdateAir();
        Game.UpdateFlower();
        Assert.False(Game.allThreeItemAchFound);
        Game.UpdateStone();
        Assert.True(Game.allThreeItemAchFound);
        Assert.Equal(1, PlayerPrefs.GetInt("ThreeItemAch", 0));

        // Once startedFromBeginning is false, item calls pay nothing.
        Game.startedFromBeginning = false;
        int score = Game.totalScore;
        Game.UpdateAir();
        Assert.Equal(score, Game.totalScore);
    }

    [Fact]
    public void OnLevel51TheLastCrystalTurnsOffTheWaterfallInsteadOfEndingTheLevel()
    {
        // The object is made as Water but its name reads Waterfall after the level loads, so its
        // component renames it.
        ObjectControlAnim2 waterfall = null;
        PlayLevel(51, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            GameObject water = Make("Water", new Vector3(3.2f, 3.2f, 0f), layer: 13);
            water.AddComponent<tk2dSpriteAnimator>();
            Box(water);
            waterfall = water.AddComponent<ObjectControlAnim2>();
        });
        Assert.Equal("Waterfall", waterfall.name);
        // 14 collected plus one is the last of level 51's 15 crystals; instead of completing the
        // level, that crystal turns the waterfall's collider off and pays 25000.
        Game.collectedMagicCrystals = 14;
        Game.UpdateMagicCrystal(1);
        Assert.False(waterfall.collider.enabled);
        Assert.Equal(25000, Game.totalScore);
        Assert.False(Game.levelCompleted);
    }
}
