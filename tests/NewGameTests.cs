/*
 * Follows two ways into a level. One is the intro scene leading into Level1 with its HUD and
 * countdown. The other continues a level and score saved in PlayerPrefs. Engine.AddScene registers
 * a builder that runs when the scene loads, and the tests advance time to reach each stage.
 */
using UnityEngine;
using Xunit;

public class NewGameTests : GameTest
{
    [Fact]
    public void TheIntroLeadsIntoLevelOneWithItsHudAndCountdown()
    {
        TextMesh story = null;
        bool levelOne = false;
        Engine.AddScene("Intro", () =>
        {
            story = new GameObject("Story").AddComponent<TextMesh>();
            // Two IntroManager objects are created, and they differ only by their tags DisplayText
            // and Intro2.
            IntroManager teller = Make("Teller", Vector3.zero, "DisplayText").AddComponent<IntroManager>();
            teller.displayText = story;
            Make("Picture", Vector3.zero, "Intro2").AddComponent<IntroManager>();
        });
        Engine.AddScene("Level1", () =>
        {
            levelOne = true;
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
        });
        Boot();
        Game.Intro();
        Engine.Run(5f);
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.StartsWith("Once upon a time", story.text);

        // After 23 s the run is marked as started from the beginning and set to Playing, before
        // Level1 has loaded.
        Engine.Run(18f);
        Assert.True(Game.startedFromBeginning);
        Assert.Equal(GameManager.GameMode.Playing, Game.gameMode);

        Engine.Run(3.5f);
        Assert.True(levelOne);
        Assert.True(Hud.UI.active);
        Assert.Equal("Level 1", Hud.gameTxt.text);
        Assert.Equal("0/3", Hud.magicCrystalsTxt.text);
        // The countdown starts at 199 and reads 198 after another 4 s.
        Assert.Equal("199", Hud.timeTxt.text);

        Engine.Run(4f);
        Assert.Equal("198", Hud.timeTxt.text);
        Assert.StartsWith("Princess can move only forward", Hud.instructionTxt.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ContinueStartsTheSavedLevelWithItsScoreAlsoAfterANewRun()
    {
        Boot();
        // Level 3 and a score of 4200 are saved before NewRun, so the values must come back from
        // PlayerPrefs rather than from memory.
        PlayerPrefs.SetInt("CurrentLevel", 3);
        PlayerPrefs.SetInt("CurrentScore", 4200);
        PlayerPrefs.Save();
        NewRun();

        Engine.AddScene("Level3", PlainLevel);
        Boot();
        Game.ContinueGame();
        Engine.Run(3.6f);
        Assert.Equal("Level3", Application.loadedLevelName);
        Assert.Equal(3, Game.currentLevel);
        Assert.Equal(4200, Game.totalScore);
        Assert.Equal("4200", Hud.scoreTxt.text);
        // The level text shows the passkey for level 3 on a second line.
        Assert.Equal("Level 3\nPasskey: CFGY", Hud.gameTxt.text);
    }
}
