/*
 * Controls a tk2d-animated pickup that ends the level. The trap lock is raised while the player
 * stands still inside its trigger facing up. If the object is tagged "MagicCloak", pressing G or
 * the interact flag takes it once, hides the sprite, awards 50000 points, shows a two-second
 * message and starts level completion. Objects with any other tag are renamed "Waterfall" and can
 * be switched off with WaterfallDeactivated.
 */
using UnityEngine;
using System.Collections;

public class ObjectControlAnim2 : MonoBehaviour {

	public Transform	theActualObject;

	private tk2dSpriteAnimator	objectSprite;

	private int			scoreCloak = 50000;
	
	private bool		pearlTaken = false;

	// Use this for initialization
	void Awake () {
		objectSprite = GetComponentInChildren<tk2dSpriteAnimator>();
		objectSprite.Play("idleAnim");
		objectSprite.AnimationCompleted = null;
		
		theActualObject = objectSprite.gameObject.transform;
		theActualObject.position = new Vector3(theActualObject.position.x, 
		                                       theActualObject.position.y, theActualObject.position.z);
		
		if (gameObject.tag != "MagicCloak") {
			gameObject.name = "Waterfall";
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Hides the sprite and disables the collider, so this object gets no further trigger calls.
	/// </summary>
	public void WaterfallDeactivated () {
		objectSprite.Play("emptyAnim");
		objectSprite.AnimationCompleted = null;
		collider.enabled = false;
	}

	private void OnTriggerStay (Collider triggered) {

		// pearlTaken makes the cloak a one-time pickup.
		if (pearlTaken) {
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
			if (GameManager.Instance.facingUp) {
				if (!GameManager.Instance.cannotSetTrap) {
					GameManager.Instance.cannotSetTrap = true;
				}
				
				if (gameObject.tag == "MagicCloak") {

					if (Input.GetKeyDown(KeyCode.G) || GameManager.Instance.interactButton) {
						if (GameManager.Instance.gotHitStart) {
							return;
						}
						
						pearlTaken = true;
						// Setting gotHitStart also makes every gotHitStart guard shown here return
						// early, including this object's own.
						GameManager.Instance.gotHitStart = true;
						GameManager.Instance.interactButton = false;
						
						objectSprite.Play("emptyAnim");
						objectSprite.AnimationCompleted = null;
						
						GameManager.Instance.UpdateScore(scoreCloak);
						GameManager.Instance.ShowObjects("Magic Floating Cloak\n+" + scoreCloak);
						// The message is cleared two seconds later by DeleteObjectsText.
						StartCoroutine (DeleteObjectsText());

						GameManager.Instance.StartCompletedLevel();
					}
				}
			}
		}
	}

	void OnTriggerExit (Collider triggered) {
		if (triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
			if (GameManager.Instance.cannotSetTrap) {
				GameManager.Instance.cannotSetTrap = false;
			}
		}
	}

	private IEnumerator DeleteObjectsText () {
		yield return new WaitForSeconds (2.0f);
		GameManager.Instance.ShowObjects("");
	}

}
