/*
 * Moves a button between two layouts as GameManager.showButtonsNow toggles, acting once on each
 * change through hasBeenCalled.
 */
using UnityEngine;

public class BuyControl : MonoBehaviour { 
	private bool hasBeenCalled;
	
	// Use this for initialization
	void Start () {	
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		
		// Only levels 10 and 16 start with the flag false and so wait for showButtonsNow to turn
		// on. Elsewhere, the first frame with it off places the button at once.
		if(!(GameManager.Instance.currentLevel == 10) && !(GameManager.Instance.currentLevel == 16))
			hasBeenCalled = true;	
	}
	
	// Update is called once per frame
	void Update () {	
		if(GameManager.Instance.showButtonsNow) {
			if(hasBeenCalled == false) {
				hasBeenCalled = true;
				transform.position = new Vector3(3.6f, transform.position.y, -3f);
			}

		}
		else {
			if(!GameManager.Instance.showButtonsNow) {
				if(hasBeenCalled == true) {
					hasBeenCalled = false;
					if(GameManager.Instance.currentLevel == 10) {
						transform.position = new Vector3(-4.5f, transform.position.y, -3f);
					}
					else {
						// A RateGame button goes to x 1.5 only when a rating was already asked for
						// and not yet given. Other buttons depend on gamePlayed.
						if(gameObject.tag == "RateGame") {
							if(GameManager.Instance.ratedYet || !GameManager.Instance.alreadyAskedForRating) {
								transform.position = new Vector3(-4.5f, transform.position.y, -0.01f);
							}
							
							else {
								transform.position = new Vector3(1.5f, transform.position.y, -0.01f);
							}
						}
						
						else {
							if(GameManager.Instance.gamePlayed)
								transform.position = new Vector3(-1.4f, transform.position.y, -0.01f);
							else
								transform.position = new Vector3(-4.5f, transform.position.y, -0.01f);
						}
					}
				}
			}
		}
	}
}
