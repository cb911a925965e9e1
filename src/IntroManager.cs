/*
 * Plays a timed intro sequence driven by a counter that ticks once per second. FixedUpdate
 * compares introTime with fixed second marks and acts only when the object's tag matches the step:
 * captions and fades need "DisplayText", and the depth change needs "Intro2". The per-instance
 * moved flag alternates between steps, so each step fires once even though FixedUpdate runs many
 * times per second. The last step stops the counter and starts the campaign.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {
	
	private float Time1 = 5;
    private float Time2 = 9;
    private float TimeX = 10;
    private float TimeY = 12;
    private float Time3 = 11;
    private float Time4 = 14;
    private float Time5 = 21;
    private float Time6 = 23;
	private float introTime;
	private bool moved;
	public TextMesh displayText;
	
	void Awake () {
	}
	
	void Start () {	
		if( gameObject.tag == "DisplayText" ) {
			displayText.gameObject.SetActiveRecursively(true);
			MusicManager.Instance.StopMenuMusic();
		}
		// The first tick lands at 0.1 s and later ticks follow every second, so introTime reaches
		// 5 about 4.1 s after Start.
		InvokeRepeating( "UpdateTime", 0.1f, 1.0f );
	}
	
	void FixedUpdate() {
		
		// Exact float comparison works because introTime only grows in whole steps of 1 from 0. In
		// time order the marks are 5, 9, 10, 11, 12, 14, 21 and 23.
		if( introTime == Time1 ) {
			if(moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = true;
				displayText.transform.position = new Vector3( 0.5f, -1.32f, 0f );
				displayText.alignment = TextAlignment.Center;
				displayText.text = "Once upon a time,\nthe adventurous Princess Lullaby ...";
			}
		} else if ( introTime == Time2 ) {
			if(!moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = false;
				displayText.text = string.Empty;
			}
		} else if ( introTime == TimeX ) {
			if(moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = true;
				GameManager.Instance.FadeToBlack();
			}
		} else if ( introTime == TimeY ) {
			if(!moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = false;
				GameManager.Instance.FadeFromBlack();
			}
		} else if( introTime == Time3 ) {
			if(moved) return;
			if( gameObject.tag == "Intro2" ) {			  
				moved = true;
				transform.position = new Vector3( gameObject.transform.position.x, gameObject.transform.position.y, 0.05f );
			}
		} else if( introTime == Time4 ) {
			if(moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = true;
				displayText.transform.position = new Vector3( 0.72f, -1.48f, 0f );
				displayText.alignment = TextAlignment.Left;
				displayText.text = "...set out for Forest Marrowness\nto find the Magic Floating Cloak.";
			}
		} else if ( introTime == Time5 ) {
			if(!moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = false;
				displayText.text = string.Empty;
			}
		} else if( introTime == Time6 ) {
			if(moved) return;
			if( gameObject.tag == "DisplayText" ) {			  
				moved = true;
				CancelInvoke( "UpdateTime" );
				GameManager.Instance.Campaign();
			}
		} 
	}
		
	public void UpdateTime() {
		introTime = introTime + 1;
	}
}
