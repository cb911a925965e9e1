/*
 * Starts the game through GameManager as soon as this scene's object starts.
 */
using UnityEngine;

public class LoadMainMenu : MonoBehaviour {
	void Start() {
		GameManager.Instance.StartGame();
	}
}
