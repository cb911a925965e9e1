/*
 * Turns a typed four-character passkey into a level number on the shared GameManager and, when
 * that level may be played, fades out and loads it after a short delay. Start checks the two
 * inspector references and clears the result label. LoadChosenLevel is public and does all the
 * matching, reporting each refusal only by writing text into labelResult. The load coroutine
 * starts only after currentLevel and saveCurrentLevel already hold the chosen level.
 */
using UnityEngine;
using System.Collections;

public class PassKeyController : MonoBehaviour {
    /// <summary>
    /// Read by LoadChosenLevel, which also writes the upper-cased text back into it.
    /// </summary>
    public tk2dUITextInput inputForCalculation;    
    public tk2dTextMesh labelResult;
	
	/// <summary>
	/// Start returns at the first missing reference, so the label is cleared only when both are
	/// set. LoadChosenLevel does not check them again, so both must be assigned before it runs.
	/// </summary>
	public void Start() {
		if (labelResult == null) {
			Debug.LogError("labelResult has to be set");
			return;
		}
		
		if (inputForCalculation == null) {
			Debug.LogError("inputForCalculation has to be set");
			return;
		}
		
		labelResult.text = string.Empty;
	}
	
	public void LoadChosenLevel() {
		// The length is checked before upper-casing: zero characters and every other length
		// besides four each get their own message below, without touching currentLevel.
		if (inputForCalculation.Text.Length == 4) {
    		// Resetting to 1 first means an unmatched or refused code leaves level 1, which the
    		// range check below treats as nothing to load.
    		GameManager.Instance.currentLevel = 1;
    		// Writing the upper-cased text back shows the player the normalized code and makes the
    		// letter comparisons ignore case.
    		inputForCalculation.Text = inputForCalculation.Text.ToUpper();
    		
    		// The chain stops at the first match, and the listed codes map in order to levels 2
    		// through 51. Level 52 also needs allThreeItemAchFound. Without it, that code leaves
    		// level 1 and shows the locked message. Any other four-character text leaves level 1
    		// with the incorrect message.
    		if (inputForCalculation.Text == "GRDV")
    			GameManager.Instance.currentLevel = 2;
			
    		else if (inputForCalculation.Text == "CFGY")
    			GameManager.Instance.currentLevel = 3;
			
    		else if (inputForCalculation.Text == "BHGY")
    			GameManager.Instance.currentLevel = 4;
			
    		else if (inputForCalculation.Text == "AWJI")
    			GameManager.Instance.currentLevel = 5;
			
    		else if (inputForCalculation.Text == "KHFS")
    			GameManager.Instance.currentLevel = 6;
			
    		else if (inputForCalculation.Text == "DRBU")
    			GameManager.Instance.currentLevel = 7;
			
    		else if (inputForCalculation.Text == "PONT")
    			GameManager.Instance.currentLevel = 8;
			
    		else if (inputForCalculation.Text == "QXEA")
    			GameManager.Instance.currentLevel = 9;
			
    		else if (inputForCalculation.Text == "DRJL")
    			GameManager.Instance.currentLevel = 10;
			
    		else if (inputForCalculation.Text == "UYIT")
    			GameManager.Instance.currentLevel = 11;
			
    		else if (inputForCalculation.Text == "PIOK")
    			GameManager.Instance.currentLevel = 12;
			
    		else if (inputForCalculation.Text == "JMHB")
    			GameManager.Instance.currentLevel = 13;
			
    		else if (inputForCalculation.Text == "NGVC")
    			GameManager.Instance.currentLevel = 14;
			
    		else if (inputForCalculation.Text == "NBFT")
    			GameManager.Instance.currentLevel = 15;
			
    		else if (inputForCalculation.Text == "FCXS")
    			GameManager.Instance.currentLevel = 16;
    	
    		else if (inputForCalculation.Text == "ASWI")
    			GameManager.Instance.currentLevel = 17;
			
    		else if (inputForCalculation.Text == "EDSR")
    			GameManager.Instance.currentLevel = 18;
			
    		else if (inputForCalculation.Text == "FEHT")
    			GameManager.Instance.currentLevel = 19;
			
    		else if (inputForCalculation.Text == "CFET")
    			GameManager.Instance.currentLevel = 20;
    	
    		else if (inputForCalculation.Text == "GDQZ")
    			GameManager.Instance.currentLevel = 21;
			
    		else if (inputForCalculation.Text == "LWDH")
    			GameManager.Instance.currentLevel = 22;
			
    		else if (inputForCalculation.Text == "XQGY")
    			GameManager.Instance.currentLevel = 23;
			
    		else if (inputForCalculation.Text == "VDTJ")
    			GameManager.Instance.currentLevel = 24;
			
    		else if (inputForCalculation.Text == "NGFT")
    			GameManager.Instance.currentLevel = 25;
			
    		else if (inputForCalculation.Text == "DSRG")
    			GameManager.Instance.currentLevel = 26;
			
    		else if (inputForCalculation.Text == "VGFR")
    			GameManager.Instance.currentLevel = 27;
    	
    		else if (inputForCalculation.Text == "BHJI")
    			GameManager.Instance.currentLevel = 28;
			
    		else if (inputForCalculation.Text == "ASWE")
    			GameManager.Instance.currentLevel = 29;
			
    		else if (inputForCalculation.Text == "AKJS")
    			GameManager.Instance.currentLevel = 30;
			
    		else if (inputForCalculation.Text == "FGTY")
    			GameManager.Instance.currentLevel = 31;
			
    		else if (inputForCalculation.Text == "GBHY")
    			GameManager.Instance.currentLevel = 32;
			
    		else if (inputForCalculation.Text == "KMID")
    			GameManager.Instance.currentLevel = 33;
			
    		else if (inputForCalculation.Text == "SLOK")
    			GameManager.Instance.currentLevel = 34;
			
    		else if (inputForCalculation.Text == "SQWE")
    			GameManager.Instance.currentLevel = 35;
			
    		else if (inputForCalculation.Text == "QHGI")
    			GameManager.Instance.currentLevel = 36;
			
    		else if (inputForCalculation.Text == "AFHR")
    			GameManager.Instance.currentLevel = 37;
			
    		else if (inputForCalculation.Text == "JKUI")
    			GameManager.Instance.currentLevel = 38;
			
    		else if (inputForCalculation.Text == "HJUO")
    			GameManager.Instance.currentLevel = 39;
			
    		else if (inputForCalculation.Text == "OPIU")
    			GameManager.Instance.currentLevel = 40;
			
    		else if (inputForCalculation.Text == "FGQS")
    			GameManager.Instance.currentLevel = 41;
			
    		else if (inputForCalculation.Text == "XDWR")
    			GameManager.Instance.currentLevel = 42;
			
    		else if (inputForCalculation.Text == "XNMP")
    			GameManager.Instance.currentLevel = 43;
			
    		else if (inputForCalculation.Text == "HTEC")
    			GameManager.Instance.currentLevel = 44;
			
    		else if (inputForCalculation.Text == "BNMQ")
    			GameManager.Instance.currentLevel = 45;
			
    		else if (inputForCalculation.Text == "LPGV")
    			GameManager.Instance.currentLevel = 46;
			
    		else if (inputForCalculation.Text == "JTCA")
    			GameManager.Instance.currentLevel = 47;
			
    		else if (inputForCalculation.Text == "ZVHO")
    			GameManager.Instance.currentLevel = 48;
			
    		else if (inputForCalculation.Text == "GFRY")
    			GameManager.Instance.currentLevel = 49;
			
    		else if (inputForCalculation.Text == "HOPA")
    			GameManager.Instance.currentLevel = 50;
			
    		else if (inputForCalculation.Text == "TWPL")
    			GameManager.Instance.currentLevel = 51;
			
    		else if (inputForCalculation.Text == "PDTA" && GameManager.Instance.allThreeItemAchFound)
    			GameManager.Instance.currentLevel = 52;
			
    		else if (inputForCalculation.Text == "PDTA" && !GameManager.Instance.allThreeItemAchFound)
    			labelResult.text = "Secret Level has not been unlocked yet.";

    		else
    			labelResult.text = "Passkey is incorrect.";

			// This check runs after the matching and reads the matched level (1 when nothing
			// matched). Levels 16 and up need allLevelsUnlocked; otherwise this message replaces any
			// earlier one.
			if (GameManager.Instance.currentLevel >= 16 && !GameManager.allLevelsUnlocked) {
				labelResult.text = "This level is available only in the full version.";
				// currentLevel keeps the blocked value here, and only this return stops the load
				// below from running.
				return;
			}			
    		
            // Levels 2 to 52 load, and 1 does not. For example, a wrong four-character code keeps
            // level 1, so only its message is shown and nothing fades.
            if (GameManager.Instance.currentLevel >= 2 && GameManager.Instance.currentLevel <= 52) {
    			// The fade begins at once, while the scene change waits in the coroutine.
    			GameManager.Instance.FadeToBlack();
                // The chosen level is copied into saveCurrentLevel, and startedFromBeginning is
                // cleared before loading.
                GameManager.Instance.saveCurrentLevel = GameManager.Instance.currentLevel;
                GameManager.Instance.startedFromBeginning = false;
    			// The coroutine runs on this component, so it stops if this object is destroyed or
    			// deactivated before the delay ends.
    			StartCoroutine(WaitBeforeLoadingLevel());
            }
    	}
		
    	else if (inputForCalculation.Text.Length == 0)
			labelResult.text = "No passkey has been entered.";
    	
		else
			labelResult.text = "Enter a proper passkey.";
	}
	
	/// <summary>
	/// Waits half a second of scaled game time, so a time scale of zero would hold the load back.
	/// It then hands control to PlayGame.
	/// </summary>
	IEnumerator WaitBeforeLoadingLevel() {
		yield return new WaitForSeconds (.5f);
		GameManager.Instance.PlayGame();
	}
}
