/*
 * Shows a yes/no posting prompt. Confirming opens the FBManager share dialogue with the total
 * score as text. Either answer hides the prompt and activates backButtonReplacement, which Start
 * hides.
 */
using UnityEngine;

public class FacebookPopupGUIController : MonoBehaviour{
	
	public GameObject backButtonReplacement;
	
	public void Start(){
		backButtonReplacement.SetActiveRecursively (false);
	}
	
	public void ConfirmPosting(){
		
		FBManager.Instance().ShowShareDialogue(GameManager.Instance.totalScore.ToString());
		
		this.gameObject.SetActiveRecursively (false);
		backButtonReplacement.SetActiveRecursively (true);
	}
	
	public void DenyPosting(){
		
		Debug.Log ("Deny Posting");
		this.gameObject.SetActiveRecursively(false);
		backButtonReplacement.SetActiveRecursively (true);
	}
}
