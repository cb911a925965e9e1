/*
 * Checks that the achievement markers sit at z 0.01 or -0.01 according to the earned flags. It
 * also checks that deleting achievements rebuilds the scene with the hammers flag cleared, and
 * that the cleared flag survives a new run and boot.
 */
using UnityEngine;
using Xunit;

public class AchievementsTests : GameTest
{
    [Fact]
    public void MarkersFollowTheEarnedFlagsAndDeleteClearsThem()
    {
        // Only the first achievement depends on this stored flag, so its pair of markers sits
        // opposite the second pair; after DeleteAchievements the first pair is expected to take
        // the second pair's layout.
        PlayerPrefs.SetInt("ShowHammers", 1);
        Transform locked1 = null, earned1 = null, locked2 = null, earned2 = null;
        int shown = 0;
        // The shown counter counts how often this builder runs, that is, how often the
        // Achievements scene is built.
        Engine.AddScene("Achievements", () =>
        {
            shown++;
            locked1 = Make("Lt1", Vector3.zero, "Lt1").transform;
            earned1 = Make("Ult1", Vector3.zero, "Ult1").transform;
            locked2 = Make("Lt2", Vector3.zero, "Lt2").transform;
            earned2 = Make("Ult2", Vector3.zero, "Ult2").transform;
            foreach (Transform marker in new[] { locked1, earned1, locked2, earned2 }) marker.gameObject.AddComponent<AchievementManager>();
        });
        Boot();
        Game.Achievements();
        Engine.Run(0.4f);
        Assert.Equal(0.01f, locked1.position.z);
        Assert.Equal(-0.01f, earned1.position.z);
        Assert.Equal(-0.01f, locked2.position.z);
        Assert.Equal(0.01f, earned2.position.z);

        Game.DeleteAchievements();
        Engine.Run(0.1f);
        // A count of two means DeleteAchievements is expected to load the Achievements scene a
        // second time.
        Assert.Equal(2, shown);
        Assert.False(Game.achievementHammersOn);
        Assert.Equal(-0.01f, locked1.position.z);
        Assert.Equal(0.01f, earned1.position.z);

        // A fresh run and boot must still see the flag off, so the delete has to reach storage and
        // not only the static field.
        NewRun();
        Boot();
        Assert.False(Game.achievementHammersOn);
    }
}
