/*
 * Drives the in-game HUD text meshes and links them to the pause menu. SetupInGameUI activates
 * each assigned label, seeds score and time from GameManager and clears the item labels. It then
 * sends every label back through its Set method so credits mode can hide it, and subscribes
 * OnPaused to PauseMenu. ShowInGameUI runs that setup only while UIShowing is false; HideInGameUI
 * sets it false again, unsubscribes and blocks pausing, so setup and subscription happen once per
 * show cycle.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour
{
	public GameObject UI;
	
	public TextMesh objectsTxt;
	public TextMesh scoreTxt;
	public TextMesh timeTxt;
	public TextMesh magicCrystalsTxt;
	public TextMesh hammersTxt;
	public TextMesh keyChestsTxt;
	public TextMesh magicScrollsTxt;	
	public TextMesh gameTxt;
	public TextMesh instructionTxt;

	public PauseMenu pauseMenu;
	public UIToolkit inGameToolkit;
	
	/// <summary>
	/// Starts false so the first ShowInGameUI call performs the full setup.
	/// </summary>
	bool uiShowing = false;
	public bool UIShowing {
		get {return uiShowing;}
		set { uiShowing = value; }
	}

	
	public void SetupInGameUI() {
		
		if (scoreTxt != null) {
		scoreTxt.gameObject.SetActiveRecursively(true);
		scoreTxt.text = GameManager.Instance.totalScore.ToString();
		}
		

		if (timeTxt != null) {
		timeTxt.gameObject.SetActiveRecursively(true);
		timeTxt.text = GameManager.Instance.totalTime.ToString();
		}
		

		if (magicCrystalsTxt != null) {
		magicCrystalsTxt.gameObject.SetActiveRecursively(true);
		}
					
		if (hammersTxt != null) {
		hammersTxt.gameObject.SetActiveRecursively(true);
		hammersTxt.text = string.Empty;
		}
		

		if (keyChestsTxt != null) {
		keyChestsTxt.gameObject.SetActiveRecursively(true);
		keyChestsTxt.text = string.Empty;
		}
		
		
		if (magicScrollsTxt != null) {
		magicScrollsTxt.gameObject.SetActiveRecursively(true);
		magicScrollsTxt.text = string.Empty;
		}
		
		
		if (objectsTxt != null) {
		objectsTxt.gameObject.SetActiveRecursively(true);		
		objectsTxt.text = string.Empty;
		}
		
		if (gameTxt != null) {
		gameTxt.gameObject.SetActiveRecursively(true);
		}
		
		if (instructionTxt != null) {
		instructionTxt.gameObject.SetActiveRecursively(true);
		}

				
		// These calls read every text mesh directly, so all nine fields must be assigned for setup
		// to finish. Re-applying the current text changes a label only when credits are showing.
		SetScore(scoreTxt.text);
		SetMagicCrystals(magicCrystalsTxt.text);
		SetTime(timeTxt.text);
		SetHammer(hammersTxt.text);
		SetKeyChest(keyChestsTxt.text);
		SetMagicScroll(magicScrollsTxt.text);
		SetObjects(objectsTxt.text);
		SetGameText(gameTxt.text);
		SetInstructionText(instructionTxt.text);
		
		PauseMenu.RegisterOnPauseEvent(OnPaused);
		
		UIShowing = true;
	}
	
	public void HandlePauseButtonOnTouchUpInside() {
		Debug.Log ("HPBOTI");
		// Passes the in-game toolkit so PauseMenu can hide its touchable sprites while paused and
		// restore them on resume.
		pauseMenu.Pause(inGameToolkit);
	}
	
	public void OnPaused(bool paused) {
		Debug.Log ("OP");
		// Reached through PauseMenu's OnPause event, so the menu object is shown on pause and
		// hidden on resume.
		pauseMenu.gameObject.SetActiveRecursively(paused);
	}
	
	public void HideInGameUI() {
		
		UI.SetActiveRecursively(false);
		
		PauseMenu.UnregisterOnPauseEvent(OnPaused);
		// Clearing canPause makes PauseMenu.Pause return at once until ShowInGameUI sets it again.
		PauseMenu.canPause = false;
		UIShowing = false;
	}
	
	/// <summary>
	/// The full setup runs the first time and again after HideInGameUI; other calls just reactivate
	/// the UI root.
	/// </summary>
	public void ShowInGameUI() {
		
		UI.SetActiveRecursively(true);
		
		if( !UIShowing ) {
			SetupInGameUI();
		}
		
		PauseMenu.canPause = true;
	}
	
	
	// Update is called once per frame
	public void Update ()
	{
	}
	
	public void SetScore(string txt){
		// While credits are showing, the label is deactivated instead of updated and the incoming
		// text is dropped; every setter below works the same way.
		if (!GameManager.Instance.showNowCredits) {
			scoreTxt.text = txt;
		} else {
			scoreTxt.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void SetTime(string txt){
		if (!GameManager.Instance.showNowCredits) {	
			timeTxt.text = txt;
		} else {
			timeTxt.gameObject.SetActiveRecursively(false);	
		}
	}
	
	public void SetMagicCrystals(string txt){
		if (!GameManager.Instance.showNowCredits) {			
			magicCrystalsTxt.text = txt;
		} else {
			magicCrystalsTxt.gameObject.SetActiveRecursively(false);		
		}
	}
	
	public void SetHammer(string txt){
		if (!GameManager.Instance.showNowCredits) {
			// Item labels show a count only above one: with hasHammer at 1 the label stays empty,
			// and at 2 it shows txt. The key chest and scroll setters follow the same rule.
			if (GameManager.Instance.hasHammer > 1){
				hammersTxt.text = txt;
			}else{
				 hammersTxt.text = string.Empty;
			}
		} else {
			hammersTxt.gameObject.SetActiveRecursively(false);	
		}
	}
	
	public void SetKeyChest(string txt){
		if (!GameManager.Instance.showNowCredits) {			
			if (GameManager.Instance.hasKeyChest >1){
				keyChestsTxt.text = txt;
			}else{
				keyChestsTxt.text = string.Empty;
			}
		} else {
			keyChestsTxt.gameObject.SetActiveRecursively(false);	
		}
	}
	
	public void SetMagicScroll(string txt){
		if (!GameManager.Instance.showNowCredits) {		
			if (GameManager.Instance.hasMagicScroll > 1){
				magicScrollsTxt.text = txt;
			}else{
				magicScrollsTxt.text = string.Empty;
			}
		} else {
			magicScrollsTxt.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void SetObjects(string txt) {
		if (!GameManager.Instance.showNowCredits) {
			objectsTxt.text = txt;
		} else {
			objectsTxt.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void SetGameText(string txt){
		if (!GameManager.Instance.showNowCredits) {
			gameTxt.text = txt;
		} else {
			gameTxt.gameObject.SetActiveRecursively( false );
		}
	}
	
	public void SetInstructionText(string txt) {
		if(!GameManager.Instance.showNowCredits ) {
			instructionTxt.text = txt;
		} else {
			instructionTxt.gameObject.SetActiveRecursively( false );
		}
	}
	
	private void Reset(){
		// Unity calls Reset in the editor when the component is added or reset, and here that
		// hides the UI root.
		UI.SetActiveRecursively(false);
    }
}
