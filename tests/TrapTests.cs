/*
 * Builds level 4 with the princess at x 1.2, a flame object at x -3 and a thief moving from x 4.4
 * toward 0 at speed 0.5. The level's MagicTrapControl is looked up once the level is built. The
 * tests lay the trap with Interact, then check that the thief is burnt and paid for, and that she
 * can pick the trap up again.
 */
using UnityEngine;
using Xunit;

public class TrapTests : GameTest
{
    MagicTrapControl trap;
    ObjectControlAnim flame;
    EnemyControl thief;

    void LevelWithAThief()
    {
        PlayLevel(4, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            // The trap is looked up rather than created, so it must come from LevelParts.
            trap = Object.FindObjectOfType(typeof(MagicTrapControl)) as MagicTrapControl;
            GameObject fire = Make("TrapFlame", new Vector3(-3f, 4f, 0f), "TrapFlame");
            fire.AddComponent<tk2dSpriteAnimator>();
            flame = fire.AddComponent<ObjectControlAnim>();
            thief = Enemy("Thief", new Vector3(4.4f, 0.8f, 0f), new Vector3(0f, 0.8f, 0f), 0.5f);
        });
    }

    [Fact]
    public void ALaidTrapBurnsTheThiefAndPays()
    {
        LevelWithAThief();
        Game.startedFromBeginning = true;
        Press(Game.DownActivated);
        // Down followed by Interact lays the trap at her tile, at y 0.8 and z 0.006.
        Press(Game.InteractActivated, 0.3f);
        Assert.Equal(new Vector3(1.2f, 0.8f, 0.006f), trap.transform.position);
        Press(Game.DownActivated);

        // Soon waits up to 6 s for the flame to reach the trap's x.
        Assert.True(Soon(() => flame.transform.position.x == 1.2f, 6f));
        Assert.Equal(35000, Game.totalScore);
        // Once the trap is sprung it goes back to x -2, and 0.7 s later the thief is destroyed,
        // 500 more is paid and ShowTrap is set.
        Assert.Equal(new Vector3(-2f, 4f, 0.0059f), trap.transform.position);
        Engine.Run(0.7f);
        Assert.Equal(35500, Game.totalScore);
        // A destroyed UnityEngine.Object converts to false, so this checks that the thief is gone.
        Assert.False(thief);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowTrap", 0));
        Engine.Run(0.5f);
        Assert.Equal(-3f, flame.transform.position.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SheCanPickTheTrapUpAgain()
    {
        LevelWithAThief();
        Press(Game.InteractActivated, 0.3f);
        Assert.Equal(1.2f, trap.transform.position.x);
        Press(Game.InteractActivated, 0.1f);
        // A second Interact picks the trap up, back to x -2, and after 0.5 s it can be laid again.
        Assert.Equal(-2f, trap.transform.position.x);
        Engine.Run(0.5f);
        Press(Game.InteractActivated, 0.3f);
        Assert.Equal(1.2f, trap.transform.position.x);
    }
}
