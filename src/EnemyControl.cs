/*
 * Runs a two-point mover whose behaviour depends on its tag. A Thief patrols back and forth and
 * can be destroyed for points. An Icicle falls from start to end, dies and respawns. Other tags
 * patrol until the player touches them. The patrol points set the axis: differing x values give a
 * horizontal path that keeps the sprite's y, and equal x values give a vertical path that keeps
 * its x. Legs chain through iTween oncomplete callbacks, headingToStart records the current leg,
 * and Update calls Pause or UnPause once per change of gameMode.
 */
using UnityEngine;
using System.Collections;

public class EnemyControl : MonoBehaviour {
	//Score
	int scoreThief = 500;
	
	
	/* Collider of the enemy */
	public Collider theCollider;
	/* The enemy itself */
	public Transform theActualEnemy;
	tk2dSpriteAnimator enemySprite;

	public Transform patrolPointStart;
	Patrolpoint ppStart;
	public Transform patrolPointEnd;
	Patrolpoint ppEnd;
	
	/* The speed the enemy is walking at. */
	public float walkSpeed = 0.25f;
		
	Vector3 leftFlip = new Vector3(0, 180, 0);

	/// <summary>
	/// True only while walking toward the start point. Icicles never set it, so their resume always
	/// goes through the end-point branch.
	/// </summary>
	bool headingToStart = false;
	bool pausedGame = false;
	/// <summary>
	/// Set only for Icicles while paused. A respawn timer that finishes during the pause exits, and
	/// UnPause starts a fresh one.
	/// </summary>
	bool pause = false;
	
	/// <summary>
	/// Set by Die, it blocks further contacts; only a respawned Icicle clears it.
	/// </summary>
	bool enemyGotHit;
	
	/* Animation list */
	public string walkLeftAnim = "walkLeftAnim";
	public string walkRightAnim = "walkRightAnim";
	public string walkDownAnim = "walkDownAnim";
	public string walkUpAnim = "walkUpAnim";
	public string deathAnim = "deathAnim";
		
	/* Sound for getting hurt */
    public AudioClip hurtHeadSound;
    public AudioClip hurtInvulnerableSound;
	
	void Awake () {
		//Enemy related components
		enemySprite = GetComponentInChildren<tk2dSpriteAnimator>();
		theActualEnemy = enemySprite.gameObject.transform;
		
		ppStart = patrolPointStart.GetComponent<Patrolpoint>();
		ppEnd = patrolPointEnd.GetComponent<Patrolpoint>();

		theActualEnemy.position = new Vector3(theActualEnemy.position.x, theActualEnemy.position.y, theActualEnemy.position.z);
		
		gameObject.layer = (int)Flags.Level.Enemy;
	}
	
	/// <summary>
	/// A start point to the right of the end mirrors walkRightAnim with a 180 degree y rotation.
	/// For non-Thief tags with equal x and a start y not below the end y, no branch matches, and
	/// the animator keeps its current clip.
	/// </summary>
	void Start () {	
		if(gameObject.tag == "Thief") {
			if(patrolPointStart.position.x != patrolPointEnd.position.x) {
				enemySprite.Play(walkRightAnim);
				enemySprite.AnimationCompleted = null;
			}
			else {
				enemySprite.Play(walkDownAnim);
				enemySprite.AnimationCompleted = null;
			}
		}
		
		else{	
			if(patrolPointStart.position.x < patrolPointEnd.position.x) {
				enemySprite.Play(walkRightAnim);
				enemySprite.AnimationCompleted = null;
			}
			else if(patrolPointStart.position.x > patrolPointEnd.position.x) {
				enemySprite.Play(walkRightAnim);
				enemySprite.AnimationCompleted = null;
				theActualEnemy.eulerAngles = leftFlip;
			}
			else if(patrolPointStart.position.y < patrolPointEnd.position.y){
				enemySprite.Play(walkRightAnim);
				enemySprite.AnimationCompleted = null;
			}
		}
	
		MoveToPatrolPointEnd();
	}	

	// Update is called once per frame
	void Update () {	
		if(GameManager.Instance.gameMode == GameManager.GameMode.Paused && pausedGame == false) {
			pausedGame = true;
			Pause();
		}
		else if(GameManager.Instance.gameMode != GameManager.GameMode.Paused && pausedGame == true){
			pausedGame = false;
			UnPause();
		}
			
	}	
	
	
	// Called once each Physics tick
	void FixedUpdate () {
		
	}

	/// <summary>
	/// Only Thieves and other patrollers take this leg. It ends by calling MoveToPatrolPointEnd, so
	/// the two methods keep alternating.
	/// </summary>
	void MoveToPatrolPointStart() {
		headingToStart = true;
		
		if(patrolPointStart.position.x != patrolPointEnd.position.x) {
			enemySprite.Play(walkLeftAnim);
			enemySprite.AnimationCompleted = null;
			
			iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointStart.position.x, theActualEnemy.position.y, theActualEnemy.position.z),
			                                              "speed", walkSpeed,
			                                              "easetype", "linear",
			                                              "oncomplete", "MoveToPatrolPointEnd",
			                                              "oncompletetarget", gameObject));
		}
		else {
			enemySprite.Play(walkDownAnim);
			enemySprite.AnimationCompleted = null;
			
			iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(theActualEnemy.position.x, patrolPointStart.position.y, theActualEnemy.position.z),
			                                              "speed", walkSpeed,
			                                              "easetype", "linear",
			                                              "oncomplete", "MoveToPatrolPointEnd",
			                                              "oncompletetarget", gameObject));	
		}
	}
	
	void WaitTillReSpawnIcicle()	{
		// A timer still waiting is replaced, so only one respawn is ever pending.
		StopAllCoroutines();
		StartCoroutine (MoveReSpawnedIcicle());
	}
	
	/// <summary>
	/// After 2.5 seconds, the Icicle is removed for good if the fountain is active, and nothing
	/// happens if paused. Otherwise it is put back on the start point at z -0.001, its hit flag is
	/// cleared and it falls again.
	/// </summary>
	IEnumerator MoveReSpawnedIcicle()
	{
	    yield return new WaitForSeconds(2.5f);
		
		if(GameManager.Instance.fountainActivated) {
			Destroy (transform.parent.gameObject);
			yield break;
		}
		
		if(pause)
    		yield break;
		
		enemySprite.Play(walkRightAnim);
		enemySprite.AnimationCompleted = null;
		
		if(patrolPointStart.position.x != patrolPointEnd.position.x)
			transform.position = new Vector3(patrolPointStart.position.x, theActualEnemy.position.y, -0.001f);
		else
			transform.position = new Vector3(theActualEnemy.position.x, patrolPointStart.position.y, -0.001f);
		
    	enemyGotHit = false;
    	MoveToPatrolPointEnd();		
	}
	
	/// <summary>
	/// Icicles fall at three times walkSpeed and call Die on arrival instead of turning around;
	/// with walkSpeed 0.25 that is 0.75 units per second.
	/// </summary>
	void MoveToPatrolPointEnd() {
		if(gameObject.tag == "Icicle") {
			if(patrolPointStart.position.x != patrolPointEnd.position.x) {
				iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointEnd.position.x, theActualEnemy.position.y, theActualEnemy.position.z),
				                                             "speed", walkSpeed * 3.0f,
				                                             "easetype", "linear",
				                                             "oncomplete", "Die",
				                                             "oncompletetarget", gameObject));	
			}
			else {
				iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(theActualEnemy.position.x, patrolPointEnd.position.y, theActualEnemy.position.z),
				                                             "speed", walkSpeed * 3.0f,
				                                             "easetype", "linear",
				                                             "oncomplete", "Die",
				                                             "oncompletetarget", gameObject));
			}
		}
		
		else {
			headingToStart = false;
			
			if(patrolPointStart.position.x != patrolPointEnd.position.x){
				enemySprite.Play(walkRightAnim);
				enemySprite.AnimationCompleted = null;
				iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointEnd.position.x, theActualEnemy.position.y, theActualEnemy.position.z),
				                                             "speed", walkSpeed,
				                                             "easetype", "linear",
				                                             "oncomplete", "MoveToPatrolPointStart",
				                                             "oncompletetarget", gameObject));
			}
			else {
				enemySprite.Play(walkUpAnim);
				enemySprite.AnimationCompleted = null;	
					iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(theActualEnemy.position.x, patrolPointEnd.position.y, theActualEnemy.position.z),
					                                             "speed", walkSpeed,
					                                             "easetype", "linear",
					                                             "oncomplete", "MoveToPatrolPointStart",
					                                             "oncompletetarget", gameObject));	
			}
		}
	}
	
	/// <summary>
	/// Player-layer contacts are filtered in order. MagicCrystal is ignored, then any active hit or
	/// hit start stops processing, so even a Thief ignores other player-layer objects until
	/// gotHitStart clears.
	/// </summary>
	void OnTriggerEnter(Collider triggered) {
		
		if(triggered.gameObject.layer == (int)Flags.Level.Player) {
	
			if(triggered.gameObject.tag == "MagicCrystal")
				return;
			
			if(enemyGotHit || GameManager.Instance.gotHit) {	
				return;
			}
			
			if(GameManager.Instance.gotHitStart) {
				return;
			}
			
			if(triggered.gameObject.tag == "Player") {
				GameManager.Instance.gotHitStart = true;
				GameManager.Instance.totalLivesKept = false;

				// A touched Thief on a horizontal patrol turns away from the player. A player with
				// greater x while it heads to the end sends it to the start. A player at or below
				// its x while it heads to the start sends it to the end. Otherwise it keeps its
				// leg. Vertical patrols apply the same rule to y.
				if(gameObject.tag == "Thief") {
					if(patrolPointStart.position.x != patrolPointEnd.position.x) {
						if(GameManager.Instance.playerCurrentPosition.x > theActualEnemy.position.x && !headingToStart)
							MoveToPatrolPointStart();
						else if(GameManager.Instance.playerCurrentPosition.x <= theActualEnemy.position.x && headingToStart)
							MoveToPatrolPointEnd();
					}
					else {
						if(GameManager.Instance.playerCurrentPosition.y > theActualEnemy.position.y && !headingToStart)
							MoveToPatrolPointStart();
						else if(GameManager.Instance.playerCurrentPosition.y <= theActualEnemy.position.y && headingToStart)
							MoveToPatrolPointEnd();	
					}
				}
			
				else
					Die();
			
				GameManager.Instance.EnemyHit();
			}
			else if(gameObject.tag == "Thief") {
				GameManager.Instance.UpdateTrap();
				Die();
			}
		}
	}
	
	/// <summary>
	/// Die branches only on the Icicle tag. Every other tag goes through DestroyThief, then after
	/// 0.62 seconds adds scoreThief (500) to the score and destroys the parent.
	/// </summary>
	void Die() {
		enemyGotHit = true;
		
		if(gameObject.tag == "Icicle") {
			iTween.Stop(gameObject);	
			
			enemySprite.Play(deathAnim);
			enemySprite.AnimationCompleted = DeathCompleteDelegate;
		}
		else {	
			GameManager.Instance.DestroyThief();
			
			StartCoroutine (WaitTillDestroyThief());
		}
	}
	
	IEnumerator WaitTillDestroyThief()
	{
	    yield return new WaitForSeconds(0.62f);
		
		GameManager.Instance.UpdateScore(scoreThief);
		
		Destroy (transform.parent.gameObject);
	}
	
	/// <summary>
	/// Runs when the Icicle's death animation ends. It moves the root to z 0.025 at the sprite's x
	/// and y, then starts the respawn timer.
	/// </summary>
	void DeathCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		transform.position = new Vector3(theActualEnemy.position.x, theActualEnemy.position.y, 0.025f);
		
		WaitTillReSpawnIcicle();
	}
	
	private void Pause()
	{	
		if(gameObject.tag == "Icicle") {
			pause = true;
		}
		
		iTween.Stop(gameObject);
	}
	
	/// <summary>
	/// An Icicle caught mid-fall resumes falling. One already hit restarts the full 2.5 second
	/// respawn wait.
	/// </summary>
	private void UnPause()
	{
		if(headingToStart)
			MoveToPatrolPointStart();
		else if(!headingToStart) {
			if(gameObject.tag == "Icicle") { 
				pause = false;
				
				if(!enemyGotHit)
					MoveToPatrolPointEnd();
				else
					WaitTillReSpawnIcicle();
			}
			else 
				MoveToPatrolPointEnd();
		}
	}
}
