/*
 * Turns a level thumbnail into a button. SetupSprite sets its picture and index and enables input.
 * After that, a tap or left click on it plays selectSnd and raises Touched with this GameObject
 * and the index.
 */
using UnityEngine;

public class LevelSelectControl : MonoBehaviour {
	public delegate void EventHandler( GameObject e, int id );
	public event EventHandler Touched;
	
	public tk2dSprite levelPic;
	
	public AudioClip selectSnd;
	
	private bool makeClickable = false;
	private int IDX;

	private void Update () {	
		if( !makeClickable ) return;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			if(Input.touchCount > 0) {
				// Every touch that begins over the button this frame fires OnTouched, so two
				// fingers landing together raise Touched twice.
				for(int i = 0; i < Input.touchCount; ++i) {
					if(Input.GetTouch(i).phase == TouchPhase.Began) {
						if(HitTestCollider(Input.GetTouch(i).position)) {
							OnTouched();       
						}
					}
				}
			}
		}
		else {
			if(Input.GetMouseButtonDown(0)) {
				if(HitTestCollider(new Vector2(Input.mousePosition.x, Input.mousePosition.y))) {
					OnTouched();       
				}
			}
		}
	}

	/// <summary>
	/// Casts a ray from the main camera through the screen point against this object's own
	/// collider, up to 100 units, and accepts only a hit tagged Select.
	/// </summary>
	private bool HitTestCollider(Vector2 pos) {
		bool hit = false;
		RaycastHit info;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(pos.x, pos.y, 0.0f));
		if(collider.Raycast(ray, out info, 100.0f)) {
			if(info.transform.tag == "Select") {
				hit = true;
			}
		}

		return hit;
	}

	private void OnTouched() {
		PlayAudio( selectSnd );
		
		if( Touched != null ) {
			Touched( gameObject, IDX );	
		}
	}
	
	public void SetupSprite( string lvlPic, int idx ) {
		levelPic.spriteId = levelPic.GetSpriteIdByName(lvlPic);
		makeClickable = true;
		IDX = idx;
	}
	
	private void PlayAudio( AudioClip clip ) {
		if( audio && clip ) {
			audio.clip = clip;
			audio.Play();	
		}
	}
}
