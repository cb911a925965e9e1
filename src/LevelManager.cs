/*
 * Loads the scenes listed in levels by name and shows loadingImage while a load is under way. The
 * first instance to run Awake becomes Instance. LevelLoaded hides the image, turns the in-game UI
 * flag back on and clears GameManager.Instance.gotHit.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo {
	public string name;
	public AudioClip backgroundMusic;
	public bool keepPlayingCurrentMusic;
}

public class LevelManager : MonoBehaviour {
	private static LevelManager instance;

	public LevelInfo[] levels;
	
	int startLevel;
	int currentLevel;	
	
	public static LevelManager Instance{
		get { return instance; }
	}
	
	public GameObject loadingImage;
    private bool isShown = true;
	
	// Use this for initialization
	void Awake () {
		if( instance == null )
			instance = this;
	}
	
	public void FirstLevel()
	{	
		GameManager.DisplayInGameUi = false;
		
		if(levels.Length > 0)
		{
			// startLevel is never assigned in this class, so this always loads levels[0].
			currentLevel = startLevel;
			
			string nextLevel = levels[currentLevel].name;
			
			Application.LoadLevel(nextLevel);
			
			if (loadingImage != null)
			{
				loadingImage.SetActiveRecursively(isShown);
			}
		}
		else
		{
			Debug.Log ("Please setup a level");
		}
	}
	
	public void NextLevel()
	{
		GameManager.DisplayInGameUi = false;
		
		// GameManager's level number is one-based: currentLevel 3 loads levels[2], and a number
		// past the array length loads nothing.
		currentLevel = GameManager.Instance.currentLevel - 1;
		
		if( currentLevel < levels.Length ) {
			
			string nextLevel = levels[currentLevel].name;
			Application.LoadLevel(nextLevel);
			
			if (loadingImage != null)
			{
				loadingImage.SetActiveRecursively(isShown);
			}
			
		}
	}
	
	public void LevelLoaded(string lvlname)
	{		
		GameManager.DisplayInGameUi = true;
		
		if (loadingImage != null)
		{
			loadingImage.SetActiveRecursively(!isShown);
		}
		
		GameManager.Instance.gotHit = false;
	}
}
