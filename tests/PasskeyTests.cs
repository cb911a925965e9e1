/*
 * Checks PassKeyController on the Passkey scene, where a typed code either selects a level and
 * loads it or leaves a message in labelResult. PasskeyScreen boots, opens the scene and checks
 * that the label set to "old" at build time has been cleared. Typed fills the input, calls
 * LoadChosenLevel and returns the label, so each check is one call.
 */
using UnityEngine;
using Xunit;

public class PasskeyTests : GameTest
{
    PassKeyController passkey;
    bool levelTwo;

    void PasskeyScreen()
    {
        Engine.AddScene("Passkey", () =>
        {
            passkey = PasskeyController();
            // Seeding the label gives the empty-label check after loading something to prove.
            passkey.labelResult.text = "old";
        });
        Engine.AddScene("Level2", () =>
        {
            levelTwo = true;
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
        });
        Boot();
        Game.Passkey();
        Engine.Run(0.4f);
        Assert.Equal(string.Empty, passkey.labelResult.text);
    }

    string Typed(string code)
    {
        passkey.inputForCalculation.Text = code;
        passkey.LoadChosenLevel();
        return passkey.labelResult.text;
    }

    [Fact]
    public void ARightCodeInLowerCaseStartsItsLevel()
    {
        PasskeyScreen();
        Typed("grdv");
        // The input is changed to upper case in place before it is checked.
        Assert.Equal("GRDV", passkey.inputForCalculation.Text);
        Assert.Equal(2, Game.saveCurrentLevel);
        // Choosing a level by passkey marks the run as not started from the beginning.
        Assert.False(Game.startedFromBeginning);

        Engine.Run(6f);
        Assert.True(levelTwo);
        Assert.Equal("Level 2\nPasskey: GRDV", Hud.gameTxt.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachWrongEntryGetsItsMessage()
    {
        PasskeyScreen();
        // The messages cover, in order: empty input, wrong length, an unknown code, a locked
        // secret level and a level that only the full version has.
        Assert.Equal("No passkey has been entered.", Typed(""));
        Assert.Equal("Enter a proper passkey.", Typed("GRD"));
        Assert.Equal("Passkey is incorrect.", Typed("ZZZZ"));
        Assert.Equal("Secret Level has not been unlocked yet.", Typed("PDTA"));
        Assert.Equal("This level is available only in the full version.", Typed("FCXS"));
        Assert.Equal("Passkey is incorrect.", Typed("ABCD"));
        Assert.Equal("Secret Level has not been unlocked yet.", Typed("PDTA"));
        Engine.Run(1f);
        // None of the wrong entries changed the saved level or left the Passkey scene.
        Assert.Equal(1, Game.saveCurrentLevel);
        Assert.Equal("Passkey", Application.loadedLevelName);

        // With all levels unlocked and the three-item achievement found, the code that was refused
        // above now selects level 52.
        GameManager.allLevelsUnlocked = true;
        Game.allThreeItemAchFound = true;
        Typed("PDTA");
        Assert.Equal(52, Game.saveCurrentLevel);
    }
}
