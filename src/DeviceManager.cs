/*
 * Each physics step, turns the screen to whichever landscape side the device is physically held
 * in; any other device orientation, such as portrait or lying flat, leaves the current screen
 * orientation unchanged.
 */
using UnityEngine;

public class DeviceManager : MonoBehaviour {
	
	bool showText;
	
	void Awake () 
	{
		
	}
	
	void FixedUpdate () 
	{
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		if(Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
}
