using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the game on the stand-in engine, with its own folder for saved
/// data, and builds the scenes it needs the way the scene files would.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        NewRun();
        Application.persistentDataPath = dataPath;
    }

    public void Dispose()
    {
        NewRun();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected static GameManager Game { get { return GameManager.Instance; } }

    protected static HUDManager Hud { get { return Game.hudManager; } }

    /// <summary>Quits, then forgets what only lived in the last run's memory.</summary>
    protected static void NewRun()
    {
        Engine.Reset();
        Static(typeof(LocalHighScores), "_scores", null);
        Static(typeof(PauseMenu), "OnPause", null);
        PauseMenu.paused = false;
        PauseMenu.canPause = false;
        GameManager.callbackDelegate = null;
        MusicManager.callbackDelegate = null;
    }

    static void Static(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    /// <summary>The first scene, run until the menu has loaded and the overlay has faded.</summary>
    protected static GameObject Boot()
    {
        GameObject root = FirstScene.Build();
        Engine.Run(1.5f);
        return root;
    }

    protected static GameObject Make(string name, Vector3 position, string tag = "Untagged", int layer = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    protected static BoxCollider Box(GameObject go, float size = 0.3f)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, 1f);
        return box;
    }

    /// <summary>From the menu, Continue starts the saved level, whose scene the test builds.</summary>
    protected static void PlayLevel(int level, Action scene, int score = 0)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("CurrentScore", score);
        Engine.AddScene("Level" + level, scene);
        Boot();
        Game.ContinueGame();
        Engine.Run(3.6f);
    }

    /// <summary>What every level holds: its LevelControl, the in-game buttons, the HUD markers, the magic trap and the achievement pop-ups.</summary>
    protected static void LevelParts()
    {
        new GameObject("Level").AddComponent<LevelControl>();
        Make("UI-Buttons", new Vector3(0f, -3f, 0f)).AddComponent<ButtonInGameControl>();
        Make("UI-Buttons2", new Vector3(0f, -3f, 0f)).AddComponent<ButtonInGameControl>();
        Make("HUDHammer", new Vector3(-1f, 4f, 0f), "Hammer").AddComponent<HUDControl>();
        Make("HUDKeyChest", new Vector3(-2f, 4f, 0f), "KeyChest").AddComponent<HUDControl>();
        Make("HUDMagicScroll", new Vector3(-3f, 4f, 0f), "Scroll").AddComponent<HUDControl>();
        GameObject trap = Make("MagicTrap", new Vector3(-2f, 4f, 0f), "Trap", 10);
        Box(trap);
        trap.AddComponent<MagicTrapControl>();
        foreach (string name in new[] { "Life", "Time", "Game", "Trap", "Objects", "Bridges", "Flower", "Air", "Stone" })
            Make("Ach" + name + " 1", new Vector3(2f, 2f, 0.008f)).AddComponent<AchievementControl>();
    }

    /// <summary>A level with nothing in it but its usual parts and the princess.</summary>
    protected static void PlainLevel()
    {
        LevelParts();
        Princess(new Vector3(1.2f, 1.2f, 0f));
    }

    /// <summary>The passkey screen's controller with its text input and result label.</summary>
    protected static PassKeyController PasskeyController()
    {
        PassKeyController passkey = new GameObject("Passkey").AddComponent<PassKeyController>();
        passkey.inputForCalculation = new GameObject("Input").AddComponent<tk2dUITextInput>();
        passkey.labelResult = new GameObject("Result").AddComponent<tk2dTextMesh>();
        return passkey;
    }

    /// <summary>The princess as a level holds her, on layer 10 and tagged Player.</summary>
    protected static PlayerControl Princess(Vector3 at)
    {
        GameObject princess = Make("Princess", at, "Player", 10);
        princess.AddComponent<tk2dSpriteAnimator>();
        Box(princess);
        return princess.AddComponent<PlayerControl>();
    }

    /// <summary>A crystal that the princess can carry, with the trigger that tells it about walls.</summary>
    protected static ObjectControlAnim Crystal(Vector3 at)
    {
        GameObject crystal = Make("MagicCrystal", at, "MagicCrystal", 10);
        crystal.AddComponent<tk2dSpriteAnimator>();
        Box(crystal, 0.7f);
        GameObject edge = Make("WallTrigger", at, parent: crystal);
        Box(edge);
        GenericTrigger trigger = edge.AddComponent<GenericTrigger>();
        trigger.callOn = crystal;
        trigger.callThis = "OnTriggerWall";
        return crystal.AddComponent<ObjectControlAnim>();
    }

    /// <summary>A level object with its closed and open looks; a crystal spot's z gives its number.</summary>
    protected static ObjectControl2 Thing(string tag, Vector3 at, float size = 0.7f)
    {
        GameObject thing = Make(tag, at, tag);
        Box(thing, size);
        ObjectControl2 control = thing.AddComponent<ObjectControl2>();
        control.closed = Make("Closed", at, parent: thing);
        control.open = Make("Open", at, parent: thing);
        return control;
    }

    /// <summary>Something the princess picks up by walking onto it; its tag says what it is.</summary>
    protected static ObjectControl Pickup(string tag, Vector3 at)
    {
        GameObject pickup = Make(tag, at, tag);
        Box(pickup);
        ObjectControl control = pickup.AddComponent<ObjectControl>();
        control.bonusSound = FirstScene.Clip("bonus");
        return control;
    }

    /// <summary>A thief or icicle between two patrol points, under a parent of its own.</summary>
    protected static EnemyControl Enemy(string tag, Vector3 start, Vector3 end, float speed)
    {
        GameObject group = Make(tag + "Group", start);
        GameObject enemy = Make(tag, start, tag, parent: group);
        enemy.AddComponent<tk2dSpriteAnimator>();
        Box(enemy);
        EnemyControl control = enemy.AddComponent<EnemyControl>();
        control.walkSpeed = speed;
        control.patrolPointStart = Make("Start", start, parent: group).transform;
        control.patrolPointStart.gameObject.AddComponent<Patrolpoint>();
        control.patrolPointEnd = Make("End", end, parent: group).transform;
        control.patrolPointEnd.gameObject.AddComponent<Patrolpoint>();
        return control;
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static bool Soon(Func<bool> condition, float seconds)
    {
        for (float waited = 0f; waited < seconds; waited += 0.02f)
        {
            if (condition()) return true;
            Engine.Step();
        }
        return condition();
    }

    protected static void Press(Action button, float wait = 0.6f)
    {
        button();
        Engine.Run(wait);
    }

    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
