using UnityEngine;
using Xunit;

public class RatingTests : GameTest
{
    static void LevelTen()
    {
        PlayLevel(10, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
        });
    }

    static PassKeyController PasskeyScreen(string typed)
    {
        PassKeyController passkey = new GameObject("Passkey").AddComponent<PassKeyController>();
        passkey.inputForCalculation = new GameObject("Input").AddComponent<tk2dUITextInput>();
        passkey.labelResult = new GameObject("Result").AddComponent<tk2dTextMesh>();
        passkey.inputForCalculation.Text = typed;
        return passkey;
    }

    [Fact]
    public void AfterRatingNoTheLevelTextNamesThePasskeyOfLevelTen()
    {
        LevelTen();
        Engine.Run(0.6f);
        Assert.Equal("Rate game now!\nReward: +5000 coins", Hud.gameTxt.text);

        Game.RatingNo();
        string shown = Hud.gameTxt.text;
        Assert.StartsWith("Level 10\nPasskey: ", shown);

        Game.currentLevel = 1;
        PasskeyScreen(shown.Substring(shown.Length - 4)).LoadChosenLevel();
        Assert.Equal(10, Game.currentLevel);
    }
}
