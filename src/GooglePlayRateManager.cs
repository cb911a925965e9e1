/*
 * Opens the game's Android market page as soon as the object starts.
 */
using UnityEngine;

public class GooglePlayRateManager : MonoBehaviour {

	void Start () {
		Application.OpenURL("market://details?id=com.example.game/");
	}
	
	void Update () {
	}
}
