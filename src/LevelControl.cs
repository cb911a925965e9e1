/*
 * Tells LevelManager which level loaded, using prettyUiLevelName unless it is empty, else the
 * scene name. It is skipped when there is no LevelManager.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	public string prettyUiLevelName = string.Empty;
	
	// Use this for initialization
	private void Start () {
		if(LevelManager.Instance) {
			LevelManager.Instance.LevelLoaded( prettyUiLevelName != string.Empty ?  prettyUiLevelName : Application.loadedLevelName );	
		}
	}
}
