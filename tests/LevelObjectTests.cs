using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
    [Fact]
    public void ABridgeStaysClosedWithoutAHammerAndOpensWithOne()
    {
        ObjectControl2 bridge = null;
        PlayLevel(2, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            Pickup("Hammer", new Vector3(1.2f, 0.8f, 0f));
            bridge = Thing("Bridge", new Vector3(1.6f, 1.2f, 0f));
        });
        // Without a hammer, interact does nothing: the bridge stays closed and interactButton
        // stays off.
        Press(Game.RightActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.True(bridge.closed.active);
        Assert.False(Game.interactButton);

        // Two steps down pick up the hammer, and two steps up bring her back beside the bridge.
        Press(Game.DownActivated);
        Press(Game.DownActivated);
        Assert.Equal(1, Game.hasHammer);
        Press(Game.UpActivated);
        Press(Game.UpActivated);
        Press(Game.RightActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.False(bridge.closed.active);
        Assert.True(bridge.open.active);
        // Opening the bridge uses up the hammer and switches off the bridge's collider.
        Assert.False(bridge.collider.enabled);
        Assert.Equal(0, Game.hasHammer);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AChestTakesAKeyAPitOpensUnderfootAndSpikesHurtOnce()
    {
        ObjectControl2 chest = null, pit = null, spikes = null;
        PlayLevel(2, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            Pickup("KeyChest", new Vector3(1.2f, 0.8f, 0f));
            chest = Thing("ChestLocked", new Vector3(1.6f, 0.8f, 0f));
            pit = Thing("Pit", new Vector3(0.8f, 0.8f, 0f), 0.3f);
            spikes = Thing("SpikesTrap", new Vector3(0.8f, 0.4f, 0f), 0.3f);
        });
        Press(Game.DownActivated);
        Assert.Equal(1, Game.hasKeyChest);
        // The key is worth 150 points.
        Assert.Equal(150, Game.totalScore);
        Press(Game.RightActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.True(chest.open.active);
        Assert.Equal(0, Game.hasKeyChest);

        // Two steps left bring her beside the pit, which opens without adding to the score and no
        // longer collides.
        Press(Game.LeftActivated);
        Press(Game.LeftActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.True(pit.open.active);
        Assert.False(pit.collider.enabled);
        Assert.Equal(150, Game.totalScore);

        Press(Game.DownActivated);
        // Stepping onto the spikes opens them and hits her in the same move.
        Press(Game.DownActivated, 0.4f);
        Assert.True(spikes.open.active);
        Assert.True(Game.gotHitStart);
        Assert.True(Game.gotHit);
    }

    [Fact]
    public void ATeleporterSendsHerToTheOtherPad()
    {
        PlayerControl princess = null;
        PlayLevel(2, () =>
        {
            LevelParts();
            princess = Princess(new Vector3(1.2f, 1.2f, 0f));
            // She starts on the first pad, and the two pads differ only in position and a small z
            // value.
            Box(Make("Teleport", new Vector3(1.2f, 1.2f, 0.0053f), "Teleport")).gameObject.AddComponent<ObjectControl>();
            Box(Make("Teleport", new Vector3(3.2f, 2.4f, 0.0054f), "Teleport")).gameObject.AddComponent<ObjectControl>();
        });
        // One interact on the first pad, then 2.2 s, puts her on the second pad at (3.2, 2.4)
        // without a hit.
        Press(Game.InteractActivated, 2.2f);
        Assert.Equal(3.2f, princess.transform.position.x, 3);
        Assert.Equal(2.4f, princess.transform.position.y, 3);
        Assert.False(Game.gotHit);
    }

    [Fact]
    public void AMagicDoorTakesAScrollAndTheFountainStartsTheFrogWater()
    {
        ObjectControlAnim3 door = null, frog = null;
        PlayLevel(20, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            Pickup("Scroll", new Vector3(1.6f, 1.2f, 0f));
            door = Make("Door", new Vector3(1.6f, 0.8f, 0f), "DoorMagic").AddComponent<ObjectControlAnim3>();
            door.closed = Make("Closed", Vector3.zero, parent: door.gameObject);
            door.open = Make("Open", Vector3.zero, parent: door.gameObject);
            door.gameObject.AddComponent<tk2dSpriteAnimator>();
            Box(door.gameObject, 0.7f);
            GameObject fountain = Make("Fountain", new Vector3(2.0f, 1.2f, 0f), "Fountain");
            fountain.AddComponent<tk2dSpriteAnimator>();
            Box(fountain, 0.7f);
            fountain.AddComponent<ObjectControlAnim3>();
            frog = Make("Frog", new Vector3(4f, 4f, 0f), "FrogWater1").AddComponent<ObjectControlAnim3>();
            frog.gameObject.AddComponent<tk2dSpriteAnimator>();
        });
        Press(Game.RightActivated);
        Press(Game.RightActivated);
        Assert.Equal(1, Game.hasMagicScroll);
        Press(Game.InteractActivated, 0.1f);
        // After the scroll pickup and the fountain interaction, the score reads 150 plus 1750.
        Assert.Equal(1750, Game.totalScore - 150);
        Engine.Step();
        // objectOpen is not public, so it is read through reflection one frame after the fountain
        // was used.
        Assert.True(Field<bool>(frog, "objectOpen"));

        // One step down puts her beside the door, which then opens by using up the scroll.
        Press(Game.DownActivated);
        Press(Game.InteractActivated, 0.1f);
        Assert.True(door.open.active);
        Assert.False(door.collider.enabled);
        Assert.Equal(0, Game.hasMagicScroll);
    }

    [Fact]
    public void AGenericTriggerRelaysOnlyItsAllowedLayer()
    {
        // The trigger is built by hand after a boot, without a level.
        Boot();
        GameObject target = new GameObject("Target");
        Relay relay = target.AddComponent<Relay>();
        GenericTrigger trigger = Make("Trigger", Vector3.zero).AddComponent<GenericTrigger>();
        Box(trigger.gameObject);
        trigger.callOn = target;
        trigger.callThis = "Entered";
        trigger.deactivateOnTrigger = true;
        GameObject other = Make("Other", new Vector3(3f, 0f, 0f), layer: 12);
        Box(other);
        GameObject wall = Make("Wall", new Vector3(5f, 0f, 0f), layer: 13);
        Box(wall);

        // An object on layer 12 entering the trigger is not passed on, while one on layer 13 is,
        // and deactivateOnTrigger then switches off the trigger's collider.
        other.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(0, relay.entered);
        wall.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(1, relay.entered);
        Assert.False(trigger.collider.enabled);
    }
}

/// <summary>
/// Target for the trigger's call: GenericTrigger calls the method named in callThis, and each call
/// adds one to entered.
/// </summary>
public class Relay : MonoBehaviour
{
    public int entered;

    void Entered(Collider c) { entered++; }
}
