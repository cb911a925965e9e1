/*
 * Drives one interactive level object (a pit, door, bridge, locked chest, spike trap or magic
 * crystal spot) by swapping a closed child for an open child. The object's tag alone decides which
 * of these it is. Awake and Start first rewrite generic tags into numbered variants, using the z
 * coordinate or, for pits, the level number and an x/y window. The trigger callbacks then read and
 * write flags on GameManager.Instance that every instance shares. Opening an object may use up a
 * key or hammer, adds a level-specific score and shows a reward text that a coroutine clears 1.5
 * seconds later.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Every branch is chosen by comparing base.gameObject.tag with string literals, so renaming a tag
/// in the scene, or in the retagging steps of Awake and Start, turns off the matching behaviour.
/// State that belongs to one object stays in the private latches here; state that objects share
/// lives on GameManager.Instance.
/// </summary>
public class ObjectControl2 : MonoBehaviour
{
    /// <summary>
    /// Child shown while the object is still unopened. Every opening path hides it with
    /// SetActiveRecursively(!isShown) and shows the open child with isShown.
    /// </summary>
    public GameObject closed;

    /// <summary>
    /// Child shown once the object has been opened, or once a crystal spot is finished. Awake hides
    /// it at load when isShown is true.
    /// </summary>
    public GameObject open;

    /// <summary>
    /// One-way latch, set by a successful opening or by the spike trap. While it is true
    /// OnTriggerStay returns at once, and nothing in this class sets it back to false. A failed
    /// attempt for lack of a key or hammer leaves it false, so the player can try again.
    /// </summary>
    private bool objectOpen;

    /// <summary>
    /// Latch for Update. It is set in the frame when a numbered crystal spot first meets its
    /// finished condition, and from then on Update returns immediately. The swap for a spot
    /// therefore happens at most once.
    /// </summary>
    private bool setSpotCollider;

    /// <summary>
    /// Public, so the Inspector can change it. When true, the closed child starts visible and the
    /// open child hidden. Every swap uses isShown and its negation, so setting it false reverses
    /// the roles of the two children in Awake and in every opening.
    /// </summary>
    public bool isShown;

    /// <summary>
    /// True while this object does not hold GameManager.objectAround. The facing test flips it, so
    /// objectAround is set or cleared only when the player's facing changes, not on every physics
    /// step.
    /// </summary>
    private bool turnedAway;

    /// <summary>
    /// Played through MusicManager on a successful opening. Doors use StartFXSecond for it; every
    /// other type uses StartFX.
    /// </summary>
    public AudioClip openSound;

    /// <summary>
    /// Played when a bridge is used with no hammer or a chest with no key; the object stays closed.
    /// </summary>
    public AudioClip lockedSound;

    /// <summary>
    /// Point value per coin. Reward formulas multiply it by a coin count that differs by level, and
    /// the reward text shows that product, not the count.
    /// </summary>
    private int scoreCoin;

    /// <summary>
    /// Point value per amber. The reward text shows the amber count, not these points.
    /// </summary>
    private int scoreAmber;

    /// <summary>
    /// Point value per bracelet. Bracelets appear only in some pit and chest rewards on higher
    /// levels.
    /// </summary>
    private int scoreBracelet;

    /// <summary>
    /// Euler rotation of 180 degrees about Y. Start applies it to some locked chests to mirror
    /// them.
    /// </summary>
    private Vector3 leftFlip;

    /// <summary>
    /// Starting values are set here. Unity applies serialized Inspector values after construction,
    /// so the public isShown can still be overridden per object in the scene. The private scores
    /// stay 50, 300 and 2000.
    /// </summary>
    public ObjectControl2()
    {
        this.scoreCoin = 50;
        this.scoreAmber = 300;
        this.scoreBracelet = 2000;
        this.leftFlip = new Vector3(0f, 180f, 0f);
        this.isShown = true;
        this.turnedAway = true;
    }

    /// <summary>
    /// For objects loaded with the scene, Awake runs before any Start. So by the time any Start or
    /// Update runs, crystal spots already carry numbered tags and their positions are stored on
    /// GameManager.
    /// </summary>
    private void Awake()
    {
        // Sets the initial visual state: with the default isShown true, the open child is hidden
        // and the closed child shown.
        this.open.SetActiveRecursively(!this.isShown);
        this.closed.SetActiveRecursively(this.isShown);
        base.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
        // A plain MagicCrystalSpot tag becomes one of fifteen numbered tags, chosen by the exact z
        // coordinate. Spot 1 is 0.0053 and each following spot is 0.0001 higher, up to spot 15 at
        // 0.0067. A spot whose z matches none of these keeps the generic tag and matches none of
        // the numbered-spot branches later.
        if (base.gameObject.tag == "MagicCrystalSpot")
        {
            // Float equality: the z value in the scene must equal the float literal exactly. Here
            // the spot's x and y are copied into GameManager's slots for spot 1 before the tag is
            // changed.
            if (base.transform.position.z == 0.0053f)
            {
                GameManager.Instance.magicCrystal1PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal1PosY = base.transform.position.y;
                // Unity raises an error when code assigns a tag that is not in the project's tag
                // list, so every MagicCrystalSpotN tag used here must be defined.
                base.gameObject.tag = "MagicCrystalSpot1";
            }
            else if (base.transform.position.z == 0.0054f)
            {
                GameManager.Instance.magicCrystal2PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal2PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot2";
            }
            else if (base.transform.position.z == 0.0055f)
            {
                GameManager.Instance.magicCrystal3PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal3PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot3";
            }
            else if (base.transform.position.z == 0.0056f)
            {
                GameManager.Instance.magicCrystal4PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal4PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot4";
            }
            else if (base.transform.position.z == 0.0057f)
            {
                GameManager.Instance.magicCrystal5PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal5PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot5";
            }
            else if (base.transform.position.z == 0.0058f)
            {
                GameManager.Instance.magicCrystal6PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal6PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot6";
            }
            else if (base.transform.position.z == 0.0059f)
            {
                GameManager.Instance.magicCrystal7PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal7PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot7";
            }
            else if (base.transform.position.z == 0.006f)
            {
                // z written as 0.006 is the step after 0.0059, so this spot is number 8. The
                // pattern is the same as above: position into the magicCrystal8 slots, tag
                // MagicCrystalSpot8.
                GameManager.Instance.magicCrystal8PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal8PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot8";
            }
            else if (base.transform.position.z == 0.0061f)
            {
                GameManager.Instance.magicCrystal9PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal9PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot9";
            }
            else if (base.transform.position.z == 0.0062f)
            {
                GameManager.Instance.magicCrystal10PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal10PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot10";
            }
            else if (base.transform.position.z == 0.0063f)
            {
                GameManager.Instance.magicCrystal11PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal11PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot11";
            }
            else if (base.transform.position.z == 0.0064f)
            {
                GameManager.Instance.magicCrystal12PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal12PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot12";
            }
            else if (base.transform.position.z == 0.0065f)
            {
                GameManager.Instance.magicCrystal13PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal13PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot13";
            }
            else if (base.transform.position.z == 0.0066f)
            {
                GameManager.Instance.magicCrystal14PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal14PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot14";
            }
            else if (base.transform.position.z == 0.0067f)
            {
                // Last slot. Any additional spot would need its own z literal, its own GameManager
                // fields and matching branches in Update, OnTriggerStay and OnTriggerExit.
                GameManager.Instance.magicCrystal15PosX = base.transform.position.x;
                GameManager.Instance.magicCrystal15PosY = base.transform.position.y;
                base.gameObject.tag = "MagicCrystalSpot15";
            }
        }
    }

    /// <summary>
    /// Runs after Awake. It retags pits and locked chests into variants that OnTriggerStay rewards
    /// from separate tables, then clears all fifteen crystal spot Active flags.
    /// </summary>
    private void Start()
    {
        // A pit becomes Pit2 only when the level matches and its x and y fall inside a 0.2-unit
        // square around one fixed point for that level. Example: on level 51 a pit at (6.0, 4.8)
        // lies within x 5.9 to 6.1 and y 4.7 to 4.9 and becomes Pit2. Any other pit on that level
        // stays Pit.
        if (base.gameObject.tag == "Pit")
        {
            if (GameManager.Instance.currentLevel == 51 && base.transform.position.x >= 5.9f && base.transform.position.x <= 6.1f && base.transform.position.y >= 4.7f && base.transform.position.y <= 4.9f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 49 && base.transform.position.x >= 7.1f && base.transform.position.x <= 7.3f && base.transform.position.y >= 0.3f && base.transform.position.y <= 0.5f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 39 && base.transform.position.x >= 7.1f && base.transform.position.x <= 7.3f && base.transform.position.y >= 1.1f && base.transform.position.y <= 1.3f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 38)
            {
                // Level 38 is the only level with two special pits: one near (1.6, 3.6) becomes
                // Pit2, and one near (4.0, 1.2) becomes Pit3. Other pits on level 38 keep the
                // plain Pit tag.
                if (base.transform.position.x >= 1.5f && base.transform.position.x <= 1.7f && base.transform.position.y >= 3.5f && base.transform.position.y <= 3.7f)
                {
                    base.gameObject.tag = "Pit2";
                }
                else if (base.transform.position.x >= 3.9f && base.transform.position.x <= 4.1f && base.transform.position.y >= 1.1f && base.transform.position.y <= 1.3f)
                {
                    base.gameObject.tag = "Pit3";
                }
            }
            else if (GameManager.Instance.currentLevel == 36 && base.transform.position.x >= 6.3f && base.transform.position.x <= 6.5f && base.transform.position.y >= 0.3f && base.transform.position.y <= 0.5f)
            {
                // Each branch tests one distinct level number, so at most one branch can match and
                // the order of the chain does not change the result.
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 34 && base.transform.position.x >= 1.5f && base.transform.position.x <= 1.7f && base.transform.position.y >= 2.7f && base.transform.position.y <= 2.9f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 31 && base.transform.position.x >= 4.7f && base.transform.position.x <= 4.9f && base.transform.position.y >= 3.9f && base.transform.position.y <= 4.1f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 29 && base.transform.position.x >= 5.5f && base.transform.position.x <= 5.7f && base.transform.position.y >= 3.1f && base.transform.position.y <= 3.3f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 20 && base.transform.position.x >= 4.7f && base.transform.position.x <= 4.9f && base.transform.position.y >= 2.3f && base.transform.position.y <= 2.5f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 14 && base.transform.position.x >= 5.1f && base.transform.position.x <= 5.3f && base.transform.position.y >= 2.7f && base.transform.position.y <= 2.9f)
            {
                base.gameObject.tag = "Pit2";
            }
            else if (GameManager.Instance.currentLevel == 10 && base.transform.position.x >= 3.1f && base.transform.position.x <= 3.3f && base.transform.position.y >= 2.3f && base.transform.position.y <= 2.5f)
            {
                // The levels that can produce Pit2 (51, 49, 39, 38, 36, 34, 31, 29, 20, 14, 10)
                // are exactly the levels listed in the Pit2 reward table of OnTriggerStay.
                base.gameObject.tag = "Pit2";
            }
        }
        else if (base.gameObject.tag == "ChestLocked")
        {
            // On level 22 every ChestLocked is mirrored before the z test, so the flip applies
            // whichever variant the chest becomes.
            if (GameManager.Instance.currentLevel == 22)
            {
                base.transform.eulerAngles = this.leftFlip;
            }
            // The z value picks the chest variant: 0.0053 gives ChestLocked2, 0.0054 gives
            // ChestLocked3, 0.0055 gives ChestLocked4, and any other z keeps ChestLocked. These
            // are the same literals used for crystal spots 1 to 3, but the tag tested first keeps
            // the two uses apart.
            if (base.transform.position.z == 0.0053f)
            {
                base.gameObject.tag = "ChestLocked2";
                // A ChestLocked2 chest is mirrored only on levels 43, 45, 46, 48, 50 and 51. On
                // level 22 it was already flipped above, and this assignment sets the same
                // rotation again.
                if (GameManager.Instance.currentLevel == 43 || GameManager.Instance.currentLevel == 45 || GameManager.Instance.currentLevel == 46 || GameManager.Instance.currentLevel == 48 || GameManager.Instance.currentLevel == 50 || GameManager.Instance.currentLevel == 51)
                {
                    base.transform.eulerAngles = this.leftFlip;
                }
            }
            else if (base.transform.position.z == 0.0054f)
            {
                // ChestLocked3 has reward entries only for levels 51 and 50.
                base.gameObject.tag = "ChestLocked3";
            }
            else if (base.transform.position.z == 0.0055f)
            {
                // ChestLocked4 uses one fixed reward on every level.
                base.gameObject.tag = "ChestLocked4";
            }
        }
        // Every instance of this component runs these fifteen clears in its own Start, whatever
        // its tag, so no spot begins the level marked active. OnTriggerStay sets a spot's flag
        // again while a crystal overlaps that spot.
        GameManager.Instance.magicCrystal1SpotActive = false;
        GameManager.Instance.magicCrystal2SpotActive = false;
        GameManager.Instance.magicCrystal3SpotActive = false;
        GameManager.Instance.magicCrystal4SpotActive = false;
        GameManager.Instance.magicCrystal5SpotActive = false;
        GameManager.Instance.magicCrystal6SpotActive = false;
        GameManager.Instance.magicCrystal7SpotActive = false;
        GameManager.Instance.magicCrystal8SpotActive = false;
        GameManager.Instance.magicCrystal9SpotActive = false;
        GameManager.Instance.magicCrystal10SpotActive = false;
        GameManager.Instance.magicCrystal11SpotActive = false;
        GameManager.Instance.magicCrystal12SpotActive = false;
        GameManager.Instance.magicCrystal13SpotActive = false;
        GameManager.Instance.magicCrystal14SpotActive = false;
        GameManager.Instance.magicCrystal15SpotActive = false;
    }

    /// <summary>
    /// Polls every frame until the spot opens. A spot is shown open when its Finished flag is true
    /// and its Active flag is false. Example: with magicCrystal3SpotFinished true and
    /// magicCrystal3SpotActive false, spot 3 swaps to its open child. Objects whose tag is not a
    /// numbered spot go through all fifteen comparisons every frame and change nothing.
    /// </summary>
    private void Update()
    {
        // After the one swap, this return makes Update do nothing for the rest of the object's
        // life.
        if (this.setSpotCollider)
        {
            return;
        }
        if (base.gameObject.tag == "MagicCrystalSpot1" && GameManager.Instance.magicCrystal1SpotFinished && !GameManager.Instance.magicCrystal1SpotActive)
        {
            // Latch first, then swap the children. The same three steps repeat for each spot
            // number below, with only the flag names changing.
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot2" && GameManager.Instance.magicCrystal2SpotFinished && !GameManager.Instance.magicCrystal2SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot3" && GameManager.Instance.magicCrystal3SpotFinished && !GameManager.Instance.magicCrystal3SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot4" && GameManager.Instance.magicCrystal4SpotFinished && !GameManager.Instance.magicCrystal4SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot5" && GameManager.Instance.magicCrystal5SpotFinished && !GameManager.Instance.magicCrystal5SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot6" && GameManager.Instance.magicCrystal6SpotFinished && !GameManager.Instance.magicCrystal6SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot7" && GameManager.Instance.magicCrystal7SpotFinished && !GameManager.Instance.magicCrystal7SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot8" && GameManager.Instance.magicCrystal8SpotFinished && !GameManager.Instance.magicCrystal8SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot9" && GameManager.Instance.magicCrystal9SpotFinished && !GameManager.Instance.magicCrystal9SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot10" && GameManager.Instance.magicCrystal10SpotFinished && !GameManager.Instance.magicCrystal10SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot11" && GameManager.Instance.magicCrystal11SpotFinished && !GameManager.Instance.magicCrystal11SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot12" && GameManager.Instance.magicCrystal12SpotFinished && !GameManager.Instance.magicCrystal12SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot13" && GameManager.Instance.magicCrystal13SpotFinished && !GameManager.Instance.magicCrystal13SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot14" && GameManager.Instance.magicCrystal14SpotFinished && !GameManager.Instance.magicCrystal14SpotActive)
        {
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
        else if (base.gameObject.tag == "MagicCrystalSpot15" && GameManager.Instance.magicCrystal15SpotFinished && !GameManager.Instance.magicCrystal15SpotActive)
        {
            // A spot whose crystal is still inside keeps its Active flag true, so Update keeps
            // waiting until OnTriggerExit clears it.
            this.setSpotCollider = true;
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
        }
    }

    /// <summary>
    /// A spike trap fires when the object on the Player layer tagged Player first enters it.
    /// objectOpen blocks a second hit and also makes OnTriggerStay return early for this trap from
    /// then on.
    /// </summary>
    private void OnTriggerEnter(Collider triggered)
    {
        if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player" && base.gameObject.tag == "SpikesTrap" && !this.objectOpen)
        {
            Debug.Log("SpikesTrap");
            this.objectOpen = true;
            // gotHitStart is raised before EnemyHit is called. While it is true, OnTriggerStay of
            // every instance returns before any interaction.
            GameManager.Instance.gotHitStart = true;
            // The trap shows its open child when it fires; its collider stays enabled.
            this.closed.SetActiveRecursively(!this.isShown);
            this.open.SetActiveRecursively(this.isShown);
            GameManager.Instance.EnemyHit();
        }
    }

    /// <summary>
    /// Runs on every physics step while a collider stays in this trigger, so all interaction is
    /// polled here. It first marks numbered crystal spots, then, after the movement and state
    /// guards, handles the player using pits, doors, bridges and chests. The early returns come in
    /// order: object already opened, game not Playing, player being hit.
    /// </summary>
    private void OnTriggerStay(Collider triggered)
    {
        if (this.objectOpen)
        {
            return;
        }
        // Interaction proceeds only while gameMode is exactly Playing; any other mode returns
        // here.
        if (GameManager.Instance.gameMode == GameManager.GameMode.Paused || GameManager.Instance.gameMode != GameManager.GameMode.Playing)
        {
            return;
        }
        if (GameManager.Instance.gotHitStart)
        {
            return;
        }
        // A crystal on the Player layer marks the spot it overlaps as Active. This runs before the
        // movement guards, so the flag is set even while GameManager's moving flags are true. It
        // stays true until OnTriggerExit clears it, and Update opens a spot only while it is
        // false.
        if (triggered.gameObject.tag == "MagicCrystal" && triggered.gameObject.layer == (int)Flags.Level.Player)
        {
            if (base.gameObject.tag == "MagicCrystalSpot1")
            {
                if (!GameManager.Instance.magicCrystal1SpotActive)
                {
                    // Only spot 1 writes a debug message. The other fourteen branches only set
                    // their flag.
                    Debug.Log("MagicCrystalSpot1");
                    GameManager.Instance.magicCrystal1SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot2")
            {
                if (!GameManager.Instance.magicCrystal2SpotActive)
                {
                    GameManager.Instance.magicCrystal2SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot3")
            {
                if (!GameManager.Instance.magicCrystal3SpotActive)
                {
                    GameManager.Instance.magicCrystal3SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot4")
            {
                if (!GameManager.Instance.magicCrystal4SpotActive)
                {
                    GameManager.Instance.magicCrystal4SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot5")
            {
                if (!GameManager.Instance.magicCrystal5SpotActive)
                {
                    GameManager.Instance.magicCrystal5SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot6")
            {
                if (!GameManager.Instance.magicCrystal6SpotActive)
                {
                    GameManager.Instance.magicCrystal6SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot7")
            {
                if (!GameManager.Instance.magicCrystal7SpotActive)
                {
                    GameManager.Instance.magicCrystal7SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot8")
            {
                if (!GameManager.Instance.magicCrystal8SpotActive)
                {
                    GameManager.Instance.magicCrystal8SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot9")
            {
                if (!GameManager.Instance.magicCrystal9SpotActive)
                {
                    GameManager.Instance.magicCrystal9SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot10")
            {
                if (!GameManager.Instance.magicCrystal10SpotActive)
                {
                    GameManager.Instance.magicCrystal10SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot11")
            {
                if (!GameManager.Instance.magicCrystal11SpotActive)
                {
                    GameManager.Instance.magicCrystal11SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot12")
            {
                if (!GameManager.Instance.magicCrystal12SpotActive)
                {
                    GameManager.Instance.magicCrystal12SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot13")
            {
                if (!GameManager.Instance.magicCrystal13SpotActive)
                {
                    GameManager.Instance.magicCrystal13SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot14")
            {
                if (!GameManager.Instance.magicCrystal14SpotActive)
                {
                    GameManager.Instance.magicCrystal14SpotActive = true;
                }
            }
            else if (base.gameObject.tag == "MagicCrystalSpot15")
            {
                if (!GameManager.Instance.magicCrystal15SpotActive)
                {
                    GameManager.Instance.magicCrystal15SpotActive = true;
                }
            }
        }
        // No player interaction while any of the four moving flags is set, while the player holds
        // a crystal, or until rePositionedWall is true. These returns also skip the objectAround
        // and cannotSetTrap bookkeeping below.
        if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || GameManager.Instance.movingLeft || GameManager.Instance.movingRight)
        {
            return;
        }
        if (GameManager.Instance.hasMagicCrystal)
        {
            return;
        }
        if (!GameManager.Instance.rePositionedWall)
        {
            return;
        }
        // Only the object on the Player layer tagged Player can use objects. A crystal on that
        // layer stops after the spot marking above.
        if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player")
        {
            // Numbered crystal spots take no player interaction. Every other tag goes either to
            // the pit branch or to the facing-checked branch, and tags with no case there (such as
            // a generic MagicCrystalSpot) still take part in the objectAround and cannotSetTrap
            // bookkeeping when faced.
            if (!(base.gameObject.tag == "MagicCrystalSpot1") && !(base.gameObject.tag == "MagicCrystalSpot2") && !(base.gameObject.tag == "MagicCrystalSpot3") && !(base.gameObject.tag == "MagicCrystalSpot4") && !(base.gameObject.tag == "MagicCrystalSpot5") && !(base.gameObject.tag == "MagicCrystalSpot6") && !(base.gameObject.tag == "MagicCrystalSpot7") && !(base.gameObject.tag == "MagicCrystalSpot8") && !(base.gameObject.tag == "MagicCrystalSpot9") && !(base.gameObject.tag == "MagicCrystalSpot10") && !(base.gameObject.tag == "MagicCrystalSpot11") && !(base.gameObject.tag == "MagicCrystalSpot12") && !(base.gameObject.tag == "MagicCrystalSpot13") && !(base.gameObject.tag == "MagicCrystalSpot14") && !(base.gameObject.tag == "MagicCrystalSpot15"))
            {
                // Pits need no facing check: standing anywhere inside the trigger is enough.
                if (base.gameObject.tag == "Pit" || base.gameObject.tag == "Pit2" || base.gameObject.tag == "Pit3")
                {
                    if (!GameManager.Instance.cannotSetTrap)
                    {
                        // cannotSetTrap is raised while the player stands in a pit trigger. It is
                        // released after a successful opening, or when the player leaves the
                        // trigger without holding a crystal.
                        GameManager.Instance.cannotSetTrap = true;
                    }
                    // If some object has claimed objectAround (the player is facing it), the pit
                    // cannot be opened until that claim is released.
                    if (GameManager.Instance.objectAround)
                    {
                        return;
                    }
                    // The tag picks the reward table. Pit, Pit2 and Pit3 share identical opening
                    // steps and differ only in their level-to-reward lists.
                    if (base.gameObject.tag == "Pit")
                    {
                        // Opened by pressing G or by GameManager's interactButton flag. The flag
                        // is cleared only on a successful opening, so it is not consumed by an
                        // object that fails.
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            Debug.Log("Pit");
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            // Opening order: set the latch, consume the button, play the sound,
                            // call UpdateObjects, swap the children, then disable this collider so
                            // the player no longer triggers the pit.
                            this.objectOpen = true;
                            GameManager.Instance.interactButton = false;
                            MusicManager.Instance.StartFX(this.openSound);
                            GameManager.Instance.UpdateObjects();
                            this.closed.SetActiveRecursively(!this.isShown);
                            this.open.SetActiveRecursively(this.isShown);
                            base.collider.enabled = false;
                            // Reward = scoreCoin × coins + scoreAmber × ambers (+ scoreBracelet ×
                            // bracelets), with counts fixed per level. Example, level 51: 50×10 +
                            // 300×3 = 1400 points, shown as "+500 coins" then "and 3 ambers". A
                            // level not listed adds no score and shows no text, but the pit still
                            // opens.
                            if (GameManager.Instance.currentLevel == 51)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 10 + this.scoreAmber * 3);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 10 + " coins\nand 3 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 50)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 9 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 9 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 49)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 48)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 10 + this.scoreAmber * 3);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 10 + " coins\nand 3 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 47)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 4 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 4 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 45)
                            {
                                // Level 45: 50×9 + 300 = 750 points. Here scoreAmber is added
                                // once, without a multiplier, matching the text "and 1 amber".
                                GameManager.Instance.UpdateScore(this.scoreCoin * 9 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 9 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 41)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 12 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 12 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 39)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 5 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 5 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 38)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 36)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 4 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 4 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 35)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 34)
                            {
                                // Level 34: 50 + 300 = 350 points. The text shows the bare
                                // scoreCoin value, so it reads "+50 coins".
                                GameManager.Instance.UpdateScore(this.scoreCoin + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 33)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 2 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 2 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 31)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 30)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 6 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 6 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 29)
                            {
                                // Coins only: level 29 adds 50×8 = 400 points and shows "+400
                                // coins" with no amber line.
                                GameManager.Instance.UpdateScore(this.scoreCoin * 8);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 8 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 26)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 25)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 5);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 5 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 23)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 20)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 5);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 5 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 17)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 14)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 5);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 5 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 12)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 2 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 2 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 10)
                            {
                                // Level 10, like level 7, adds the smallest pit reward, 50 points.
                                GameManager.Instance.UpdateScore(this.scoreCoin);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 9)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 2 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 7)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin + " coins");
                            }
                            // The clear timer starts whether or not a reward text was shown.
                            // Unlike the door, bridge and chest paths, this path leaves
                            // objectAround alone, since the pit path never claims it.
                            base.StartCoroutine(this.DeleteObjectsText());
                            GameManager.Instance.cannotSetTrap = false;
                        }
                    }
                    else if (base.gameObject.tag == "Pit2")
                    {
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            Debug.Log("Pit");
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            this.objectOpen = true;
                            GameManager.Instance.interactButton = false;
                            MusicManager.Instance.StartFX(this.openSound);
                            GameManager.Instance.UpdateObjects();
                            this.closed.SetActiveRecursively(!this.isShown);
                            this.open.SetActiveRecursively(this.isShown);
                            base.collider.enabled = false;
                            // Pit2 rewards. Level 51 is the only pit reward with a bracelet: 50×6
                            // + 300 + 2000 = 2600 points, shown as "+300 coins," then "1 amber,"
                            // then "and 1 bracelet".
                            if (GameManager.Instance.currentLevel == 51)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 6 + this.scoreAmber + this.scoreBracelet);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 6 + " coins,\n1 amber,\nand 1 bracelet");
                            }
                            else if (GameManager.Instance.currentLevel == 49)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 13 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 13 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 39)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 9 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 9 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 38)
                            {
                                // Level 38 Pit2 is coins only: 50×12 = 600 points.
                                GameManager.Instance.UpdateScore(this.scoreCoin * 12);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 12 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 36)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 3 + this.scoreAmber * 2);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 3 + " coins\nand 2 ambers");
                            }
                            else if (GameManager.Instance.currentLevel == 34)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 4 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 4 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 31)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 8);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 8 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 29)
                            {
                                // Level 29 Pit2: 50×7 + 300 = 650 points. The plain Pit on the
                                // same level gives 400.
                                GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 20)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 6 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 6 + " coins\nand 1 amber");
                            }
                            else if (GameManager.Instance.currentLevel == 14)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 3);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 3 + " coins");
                            }
                            else if (GameManager.Instance.currentLevel == 10)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 4);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 4 + " coins");
                            }
                            base.StartCoroutine(this.DeleteObjectsText());
                            // Same release as the plain pit: cannotSetTrap goes back to false and
                            // objectAround is left as it was.
                            GameManager.Instance.cannotSetTrap = false;
                        }
                    }
                    else if (base.gameObject.tag == "Pit3")
                    {
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            Debug.Log("Pit");
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            this.objectOpen = true;
                            GameManager.Instance.interactButton = false;
                            MusicManager.Instance.StartFX(this.openSound);
                            GameManager.Instance.UpdateObjects();
                            this.closed.SetActiveRecursively(!this.isShown);
                            this.open.SetActiveRecursively(this.isShown);
                            base.collider.enabled = false;
                            // Pit3 exists only on level 38 (see Start): 50×8 + 300 = 700 points.
                            if (GameManager.Instance.currentLevel == 38)
                            {
                                GameManager.Instance.UpdateScore(this.scoreCoin * 8 + this.scoreAmber);
                                GameManager.Instance.ShowObjects("+" + this.scoreCoin * 8 + " coins\nand 1 amber");
                            }
                            base.StartCoroutine(this.DeleteObjectsText());
                            GameManager.Instance.cannotSetTrap = false;
                        }
                    }
                }
                else if (!((GameManager.Instance.facingLeft && (GameManager.Instance.playerCurrentPosition.x > base.transform.position.x) && GameManager.Instance.playerCurrentPosition.y < base.transform.position.y + 0.2f && GameManager.Instance.playerCurrentPosition.y > base.transform.position.y - 0.2f) ||
                 (GameManager.Instance.facingRight && (GameManager.Instance.playerCurrentPosition.x < base.transform.position.x) && GameManager.Instance.playerCurrentPosition.y < base.transform.position.y + 0.2f && GameManager.Instance.playerCurrentPosition.y > base.transform.position.y - 0.2f) ||
                 (GameManager.Instance.facingDown && (GameManager.Instance.playerCurrentPosition.y > base.transform.position.y) && GameManager.Instance.playerCurrentPosition.x < base.transform.position.x + 0.2f && GameManager.Instance.playerCurrentPosition.x > base.transform.position.x - 0.2f) ||
                 (GameManager.Instance.facingUp && GameManager.Instance.playerCurrentPosition.y < base.transform.position.y && GameManager.Instance.playerCurrentPosition.x < base.transform.position.x + 0.2f && GameManager.Instance.playerCurrentPosition.x > base.transform.position.x - 0.2f)))
                {
                    // Reached when the facing test failed. The player counts as facing this object
                    // when facing left and to its right, facing right and to its left, facing down
                    // and above it, or facing up and below it, each within 0.2 units on the other
                    // axis. Example: object at (3, 2), player at (3.5, 2.1) facing left passes;
                    // the same player facing up fails.
                    if (!this.turnedAway)
                    {
                        // Only on the change from facing to not facing: release objectAround and
                        // cannotSetTrap, so pits and other objects can be used again.
                        this.turnedAway = true;
                        GameManager.Instance.objectAround = false;
                        if (GameManager.Instance.cannotSetTrap)
                        {
                            GameManager.Instance.cannotSetTrap = false;
                        }
                    }
                }
                else
                {
                    // The player faces this object. cannotSetTrap is held on every step, and
                    // objectAround is claimed once, when turnedAway flips.
                    if (!GameManager.Instance.cannotSetTrap)
                    {
                        GameManager.Instance.cannotSetTrap = true;
                    }
                    if (this.turnedAway)
                    {
                        this.turnedAway = false;
                        GameManager.Instance.objectAround = true;
                    }
                    // Doors need no item and give no score. The sound goes through StartFXSecond
                    // rather than StartFX.
                    if (base.gameObject.tag == "Door")
                    {
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            // The same opening order as pits, minus UpdateObjects and any reward.
                            this.objectOpen = true;
                            GameManager.Instance.interactButton = false;
                            MusicManager.Instance.StartFXSecond(this.openSound);
                            this.closed.SetActiveRecursively(!this.isShown);
                            this.open.SetActiveRecursively(this.isShown);
                            base.collider.enabled = false;
                            // Released here because this object claimed both flags in the facing
                            // branch, and its collider is now disabled.
                            GameManager.Instance.objectAround = false;
                            GameManager.Instance.cannotSetTrap = false;
                        }
                    }
                    else if (base.gameObject.tag == "Bridge")
                    {
                        // A bridge costs one hammer. With hasHammer above zero, one is spent
                        // through UpdateHammer(-1) and UpdateBridges is called. With none, only
                        // lockedSound plays and the bridge stays closed for a later try.
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            if (GameManager.Instance.hasHammer > 0)
                            {
                                this.objectOpen = true;
                                GameManager.Instance.interactButton = false;
                                MusicManager.Instance.StartFX(this.openSound);
                                // The hammer is spent before the visual swap, inside the same
                                // step, so one press uses at most one hammer: objectOpen blocks
                                // any later step.
                                GameManager.Instance.UpdateHammer(-1);
                                GameManager.Instance.UpdateBridges();
                                this.closed.SetActiveRecursively(!this.isShown);
                                this.open.SetActiveRecursively(this.isShown);
                                base.collider.enabled = false;
                                GameManager.Instance.objectAround = false;
                                GameManager.Instance.cannotSetTrap = false;
                            }
                            else
                            {
                                // objectOpen and interactButton are left unchanged here, so a
                                // later press can succeed once a hammer is obtained.
                                MusicManager.Instance.StartFX(this.lockedSound);
                            }
                        }
                    }
                    else if (base.gameObject.tag == "ChestLocked")
                    {
                        // All four locked chest tags follow one pattern. With hasKeyChest above
                        // zero, one key is spent through UpdateKeyChest(-1) and the chest opens
                        // with a reward for the level. Without a key, lockedSound plays and
                        // nothing else changes.
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            if (GameManager.Instance.hasKeyChest > 0)
                            {
                                this.objectOpen = true;
                                GameManager.Instance.interactButton = false;
                                MusicManager.Instance.StartFX(this.openSound);
                                // The key is spent and UpdateObjects is called before the reward
                                // lookup, so a chest on a level with no entry below still uses a
                                // key and opens.
                                GameManager.Instance.UpdateKeyChest(-1);
                                GameManager.Instance.UpdateObjects();
                                this.closed.SetActiveRecursively(!this.isShown);
                                this.open.SetActiveRecursively(this.isShown);
                                base.collider.enabled = false;
                                GameManager.Instance.objectAround = false;
                                GameManager.Instance.cannotSetTrap = false;
                                // ChestLocked reward table. Example, level 51: 50×5 + 300×4 +
                                // 2000×2 = 250 + 1200 + 4000 = 5450 points, with the text listing
                                // 250 coins, 4 ambers and 2 bracelets.
                                if (GameManager.Instance.currentLevel == 51)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 5 + this.scoreAmber * 4 + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 5 + " coins,\n4 ambers,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 50)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 6 + this.scoreAmber * 4 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 6 + " coins,\n4 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 49)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 16 + this.scoreAmber * 3 + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 16 + " coins,\n3 ambers,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 48)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 20 + this.scoreAmber * 2 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 20 + " coins,\n2 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 47)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 19 + this.scoreAmber * 3 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 19 + " coins,\n3 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 46)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 6 + this.scoreAmber * 5 + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 6 + " coins,\n5 ambers,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 45)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 5 + this.scoreAmber * 4 + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 5 + " coins,\n4 ambers,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 44)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 9 + this.scoreAmber + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 9 + " coins,\n1 amber,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 43)
                                {
                                    // Level 43 has no bracelet: 50×7 + 300×2 = 350 + 600 = 950
                                    // points.
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 2 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 42)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 14 + this.scoreAmber * 3 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 14 + " coins,\n3 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 41)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 18 + this.scoreAmber * 5);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 18 + " coins\nand 5 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 40)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 17 + this.scoreAmber * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 17 + " coins\nand 2 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 39)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 19 + this.scoreAmber * 2 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 19 + " coins,\n2 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 37)
                                {
                                    // Level 37: 50×21 + 300×4 = 1050 + 1200 = 2250 points, shown
                                    // as "+1050 coins" then "and 4 ambers".
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 21 + this.scoreAmber * 4);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 21 + " coins\nand 4 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 36)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 9 + this.scoreAmber + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 9 + " coins,\n1 amber,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 35)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 12 + this.scoreAmber * 3);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 12 + " coins\nand 3 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 32)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 19 + this.scoreAmber * 5);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 19 + " coins\nand 5 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 30)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 17 + this.scoreAmber * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 17 + " coins\nand 2 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 27)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 11 + this.scoreAmber * 4);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 11 + " coins\nand 4 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 25)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 6 + this.scoreAmber * 2 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 6 + " coins,\n2 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 22)
                                {
                                    // Level 22, where every locked chest is mirrored in Start:
                                    // 50×2 + 300×3 = 1000 points.
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 2 + this.scoreAmber * 3);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 2 + " coins\nand 3 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 21)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 11 + this.scoreAmber * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 11 + " coins\nand 2 ambers");
                                }
                                else if (GameManager.Instance.currentLevel == 17)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 15 + this.scoreAmber);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 15 + " coins\nand 1 amber");
                                }
                                else if (GameManager.Instance.currentLevel == 15)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber * 3);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins\nand 3 ambers");
                                }
                                // Inside the key branch, so the text is cleared only after an
                                // actual opening.
                                base.StartCoroutine(this.DeleteObjectsText());
                            }
                            else
                            {
                                // Plays on each press without a key. The chest stays closed and
                                // objectAround stays claimed while the player keeps facing it.
                                MusicManager.Instance.StartFX(this.lockedSound);
                            }
                        }
                    }
                    else if (base.gameObject.tag == "ChestLocked2")
                    {
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            if (GameManager.Instance.hasKeyChest > 0)
                            {
                                this.objectOpen = true;
                                GameManager.Instance.interactButton = false;
                                MusicManager.Instance.StartFX(this.openSound);
                                GameManager.Instance.UpdateKeyChest(-1);
                                GameManager.Instance.UpdateObjects();
                                this.closed.SetActiveRecursively(!this.isShown);
                                this.open.SetActiveRecursively(this.isShown);
                                base.collider.enabled = false;
                                GameManager.Instance.objectAround = false;
                                GameManager.Instance.cannotSetTrap = false;
                                // ChestLocked2 rewards, for chests with z 0.0053. Level 51: 50×13
                                // + 300×4 + 2000×3 = 650 + 1200 + 6000 = 7850 points.
                                if (GameManager.Instance.currentLevel == 51)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 13 + this.scoreAmber * 4 + this.scoreBracelet * 3);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 13 + " coins,\n4 ambers,\nand 3 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 50)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 19 + this.scoreAmber * 3 + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 19 + " coins,\n3 ambers,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 49)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 7 + this.scoreAmber * 3 + this.scoreBracelet * 3);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 7 + " coins,\n3 ambers,\nand 3 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 48)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 15 + this.scoreAmber + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 15 + " coins,\n1 amber,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 46)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 14 + this.scoreAmber * 3 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 14 + " coins,\n3 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 45)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 9 + this.scoreAmber + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 9 + " coins,\n1 amber,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 44)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 11 + this.scoreAmber + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 11 + " coins,\n1 amber,\nand 2 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 43)
                                {
                                    // Level 43: the bare scoreCoin plus four ambers and one
                                    // bracelet, 50 + 1200 + 2000 = 3250 points.
                                    GameManager.Instance.UpdateScore(this.scoreCoin + this.scoreAmber * 4 + this.scoreBracelet);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin + " coins,\n4 ambers,\nand 1 bracelet");
                                }
                                else if (GameManager.Instance.currentLevel == 40)
                                {
                                    // Level 40 is the only ChestLocked2 entry without a bracelet:
                                    // 150 + 1200 = 1350 points.
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 3 + this.scoreAmber * 4);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 3 + " coins\nand 4 ambers");
                                }
                                base.StartCoroutine(this.DeleteObjectsText());
                            }
                            else
                            {
                                MusicManager.Instance.StartFX(this.lockedSound);
                            }
                        }
                    }
                    else if (base.gameObject.tag == "ChestLocked3")
                    {
                        if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton)
                        {
                            if (GameManager.Instance.gotHitStart)
                            {
                                return;
                            }
                            if (GameManager.Instance.hasKeyChest > 0)
                            {
                                this.objectOpen = true;
                                GameManager.Instance.interactButton = false;
                                MusicManager.Instance.StartFX(this.openSound);
                                GameManager.Instance.UpdateKeyChest(-1);
                                GameManager.Instance.UpdateObjects();
                                this.closed.SetActiveRecursively(!this.isShown);
                                this.open.SetActiveRecursively(this.isShown);
                                base.collider.enabled = false;
                                GameManager.Instance.objectAround = false;
                                GameManager.Instance.cannotSetTrap = false;
                                // ChestLocked3 has rewards only on levels 51 and 50. Level 51:
                                // 50×20 + 300×5 + 2000×3 = 1000 + 1500 + 6000 = 8500 points.
                                if (GameManager.Instance.currentLevel == 51)
                                {
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 20 + this.scoreAmber * 5 + this.scoreBracelet * 3);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 20 + " coins,\n5 ambers,\nand 3 bracelets");
                                }
                                else if (GameManager.Instance.currentLevel == 50)
                                {
                                    // Level 50: 650 + 1200 + 4000 = 5850 points.
                                    GameManager.Instance.UpdateScore(this.scoreCoin * 13 + this.scoreAmber * 4 + this.scoreBracelet * 2);
                                    GameManager.Instance.ShowObjects("+" + this.scoreCoin * 13 + " coins,\n4 ambers,\nand 2 bracelets");
                                }
                                base.StartCoroutine(this.DeleteObjectsText());
                            }
                            else
                            {
                                MusicManager.Instance.StartFX(this.lockedSound);
                            }
                        }
                    }
                    else if (base.gameObject.tag == "ChestLocked4" && (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton))
                    {
                        // ChestLocked4 puts the key press into its tag test and uses one reward on
                        // every level. The steps after that are the same as for the other chests.
                        if (GameManager.Instance.gotHitStart)
                        {
                            return;
                        }
                        if (GameManager.Instance.hasKeyChest > 0)
                        {
                            this.objectOpen = true;
                            GameManager.Instance.interactButton = false;
                            MusicManager.Instance.StartFX(this.openSound);
                            GameManager.Instance.UpdateKeyChest(-1);
                            GameManager.Instance.UpdateObjects();
                            this.closed.SetActiveRecursively(!this.isShown);
                            this.open.SetActiveRecursively(this.isShown);
                            base.collider.enabled = false;
                            GameManager.Instance.objectAround = false;
                            GameManager.Instance.cannotSetTrap = false;
                            // Fixed reward: 50×25 + 300×4 + 2000×3 = 1250 + 1200 + 6000 = 8450
                            // points, with the text showing 1250 coins.
                            GameManager.Instance.UpdateScore(this.scoreCoin * 25 + this.scoreAmber * 4 + this.scoreBracelet * 3);
                            GameManager.Instance.ShowObjects("+" + this.scoreCoin * 25 + " coins,\n4 ambers,\nand 3 bracelets");
                            base.StartCoroutine(this.DeleteObjectsText());
                        }
                        else
                        {
                            // As with the other chests, a missing key leaves objectOpen false, so
                            // the chest can be opened later.
                            MusicManager.Instance.StartFX(this.lockedSound);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Undoes what OnTriggerStay set for whatever leaves this trigger: the player's claims on the
    /// shared flags, or a crystal's Active mark on a numbered spot.
    /// </summary>
    private void OnTriggerExit(Collider triggered)
    {
        if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player")
        {
            // Resetting turnedAway lets the next facing test claim objectAround again.
            // objectAround is a shared flag, so leaving this trigger clears it even if another
            // object set it.
            this.turnedAway = true;
            GameManager.Instance.objectAround = false;
            // cannotSetTrap stays raised while the player holds a crystal. Otherwise it is
            // released on exit.
            if (GameManager.Instance.cannotSetTrap && !GameManager.Instance.hasMagicCrystal)
            {
                GameManager.Instance.cannotSetTrap = false;
            }
        }
        // A crystal leaving a numbered spot clears that spot's Active flag. Once the spot's
        // Finished flag is also set, Update can then swap the spot open.
        if (triggered.gameObject.tag == "MagicCrystal" && triggered.gameObject.layer == (int)Flags.Level.Player)
        {
            if (base.gameObject.tag == "MagicCrystalSpot1")
            {
                Debug.Log("MagicCrystalSpot1Exit");
                // Only spot 1 logs its exit, matching the entry log in OnTriggerStay.
                GameManager.Instance.magicCrystal1SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot2")
            {
                GameManager.Instance.magicCrystal2SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot3")
            {
                GameManager.Instance.magicCrystal3SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot4")
            {
                GameManager.Instance.magicCrystal4SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot5")
            {
                GameManager.Instance.magicCrystal5SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot6")
            {
                GameManager.Instance.magicCrystal6SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot7")
            {
                GameManager.Instance.magicCrystal7SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot8")
            {
                GameManager.Instance.magicCrystal8SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot9")
            {
                GameManager.Instance.magicCrystal9SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot10")
            {
                GameManager.Instance.magicCrystal10SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot11")
            {
                GameManager.Instance.magicCrystal11SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot12")
            {
                GameManager.Instance.magicCrystal12SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot13")
            {
                GameManager.Instance.magicCrystal13SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot14")
            {
                GameManager.Instance.magicCrystal14SpotActive = false;
            }
            else if (base.gameObject.tag == "MagicCrystalSpot15")
            {
                GameManager.Instance.magicCrystal15SpotActive = false;
            }
        }
    }

    /// <summary>
    /// Coroutine started after each opening. It waits 1.5 seconds of scaled game time, then calls
    /// ShowObjects with string.Empty to blank the reward text.
    /// </summary>
    private IEnumerator DeleteObjectsText()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager.Instance.ShowObjects(string.Empty);
    }
}
