/*
 * Covers the rating prompt on level 10 and what each answer leads to. No shows the level text with
 * its passkey. Yes opens a store page, pays 5000 and lets play begin. A remembered No, or a rating
 * already given, decides where the Rate button sits on the menu. The checks use the HUD text,
 * PlayerPrefs keys and the positions of named objects.
 */
using UnityEngine;
using Xunit;

public class RatingTests : GameTest
{
    static void LevelTen()
    {
        PlayLevel(10, PlainLevel);
    }

    static PassKeyController PasskeyScreen(string typed)
    {
        // Builds a passkey controller outside any Passkey scene and fills its input, so
        // LoadChosenLevel can be called directly.
        PassKeyController passkey = PasskeyController();
        passkey.inputForCalculation.Text = typed;
        return passkey;
    }

    [Fact]
    public void AfterRatingNoTheLevelTextNamesThePasskeyOfLevelTen()
    {
        LevelTen();
        Engine.Run(0.6f);
        // 0.6 s into level 10, the level text has been replaced by the rating prompt.
        Assert.Equal("Rate game now!\nReward: +5000 coins", Hud.gameTxt.text);

        Game.RatingNo();
        string shown = Hud.gameTxt.text;
        Assert.StartsWith("Level 10\nPasskey: ", shown);

        // currentLevel is moved away from 10, so the next check proves that the shown passkey
        // selects level 10.
        Game.currentLevel = 1;
        // The passkey is the last four characters of the shown text.
        PasskeyScreen(shown.Substring(shown.Length - 4)).LoadChosenLevel();
        Assert.Equal(10, Game.currentLevel);
    }
}

public class RatingAnswerTests : GameTest
{
    [Fact]
    public void RatingYesOpensTheStorePagePaysAndStartsTheLevel()
    {
        PlayLevel(10, PlainLevel);
        Engine.Run(0.6f);
        // The prompt lowers the button strip to y -8, and Yes puts it back at -3.
        Assert.Equal(-8f, GameObject.Find("UI-Buttons").transform.position.y, 3);
        Game.RatingYes();
        Assert.Single(Engine.OpenedURLs);
        Assert.Equal(5000, Game.totalScore);
        Assert.Equal(-3f, GameObject.Find("UI-Buttons").transform.position.y, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowRate", 0));
        float time = Game.totalTime;
        Engine.Run(1.1f);
        // The clock counts down after Yes: one second lowers it by 1.
        Assert.Equal(time - 1f, Game.totalTime);
        Assert.Equal("Level10", Application.loadedLevelName);
    }

    [Fact]
    public void ARatingNoIsRememberedAndTheRateButtonShowsOnlyWhenAskedAndNotRated()
    {
        // With ShowRate2 already set, level 10 skips the prompt and shows its level text at once.
        PlayerPrefs.SetInt("ShowRate2", 1);
        PlayLevel(10, PlainLevel);
        Assert.Equal("Level 10\nPasskey: DRJL", Hud.gameTxt.text);

        BuyControl rate = null;
        Engine.AddScene("Menu", () => rate = Make("Rate", Vector3.zero, "RateGame").AddComponent<BuyControl>());
        Game.LoadMainMenu();
        Engine.Run(0.1f);
        // The Rate button, made with the RateGame tag, sits at x 1.5 on the menu, and at -4.5 once
        // ratedYet is set.
        Assert.Equal(1.5f, rate.transform.position.x);

        Game.ratedYet = true;
        Game.LoadMainMenu();
        Engine.Run(0.1f);
        Assert.Equal(-4.5f, rate.transform.position.x);
    }

    [Fact]
    public void TheRateManagerOpensTheStorePage()
    {
        Boot();
        new GameObject("Rate").AddComponent<GooglePlayRateManager>();
        Engine.Step();
        // One frame after the rate manager is added, it has opened a URL that uses the store's
        // scheme.
        Assert.StartsWith("market://", Engine.OpenedURLs[0]);
    }
}
