/*
 * Build makes one root object inside an Engine.Build callback, adds the four managers to it, and
 * wires their fields to children, text meshes, audio sources and blank clips made by the three
 * helpers below. The root is read only after Engine.Build returns, so Build returns null unless
 * the callback ran during that call.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the game's first scene: the persistent GameManager object with the game's
/// managers, the HUD, the pause menu, the music channels and the black overlay.
/// </summary>
public static class FirstScene
{
    public static GameObject Build()
    {
        GameObject root = null;
        Engine.Build(() =>
        {
            root = new GameObject("GameManager");
            GameManager game = root.AddComponent<GameManager>();
            HUDManager hud = root.AddComponent<HUDManager>();
            LevelManager levels = root.AddComponent<LevelManager>();
            MusicManager music = root.AddComponent<MusicManager>();

            hud.UI = Child(root, "UI");
            hud.objectsTxt = Text(hud.UI, "ObjectsText");
            hud.scoreTxt = Text(hud.UI, "ScoreText");
            hud.timeTxt = Text(hud.UI, "TimeText");
            hud.magicCrystalsTxt = Text(hud.UI, "MagicCrystalsText");
            hud.hammersTxt = Text(hud.UI, "HammersText");
            hud.keyChestsTxt = Text(hud.UI, "KeyChestsText");
            hud.magicScrollsTxt = Text(hud.UI, "MagicScrollsText");
            hud.gameTxt = Text(hud.UI, "GameText");
            hud.instructionTxt = Text(hud.UI, "InstructionText");
            // The pause menu and the toolkit hang directly under the root, not under UI.
            hud.pauseMenu = Child(root, "PauseMenu").AddComponent<PauseMenu>();
            hud.pauseMenu.pauseSound = Clip("pause");
            hud.inGameToolkit = Child(root, "InGameToolkit").AddComponent<UIToolkit>();

            // Range(1, 52) yields 1 to 52, so the names run Level1 to Level52.
            levels.levels = Enumerable.Range(1, 52).Select(i => new LevelInfo { name = "Level" + i }).ToArray();

            // Both channels are on the root itself, so root.audio finds channelOne, the first one
            // added.
            music.channelOne = root.AddComponent<AudioSource>();
            music.channelTwo = root.AddComponent<AudioSource>();
            music.defaultBgMusicMainMenu = Clip("menu music");
            music.defaultBgMusicForAllLevels = Clip("level music");
            music.defaultBgMusicCredits = Clip("credits music");

            game.hudManager = hud;
            game.pauseMenu = hud.pauseMenu;
            game.black = Child(root, "black");
            game.black.AddComponent<GUITexture>();
            game.bonusTimeSound = Clip("bonus time");
            game.levelCompletedSound = Clip("level completed");
            game.buttonSound = Clip("button");
        });
        return root;
    }

    /// <summary>
    /// Every helper-made object sits below the root, so the whole tree shares that root.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Returns the new TextMesh, not its object; its text starts empty.
    /// </summary>
    static TextMesh Text(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<TextMesh>();
    }

    /// <summary>A blank clip: there are no sound files.</summary>
    public static AudioClip Clip(string name)
    {
        // Every clip is 1 second long, whatever its name.
        return new AudioClip(name, 1f);
    }
}
