/*
 * Scales immediate-mode GUI so layouts built for a screen nativeVerticalResolution pixels high fit
 * the real height, and caches the matching scaled width at Start. Example: an 800x600 screen gives
 * ratio 0.5 and scaled width 1600.
 */
using UnityEngine;

public class AbstractMenuBase : MonoBehaviour {
	private float scaledScreenWidth;
	public GUISkin skin;
	public float nativeVerticalResolution = 1200.0f;
	
	public void Start() {
		scaledScreenWidth = GetScaledScreenWidth();
	}
	
	public void OnGUI() {
		GUI.skin = skin;
		float ratio = Screen.height / nativeVerticalResolution;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio, ratio, 1.0f));
	}
	
	
	public float GetScaledScreenWidth() {
		scaledScreenWidth = Screen.width * nativeVerticalResolution / Screen.height;
		return scaledScreenWidth;
	}
	
	public float ScaledScreenWidth {
		get {
			return scaledScreenWidth;
		}
	}
}
