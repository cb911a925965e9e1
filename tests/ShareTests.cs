/*
 * Tests the score-sharing popup on the HighScore scene. Confirming posts the total score to
 * FacebookManager.posts, hides the popup, brings back the back button and moves on to Menu.
 * Denying posts nothing and stays on the scene. After two frames the popup is up and the back
 * button replacement is hidden.
 */
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
    FacebookPopupGUIController popup;
    GameObject back;

    void HighScoreScreenWithPopup()
    {
        Engine.AddScene("HighScore", () =>
        {
            back = new GameObject("BackButton");
            popup = new GameObject("FacebookPopup").AddComponent<FacebookPopupGUIController>();
            popup.backButtonReplacement = back;
        });
        Boot();
        Game.totalScore = 12345;
        Game.HighScore();
        // The tests begin only after these two frames, when the back button replacement is
        // expected to be hidden.
        Engine.Step();
        Engine.Step();
    }

    [Fact]
    public void ConfirmPostsTheScoreAndTheShareGoesBackToTheMenu()
    {
        HighScoreScreenWithPopup();
        Assert.False(back.active);

        popup.ConfirmPosting();
        Assert.Single(FacebookManager.posts);
        // The post's description contains the total score set above.
        Assert.Contains("12345", (string)FacebookManager.posts[0]["description"]);
        Assert.False(popup.gameObject.active);
        Assert.True(back.active);

        Engine.Step();
        // The scene changes to Menu one frame after confirming.
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DenyPostsNothingAndBringsTheBackButtonBack()
    {
        HighScoreScreenWithPopup();
        popup.DenyPosting();
        Engine.Step();

        Assert.Empty(FacebookManager.posts);
        Assert.False(popup.gameObject.active);
        Assert.True(back.active);
        // After denying, the game stays on the HighScore scene.
        Assert.Equal("HighScore", Application.loadedLevelName);
    }
}
