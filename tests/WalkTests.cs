/*
 * Tests the princess's moves on level 2 with a wall at a chosen x. A first press turns her, the
 * next press walks her one 0.4 tile, walking into a wall leaves her where she was, and direction
 * buttons are refused while locked out. X reads her current position.
 */
using UnityEngine;
using Xunit;

public class WalkTests : GameTest
{
    PlayerControl princess;

    float X { get { return princess.transform.position.x; } }

    void LevelWithWallAt(float wallX)
    {
        PlayLevel(2, () =>
        {
            LevelParts();
            princess = Princess(new Vector3(1.2f, 1.2f, 0f));
            // The wall is on layer 13; at x 2.0 it stands one tile beyond her first step.
            Box(Make("Wall", new Vector3(wallX, 1.2f, 0f), layer: 13));
        });
    }

    [Fact]
    public void APressTurnsHerFirstThenWalksOneTileAndAWallSendsHerBack()
    {
        LevelWithWallAt(2.0f);
        Press(Game.RightActivated);
        Assert.True(Game.facingRight);
        Assert.Equal(1.2f, X, 3);

        Press(Game.RightActivated);
        Assert.Equal(1.6f, X, 3);

        // A step into the wall at 2.0 leaves her at 1.6 and sets rePositionedWall.
        Press(Game.RightActivated, 1.0f);
        Assert.Equal(1.6f, X, 3);
        Assert.True(Game.rePositionedWall);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DirectionButtonsLockOutForHalfASecondAndWhileAnotherActionRuns()
    {
        LevelWithWallAt(3.6f);
        Game.RightActivated();
        Assert.True(Game.rightButtonPressed);
        Engine.Run(0.2f);
        // A second press 0.2 s after the first doesn't set rightButton.
        Game.RightActivated();
        Assert.False(Game.rightButton);

        Engine.Run(0.4f);
        Game.RightActivated();
        // After 0.6 s right is accepted, but up is refused while that move runs.
        Game.UpActivated();
        Assert.True(Game.rightButton);
        Assert.False(Game.upButton);
        Engine.Run(0.6f);
        Assert.Equal(1.6f, X, 3);

        // Left is refused while she is hit, while paused and while she holds a crystal; undo is
        // still accepted with the crystal.
        Game.gotHit = true;
        Game.LeftActivated();
        Assert.False(Game.leftButton);
        Game.gotHit = false;
        Game.gameMode = GameManager.GameMode.Paused;
        Game.LeftActivated();
        Assert.False(Game.leftButton);
        Game.gameMode = GameManager.GameMode.Playing;
        Game.hasMagicCrystal = true;
        Game.LeftActivated();
        Assert.False(Game.leftButton);
        Game.UndoActivated();
        Assert.True(Game.undoButton);
    }
}
