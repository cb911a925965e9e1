/*
 * Handles pickups and teleporters placed in the level, with the behavior chosen entirely by the
 * object's tag. A player touching a pickup updates GameManager counters and score, plays a sound,
 * hides the object and destroys it two seconds later, or at once if the player gets hit in the
 * meantime. Teleporters register their positions at Start and block trap laying while the player
 * stands on them. They also track whether the magic crystal rests on one, and on an interact press
 * hand off to GameManager.Teleport.
 */
using UnityEngine;
using System.Collections;

public class ObjectControl : MonoBehaviour {
	
	private Transform present;
	private bool isShown = true;
	private bool bonusActivated;
	public AudioClip bonusSound;
			
	private int scoreAmber = 300;
	private int scoreBracelet = 2000;
	private int scoreKey = 150;
	private int scoreSundial = 200;
	private int scoreScroll = 150;
	private int scoreHammer = 500;
	
	private void Awake () {
// set present to visible		
		gameObject.SetActiveRecursively(isShown);
		transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
	}
	
	
	private void Start () {
		if (gameObject.tag == "Teleport") {
			// The exact z depth tells the two teleporters apart and renames the tag, so later
			// checks use Teleport1 or Teleport2; a teleporter at any other z keeps the plain
			// Teleport tag and matches none of them.
			if (transform.position.z == 0.0053f) {
				gameObject.tag = "Teleport1";
				GameManager.Instance.teleport1PosX = transform.position.x;
				GameManager.Instance.teleport1PosY = transform.position.y;
			}
			else if (transform.position.z == 0.0054f) {
				gameObject.tag = "Teleport2";
				GameManager.Instance.teleport2PosX = transform.position.x;
				GameManager.Instance.teleport2PosY = transform.position.y;
			}		
		}	
	}
	
	
	private void Update () {
// Game mode control
		if (GameManager.Instance.gameMode == GameManager.GameMode.Paused)
			return;
		if (GameManager.Instance.gameMode != GameManager.GameMode.Playing)
			return;
// Bonus Activated & Got Hit		
		if (bonusActivated && GameManager.Instance.gotHit) {
			// Once an object is collected, a hit on the player removes the hidden object right
			// away instead of after the 2 s wait.
			Destroy(gameObject);
		}
	}

	private void FixedUpdate () {
	}
	
	private void OnTriggerEnter (Collider triggered) {
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
			// Every pickup branch follows the same order: report the object, schedule destruction,
			// hide it, mark it collected, play the sound. Hammer, KeyChest and Scroll also bump
			// their counters, and only Hammer, KeyChest, Amber, Bracelet, Sundial and Scroll add
			// score, e.g. a Bracelet adds 2000.
			if (gameObject.tag == "Hammer") {
				Debug.Log("Hammer");
				GameManager.Instance.UpdateHammer(1);
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
				GameManager.Instance.UpdateScore(scoreHammer);
			}			
			else if (gameObject.tag == "KeyChest") {
				Debug.Log("KeyChest");
				GameManager.Instance.UpdateKeyChest(1);
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
				GameManager.Instance.UpdateScore(scoreKey);
			}			
			else if (gameObject.tag == "Amber") {
				Debug.Log("Amber");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
				GameManager.Instance.UpdateScore(scoreAmber);
			}
			else if (gameObject.tag == "Bracelet") {
				Debug.Log("Bracelet");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
				GameManager.Instance.UpdateScore(scoreBracelet);
			}
			else if (gameObject.tag == "Sundial") {
				Debug.Log("Sundial");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				// Sundial plays its sound through StartFXSecond rather than StartFX.
				MusicManager.Instance.StartFXSecond(bonusSound);
				GameManager.Instance.increaseTime = true;
				// Besides asking for more time, a clock at or below zero is revived: the run-out
				// flag is cleared and the countdown restarted.
				if (GameManager.Instance.totalTime <= 0) {
					GameManager.Instance.timeRunOut = false;
					GameManager.Instance.ReStartCountDown();
				}
				GameManager.Instance.UpdateScore(scoreSundial);
			}
			else if (gameObject.tag == "Scroll") {
				Debug.Log("Scroll");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				GameManager.Instance.UpdateMagicScroll(1);
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
				GameManager.Instance.UpdateScore(scoreScroll);				
			}
			else if (gameObject.tag == "Flower") {
				Debug.Log("Flower");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				GameManager.Instance.UpdateFlower();
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
			}
			else if (gameObject.tag == "Air") {
				Debug.Log("Air");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				GameManager.Instance.UpdateAir();
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
			}
			else if (gameObject.tag == "Stone") {
				Debug.Log("Stone");
				GameManager.Instance.UpdateObjects();
				StartCoroutine(WaitBeforeDestroyingObject());
				GameManager.Instance.UpdateStone();
				gameObject.SetActiveRecursively(!isShown);
				bonusActivated = true;
				MusicManager.Instance.StartFX(bonusSound);
			}
		}
// Crystal via Teleporter
		else if (triggered.gameObject.tag == "MagicCrystal") {
			if (gameObject.tag == "Teleport1" || gameObject.tag == "Teleport2") {
				// Cleared here and set back in OnTriggerExit, so it reads false while the crystal
				// overlaps either teleporter.
				GameManager.Instance.crystalNotOnTeleport = false;
			}
		}
	}
	
	private void OnTriggerStay (Collider triggered) {
// Not teleport
		if (gameObject.tag != "Teleport1" && gameObject.tag != "Teleport2")
			return;		
// With Crystal
		if (GameManager.Instance.hasMagicCrystal)
			return;
// Not It
		if (GameManager.Instance.objectAround)
			return;
// To block trap lay
		if (!GameManager.Instance.cannotSetTrap && triggered.gameObject.tag == "Player") {
			// SetTrapNow in the trap checks this flag, so standing on a teleporter stops a trap
			// from being laid; OnTriggerExit lowers it again. Any collider tagged Player raises
			// it, whatever its layer.
			GameManager.Instance.cannotSetTrap = true;
		}
// Activation
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
// Block key press
			if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || GameManager.Instance.movingLeft || GameManager.Instance.movingRight)
				return;
			if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {
				GameManager.Instance.interactButton = false;
				// gotHit works as a latch here: because it is set before Teleport, further presses
				// are ignored for as long as it stays true.
				if (GameManager.Instance.gotHit)
					return;
				GameManager.Instance.gotHit = true;
// To order the right tele
				if (gameObject.tag == "Teleport1") {
					// Marks which of the two pads was pressed before Teleport runs.
					GameManager.Instance.teleport1 = true;
				}
				else {
					GameManager.Instance.teleport2 = true;
				}
				GameManager.Instance.Teleport();
			}
		}
	}
	
	private void OnTriggerExit (Collider triggered) {
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
// To allow trap lay
			if (gameObject.tag == "Teleport1" || gameObject.tag == "Teleport2") {
				if (GameManager.Instance.cannotSetTrap) {
					// While the crystal is held, the flag stays raised even after the player
					// leaves the pad.
					if (!GameManager.Instance.hasMagicCrystal) {
						GameManager.Instance.cannotSetTrap = false;
					}
				}
			}
		}
// Crystal via Teleporter
		else if (triggered.gameObject.tag == "MagicCrystal") {
			if (gameObject.tag == "Teleport1" || gameObject.tag == "Teleport2") {
				GameManager.Instance.crystalNotOnTeleport = true;
			}
		}
	}
	
	IEnumerator WaitBeforeDestroyingObject () {
		// Objects leave the scene two seconds after pickup, unless Update destroyed them earlier.
		yield return new WaitForSeconds (2f); 
		Destroy(gameObject);
	}
	
}
