/*
 * Follows the end of the campaign on level 51. Picking up the cloak pays its points, and the
 * campaign achievements follow without the level being built again. Then come the time points, the
 * credits with their music, and the high score screen with menu music. Playing level 51 again from
 * the menu shows the same achievement banner and ends on the same 155000.
 */
using UnityEngine;
using Xunit;

public class LastLevelTests : GameTest
{
    [Fact]
    public void TheCloakEndsTheCampaignWithItsAchievementsThenCreditsThenHighScores()
    {
        TextMesh credits = null;
        int builds = 0;
        PlayLevel(51, () =>
        {
            builds++;
            LevelParts();
            Princess(new Vector3(1.2f, 1.6f, 0f));
            GameObject cloak = Make("Cloak", new Vector3(1.2f, 2.0f, 0f), "MagicCloak");
            cloak.AddComponent<tk2dSpriteAnimator>();
            Box(cloak, 0.7f);
            cloak.AddComponent<ObjectControlAnim2>();
        });
        Engine.AddScene("Credits", () =>
        {
            // The two CreditsManager objects differ by tag, and only the one tagged DisplayText
            // gets the TextMesh.
            Make("Music", Vector3.zero, "Credits").AddComponent<CreditsManager>();
            credits = new GameObject("Text").AddComponent<TextMesh>();
            Make("Roll", Vector3.zero, "DisplayText").AddComponent<CreditsManager>().displayText = credits;
        });
        // Set so that achievements needing a whole campaign are paid.
        Game.startedFromBeginning = true;
        Press(Game.UpActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.Equal(50000, Game.totalScore);
        Assert.Equal("Magic Floating Cloak\n+50000", Hud.objectsTxt.text);

        Engine.Run(3.2f);
        // 50000 for the cloak plus 105000 for achievements gives 155000, and the level was built
        // only once.
        Assert.Equal(155000, Game.totalScore);
        Assert.Equal("Achievement unlocked!\n+105000", Hud.gameTxt.text);
        Assert.Equal(1, builds);
        // The AchGame pop-up has moved from its starting z of 0.008 to -0.015.
        Assert.Equal(-0.015f, GameObject.Find("AchGame 1").transform.position.z);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGame", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("ShowLife", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("ShowTime", 0));

        Assert.True(Soon(() => Application.loadedLevelName == "Credits", 25f));
        // The extra 7990 is ten points for each of level 51's 799 starting seconds.
        Assert.Equal(155000 + 7990, Game.totalScore);
        Assert.True(Soon(() => credits.text.StartsWith("...Princess"), 12f));
        Assert.Equal("credits music", MusicManager.Instance.channelOne.clip.name);

        Assert.True(Soon(() => Application.loadedLevelName == "HighScore", 60f));
        Engine.Run(1.5f);
        Assert.Equal("menu music", MusicManager.Instance.channelOne.clip.name);
        Assert.True(MusicManager.Instance.channelOne.isPlaying);

        Game.BackToMenu();
        Engine.Run(1.5f);
        Game.ContinueGame();
        Engine.Run(3.6f);
        Press(Game.UpActivated);
        Press(Game.InteractActivated, 0.1f);
        Engine.Run(3.2f);
        Assert.Equal("Achievement unlocked!\n+105000", Hud.gameTxt.text);
        Assert.Equal(155000, Game.totalScore);
        Assert.Empty(Engine.Errors);
    }
}
