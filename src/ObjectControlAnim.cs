/*
 * Drives a tk2d-animated object in one of two roles chosen by its tag. A "MagicCrystal" can be
 * picked up with G or the interact flag while the player overlaps its trigger and faces it. It
 * then follows the player each frame at a facing-based offset stored in GameManager, and a second
 * press drops it, locking it onto the first active unfinished spot for score. A "TrapFlame" waits
 * until ActivateTrapFlame moves it to GameManager's trap position, and its completion handler
 * moves it back. Shared state lives in GameManager: hasMagicCrystal, objectAround, cannotSetTrap
 * and the per-spot flags.
 */
using UnityEngine;
using System.Collections;

public class ObjectControlAnim : MonoBehaviour {

	/// <summary>
	/// Reassigned in Awake to the transform of the animator found on this object or a child, so an
	/// inspector value does not survive; this is the transform that is moved when the crystal is
	/// carried or placed.
	/// </summary>
	public Transform	theActualMagicCrystal;

	private tk2dSpriteAnimator	magicCrystalSprite;

	/// <summary>
	/// Points passed to UpdateScore each time this crystal is placed on an active spot.
	/// </summary>
	private int			scoreCrystal = 1500;

	public bool			isShown = true;

	private bool		hasThisMagicCrystal = false;
					
	/// <summary>
	/// Vertical lift added to a spot's Y on placement; for a spot at Y 4.0 the crystal ends at
	/// 4.18.
	/// </summary>
	private float		addHeight = 0.18f;

	/// <summary>
	/// True while the player is outside the facing zone; it makes objectAround switch on once when
	/// the player turns toward the crystal and off once when they turn away, instead of on every
	/// physics step.
	/// </summary>
	private bool		turnedAway = true;

	/// <summary>
	/// Once true the crystal is fixed on a spot and both trigger handlers return at once, so it
	/// cannot be picked up again.
	/// </summary>
	private bool		crystalOnSpot = false;

	/// <summary>
	/// Z given to a placed crystal; carried and dropped crystals keep their own Z.
	/// </summary>
	private float		finalPositionZ = -0.3f;

	/// <summary>
	/// Start point of a trap flame, read in Awake and restored by TrapFlameCompleteDelegate.
	/// </summary>
	private float		trapFlameStartX;
	private float		trapFlameStartY;

	public AudioClip		crystalPickUpSound;
	public AudioClip		crystalSpotSound;

	// Use this for initialization
	void Awake () {
		// GetComponentInChildren also searches this object itself; the animator's transform
		// becomes theActualMagicCrystal below.
		magicCrystalSprite = GetComponentInChildren<tk2dSpriteAnimator>();
		// Trap flames are not started here; their idle clip plays only when ActivateTrapFlame
		// runs. Other objects start idle with no completion callback.
		if (gameObject.tag != "TrapFlame") {
			magicCrystalSprite.Play("idleAnim");
			magicCrystalSprite.AnimationCompleted = null;
		}

		theActualMagicCrystal = magicCrystalSprite.gameObject.transform;

		// The saved start point is this object's own position, which the completion handler
		// restores.
		if (gameObject.tag == "TrapFlame") {
			trapFlameStartX = transform.position.x;
			trapFlameStartY = transform.position.y;
		}

	}
	
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// Nothing moves unless the game is in Playing mode.
		if (GameManager.Instance.gameMode == GameManager.GameMode.Paused ||
		    GameManager.Instance.gameMode != GameManager.GameMode.Playing) {
			return;
		}

		// Only the instance that was picked up follows the player; the offset set at pickup keeps
		// it 0.4 units ahead in the facing direction, and its own Z is kept.
		if (hasThisMagicCrystal) {
			theActualMagicCrystal.position = new Vector3(GameManager.Instance.playerCurrentPosition.x + GameManager.Instance.offsetPresentX, 
			                                             GameManager.Instance.playerCurrentPosition.y + GameManager.Instance.offsetPresentY, theActualMagicCrystal.position.z); 
		}
	}

	/// <summary>
	/// Moves this object, not just the sprite, to the trap position held by GameManager, keeping
	/// the sprite's Z, then restarts idle with a completion handler so the flame returns home when
	/// the clip finishes.
	/// </summary>
	public void ActivateTrapFlame () {
		transform.position = new Vector3 (GameManager.Instance.MagicTrapPosX, GameManager.Instance.MagicTrapPosY, theActualMagicCrystal.position.z);

		magicCrystalSprite.Play("idleAnim");
		magicCrystalSprite.AnimationCompleted = TrapFlameCompleteDelegate;
	}
	
	/// <summary>
	/// Called by tk2d when the clip started in ActivateTrapFlame completes; puts the object back at
	/// the position saved in Awake.
	/// </summary>
	private void TrapFlameCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		transform.position = new Vector3 (trapFlameStartX, trapFlameStartY, theActualMagicCrystal.position.z);
	}

	/// <summary>
	/// Ignored once the crystal sits on a spot. For wall-layer colliders, a Waterfall or DoorMagic
	/// tag first calls its own GameManager handler, and CrystalHitWall is then called in every wall
	/// case, tagged or not.
	/// </summary>
	private void OnTriggerWall (Collider triggered) {

		if (crystalOnSpot) {
			return;
		}

		if (triggered.gameObject.layer == (int)Flags.Level.Wall) {
			if (triggered.gameObject.tag == "Waterfall") {
				GameManager.Instance.CrystalHitWaterfall();
			} else if (triggered.gameObject.tag == "DoorMagic") {
				GameManager.Instance.CrystalHitElecField();
			}
			GameManager.Instance.CrystalHitWall();
		}

	}

	private IEnumerator Wait() {
		yield return new WaitForSeconds (0.25f);
	}

	/// <summary>
	/// Runs on each physics step while a collider overlaps this trigger, so every branch must
	/// tolerate repeats; the guards below skip all work outside Playing mode, while gotHitStart is
	/// set, or until rePositionedWall is true.
	/// </summary>
	private void OnTriggerStay (Collider triggered) {

		if (crystalOnSpot) {
			return;
		}

		if (GameManager.Instance.gameMode == GameManager.GameMode.Paused ||
		    GameManager.Instance.gameMode != GameManager.GameMode.Playing) {
			return;
		}

		if (GameManager.Instance.gotHitStart) {
			return;
		}
		
		if (!GameManager.Instance.rePositionedWall) {
			return;
		}

		// Only the player's collider counts, and only objects tagged MagicCrystal react; a
		// TrapFlame overlapping the player does nothing here.
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {

			if (gameObject.tag == "MagicCrystal") {

				// Pick-up branch: reachable only when no crystal is being carried.
				if (!GameManager.Instance.hasMagicCrystal) {

					// The player must face the crystal from the opposite side and be within 0.2 on
					// the other axis. Example: crystal at (3, 1), player facing left at (3.5, 1.1)
					// passes; at (3.5, 1.25) or (2.5, 1.1) it fails.
					if (((GameManager.Instance.facingLeft) && (GameManager.Instance.playerCurrentPosition.x > transform.position.x) 
					  	&& (GameManager.Instance.playerCurrentPosition.y < transform.position.y + 0.2f) 
					  	&& (GameManager.Instance.playerCurrentPosition.y > transform.position.y - 0.2f)) ||
					    ((GameManager.Instance.facingRight) && (GameManager.Instance.playerCurrentPosition.x < transform.position.x) 
					  	&& (GameManager.Instance.playerCurrentPosition.y < transform.position.y + 0.2f) 
					  	&& (GameManager.Instance.playerCurrentPosition.y > transform.position.y - 0.2f)) ||
					    ((GameManager.Instance.facingDown) && (GameManager.Instance.playerCurrentPosition.y > transform.position.y) 
					  	&& (GameManager.Instance.playerCurrentPosition.x < transform.position.x + 0.2f) 
					  	&& (GameManager.Instance.playerCurrentPosition.x > transform.position.x - 0.2f)) ||
					    ((GameManager.Instance.facingUp) && (GameManager.Instance.playerCurrentPosition.y < transform.position.y) 
					  	&& (GameManager.Instance.playerCurrentPosition.x < transform.position.x + 0.2f) 
					  	&& (GameManager.Instance.playerCurrentPosition.x > transform.position.x - 0.2f))) {

						// While facing a free crystal the trap cannot be set; the flag is cleared
						// when the player turns away or leaves.
						if (!GameManager.Instance.cannotSetTrap) {
							GameManager.Instance.cannotSetTrap = true;
						}

						if (turnedAway) {
							turnedAway = false;
							GameManager.Instance.objectAround = true;
						}

					  	// GetKeyDown is true only in the frame of the press, while interactButton
					  	// stays set until it is cleared below.
					  	if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {
							if (GameManager.Instance.gotHitStart) {
								return;
							}

							// Pick-up needs the player to stand still; a press made while moving
							// is ignored.
							if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || 
							    GameManager.Instance.movingLeft || GameManager.Instance.movingRight) {
								return;
							}
					  		Debug.Log ("MagicCrystalTake");
					  		MusicManager.Instance.StartFX(crystalPickUpSound);
					  		// Both flags are needed: the global one sends later calls into the
					  		// put-down branch, and the local one marks which crystal Update moves
					  		// with the player.
					  		GameManager.Instance.hasMagicCrystal = true;
					  		hasThisMagicCrystal = true;
							// Clearing the interact flag keeps the same press from dropping the
							// crystal on the next call, which now takes the put-down branch.
							GameManager.Instance.interactButton = false;

							// The player's position at pickup becomes GameManager's undo start
							// point.
							GameManager.Instance.startingPointForUndoX = GameManager.Instance.playerCurrentPosition.x;
							GameManager.Instance.startingPointForUndoY = GameManager.Instance.playerCurrentPosition.y;

					  		GameManager.Instance.TookSetMagicCrystal();

							
							// The offset is saved for Update and also applied now, so the crystal
							// moves at once: left gives (-0.4, 0), right (0.4, 0), down (0, -0.4),
							// and any other facing (0, 0.4). A player at (2, 5) facing down puts
							// the crystal at (2, 4.6).
							if (GameManager.Instance.facingLeft) {
								GameManager.Instance.offsetPresentX = -0.4f;
								GameManager.Instance.offsetPresentY = 0.0F;

								theActualMagicCrystal.position = new Vector3(GameManager.Instance.playerCurrentPosition.x + GameManager.Instance.offsetPresentX, 
								                                             GameManager.Instance.playerCurrentPosition.y + GameManager.Instance.offsetPresentY, theActualMagicCrystal.position.z);

							} else if (GameManager.Instance.facingRight) {

								GameManager.Instance.offsetPresentX = 0.4f;
								GameManager.Instance.offsetPresentY = 0.0F;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.playerCurrentPosition.x + GameManager.Instance.offsetPresentX, 
								                                             GameManager.Instance.playerCurrentPosition.y + GameManager.Instance.offsetPresentY, theActualMagicCrystal.position.z);

							} else if (GameManager.Instance.facingDown) {
								GameManager.Instance.offsetPresentX = 0.0F;
								GameManager.Instance.offsetPresentY = -0.4f;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.playerCurrentPosition.x + GameManager.Instance.offsetPresentX, 
								                                             GameManager.Instance.playerCurrentPosition.y + GameManager.Instance.offsetPresentY, theActualMagicCrystal.position.z);
							} else {
								GameManager.Instance.offsetPresentX = 0.0F;
								GameManager.Instance.offsetPresentY = 0.4f;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.playerCurrentPosition.x + GameManager.Instance.offsetPresentX, 
								                                             GameManager.Instance.playerCurrentPosition.y + GameManager.Instance.offsetPresentY, theActualMagicCrystal.position.z);

							}

					  	}

					} else {
						// Already turned away, so there is nothing to undo and the flags are left
						// as they are.
						if (turnedAway) {
							return;
						}

						turnedAway = true;
						GameManager.Instance.objectAround = false;
						if (GameManager.Instance.cannotSetTrap) {
							GameManager.Instance.cannotSetTrap = false;
						}
					}
				} else {

					// Put-down branch: only the crystal actually carried responds, and unlike
					// pick-up it makes no facing check.
					if (GameManager.Instance.hasMagicCrystal && hasThisMagicCrystal) {

						if (!GameManager.Instance.cannotSetTrap) {
							GameManager.Instance.cannotSetTrap = true;
						}

						if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {
							if (GameManager.Instance.gotHitStart) {
								return;
							}

							if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || 
							    GameManager.Instance.movingLeft || GameManager.Instance.movingRight) {
								return;
							}

							Debug.Log ("MagicCrystalPutDown");
							GameManager.Instance.hasMagicCrystal = false;
							hasThisMagicCrystal = false;
							GameManager.Instance.interactButton = false;

							// TookSetMagicCrystal runs on put-down as well as on pick-up.
							GameManager.Instance.TookSetMagicCrystal();

							// Both flags are cleared outright here, without the turnedAway
							// bookkeeping used elsewhere.
							GameManager.Instance.objectAround = false;
							GameManager.Instance.cannotSetTrap = false;

							// Spots are tried in order 1 to 15, and the first active, unfinished
							// one takes the crystal. Placing it clears that spot's active flag,
							// awards scoreCrystal, adds 1 to the crystal count, pins the crystal
							// at the spot raised by addHeight with Z finalPositionZ, and marks the
							// spot finished so no other crystal can use it. Example: spot 3 at (2,
							// 4) puts the crystal at (2, 4.18, -0.3).
							if (GameManager.Instance.magicCrystal1SpotActive && !GameManager.Instance.magicCrystal1SpotFinished) {
								GameManager.Instance.magicCrystal1SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								// From here on crystalOnSpot makes both trigger handlers return at
								// once.
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal1PosX, GameManager.Instance.magicCrystal1PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal1SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal2SpotActive && !GameManager.Instance.magicCrystal2SpotFinished) {
								GameManager.Instance.magicCrystal2SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal2PosX, GameManager.Instance.magicCrystal2PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal2SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal3SpotActive && !GameManager.Instance.magicCrystal3SpotFinished) {
								GameManager.Instance.magicCrystal3SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal3PosX, GameManager.Instance.magicCrystal3PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal3SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal4SpotActive && !GameManager.Instance.magicCrystal4SpotFinished) {
								GameManager.Instance.magicCrystal4SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal4PosX, GameManager.Instance.magicCrystal4PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal4SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal5SpotActive && !GameManager.Instance.magicCrystal5SpotFinished) {
								GameManager.Instance.magicCrystal5SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal5PosX, GameManager.Instance.magicCrystal5PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal5SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal6SpotActive && !GameManager.Instance.magicCrystal6SpotFinished) {
								GameManager.Instance.magicCrystal6SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal6PosX, GameManager.Instance.magicCrystal6PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal6SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal7SpotActive && !GameManager.Instance.magicCrystal7SpotFinished) {
								GameManager.Instance.magicCrystal7SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal7PosX, GameManager.Instance.magicCrystal7PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal7SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal8SpotActive && !GameManager.Instance.magicCrystal8SpotFinished) {
								GameManager.Instance.magicCrystal8SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal8PosX, GameManager.Instance.magicCrystal8PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal8SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal9SpotActive && !GameManager.Instance.magicCrystal9SpotFinished) {
								GameManager.Instance.magicCrystal9SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal9PosX, GameManager.Instance.magicCrystal9PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal9SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal10SpotActive && !GameManager.Instance.magicCrystal10SpotFinished) {
								GameManager.Instance.magicCrystal10SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal10PosX, GameManager.Instance.magicCrystal10PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal10SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal11SpotActive && !GameManager.Instance.magicCrystal11SpotFinished) {
								GameManager.Instance.magicCrystal11SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal11PosX, GameManager.Instance.magicCrystal11PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal11SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal12SpotActive && !GameManager.Instance.magicCrystal12SpotFinished) {
								GameManager.Instance.magicCrystal12SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal12PosX, GameManager.Instance.magicCrystal12PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal12SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal13SpotActive && !GameManager.Instance.magicCrystal13SpotFinished) {
								GameManager.Instance.magicCrystal13SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal13PosX, GameManager.Instance.magicCrystal13PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal13SpotFinished = true;
								
							} else if (GameManager.Instance.magicCrystal14SpotActive && !GameManager.Instance.magicCrystal14SpotFinished) {
								GameManager.Instance.magicCrystal14SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal14PosX, GameManager.Instance.magicCrystal14PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal14SpotFinished = true;

							} else if (GameManager.Instance.magicCrystal15SpotActive && !GameManager.Instance.magicCrystal15SpotFinished) {
								GameManager.Instance.magicCrystal15SpotActive = false;
								MusicManager.Instance.StartFX(crystalSpotSound);
								GameManager.Instance.UpdateScore(scoreCrystal);
								GameManager.Instance.UpdateMagicCrystal(1);
								crystalOnSpot = true;
								GameManager.Instance.putMagicCrystalOnSpot = true;
								theActualMagicCrystal.position = new Vector3(GameManager.Instance.magicCrystal15PosX, GameManager.Instance.magicCrystal15PosY + addHeight, finalPositionZ);
								GameManager.Instance.magicCrystal15SpotFinished = true;

							} else {

								// With no spot ready, the crystal is simply dropped where it is;
								// since hasThisMagicCrystal is now false, Update stops moving it.
								MusicManager.Instance.StartFX(crystalPickUpSound);

								theActualMagicCrystal.position = new Vector3(theActualMagicCrystal.position.x, 
								                                             theActualMagicCrystal.position.y, theActualMagicCrystal.position.z);
							}
						}
					}
				}

			}
		}
	}

	/// <summary>
	/// When the player leaves, the facing state resets for any object using this script, but the
	/// trap lock is released only for crystals.
	/// </summary>
	void OnTriggerExit (Collider triggered) {
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
			turnedAway = true;
			GameManager.Instance.objectAround = false;
			if (gameObject.tag == "MagicCrystal") {
				if (GameManager.Instance.cannotSetTrap) {
					GameManager.Instance.cannotSetTrap = false;
				}
			}
		}
	}

}
