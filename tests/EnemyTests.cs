/*
 * Drives enemies inside small built levels: a thief whose touch costs the princess her life and
 * reloads the level, a four-point guard that freezes while the game is paused, and an icicle that
 * moves up from its end point and drops back. Each level comes from PlayLevel with a closure, so
 * captured references let the asserts read the enemy afterwards, and a counter shows how often the
 * scene was built.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void AThiefThatTouchesHerKillsHerAndTheLevelRestartsFromTheCheckpoint()
    {
        // Counts builds of the level scene; it must reach two, which shows the level was loaded
        // again after her death.
        int built = 0;
        EnemyControl thief = null;
        PlayLevel(2, () =>
        {
            built++;
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            Pickup("Amber", new Vector3(1.2f, 0.8f, 0f));
            Box(Make("Wall", new Vector3(1.6f, 0.8f, 0f), layer: 13));
            thief = Enemy("Thief", new Vector3(-3.0f, 0.8f, 0f), new Vector3(4.4f, 0.8f, 0f), 1f);
        }, 700);
        // Stepping down onto the amber raises the score from 700 to 1000, so the amber is worth
        // 300.
        Press(Game.DownActivated, 0.9f);
        Assert.Equal(1000, Game.totalScore);
        Press(Game.RightActivated);
        // Waits until the thief, walking right from x -3.0, has passed x 0.75, and only then steps
        // her into its path.
        Assert.True(Soon(() => thief.transform.position.x >= 0.75f, 3f));
        Game.RightActivated();
        Assert.True(Soon(() => Game.gotHit, 0.4f));
        Assert.True(Game.gotHitStart);
        // The first hit turns totalLivesKept false.
        Assert.False(Game.totalLivesKept);
        float touched = thief.transform.position.x;
        Engine.Run(0.5f);
        // Half a second after the touch the thief is further left than where it touched her, so it
        // has turned back.
        Assert.True(thief.transform.position.x < touched);

        // After the death delay the scene has been built a second time, and the score and
        // gotHitStart are back to their start values.
        Engine.Run(7.2f);
        Assert.Equal(2, built);
        Assert.Equal(700, Game.totalScore);
        Assert.False(Game.gotHitStart);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AGuardWalksItsFourPointsAndStopsWhileTheGameIsPaused()
    {
        Enemy2Control guard = null;
        PlayLevel(2, () =>
        {
            LevelParts();
            Princess(new Vector3(0.4f, 0.4f, 0f));
            GameObject group = Make("Guards", new Vector3(2.4f, 2.4f, 0f));
            // The guard and its four points share one parent, and the points form a 0.8-unit
            // square walked at one unit a second.
            GameObject body = Make("Guard", new Vector3(2.4f, 2.4f, 0f), "Guard", parent: group);
            body.AddComponent<tk2dSpriteAnimator>();
            Box(body);
            guard = body.AddComponent<Enemy2Control>();
            guard.walkSpeed = 1f;
            Vector3[] points = { new Vector3(2.4f, 2.4f, 0f), new Vector3(3.2f, 2.4f, 0f), new Vector3(3.2f, 3.2f, 0f), new Vector3(2.4f, 3.2f, 0f) };
            Transform[] marks = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                marks[i] = Make("Point" + (i + 1), points[i], parent: group).transform;
                marks[i].gameObject.AddComponent<Patrolpoint>();
            }
            guard.patrolPointOne = marks[0];
            guard.patrolPointTwo = marks[1];
            guard.patrolPointThree = marks[2];
            guard.patrolPointFour = marks[3];
        });
        Engine.Run(1f);
        // The guard was made on layer 0 and reads 11 after a second, so it moves itself onto layer
        // 11.
        Assert.Equal(11, guard.gameObject.layer);
        Vector3 walked = guard.transform.position;
        Assert.NotEqual(new Vector3(2.4f, 2.4f, 0f), walked);

        // Setting gameMode to Paused directly, without the pause menu, is enough to hold the guard
        // where it is.
        Game.gameMode = GameManager.GameMode.Paused;
        Engine.Run(1f);
        Assert.Equal(walked, guard.transform.position);

        Game.gameMode = GameManager.GameMode.Playing;
        Engine.Run(4f);
        Assert.NotEqual(walked, guard.transform.position);
    }

    [Fact]
    public void AnIcicleFallsAndComesBack()
    {
        EnemyControl icicle = null;
        PlayLevel(2, () =>
        {
            LevelParts();
            Princess(new Vector3(0.4f, 0.4f, 0f));
            icicle = Enemy("Icicle", new Vector3(3.2f, 3.2f, 0f), new Vector3(3.2f, 2.0f, 0f), 1f);
        });
        // By the time PlayLevel returns, the icicle already rests on its end point, y 2.0, to
        // three decimals, even though it was made at 3.2.
        Assert.Equal(2.0f, icicle.transform.position.y, 3);
        Assert.True(Soon(() => icicle.transform.position.y > 3f, 4.5f));
        Assert.True(Soon(() => icicle.transform.position.y < 2.1f, 1f));

        // A single paused frame partway through the cycle must not break the loop: afterwards it
        // still goes up past 3 and comes back down.
        Engine.Run(1.5f);
        Game.gameMode = GameManager.GameMode.Paused;
        Engine.Step();
        Game.gameMode = GameManager.GameMode.Playing;
        Assert.True(Soon(() => icicle.transform.position.y > 3f, 3f));
        Assert.True(Soon(() => icicle.transform.position.y < 2.1f, 1f));
        Engine.Run(0.25f);
        // A quarter of a second after reaching the bottom it is still there, so it waits at the
        // bottom before going up again.
        Assert.True(icicle.transform.position.y < 2.1f);
    }
}
