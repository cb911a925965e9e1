/*
 * Exercises the high score screen and LocalHighScores against HighScores.bin in the test's own
 * data folder. The screen is reached through HighScoreQuit with a chosen score, and the name is
 * typed through the engine's keyboard. The file holds one name=score line per row and is read and
 * written by CheckHighScore, SaveHighScore and GetScoreList.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HighScoreTests : GameTest
{
    CheckHighScore screen;

    /// <summary>
    /// Builds the screen's scene with its name and score lists, boots, sets the score and quits to
    /// the screen.
    /// </summary>
    void HighScoreScreenAfterAGameOf(int score)
    {
        Engine.AddScene("HighScore", () =>
        {
            screen = new GameObject("HighScores").AddComponent<CheckHighScore>();
            screen.listNames = new GameObject("Names").AddComponent<TextMesh>();
            screen.listScores = new GameObject("Scores").AddComponent<TextMesh>();
        });
        Boot();
        Game.totalScore = score;
        Game.HighScoreQuit();
        Engine.Run(0.6f);
    }

    string SavedFile { get { return Path.Combine(Application.persistentDataPath, "HighScores.bin"); } }

    [Fact]
    public void ANameTypedAfterAGameIsCutToTenLettersAndSavedOnceWithItsScore()
    {
        HighScoreScreenAfterAGameOf(12345);
        Assert.Equal("HighScore", Application.loadedLevelName);
        // With no file yet, the lists show preset rows headed by 120.000, and scores print with a
        // dot every three digits.
        Assert.StartsWith(" 1. Mira\n", screen.listNames.text.Replace("\r", ""));
        Assert.StartsWith("120.000\n", screen.listScores.text.Replace("\r", ""));
        // Nothing is written until a name has been entered.
        Assert.False(File.Exists(SavedFile));

        Engine.Keyboard.text = "Christopher1";
        Engine.Step();
        // Twelve characters are typed and ten are kept.
        Assert.Equal("Christophe", Engine.Keyboard.text);
        Engine.Keyboard.done = true;
        Engine.Run(0.1f);

        Assert.Contains("Christophe=12345\n", File.ReadAllText(SavedFile));
        // After the save the file holds six lines, and 12345 is listed in fifth place.
        Assert.Equal(6, File.ReadAllLines(SavedFile).Length);
        Assert.Contains(" 5. Christophe", screen.listNames.text);
        Assert.Contains("12.345", screen.listScores.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AScoreOfZeroOpensNoKeyboard()
    {
        HighScoreScreenAfterAGameOf(0);
        Assert.Equal("HighScore", Application.loadedLevelName);
        Assert.Null(Engine.Keyboard);
        Assert.Contains("Anna", screen.listNames.text);
    }

    [Fact]
    public void ScoresRankHighestFirstAndTiesTakeTheHigherPlace()
    {
        File.WriteAllText(SavedFile, "A=500\nB=300\n");
        // A score returns the place it would take, counting from 0: 900 beats 500 for place 0, 300
        // ties B and takes its place 1, and 100 or 0 return -1.
        Assert.Equal(0, LocalHighScores.CheckHighScore(900));
        Assert.Equal(1, LocalHighScores.CheckHighScore(300));
        Assert.Equal(-1, LocalHighScores.CheckHighScore(100));
        Assert.Equal(-1, LocalHighScores.CheckHighScore(0));

        LocalHighScores.SaveHighScore("C", 400);
        // C with 400 goes between 500 and 300, so the file stays highest first.
        Assert.Equal("A=500\nC=400\nB=300\n", File.ReadAllText(SavedFile));
    }

    [Fact]
    public void OnlyTenRowsAreReadAndUnreadableRowsAreHidden()
    {
        string rows = "Bad=x\n";
        // One unreadable row is followed by eleven valid rows, from 11000 down to 1000.
        for (int i = 11; i >= 1; i--) rows += "P" + i + "=" + i * 1000 + "\n";
        File.WriteAllText(SavedFile, rows);
        string names, scores;
        LocalHighScores.GetScoreList(out names, out scores);

        // Ten rows are kept, the first being the bad row with score -1. That row is hidden, so
        // nine names show, numbered from 2 for P11 to 10 for P3.
        Assert.Equal(10, LocalHighScores.HighScores.Count);
        Assert.Equal(-1, LocalHighScores.HighScores[0].score);
        string[] shown = names.Replace("\r", "").TrimEnd('\n').Split('\n');
        Assert.Equal(9, shown.Length);
        Assert.Equal(" 2. P11", shown[0]);
        Assert.Equal("10. P3", shown[8]);
        Assert.StartsWith("11.000", scores);
    }
}
