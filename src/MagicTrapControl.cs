/*
 * Lets the player lay one trap at their current position and pick it back up, and sends it back to
 * its starting spot when a thief on the enemy layer walks into it. A key press in Update lays the
 * trap after 0.25 s. SetTrapNow refuses while a teleporter has raised the shared cannotSetTrap
 * flag, while the player holds the magic crystal, or while a trap is already out. Pickup and thief
 * contact both go through TrapHasBeenActivatedOrRecollected.
 */
using UnityEngine;
using System.Collections;

public class MagicTrapControl : MonoBehaviour {
	
	private float positionZ = 0.006f;
	/// <summary>
	/// True from a lay until 0.5 s after a reset; both laying and pickup check it.
	/// </summary>
	private bool magicTrapHasBeenSet;
	private Vector3 playerPosition = Vector3.zero;
	private Vector3 trapStartingPosition = Vector3.zero;
	
	private bool cannotSetTrap;
	
    public AudioClip trapFlameSound;
	
	private void Awake () {
		// Fixes z at 0.0059 before storing the start, so a reset returns the trap to that depth,
		// distinct from positionZ used while laid.
		transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0.0059f);
		trapStartingPosition = transform.position;
		gameObject.name = "Trap";
	}
	
	private void Start () {
		// Each scene starts with laying allowed; teleporters raise this flag while the player
		// stands on them.
		GameManager.Instance.cannotSetTrap = false;
	}
	
	private void Update () {
// Game mode control
		if (GameManager.Instance.gameMode == GameManager.GameMode.Paused)
			return;
		if (GameManager.Instance.gameMode != GameManager.GameMode.Playing)
			return;
// Block key press
		if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || GameManager.Instance.movingLeft || GameManager.Instance.movingRight)
			return;
			
		if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {		
			if (GameManager.Instance.gotHitStart)
				return;
			GameManager.Instance.interactButton = false;
			StartCoroutine(TimeTillTrapIsSet());
		}
	}

	private void FixedUpdate () {
	}
	
	private void OnTriggerEnter (Collider triggered) {
		if (triggered.gameObject.layer == (int)Flags.Level.Enemy && triggered.gameObject.tag == "Thief") {
			MusicManager.Instance.StartFX(trapFlameSound);
			TrapHasBeenActivatedOrRecollected();
		}
	}
	
	IEnumerator TimeTillTrapIsSet () {
		yield return new WaitForSeconds (0.25f);
		SetTrapNow();
	}
	
	private void OnTriggerStay (Collider triggered) {
// Game mode control
		if (GameManager.Instance.gameMode == GameManager.GameMode.Paused)
			return;
		if (GameManager.Instance.gameMode != GameManager.GameMode.Playing)
			return;
// Block key press
		if (GameManager.Instance.movingUp || GameManager.Instance.movingDown || GameManager.Instance.movingLeft || GameManager.Instance.movingRight)
			return;
			
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
			if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {		
				if (GameManager.Instance.gotHitStart)
					return;
				GameManager.Instance.interactButton = false;
				if (GameManager.Instance.hasMagicCrystal || !magicTrapHasBeenSet)
					return;
				TrapHasBeenActivatedOrRecollected();
			}
		}
	}
	
	void SetTrapNow () {
		if (GameManager.Instance.cannotSetTrap)
			return;
		if (GameManager.Instance.hasMagicCrystal || magicTrapHasBeenSet) {
			return;
		}
		magicTrapHasBeenSet = true;
		transform.position = new Vector3(GameManager.Instance.playerCurrentPosition.x, GameManager.Instance.playerCurrentPosition.y, positionZ);
		// store the position for later use
		GameManager.Instance.MagicTrapPosX = transform.position.x;
		GameManager.Instance.MagicTrapPosY = transform.position.y;
	}
	
	void TrapHasBeenActivatedOrRecollected () {
		transform.position = new Vector3(trapStartingPosition.x, trapStartingPosition.y, trapStartingPosition.z);
		StartCoroutine(TimeTillReSetTrap());
	}
	
	IEnumerator TimeTillReSetTrap () {
		yield return new WaitForSeconds (0.5f);
		// Stays true for 0.5 s, longer than the 0.25 s lay delay, so a lay scheduled by the same
		// key press that picked the trap up finds the flag still set and returns.
		magicTrapHasBeenSet = false;
	}
	
}
