/*
 * Moves an in-game control button off and back onto the screen. Whenever it starts or returns, it
 * clears the four shared direction-press flags in GameManager, so no press stays set from before.
 */
using UnityEngine;

public class ButtonInGameControl : MonoBehaviour {
	private float startingPosY;
	private float posZ = -0.31f;

	// Use this for initialization
	void Start () {
		GameManager.Instance.leftButtonPressed = false;
		GameManager.Instance.rightButtonPressed = false;
		GameManager.Instance.upButtonPressed = false;
		GameManager.Instance.downButtonPressed = false;
		
		// The resting y is captured once here and both move methods work from it, so
		// MoveOutsideScreen always lands exactly 5 units below it, however often it is called.
		startingPosY = transform.position.y;
		
		transform.position = new Vector3(transform.position.x, startingPosY, posZ);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void MoveOutsideScreen() {
		transform.position = new Vector3(transform.position.x, startingPosY - 5.0f, posZ);
	}
	
	public void MoveInsideScreen() {
		transform.position = new Vector3(transform.position.x, startingPosY, posZ);
		
		GameManager.Instance.leftButtonPressed = false;
		GameManager.Instance.rightButtonPressed = false;
		GameManager.Instance.upButtonPressed = false;
		GameManager.Instance.downButtonPressed = false;
	}
}
