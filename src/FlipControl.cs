using UnityEngine;

public class FlipControl : MonoBehaviour {
	
	Vector3 leftFlip = new Vector3(0, 180, 0);

	// Use this for initialization
	void Awake () {
		// Exact z 0.0053 is used as a marker in the scene: objects placed at it are mirrored to
		// face left.
		if(transform.position.z == 0.0053f)
			transform.eulerAngles = leftFlip;
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
