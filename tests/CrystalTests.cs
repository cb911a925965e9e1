/*
 * Plays a small level in which the princess picks up a crystal to her right. With the crystal
 * carried, it checks moving toward its spot, placing it and being blocked by a wall, and that undo
 * reverses her last move.
 */
using UnityEngine;
using Xunit;

public class CrystalTests : GameTest
{
    PlayerControl princess;
    ObjectControlAnim crystal;

    Vector3 At { get { return princess.transform.position; } }

    /// <summary>
    /// Sets up level 1 with the princess at x 1.2, the crystal at 1.6, its spot at 2.4 and a wall
    /// at wallX on layer 13, then steps right and interacts to pick the crystal up.
    /// </summary>
    void PickUpTheCrystalToHerRight(float wallX)
    {
        PlayLevel(1, () =>
        {
            LevelParts();
            princess = Princess(new Vector3(1.2f, 1.2f, 0f));
            crystal = Crystal(new Vector3(1.6f, 1.2f, 0f));
            Thing("MagicCrystalSpot", new Vector3(2.4f, 1.2f, 0.0053f), 0.3f);
            Box(Make("Wall", new Vector3(wallX, 1.2f, 0f), layer: 13));
        });
        Press(Game.RightActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.True(Game.hasMagicCrystal);
    }

    [Fact]
    public void SheCarriesTheCrystalForwardOnlyAndPutsItOnItsSpot()
    {
        PickUpTheCrystalToHerRight(4.0f);
        // While she carries the crystal, up is refused and the up button stays off.
        Game.UpActivated();
        Assert.False(Game.upButton);

        Press(Game.RightActivated);
        Press(Game.RightActivated);
        Assert.Equal(2.4f, crystal.transform.position.x, 3);
        Assert.True(Game.magicCrystal1SpotActive);

        Press(Game.InteractActivated, 0.1f);
        Assert.False(Game.hasMagicCrystal);
        Assert.True(Game.magicCrystal1SpotFinished);
        Assert.Equal(1500, Game.totalScore);
        Assert.Equal("1/3", Hud.magicCrystalsTxt.text);
        // Once placed, the crystal rises to y 1.38, adds 1500 to the score and counts as 1 of 3.
        Assert.Equal(1.38f, crystal.transform.position.y, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ACarriedCrystalThatMeetsAWallBouncesHerBackAndUndoReturnsHer()
    {
        PickUpTheCrystalToHerRight(2.4f);
        Press(Game.RightActivated);
        // With the wall at 2.4, the crystal held ahead of her at 2.0 cannot pass it. She stays at
        // 1.6 even after a second, and undo takes her back to 1.2.
        Assert.Equal(1.6f, At.x, 3);

        Press(Game.RightActivated, 1.0f);
        Assert.Equal(1.6f, At.x, 3);
        Assert.Equal(2.0f, crystal.transform.position.x, 3);
        Assert.True(Game.hasMagicCrystal);

        Press(Game.UndoActivated, 0.1f);
        Assert.Equal(1.2f, At.x, 3);
    }
}
