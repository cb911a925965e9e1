/*
 * Pauses gameplay by showing this menu, switching GameManager to Paused, hiding the given
 * toolkit's touch targets and pausing channelOne. It then reports the new state to subscribers of
 * the static OnPause event. Pausing works only while canPause is true, which HUDManager sets when
 * the in-game UI is shown. UnpauseNow reverses these steps on the toolkit stored by Pause, so
 * Pause must have run first.
 */
using UnityEngine;
using System;
using System.Collections;

public class PauseMenu : MonoBehaviour{
	
	float startingPositionX;
	float startingPositionY;
	
	public static bool paused = false;
	
    float prevTimeScale = 1f;
	static Action<bool> OnPause;
    public static bool canPause = false;
	
    private bool isShown = true;
	
	private UIToolkit toolkit;	
	public AudioClip pauseSound;
    public void Awake() {
		startingPositionX = transform.position.x;
		startingPositionY = transform.position.y;
        gameObject.SetActiveRecursively(!isShown);
    }
	
	public void Pause( UIToolkit activeToolkit ) {
		
		Debug.Log ("PauseMenu.Pause");
		if( !canPause ) return;
		
		// From level 36 on, the menu is placed 0.2 right of and 0.99 below its Awake position;
		// earlier levels use that position unchanged.
		if(GameManager.Instance.currentLevel >= 36)
		{
			transform.position = new Vector3(startingPositionX + 0.2f, startingPositionY - 0.99f, transform.position.z);
		}else{
			transform.position = new Vector3(startingPositionX, startingPositionY, transform.position.z);
		}
		
		
		gameObject.SetActiveRecursively(isShown);
		
		GameManager.Instance.gameMode = GameManager.GameMode.Paused;
		toolkit = activeToolkit;
		foreach( ITouchable sprite in toolkit.touchableSprites ) {
			sprite.hidden = true;
		}
		
		MusicManager.Instance.channelOne.Pause();
		MusicManager.Instance.StartFX(pauseSound);
		
		// paused is set before DoPause because subscribers receive this static field's value.
		paused = true;
		DoPause();
	}
	public void Unpause( UIButton button ) {
		UnpauseNow();
	}
	
	public void UnpauseNow() {
		gameObject.SetActiveRecursively(!isShown);
		
		GameManager.Instance.gameMode = GameManager.GameMode.Playing ;
		foreach( ITouchable sprite in toolkit.touchableSprites ) {
			sprite.hidden = false;
		}
	
		
		MusicManager.Instance.channelOne.Play();
		
		paused = false;
		DoPause();
		
	}
	
	public IEnumerator Quit ( UIButton button ) {
		// The half-second wait lets StopLevelMusic's fade run for a while before PlayMenuMusic
		// starts the menu track, which also clears the stop that StopLevelMusic queued.
		yield return new WaitForSeconds(0.5f);
		MusicManager.Instance.PlayMenuMusic();
		Unpause(null);
		GameManager.Instance.HighScoreQuit();
	}	

	public void Yes(){
		MusicManager.Instance.StopLevelMusic();
		GameManager.Instance.PlayPauseButtonSound();
		Debug.Log ("WANTS QUIT");
		StartCoroutine( Quit(null));
	}


	public void No(){
		GameManager.Instance.PlayPauseButtonSound();
		Debug.Log ("WANTS RESUME");
		Unpause(null);
	}

	public void ReLoadCurrentLevel(){
		GameManager.Instance.gotHitStart = true;
		GameManager.Instance.PlayPauseButtonSound();
		Unpause(null);
		GameManager.Instance.EnemyHit();
	}
	
	public static void RegisterOnPauseEvent( Action<bool> pause ) {
		OnPause += pause;
	}
	public static void UnregisterOnPauseEvent( Action<bool> pause ) {
		OnPause -= pause;
	}
	
	private static void DoPause() {
		if ( OnPause != null) {
			OnPause(paused);
		}	
	}
}
