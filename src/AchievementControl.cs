/*
 * Places an achievement badge according to the current level, then shows it on demand and removes
 * it. Start nudges it into place with z 0.008. Any ShowAch call pulls it forward to z -0.015 and
 * starts a 2.5 second timer that destroys the whole GameObject. All the ShowAch methods behave
 * identically.
 */
using UnityEngine;
using System.Collections;

public class AchievementControl : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {	
		transform.position = new Vector3(transform.position.x, transform.position.y, gameObject.transform.position.z);
	}
	
	// Use this for initialization
	void Start () {	
		// Levels up to 35 only raise the badge by 0.4. Later levels also shift it 0.2 left and
		// raise it by 0.5 when it sits below y 3.2, or by 0.1 otherwise. For level 40 at y 3.0 the
		// result is (x - 0.2, 3.5, 0.008).
		if(GameManager.Instance.currentLevel <= 35)
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, 0.008f);
		else if(transform.position.y < 3.2f)
			transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.5f, 0.008f);
		else
			transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.1f, 0.008f);
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void ShowAchTrap() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchBridges() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchGame() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchObjects() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchLife() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchTime() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchFlower() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchAir() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	public void ShowAchStone() {
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.015f);
		
		StartCoroutine (WaitBeforeDeleteAch());
	}
	
	
	/// <summary>
	/// Calling a ShowAch method twice starts two of these timers; the first to finish removes the
	/// badge.
	/// </summary>
	IEnumerator WaitBeforeDeleteAch()
	{
	    yield return new WaitForSeconds(2.5f);
		
		Destroy (gameObject);
	}
}
