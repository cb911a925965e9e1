/*
 * Moves a grid-based player sprite one 0.4-unit tile at a time and coordinates that movement with
 * the shared GameManager singleton, which holds the button flags and the facing, moving, hit and
 * teleport state. Update reads and clears one button flag per frame, snaps the position onto the
 * tile grid, and calls a MoveTo method, which either turns the player in place or starts an iTween
 * slide. Every move ends in NotMoving, reached through the tween's completion callback, the Wait
 * coroutine after a turn or wall bump, or the second teleport clip. NotMoving clears the moving
 * flags, and that is what lets Update accept the next move. Wall triggers, hits, teleports and
 * victory chain tk2d animation clips through the AnimationCompleted callback, which each animation
 * method sets or clears.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Animator on this same object, so spriteTransform below ends up as this object's own
    /// transform. The tweens, the iTween.Stop calls and the position snapping therefore all act on
    /// one transform.
    /// </summary>
    private tk2dSpriteAnimator playerSprite;
    /// <summary>
    /// Public, but Awake always overwrites whatever the inspector assigned.
    /// </summary>
    public Transform spriteTransform;
    /// <summary>
    /// Position at the start of the current move. NotMoving moves the player back here after a wall
    /// bump, so each MoveTo method records it before tweening.
    /// </summary>
    private float startPositionX;
    private float startPositionY;
    /// <summary>
    /// Set by MovedIntoWall and read by Wait, which picks the longer delay from it, and by
    /// NotMoving, which snaps the player back and resets it.
    /// </summary>
    private bool walkedIntoWall;
    private int loopNumberX;
    private int loopNumberY;
    float loopStartPositionX;
    float loopStartPositionY;
    /// <summary>
    /// Passed to iTween as its speed, so a 0.4-unit step at 0.8 takes about half a second.
    /// </summary>
    private float moveSpeed = 0.8f;
    /// <summary>
    /// These keep a walk clip from being restarted while a move is running. Only NotMoving clears
    /// them, so each walk clip starts at most once per move.
    /// </summary>
    private bool alreadyWalkingLeft;
    private bool alreadyWalkingRight;
    private bool alreadyWalkingUp;
    private bool alreadyWalkingDown;
    /// <summary>
    /// True while the player stands still. On a frame with no buttons, Update only calls NotMoving
    /// when this is false, so the idle clip is not restarted every frame.
    /// </summary>
    private bool idling = true;

    //****** AUDIO

    public AudioClip hitSound, waterfallSound, elecFieldSound, teleport1Sound, teleport2Sound;

    // ******CONSTANT NAMES FOR ANIMATION

    public string deathPart1Anim = "deathPart1Anim";
    public string deathPart2Anim = "deathPart2Anim";
    public string idleDownAnim = "idleDownAnim";
    public string idleLeftAnim = "idleLeftAnim";
    public string idleRightAnim = "idleRightAnim";
    public string idleUpAnim = "idleUpAnim";
    public string magicIdleDownAnim = "magicIdleDownAnim";
    public string magicIdleLeftAnim = "magicIdleLeftAnim";
    public string magicIdleRightAnim = "magicIdleRightAnim";
    public string magicIdleUpAnim = "magicIdleUpAnim";
    public string magicWalkDownAnim = "magicWalkDownAnim";
    public string magicWalkLeftAnim = "magicWalkLeftAnim";
    public string magicWalkRightAnim = "magicWalkRightAnim";
    public string magicWalkUpAnim = "magicWalkUpAnim";
    public string victoryAnim = "victoryAnim";
    public string victoryEndAnim = "victoryEndAnim";
    public string victoryEndPearlAnim = "victoryEndPearlAnim";
    public string walkDownAnim = "walkDownAnim";
    public string walkLeftAnim = "walkLeftAnim";
    public string walkRightAnim = "walkRightAnim";
    public string walkUpAnim = "walkUpAnim";
    public string teleportOneAnim = "teleportOneAnim";
    public string teleportTwoAnim = "teleportTwoAnim";

    /// <summary>
    /// Awake needs GameManager.Instance to exist already, because NotMoving writes its flags and
    /// picks the idle or victory clip from them. Z is forced to 0 so that every later position,
    /// which is also built with z 0, stays on the same plane.
    /// </summary>
    void Awake()
    {
        playerSprite = GetComponent<tk2dSpriteAnimator>();
        spriteTransform = playerSprite.gameObject.transform;
        spriteTransform.position = new Vector3(spriteTransform.position.x, spriteTransform.position.y, 0f);

        NotMoving();

    }

    void Start()
    {
    }

    /// <summary>
    /// Handles at most one move per frame, and only while nothing else is in progress. Each early
    /// return below comes before any button flag is cleared, so presses made meanwhile are acted on
    /// once the blocking state ends.
    /// </summary>
    void Update()
    {
        // MAKE SURE ONLY ONE MOVE MADE PER BUTTON

        if (GameManager.Instance.gameMode == GameManager.GameMode.Paused || GameManager.Instance.gameMode != GameManager.GameMode.Playing)
            return;
        // gotHitStart and gotHit block input during a hit. rePositionedWall is false from a wall
        // bump until NotMoving has put the player back.
        if (GameManager.Instance.gotHitStart)
            return;
        if (GameManager.Instance.gotHit)
            return;
        if (!GameManager.Instance.rePositionedWall)
            return;
        // ****** REMEMBER PLAYER CURRENT POSITION

        GameManager.Instance.playerCurrentPosition = transform.position;

        // ****** MOVE
        if (GameManager.Instance.movingUp == true || GameManager.Instance.movingDown == true || GameManager.Instance.movingLeft == true || GameManager.Instance.movingRight == true)
            return;
        // ****** CORRECTS 0.1 ERROR X


        if (spriteTransform.position.x >= -3.2f)
        {
            // Snaps x onto the 0.4-unit grid: each pair of tests picks a 0.4-wide band and sets x
            // to the grid value inside it. For example, x = 1.37 lies in [1.0, 1.4) and becomes
            // 1.2. The first band is wider, [-3.2, 0.6) to 0.4, and the last is [7, 10) to 7.2,
            // while values outside -3.2 to 10 are left alone. The bands run in increasing order,
            // and every snapped value stays below the next band's lower bound, so no value is
            // snapped twice.
            if (spriteTransform.position.x < 0.6f)
            {
                spriteTransform.position = new Vector3(0.4f, spriteTransform.position.y, 0f);
            }
        }


        if (spriteTransform.position.x >= 0.6f)
        {
            if (spriteTransform.position.x < 1f)
            {
                spriteTransform.position = new Vector3(0.8f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 1f)
        {
            if (spriteTransform.position.x < 1.4f)
            {
                spriteTransform.position = new Vector3(1.2f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 1.4f)
        {
            if (spriteTransform.position.x < 1.8f)
            {
                spriteTransform.position = new Vector3(1.6f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 1.8f)
        {
            if (spriteTransform.position.x < 2.2f)
            {
                spriteTransform.position = new Vector3(2f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 2.2f)
        {
            if (spriteTransform.position.x < 2.6f)
            {
                spriteTransform.position = new Vector3(2.4f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 2.6f)
        {
            if (spriteTransform.position.x < 3f)
            {
                spriteTransform.position = new Vector3(2.8f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 3f)
        {
            if (spriteTransform.position.x < 3.4f)
            {
                spriteTransform.position = new Vector3(3.2f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 3.4f)
        {
            if (spriteTransform.position.x < 3.8f)
            {
                spriteTransform.position = new Vector3(3.6f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 3.8f)
        {
            if (spriteTransform.position.x < 4.2f)
            {
                spriteTransform.position = new Vector3(4f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 4.2f)
        {
            if (spriteTransform.position.x < 4.6f)
            {
                spriteTransform.position = new Vector3(4.4f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 4.6f)
        {
            if (spriteTransform.position.x < 5f)
            {
                spriteTransform.position = new Vector3(4.8f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 5f)
        {
            if (spriteTransform.position.x < 5.4f)
            {
                spriteTransform.position = new Vector3(5.2f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 5.4f)
        {
            if (spriteTransform.position.x < 5.8f)
            {
                spriteTransform.position = new Vector3(5.6f, spriteTransform.position.y, 0f);
            }
        }

        if (spriteTransform.position.x >= 5.8f)
        {
            if (spriteTransform.position.x < 6.2f)
            {
                spriteTransform.position = new Vector3(6f, spriteTransform.position.y, 0f);
            }
        }


        if (spriteTransform.position.x >= 6.2f)
        {
            if (spriteTransform.position.x < 6.6f)
            {
                spriteTransform.position = new Vector3(6.4f, spriteTransform.position.y, 0f);
            }
        }


        if (spriteTransform.position.x >= 6.6f)
        {
            if (spriteTransform.position.x < 7f)
            {
                spriteTransform.position = new Vector3(6.8f, spriteTransform.position.y, 0f);
            }
        }


        if (spriteTransform.position.x >= 7f)
        {
            if (spriteTransform.position.x < 10f)
            {
                spriteTransform.position = new Vector3(7.2f, spriteTransform.position.y, 0f);
            }
        }



        // ****** CORRECTS 0.1 ERROR Y


        if (spriteTransform.position.y >= -3.2f)
        {
            // Y uses bands shifted down by 0.05 from the x ones. For example, y = 0.97 lies in
            // [0.95, 1.35) and becomes 1.2, whereas x = 0.97 would become 0.8. The first band is
            // [-3.2, 0.55) to 0.4 and the last is [4.95, 8) to 5.2.
            if (spriteTransform.position.y < 0.55f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 0.4f, 0f);
            }
        }

        if (spriteTransform.position.y >= 0.55f)
        {
            if (spriteTransform.position.y < 0.95f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 0.8f, 0f);
            }
        }

        if (spriteTransform.position.y >= 0.95f)
        {
            if (spriteTransform.position.y < 1.35f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 1.2f, 0f);
            }
        }

        if (spriteTransform.position.y >= 1.35f)
        {
            if (spriteTransform.position.y < 1.75f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 1.6f, 0f);
            }
        }

        if (spriteTransform.position.y >= 1.75f)
        {
            if (spriteTransform.position.y < 2.15f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 2f, 0f);
            }
        }

        if (spriteTransform.position.y >= 2.15f)
        {
            if (spriteTransform.position.y < 2.55f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 2.4f, 0f);
            }
        }

        if (spriteTransform.position.y >= 2.55f)
        {
            if (spriteTransform.position.y < 2.95f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 2.8f, 0f);
            }
        }

        if (spriteTransform.position.y >= 2.95f)
        {
            if (spriteTransform.position.y < 3.35f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 3.2f, 0f);
            }
        }

        if (spriteTransform.position.y >= 3.35f)
        {
            if (spriteTransform.position.y < 3.75f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 3.6f, 0f);
            }
        }

        if (spriteTransform.position.y >= 3.75f)
        {
            if (spriteTransform.position.y < 4.15f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 4f, 0f);
            }
        }

        if (spriteTransform.position.y >= 4.15f)
        {
            if (spriteTransform.position.y < 4.55f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 4.4f, 0f);
            }
        }

        if (spriteTransform.position.y >= 4.55f)
        {
            if (spriteTransform.position.y < 4.95f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 4.8f, 0f);
            }
        }


        if (spriteTransform.position.y >= 4.95f)
        {
            if (spriteTransform.position.y < 8f)
            {
                spriteTransform.position = new Vector3(spriteTransform.position.x, 5.2f, 0f);
            }
        }

        // ******  ACTUAL MOVE


        if (GameManager.Instance.leftButton == false && (GameManager.Instance.rightButton == false) && (GameManager.Instance.upButton == false) && (GameManager.Instance.downButton == false))
        {
            // On a frame without buttons, return to idle once after a move, not every frame.
            if (idling == false)
            {
                NotMoving();
            }
        }

        else if (GameManager.Instance.hasMagicCrystal == false && (GameManager.Instance.downButton == true || GameManager.Instance.upButton == true || GameManager.Instance.rightButton == true || GameManager.Instance.leftButton == true))
        {
            // Without the magic crystal, one pressed direction is taken per frame in the order up,
            // down, left, right. Its flag is cleared so that a single press makes a single move,
            // and the MoveTo method then either walks or just turns.
            if (GameManager.Instance.upButton == true)
            {
                GameManager.Instance.upButton = false;
                MoveToUp();
            }
            else if (GameManager.Instance.downButton == true)
            {
                GameManager.Instance.downButton = false;
                MoveToDown();
            }
            else if (GameManager.Instance.leftButton == true)
            {
                GameManager.Instance.leftButton = false;
                MoveToLeft();
            }
            else if (GameManager.Instance.rightButton == true)
            {
                GameManager.Instance.rightButton = false;
                MoveToRight();
            }
        }
        else if (GameManager.Instance.hasMagicCrystal == true && GameManager.Instance.upButton == true && GameManager.Instance.facingUp == true)
        {
            // With the crystal, a direction is only taken when the player already faces it, so
            // every move is a walk and never a turn. A press in any other direction matches none
            // of these branches, and its flag is not cleared here.
            GameManager.Instance.upButton = false;
            MoveToUp();
        }
        else if (GameManager.Instance.hasMagicCrystal == true && GameManager.Instance.downButton == true && GameManager.Instance.facingDown == true)
        {
            GameManager.Instance.downButton = false;
            MoveToDown();
        }
        else if (GameManager.Instance.hasMagicCrystal == true && GameManager.Instance.leftButton == true && GameManager.Instance.facingLeft == true)
        {
            GameManager.Instance.leftButton = false;
            MoveToLeft();
        }
        else if (GameManager.Instance.hasMagicCrystal == true && GameManager.Instance.rightButton == true && GameManager.Instance.facingRight == true)
        {
            GameManager.Instance.rightButton = false;
            MoveToRight();
        }

        // OTHER BUTTONS

        if (GameManager.Instance.pauseButton == true)
        {
            // Pause and undo are read after the move branch, and only on frames that got past the
            // early returns. They are therefore ignored while a move, hit or wall bounce is in
            // progress.
            GameManager.Instance.pauseButton = false;
            GameManager.Instance.PauseSession();
        }

        if (GameManager.Instance.undoButton == true)
        {
            GameManager.Instance.undoButton = false;
            UndoMove();
        }
    }

    /// <summary>
    /// Steps one tile left, or only turns left. The start position is saved first for NotMoving's
    /// wall snap-back, the turned flags are cleared, and movingLeft is set so Update takes no new
    /// move until NotMoving clears it. When already facing left, the player slides 0.4 units and
    /// ReachedDestination is called on this object when the tween ends. Otherwise only the facing
    /// and turnedLeft flags change, and Wait ends the turn after 0.15 s.
    /// </summary>
    void MoveToLeft()
    {
        startPositionX = spriteTransform.position.x;
        startPositionY = spriteTransform.position.y;

        GameManager.Instance.turnedLeft = false;
        GameManager.Instance.turnedRight = false;
        GameManager.Instance.turnedUp = false;
        GameManager.Instance.turnedDown = false;

        GameManager.Instance.movingLeft = true;

        idling = false;

        if (GameManager.Instance.facingLeft == true)
        {
            if (alreadyWalkingLeft == false)
            {
                alreadyWalkingLeft = true;
                AnimateWalkLeft();
            }


            // The target is computed from the snapped position, e.g. x 2.4 goes to 2.0. The tween
            // is cancelled by iTween.Stop on a wall trigger or a hit.
            iTween.MoveTo(spriteTransform.gameObject, iTween.Hash("position", new Vector3(spriteTransform.position.x - 0.4f, spriteTransform.position.y, spriteTransform.position.z), "speed", moveSpeed, "easetype", "linear", "oncomplete", "ReachedDestination", "oncompletetarget", gameObject));
            return;
        }
        else
        {
            GameManager.Instance.turnedLeft = true;
            GameManager.Instance.turnedRight = false;
            GameManager.Instance.turnedUp = false;
            GameManager.Instance.turnedDown = false;
            // Only facingLeft is left set, which AnimateIdle, called from NotMoving after the
            // wait, uses to show the left idle clip.
            GameManager.Instance.facingLeft = true; GameManager.Instance.facingRight = false; GameManager.Instance.facingUp = false; GameManager.Instance.facingDown = false;

            StartCoroutine(Wait());
            return;
        }

    }

    /// <summary>
    /// Mirrors MoveToLeft for the right: a +0.4 slide in x when already facing right, otherwise a
    /// turn to the right and a wait.
    /// </summary>
    void MoveToRight()
    {
        startPositionX = spriteTransform.position.x;
        startPositionY = spriteTransform.position.y;

        GameManager.Instance.turnedLeft = false;
        GameManager.Instance.turnedRight = false;
        GameManager.Instance.turnedUp = false;
        GameManager.Instance.turnedDown = false;

        GameManager.Instance.movingRight = true;
        idling = false;

        if (GameManager.Instance.facingRight == true)
        {
            if (alreadyWalkingRight == false)
            {
                alreadyWalkingRight = true;
                AnimateWalkRight();
            }


            iTween.MoveTo(spriteTransform.gameObject, iTween.Hash("position", new Vector3(spriteTransform.position.x + 0.4f, spriteTransform.position.y, spriteTransform.position.z), "speed", moveSpeed, "easetype", "linear", "oncomplete", "ReachedDestination", "oncompletetarget", gameObject));
            return;
        }
        else
        {
            GameManager.Instance.turnedLeft = false;
            GameManager.Instance.turnedRight = true;
            GameManager.Instance.turnedUp = false;
            GameManager.Instance.turnedDown = false;
            GameManager.Instance.facingLeft = false; GameManager.Instance.facingRight = true; GameManager.Instance.facingUp = false; GameManager.Instance.facingDown = false;
            StartCoroutine(Wait());
            return;
        }

    }

    /// <summary>
    /// Mirrors MoveToLeft upward: a +0.4 slide in y when already facing up, otherwise a turn upward
    /// and a wait.
    /// </summary>
    void MoveToUp()
    {
        startPositionX = spriteTransform.position.x;
        startPositionY = spriteTransform.position.y;

        GameManager.Instance.turnedLeft = false;
        GameManager.Instance.turnedRight = false;
        GameManager.Instance.turnedUp = false;
        GameManager.Instance.turnedDown = false;

        GameManager.Instance.movingUp = true;
        idling = false;

        if (GameManager.Instance.facingUp == true)
        {
            if (alreadyWalkingUp == false)
            {
                alreadyWalkingUp = true;
                AnimateWalkUp();
            }

            iTween.MoveTo(spriteTransform.gameObject, iTween.Hash("position", new Vector3(spriteTransform.position.x, spriteTransform.position.y + 0.4f, spriteTransform.position.z), "speed", moveSpeed, "easetype", "linear", "oncomplete", "ReachedDestination", "oncompletetarget", gameObject));

            return;
        }
        else
        {
            GameManager.Instance.turnedLeft = false;
            GameManager.Instance.turnedRight = false;
            GameManager.Instance.turnedUp = true;
            GameManager.Instance.turnedDown = false;
            GameManager.Instance.facingLeft = false; GameManager.Instance.facingRight = false; GameManager.Instance.facingUp = true; GameManager.Instance.facingDown = false;
            StartCoroutine(Wait());
            return;
        }

    }

    /// <summary>
    /// Mirrors MoveToLeft downward: a -0.4 slide in y when already facing down, otherwise a turn
    /// downward and a wait.
    /// </summary>
    void MoveToDown()
    {
        startPositionX = spriteTransform.position.x;
        startPositionY = spriteTransform.position.y;

        GameManager.Instance.turnedLeft = false;
        GameManager.Instance.turnedRight = false;
        GameManager.Instance.turnedUp = false;
        GameManager.Instance.turnedDown = false;

        GameManager.Instance.movingDown = true;
        idling = false;

        if (GameManager.Instance.facingDown == true)
        {
            if (alreadyWalkingDown == false)
            {
                alreadyWalkingDown = true;
                AnimateWalkDown();
            }

            iTween.MoveTo(spriteTransform.gameObject, iTween.Hash("position", new Vector3(spriteTransform.position.x, spriteTransform.position.y - 0.4f, spriteTransform.position.z), "speed", moveSpeed, "easetype", "linear", "oncomplete", "ReachedDestination", "oncompletetarget", gameObject));
            return;
        }
        else
        {
            GameManager.Instance.turnedLeft = false;
            GameManager.Instance.turnedRight = false;
            GameManager.Instance.turnedUp = false;
            GameManager.Instance.turnedDown = true;
            GameManager.Instance.facingLeft = false; GameManager.Instance.facingRight = false; GameManager.Instance.facingUp = false; GameManager.Instance.facingDown = true;
            StartCoroutine(Wait());
            return;
        }
    }

    /// <summary>
    /// iTween's completion target for all four slides. Ending the move here clears the moving flags
    /// so Update can take the next button.
    /// </summary>
    void ReachedDestination()
    {
        NotMoving();
    }

    /// <summary>
    /// Public entry for a wall stop from outside this class. It cancels the current slide and runs
    /// the same bump handling as a wall trigger.
    /// </summary>
    public void MagicCrystalWall()
    {
        iTween.Stop(gameObject);
        MovedIntoWall();
    }

    /// <summary>
    /// Handles a bump. The rePositionedWall check makes a second bump a no-op until NotMoving has
    /// run, so only one Wait and one snap-back happen per bump.
    /// </summary>
    void MovedIntoWall()
    {
        if (GameManager.Instance.rePositionedWall == false)
            return;

        walkedIntoWall = true;
        GameManager.Instance.rePositionedWall = false;

        // With putMagicCrystalOnSpot set, the saved start position is replaced by the current one.
        // NotMoving then leaves the player where the slide stopped instead of returning to the
        // tile the move began on.
        if (GameManager.Instance.putMagicCrystalOnSpot == true)
        {
            GameManager.Instance.putMagicCrystalOnSpot = false;
            startPositionX = spriteTransform.position.x;
            startPositionY = spriteTransform.position.y;

            StartCoroutine(Wait());
        }
        else
        {
            // Either way, Wait runs with walkedIntoWall true, so it waits 0.25 s before NotMoving
            // does the snap-back.
            StartCoroutine(Wait());
        }



    }

    /// <summary>
    /// Only colliders on the Wall layer matter. The slide is stopped at the moment of contact, and
    /// a sound plays for the Waterfall and DoorMagic tags. Every wall then goes through
    /// MovedIntoWall.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == (int)Flags.Level.Wall)
        {
            iTween.Stop(gameObject);
            if (c.gameObject.tag == "Waterfall" || c.gameObject.tag == "DoorMagic")
            {

                if (c.gameObject.tag == "Waterfall")
                {
                    PlayHitSoundWaterfall();
                }
                else if (c.gameObject.tag == "DoorMagic")
                {
                    PlayHitSoundElecField();
                }
            }

            MovedIntoWall();
        }
    }

    /// <summary>
    /// Sound for a bump into a Waterfall-tagged wall, played through MusicManager.StartFX. It is
    /// also callable from other objects.
    /// </summary>
    public void PlayHitSoundWaterfall()
    {
        MusicManager.Instance.StartFX(waterfallSound);
    }

    public void PlayHitSoundElecField()
    {
        MusicManager.Instance.StartFX(elecFieldSound);
    }

    /// <summary>
    /// Starts the walk-up clip, chosen by whether the crystal is held, and clears
    /// AnimationCompleted so that a callback left from a victory, teleport or death clip cannot
    /// fire later. With the crystal it also stores a one-tile offset, here (0, 0.4), in
    /// GameManager; without it, those offsets keep their old values.
    /// </summary>
    void AnimateWalkUp()
    {
        if (GameManager.Instance.hasMagicCrystal == false)
        {
            playerSprite.Play(walkUpAnim);
            playerSprite.AnimationCompleted = null;
        }
        else
        {
            playerSprite.Play(magicWalkUpAnim);
            playerSprite.AnimationCompleted = null;
            GameManager.Instance.offsetPresentX = 0f;
            GameManager.Instance.offsetPresentY = 0.4f;
        }
    }

    /// <summary>
    /// Same as AnimateWalkUp, with a crystal offset of (0, -0.4).
    /// </summary>
    void AnimateWalkDown()
    {
        if (GameManager.Instance.hasMagicCrystal == false)
        {
            playerSprite.Play(walkDownAnim);
            playerSprite.AnimationCompleted = null;
        }
        else
        {
            playerSprite.Play(magicWalkDownAnim);
            playerSprite.AnimationCompleted = null;
            GameManager.Instance.offsetPresentX = 0f;
            GameManager.Instance.offsetPresentY = -0.4f;
        }
    }

    /// <summary>
    /// Same as AnimateWalkUp, with a crystal offset of (-0.4, 0).
    /// </summary>
    void AnimateWalkLeft()
    {
        if (GameManager.Instance.hasMagicCrystal == false)
        {
            playerSprite.Play(walkLeftAnim);
            playerSprite.AnimationCompleted = null;
        }
        else
        {
            playerSprite.Play(magicWalkLeftAnim);
            playerSprite.AnimationCompleted = null;
            GameManager.Instance.offsetPresentX = -0.4f;
            GameManager.Instance.offsetPresentY = 0f;
        }
    }

    /// <summary>
    /// Same as AnimateWalkUp, with a crystal offset of (0.4, 0).
    /// </summary>
    void AnimateWalkRight()
    {
        if (GameManager.Instance.hasMagicCrystal == false)
        {
            playerSprite.Play(walkRightAnim);
            playerSprite.AnimationCompleted = null;
        }
        else
        {
            playerSprite.Play(magicWalkRightAnim);
            playerSprite.AnimationCompleted = null;
            GameManager.Instance.offsetPresentX = 0.4f;
            GameManager.Instance.offsetPresentY = 0f;
        }
    }

    /// <summary>
    /// Picks the idle clip from the facing flags in the order left, right, down, up, using the
    /// crystal variants when the crystal is held. If no facing flag is set, no clip is started, but
    /// the callback is still cleared.
    /// </summary>
    public void AnimateIdle()
    {
        if (GameManager.Instance.hasMagicCrystal == false)
        {
            if (GameManager.Instance.facingLeft == true)
            {
                playerSprite.Play(idleLeftAnim);
            }
            else if (GameManager.Instance.facingRight == true)
            {
                playerSprite.Play(idleRightAnim);
            }
            else if (GameManager.Instance.facingDown == true)
            {
                playerSprite.Play(idleDownAnim);
            }
            else if (GameManager.Instance.facingUp == true)
            {
                playerSprite.Play(idleUpAnim);
            }
            playerSprite.AnimationCompleted = null;
        }
        else
        {
            if (GameManager.Instance.facingLeft == true)
            {
                playerSprite.Play(magicIdleLeftAnim);
            }
            else if (GameManager.Instance.facingRight == true)
            {
                playerSprite.Play(magicIdleRightAnim);
            }
            else if (GameManager.Instance.facingDown == true)
            {
                playerSprite.Play(magicIdleDownAnim);
            }
            else if (GameManager.Instance.facingUp == true)
            {
                playerSprite.Play(magicIdleUpAnim);
            }
            playerSprite.AnimationCompleted = null;
        }

    }

    /// <summary>
    /// Plays the victory clip and hooks FinishedVictory, so the end clip and the level-finish call
    /// happen only after that clip completes.
    /// </summary>
    public void AnimateVictory()
    {
        playerSprite.Play(victoryAnim);
        playerSprite.AnimationCompleted = FinishedVictory;

    }

    void FinishedVictory(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        // Level 51 plays the pearl end clip and calls FinishCompletedLastLevel; every other level
        // plays the normal end clip and calls FinishCompletedLevel. The callback is cleared so the
        // end clip does not call back here again.
        if (GameManager.Instance.currentLevel != 51)
        {
            playerSprite.Play(victoryEndAnim);
            playerSprite.AnimationCompleted = null;
            GameManager.Instance.FinishCompletedLevel();
        }
        else
        {
            playerSprite.Play(victoryEndPearlAnim);
            playerSprite.AnimationCompleted = null;
            GameManager.Instance.FinishCompletedLastLevel();
        }
    }

    /// <summary>
    /// Ends any move, turn, bump or teleport, and is the only place in this class that clears the
    /// moving and alreadyWalking flags. After a bump it puts the player back at the saved start
    /// position and sets rePositionedWall, which lets Update and MovedIntoWall run again. The clip
    /// it then plays is the idle one, or the victory one once levelCompleted is set.
    /// </summary>
    public void NotMoving()
    {
        if (walkedIntoWall == true)
        {
            walkedIntoWall = false;
            // For example, a slide from x 2.4 toward 2.0 that hits a wall at 2.1 returns to 2.4.
            spriteTransform.position = new Vector3(startPositionX, startPositionY, 0f);
            GameManager.Instance.rePositionedWall = true;
        }

        idling = true;

        GameManager.Instance.movingLeft = false;
        GameManager.Instance.movingRight = false;
        GameManager.Instance.movingDown = false;
        GameManager.Instance.movingUp = false;

        alreadyWalkingLeft = false;
        alreadyWalkingRight = false;
        alreadyWalkingUp = false;
        alreadyWalkingDown = false;

        // A finished teleport clears both teleport flags and gotHit as well, so Update is no
        // longer blocked.
        if (GameManager.Instance.teleport1 == true || GameManager.Instance.teleport2 == true)
        {
            GameManager.Instance.teleport1 = false; GameManager.Instance.teleport2 = false;
            GameManager.Instance.gotHit = false;
        }


        if (GameManager.Instance.levelCompleted == false)
        {
            AnimateIdle();

        }
        else
        {
            AnimateVictory();
        }
    }

    /// <summary>
    /// Starts the two-part teleport by playing teleport1Sound and the first clip.
    /// TeleportPart1Finished moves the player when that clip completes.
    /// </summary>
    public void TeleportNow()
    {
        MusicManager.Instance.StartFX(teleport1Sound);
        playerSprite.Play(teleportOneAnim);
        playerSprite.AnimationCompleted = TeleportPart1Finished;
    }

    void TeleportPart1Finished(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        MusicManager.Instance.StartFX(teleport2Sound);

        // The destination depends on which pad flag is set and on crystalNotOnTeleport. When it is
        // true the player lands on the other pad, so teleport1 goes to teleport2's position; when
        // it is false, the player lands on the same pad's position. If neither flag is set, the
        // position is unchanged, but the second clip still plays.
        if (GameManager.Instance.teleport1 == true)
        {
            if (GameManager.Instance.crystalNotOnTeleport == true)
            {
                spriteTransform.position = new Vector3(GameManager.Instance.teleport2PosX, GameManager.Instance.teleport2PosY, 0f);
            }
            else
            {
                spriteTransform.position = new Vector3(GameManager.Instance.teleport1PosX, GameManager.Instance.teleport1PosY, 0f);
            }
        }
        else if (GameManager.Instance.teleport2 == true)
        {
            if (GameManager.Instance.crystalNotOnTeleport == true)
            {
                spriteTransform.position = new Vector3(GameManager.Instance.teleport1PosX, GameManager.Instance.teleport1PosY, 0f);
            }
            else
            {
                spriteTransform.position = new Vector3(GameManager.Instance.teleport2PosX, GameManager.Instance.teleport2PosY, 0f);
            }
        }

        playerSprite.Play(teleportTwoAnim);
        // TeleportPart2Finished calls NotMoving, which clears the teleport flags and restores the
        // idle clip.
        playerSprite.AnimationCompleted = TeleportPart2Finished;

    }

    void TeleportPart2Finished(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        NotMoving();
    }



    /// <summary>
    /// A turn waits 0.15 s and a wall bounce waits 0.25 s before NotMoving puts the player back on
    /// her tile; after a hit, Hit has already done that and her death clip keeps playing.
    /// </summary>
    IEnumerator Wait()
    {
        // StartCoroutine runs this coroutine up to its first yield at once, so walkedIntoWall is
        // read at the moment of the call. MovedIntoWall sets it just before, which is what selects
        // the longer delay.
        if (walkedIntoWall == false)
        {
            yield return new WaitForSeconds(0.15f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }

        if (GameManager.Instance.gotHit == false)
            NotMoving();
    }

    /// <summary>
    /// Starts the death sequence; the gotHit check makes further hits no-ops while gotHit stays
    /// set.
    /// </summary>
    public void Hit()
    {
        if (GameManager.Instance.gotHit == true)
            return;

        iTween.Stop(gameObject);

        PauseMenu.canPause = false;
        // NotMoving runs before gotHit is set: it snaps back from a bump and clears the moving
        // flags. NotMoving can also clear gotHit when a teleport flag is set, so setting gotHit
        // afterwards keeps it true. The idle clip that NotMoving starts is replaced at once by the
        // death clip.
        NotMoving();
        GameManager.Instance.gotHit = true;

        MusicManager.Instance.StopLevelMusic();
        MusicManager.Instance.StartFX(hitSound);
        playerSprite.Play(deathPart1Anim);
        playerSprite.AnimationCompleted = StoppedHurting;



    }

    /// <summary>
    /// Second death clip, with no callback. The level reload is timed by the coroutine rather than
    /// by the clip.
    /// </summary>
    void StoppedHurting(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        playerSprite.Play(deathPart2Anim);
        playerSprite.AnimationCompleted = null;

        StartCoroutine(FinishDeathAnim());
    }

    /// <summary>
    /// Waits 2.5 s, during which gotHit keeps Update blocked, then asks GameManager to reload the
    /// level.
    /// </summary>
    IEnumerator FinishDeathAnim()
    {
        yield return new WaitForSeconds(2.5f);

        GameManager.Instance.ReLoadLevel();
    }

    /// <summary>
    /// Places the player at the undo point stored in GameManager. Only the position changes:
    /// facing, flags and clip stay as they are, and nothing here updates the undo point.
    /// </summary>
    public void UndoMove()
    {
        spriteTransform.position = new Vector3(GameManager.Instance.startingPointForUndoX, GameManager.Instance.startingPointForUndoY, 0f);
    }





}
