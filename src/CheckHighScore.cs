/*
 * Drives the high-score screen: on start it fills two text meshes with the stored names and scores
 * and, when the total score is positive, opens the on-screen keyboard. Update then trims the typed
 * name and, once the keyboard reports done, saves the entry through LocalHighScores and redraws
 * the lists.
 */
using UnityEngine;

public class CheckHighScore : MonoBehaviour {
	
	public TextMesh listNames;
	public TextMesh listScores;
	private TouchScreenKeyboard keyboard;
	private bool submitted;
	string scoreName = string.Empty;
	private int score;
	
	void Start ()
	{

		score = GameManager.Instance.totalScore;
		LocalHighScores.CheckHighScore(score);
		SetScoreLists ();
	
		// With a score of 0 or less no keyboard opens, so Update never saves anything.
		if(GameManager.Instance.totalScore > 0)
		{
			keyboard = TouchScreenKeyboard.Open(scoreName, TouchScreenKeyboardType.Default);  
		}
	}
	
	void Update () 
	{
		if( keyboard != null )
		{
			// Names are capped at 10 characters while typing, by writing the shortened text back
			// to the keyboard.
			if( keyboard.text.Length > 10 )
				keyboard.text = keyboard.text.Substring( 0, 10 );
			
			// submitted limits the save to a single call, since this check repeats on every later
			// frame.
			if( keyboard.done && ! submitted )
			{
				scoreName = keyboard.text;
				LocalHighScores.SaveHighScore(scoreName, score);
				SetScoreLists ();
				submitted = true;
			}	
		}
	}
	
	void SetScoreLists ()
	{
		string newNames = string.Empty;
		string newScores = string.Empty;
		LocalHighScores.GetScoreList ( out newNames, out newScores);
		
		listNames.text = newNames;
		listScores.text = newScores;
	}

	public void ShowGameCenterLeaderBoard()
	{
		Debug.Log("Showing Game Center Leader Board");
	}
}
