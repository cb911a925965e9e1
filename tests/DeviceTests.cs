/*
 * Checks the parts that adapt to the device: the camera heights, the full-screen overlay, the GUI
 * scaling and the corner positioning for the screen size. It also checks that screen orientation
 * follows the device only for landscape, that a level tile reports clicks or touches once set up,
 * and how a touch zone hit-tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DeviceTests : GameTest
{
    static GameObject MainCamera()
    {
        GameObject eye = Make("Camera", new Vector3(0f, 0f, -10f), "MainCamera");
        eye.AddComponent<Camera>();
        return eye;
    }

    [Fact]
    public void TheCameraTheOverlayAndTheGuiFitTheScreen()
    {
        Screen.width = 1136;
        Screen.height = 640;
        Boot();
        GameObject level = MainCamera();
        level.AddComponent<CameraPosition>();
        GameObject menu = Make("MenuCamera", Vector3.zero, "MainCamera");
        menu.AddComponent<CameraPositionMenu>().iPhone5CameraYPosition = -0.6f;
        GameObject overlay = new GameObject("Overlay");
        overlay.AddComponent<GUITexture>();
        overlay.AddComponent<FullScreenGUITexture>();
        AbstractMenuBase gui = new GameObject("Gui").AddComponent<AbstractMenuBase>();
        ViewportSpacePositioning corner = Make("Corner", new Vector3(9f, 9f, 2f)).AddComponent<ViewportSpacePositioning>();
        corner.alignment = new Vector2(1f, 1f);
        corner.offset = new Vector2(-1f, -1f);
        GameObject flipped = Make("Flipped", new Vector3(1f, 1f, 0.0053f));
        flipped.AddComponent<FlipControl>();

        // The overlay's inset is centred on the screen: half of 1136 is 568 and half of 640 is
        // 320.
        Assert.Equal(new Rect(-568f, -320f, 1136f, 640f), overlay.guiTexture.pixelInset);
        // FlipControl turns its object 180 degrees about y as soon as it is added, before any
        // frame runs.
        Assert.Equal(new Vector3(0f, 180f, 0f), flipped.transform.eulerAngles);
        Engine.Step();
        // After one frame the level camera sits at y -0.49 for this screen, and the menu camera at
        // its set iPhone5CameraYPosition.
        Assert.Equal(-0.49f, level.transform.position.y);
        Assert.Equal(-0.6f, menu.transform.position.y);
        Assert.Equal(new Vector3(9f, 9f, 2f), corner.transform.position);
        // The GUI works in a virtual screen 1200 units tall: width 1136 * 1200 / 640 = 2130 units,
        // scaled back by 640 / 1200.
        Assert.Equal(1136f * 1200f / 640f, gui.ScaledScreenWidth, 2);
        Assert.Equal(new Vector3(640f / 1200f, 640f / 1200f, 1f), GUI.matrix.scale);

        // The corner moves only on the second frame: x 5 * 1136 / 640 = 8.875 and y 4.51. Its (-1,
        // -1) offset is applied only while playing, giving 7.875 and 3.51.
        Engine.Step();
        Assert.True(new Vector3(5f * 1136f / 640f, 4.51f, 2f) == corner.transform.position);
        Game.gameMode = GameManager.GameMode.Playing;
        Engine.Step();
        Assert.True(new Vector3(5f * 1136f / 640f - 1f, 3.51f, 2f) == corner.transform.position);

        // At 960 pixels wide, a new level camera settles at y -0.35 instead of -0.49.
        Screen.width = 960;
        new GameObject("Camera2") { tag = "MainCamera" }.AddComponent<CameraPosition>();
        Engine.Step();
        Assert.Equal(-0.35f, GameObject.Find("Camera2").transform.position.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheScreenTurnsWithTheDeviceOnlyToLandscape()
    {
        Boot();
        new GameObject("Device").AddComponent<DeviceManager>();
        Input.deviceOrientation = DeviceOrientation.LandscapeRight;
        Engine.Step();
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        // Unknown leaves the last landscape orientation in place.
        Input.deviceOrientation = DeviceOrientation.Unknown;
        Engine.Step();
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Engine.Step();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
    }

    [Fact]
    public void ALevelTileOnceSetUpReportsItsIndexWhenClickedOrTouched()
    {
        Boot();
        MainCamera();
        GameObject tile = Make("Tile", new Vector3(2f, 0f, 0f), "Select");
        Box(tile, 1f);
        tile.AddComponent<AudioSource>();
        LevelSelectControl select = tile.AddComponent<LevelSelectControl>();
        select.levelPic = tile.AddComponent<tk2dSprite>();
        select.levelPic.spriteNames = new[] { "level1", "level2", "level3" };
        select.selectSnd = FirstScene.Clip("select");
        List<int> touched = new List<int>();
        select.Touched += (go, id) => touched.Add(id);
        // The screen point over the tile at x 2 is 512 + 2 * 768 / 10 = 665.6 across and 384 up;
        // the centre point 512, 384 misses it.
        Vector2 onTile = new Vector2(512f + 2f * 768f / 10f, 384f);

        // Before SetupSprite the tile reports nothing.
        Engine.Click(onTile);
        Engine.Step();
        Assert.Empty(touched);

        select.SetupSprite("level3", 2);
        Assert.Equal(2, select.levelPic.spriteId);
        Engine.Click(new Vector2(512f, 384f));
        Engine.Step();
        Assert.Empty(touched);
        Engine.Click(onTile);
        Engine.Step();
        Assert.Equal(new[] { 2 }, touched);
        Assert.True(tile.audio.isPlaying);

        // On the iPhone player, a mouse click no longer reports the tile; only a touch does.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Engine.Click(onTile);
        Engine.Step();
        Assert.Single(touched);
        Engine.Touch(onTile);
        Engine.Step();
        Assert.Equal(new[] { 2, 2 }, touched);
    }

    [Fact]
    public void ATouchZoneReportsHitsInsideUnlessHiddenAndItsEndOfTouch()
    {
        // The zone covers x 10 to 110 and y 10 to 60.
        HitZone zone = new HitZone(new Rect(10f, 10f, 100f, 50f));
        int ended = 0;
        zone.onTouchEnd = () => ended++;
        Assert.True(zone.hitTest(new Vector2(50f, 30f)));
        Assert.False(zone.hitTest(new Vector2(5f, 30f)));
        zone.Hide();
        Assert.False(zone.hitTest(new Vector2(50f, 30f)));
        // A second Hide brings the hits back.
        zone.Hide();
        Assert.True(zone.hitTest(new Vector2(50f, 30f)));
        zone.onTouchEnded(new Touch(), Vector2.zero, true);
        Assert.Equal(1, ended);
    }
}
