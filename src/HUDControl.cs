/*
 * Moves the hammer, chest key and scroll HUD icons between a lowered and a raised position,
 * depending on whether GameManager holds at least one of that item.
 */
using UnityEngine;

public class HUDControl : MonoBehaviour {	
	float startPositionY;
	
	// Use this for initialization
	void Awake () {
		// These three tags start 1.0 lower and 0.008 further back in z. startPositionY is read
		// after the shift, so it stores the lowered y.
		if(gameObject.tag == "Hammer")
			transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 1.0f, gameObject.transform.position.z + 0.008f);
		
		if(gameObject.tag == "KeyChest")
			transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 1.0f, gameObject.transform.position.z + 0.008f);
		
		if(gameObject.tag == "Scroll")
			transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 1.0f, gameObject.transform.position.z + 0.008f);
		
		startPositionY = transform.position.y;
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// A count above zero raises the icon by 1.0, back to its scene y. Example: an icon placed at y
	/// 4.0 is stored as 3.0 in Awake and returned to 4.0 here; a count of zero or less leaves it at
	/// 3.0.
	/// </summary>
	public void ReSetHUDHammer() {
		if(GameManager.Instance.hasHammer > 0)
			transform.position = new Vector3(gameObject.transform.position.x, startPositionY + 1.0f, gameObject.transform.position.z);
		else
			transform.position = new Vector3(gameObject.transform.position.x, startPositionY, gameObject.transform.position.z);
	}
	public void ReSetHUDKeyChest() {
		if(GameManager.Instance.hasKeyChest > 0)
			transform.position = new Vector3(gameObject.transform.position.x, startPositionY + 1.0f, gameObject.transform.position.z);
		else
			transform.position = new Vector3(gameObject.transform.position.x, startPositionY, gameObject.transform.position.z);
	}
	
	public void ReSetHUDMagicScroll() {
		if(GameManager.Instance.hasMagicScroll > 0)
			transform.position = new Vector3(gameObject.transform.position.x, startPositionY + 1.0f, gameObject.transform.position.z);
		else
			transform.position = new Vector3(gameObject.transform.position.x, startPositionY, gameObject.transform.position.z);
	}
}
