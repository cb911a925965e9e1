/*
 * Checks that a dress chosen in the dressing room is stored and then decides which princess a
 * level spawns. The dressing-room scene is built with five toggle buttons, with orange already on,
 * so the test can see the screen set them itself. After ActivateGreen, the colour on GameManager
 * is read both before and after a fresh run. The level's PlayerSpawn gets one prefab per colour,
 * each labelled with its colour name, so the spawned object's text shows which prefab was used.
 */
using DressProfile;
using UnityEngine;
using Xunit;

public class DressingRoomTests : GameTest
{
    [Fact]
    public void TheChosenDressIsSavedAndTheLevelSpawnsThatPrincess()
    {
        DressingRoomeGUIController room = null;
        Engine.AddScene("DressingRoom", () =>
        {
            room = new GameObject("DressingRoom").AddComponent<DressingRoomeGUIController>();
            room.redActivationButton = new GameObject("Red").AddComponent<tk2dUIToggleButton>();
            room.blueActivationButton = new GameObject("Blue").AddComponent<tk2dUIToggleButton>();
            room.greenActivationButton = new GameObject("Green").AddComponent<tk2dUIToggleButton>();
            room.orangeActivationButton = new GameObject("Orange").AddComponent<tk2dUIToggleButton>();
            room.purpleActivationButton = new GameObject("Purple").AddComponent<tk2dUIToggleButton>();
            // Orange is turned on before the screen starts, so red on and orange off after 0.4 s
            // show the screen sets the toggles itself rather than leaving them as built.
            room.orangeActivationButton.IsOn = true;
        });
        Boot();
        Game.DressingRoom();
        Engine.Run(0.4f);
        Assert.True(room.redActivationButton.IsOn);
        Assert.False(room.orangeActivationButton.IsOn);

        // Turning green on switches red off and makes Green the current colour on GameManager.
        room.ActivateGreen();
        Assert.True(room.greenActivationButton.IsOn);
        Assert.False(room.redActivationButton.IsOn);
        Assert.Equal(DressColor.Green, GameManager.currentActiveColor);

        // The level is played after a new run, so the chosen colour has to survive the quit.
        NewRun();
        PlayLevel(2, () =>
        {
            LevelParts();
            PlayerSpawn spawn = Make("Spawn", new Vector3(1.2f, 1.2f, 0f)).AddComponent<PlayerSpawn>();
            spawn.princessRed = Dress("Red");
            spawn.princessBlue = Dress("Blue");
            spawn.princessGreen = Dress("Green");
            spawn.princessOrange = Dress("Orange");
            spawn.princessPurple = Dress("Purple");
        });
        Assert.Equal(DressColor.Green, GameManager.currentActiveColor);
        GameObject princess = GameObject.Find("Princess");
        Assert.Equal("Green", princess.GetComponent<TextMesh>().text);
        Assert.Equal(new Vector3(1.2f, 1.2f, 0f), princess.transform.position);
        // Once the princess is made, the spawn marker is gone and she stands at its position.
        Assert.Null(GameObject.Find("Spawn"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Each prefab carries a TextMesh holding its colour name, so the test can tell which one was
    /// used for the object named Princess.
    /// </summary>
    static GameObject Dress(string colour)
    {
        GameObject prefab = Engine.Prefab("Princess" + colour);
        prefab.AddComponent<TextMesh>().text = colour;
        return prefab;
    }
}
