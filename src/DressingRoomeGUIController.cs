/*
 * Keeps five tk2d toggle buttons acting as a single choice that mirrors
 * GameManager.currentActiveColor. Start clears every toggle and turns on the one for the stored
 * color. Each Activate method switches the set to its own color, writes that color to GameManager
 * and saves it in PlayerPrefs under Flags.saveId_activeDressColor.
 */
using DressProfile;
using UnityEngine;

public class DressingRoomeGUIController :MonoBehaviour{
	public GameObject guiRoot;
	
	public tk2dUIToggleButton redActivationButton;
	public tk2dUIToggleButton blueActivationButton;
	public tk2dUIToggleButton greenActivationButton;
	public tk2dUIToggleButton orangeActivationButton;
	public tk2dUIToggleButton purpleActivationButton;
	
	private void Start(){
		SetGUI ();
	}
	
	private void SetGUI(){
		
		
		// All five are cleared first so that exactly one ends up on after the switch below.
		redActivationButton.IsOn = false;
		blueActivationButton.IsOn = false;
		greenActivationButton.IsOn = false;
		orangeActivationButton.IsOn = false;
		purpleActivationButton.IsOn = false;

		switch (GameManager.currentActiveColor){
		case DressColor.Red:
			redActivationButton.IsOn =true;
			break;
		case DressColor.Blue:
			blueActivationButton.IsOn = true;
			break;
		case DressColor.Green:
			greenActivationButton.IsOn = true;
			break;
		case DressColor.Orange:
			orangeActivationButton.IsOn = true;
			break;
		case DressColor.Purple:
			purpleActivationButton.IsOn = true;
			break;
		// Any value outside the five colors shows red as selected, but
		// GameManager.currentActiveColor itself is left unchanged.
		default:
			redActivationButton.IsOn = true;
			break;
		}

	}
	
	private void Update(){
	}
	
	public void ActivateRed(){
		// Pressing the color that is already active returns here, so nothing is toggled, logged or
		// written to PlayerPrefs.
		if (redActivationButton.IsOn == true)
			return;
				
		Debug.Log ("Activate Red Toggle");
		
		// Turning the other four off keeps the single-choice rule that SetGUI set up.
		redActivationButton.IsOn = true;
		blueActivationButton.IsOn = false;
		greenActivationButton.IsOn = false;
		orangeActivationButton.IsOn = false;
		purpleActivationButton.IsOn = false;
		GameManager.currentActiveColor = DressColor.Red;
		
		// The enum is stored as its integer value, and Save writes PlayerPrefs to disk at once
		// instead of waiting for the application to quit.
		PlayerPrefs.SetInt( Flags.saveId_activeDressColor, (int)GameManager.currentActiveColor );
		PlayerPrefs.Save ();
	}
	
	public void ActivateBlue(){
			
		if (blueActivationButton.IsOn == true)
			return;
				
		Debug.Log ("Activate Blue Toggle");
		
		redActivationButton.IsOn = false;
		blueActivationButton.IsOn = true;
		greenActivationButton.IsOn = false;
		orangeActivationButton.IsOn = false;
		purpleActivationButton.IsOn = false;
		GameManager.currentActiveColor = DressColor.Blue;
		
		PlayerPrefs.SetInt( Flags.saveId_activeDressColor, (int)GameManager.currentActiveColor );
		PlayerPrefs.Save ();
	}
	
	public void ActivateGreen() {
					
		if (greenActivationButton.IsOn == true)
			return;
				
		Debug.Log ("Activate Green Toggle");
		
		redActivationButton.IsOn = false;
		blueActivationButton.IsOn = false;
		greenActivationButton.IsOn = true;
		orangeActivationButton.IsOn = false;
		purpleActivationButton.IsOn = false;
		GameManager.currentActiveColor = DressColor.Green;
		
		PlayerPrefs.SetInt( Flags.saveId_activeDressColor, (int)GameManager.currentActiveColor );
		PlayerPrefs.Save ();
	}
	
	public void ActivateOrange() {
				
		if (orangeActivationButton.IsOn == true)
			return;
				
		Debug.Log ("Activate Orange Toggle");
		
		redActivationButton.IsOn = false;
		blueActivationButton.IsOn = false;
		greenActivationButton.IsOn = false;
		orangeActivationButton.IsOn = true;
		purpleActivationButton.IsOn = false;
		GameManager.currentActiveColor = DressColor.Orange;
		
		PlayerPrefs.SetInt( Flags.saveId_activeDressColor, (int)GameManager.currentActiveColor );
		PlayerPrefs.Save ();
	}
	
	public void ActivatePurple(){
				
		if (purpleActivationButton.IsOn == true)
			return;
				
		Debug.Log ("Activate Purple Toggle");
		
		redActivationButton.IsOn = false;
		blueActivationButton.IsOn = false;
		greenActivationButton.IsOn = false;
		orangeActivationButton.IsOn = false;
		purpleActivationButton.IsOn =true;
		GameManager.currentActiveColor = DressColor.Purple;
		
		PlayerPrefs.SetInt( Flags.saveId_activeDressColor, (int)GameManager.currentActiveColor );
		PlayerPrefs.Save ();
	}
	
}
