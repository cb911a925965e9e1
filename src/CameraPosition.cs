/*
 * Sets the attached camera's height once at Start from the screen width and keeps x and z. A
 * camera not tagged MainCamera only gets a warning and is still moved.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//Set the position of the camera
		if (gameObject.tag != "MainCamera") {
			Debug.LogWarning("CameraPosition.Start: This script has to be attached to the main camera in the game level. It does not seem to be attached to the main camera");
		}
		
		// Example: width 1136 gives y -0.49, 960 gives -0.35, and 1024 falls through to -0.25.
		if(Screen.width >= 1120 && Screen.width <= 1150)
		{
			transform.position = new Vector3(transform.position.x, -0.49f, transform.position.z);
		}else if (Screen.width <= 975){
			transform.position = new Vector3(transform.position.x, -0.35f, transform.position.z);
		}else{
			transform.position = new Vector3(transform.position.x, -0.25f, transform.position.z);
		}
		
	}
}
