/*
 * Moves the camera vertically at scene start, keeping its x and z. Screen widths 1120 to 1150
 * inclusive take the inspector's iPhone5CameraYPosition; every other width uses -0.45.
 */
using UnityEngine;

public class CameraPositionMenu : MonoBehaviour {
	public float iPhone5CameraYPosition;
	
	void Start() {
		// The tag check only logs a warning; the camera is repositioned either way.
		if (gameObject.tag != "MainCamera")
			Debug.LogWarning("CameraPosition.Start: This script has to be attached to the main camera in the scenes except levels. It does not seem to be attached to the main camera");
		
		if (Screen.width >= 1120 && Screen.width <= 1150)
			transform.position = new Vector3(transform.position.x, iPhone5CameraYPosition, transform.position.z);
		else
	        transform.position = new Vector3(transform.position.x, -0.45f, transform.position.z);
	}
}
