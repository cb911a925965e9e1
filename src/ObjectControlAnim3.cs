/*
 * Runs three kinds of scene object chosen by tag, each with a tk2d animator. A "DoorMagic" door
 * opens when the player faces it from above or below and presses G or interact while holding at
 * least one magic scroll, which is spent. A "Fountain" is activated once for points and sets
 * GameManager.fountainActivated. "FrogWater1" and "FrogWater2" ignore the player and, once that
 * flag is set, switch to their front or side idle clip in Update.
 */
using UnityEngine;

public class ObjectControlAnim3 : MonoBehaviour {

	public Transform	theActualObject;
	
	private tk2dSpriteAnimator	objectSprite;

	public GameObject		closed;
	public GameObject		open;
	
	private bool		objectOpen = false;
	
	/// <summary>
	/// Points awarded when the fountain is activated.
	/// </summary>
	private int			scoreFountain = 1750;
	
	public bool			isShown = true;
	
	/// <summary>
	/// Starts true and makes objectAround switch once per turn toward or away from the door or
	/// fountain, not on every physics step.
	/// </summary>
	private bool		turnedAway = true;

	public AudioClip		fountainSound;
	public AudioClip		magicDoorSound;
	public AudioClip		lockedSound;

	// Use this for initialization
	void Awake () {
		objectSprite = GetComponentInChildren<tk2dSpriteAnimator>();
		
		// The fountain and frogs start empty; every other tag needs both open and closed assigned,
		// and with isShown true only closed is active at start.
		if (gameObject.tag == "Fountain" || gameObject.tag == "FrogWater1" || gameObject.tag == "FrogWater2") {
			objectSprite.Play("emptyAnim");
			objectSprite.AnimationCompleted = null;
		} else {
			open.SetActiveRecursively (!isShown);
			closed.SetActiveRecursively (isShown);
			
			objectSprite.Play("idleAnim");
			objectSprite.AnimationCompleted = null;
		}

		theActualObject = objectSprite.gameObject.transform;
		theActualObject.position = new Vector3 (theActualObject.position.x, theActualObject.position.y, theActualObject.position.z);
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Frogs poll the global flag each frame; objectOpen makes the switch happen only once.
		if (GameManager.Instance.fountainActivated && !objectOpen) {
			if (gameObject.tag == "FrogWater1" || gameObject.tag == "FrogWater2") {
				objectOpen = true;
				if (gameObject.tag == "FrogWater1") {
					objectSprite.Play("idleFrontAnim");
					objectSprite.AnimationCompleted = null;
				} else {
					objectSprite.Play("idleSideAnim");
					objectSprite.AnimationCompleted = null;
				}
			}
		}
		
	}
	
	private void OnTriggerStay (Collider triggered) {
		// Frogs never react to the player.
		if (gameObject.tag == "FrogWater1" || gameObject.tag == "FrogWater2") {
			return;
		}
		
		if (objectOpen) {
			return;
		}
		
		if (GameManager.Instance.gameMode == GameManager.GameMode.Paused ||
		    GameManager.Instance.gameMode != GameManager.GameMode.Playing) {
			return;
		}
		
		if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || 
		    GameManager.Instance.movingLeft || GameManager.Instance.movingRight) {
			return;
		}

		if (GameManager.Instance.gotHitStart) {
			return;
		}
		
		if (!GameManager.Instance.rePositionedWall) {
			return;
		}
		
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
			
			if (gameObject.tag == "DoorMagic") {
				
				// Doors can be used only from above or below: the player must be within 0.2 on X
				// and facing the door. Example: door at (4, 2), player at (4.1, 2.5) facing down
				// passes.
				if (((GameManager.Instance.facingDown) && (GameManager.Instance.playerCurrentPosition.y > transform.position.y) 
				     && (GameManager.Instance.playerCurrentPosition.x < transform.position.x + 0.2f) 
				     && (GameManager.Instance.playerCurrentPosition.x > transform.position.x - 0.2f)) ||
				    ((GameManager.Instance.facingUp) && (GameManager.Instance.playerCurrentPosition.y < transform.position.y) 
				     && (GameManager.Instance.playerCurrentPosition.x < transform.position.x + 0.2f) 
				     && (GameManager.Instance.playerCurrentPosition.x > transform.position.x - 0.2f))) {
					
					if (!GameManager.Instance.cannotSetTrap) {
						GameManager.Instance.cannotSetTrap = true;
					}

					if (turnedAway) {
						turnedAway = false;
						GameManager.Instance.objectAround = true;
					}
					
					if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {
						if (GameManager.Instance.gotHitStart) {
							return;
						}

						// Each opening spends one scroll via UpdateMagicScroll(-1); with none,
						// only the locked sound plays and objectOpen stays false, so the door can
						// be tried again.
						if (GameManager.Instance.hasMagicScroll > 0) {
							objectOpen = true;
							GameManager.Instance.interactButton = false;

							MusicManager.Instance.StartFX(magicDoorSound);	

							GameManager.Instance.UpdateMagicScroll (-1);
							
							objectSprite.Play("emptyAnim");
							objectSprite.AnimationCompleted = null;
							// With isShown true this shows open and hides closed; disabling the
							// collider ends further trigger calls for this door.
							closed.SetActiveRecursively (!isShown);
							open.SetActiveRecursively (isShown);
							collider.enabled = false;
							
							GameManager.Instance.objectAround = false;
							GameManager.Instance.cannotSetTrap = false;	
						} else {
							MusicManager.Instance.StartFX(lockedSound);		
						}
					}
					
				} else {
					if (turnedAway) {
						return;
					}
					
					turnedAway = true;
					GameManager.Instance.objectAround = false;
					if (GameManager.Instance.cannotSetTrap) {
						GameManager.Instance.cannotSetTrap = false;
					}
				}
				
			} else if (gameObject.tag == "Fountain") {
				
				// The fountain accepts all four facings, with the same opposite-side and 0.2 rules
				// as the door.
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
					
					if (!GameManager.Instance.cannotSetTrap) {
						GameManager.Instance.cannotSetTrap = true;
					}

					if (turnedAway) {
						turnedAway = false;
						GameManager.Instance.objectAround = true;
					}
					
					if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {
						if (GameManager.Instance.gotHitStart) {
							return;
						}

						// objectOpen makes the fountain a one-time action.
						objectOpen = true;
						GameManager.Instance.interactButton = false;

						MusicManager.Instance.StartFX(fountainSound);		
						GameManager.Instance.UpdateScore(scoreFountain);
						objectSprite.Play("idleAnim");
						objectSprite.AnimationCompleted = null;
						
						GameManager.Instance.objectAround = false;
						GameManager.Instance.cannotSetTrap = false;	
						
						// Frog objects pick up this flag in their Update.
						GameManager.Instance.fountainActivated = true;
						
					}
					
				} else {
					if (turnedAway) {
						return;
					}
					
					turnedAway = true;
					GameManager.Instance.objectAround = false;
					if (GameManager.Instance.cannotSetTrap) {
						GameManager.Instance.cannotSetTrap = false;
					}
				}
				
			}
		}
	}

	void OnTriggerExit (Collider triggered) {
		// objectAround is cleared when any collider leaves, not only the player.
		GameManager.Instance.objectAround = false;
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
			turnedAway = true;
			// The trap lock stays raised while a crystal is carried, since the carried crystal's
			// put-down branch holds it too.
			if (GameManager.Instance.cannotSetTrap && !GameManager.Instance.hasMagicCrystal) {
				GameManager.Instance.cannotSetTrap = false;
			}
		}
	}

}
