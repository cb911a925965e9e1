/*
 * Drives a guard that loops around four patrol points with iTween, turns to face the player when
 * touched, then resumes its loop. Each MoveToPatrolPoint method records its leg in the headingTo
 * flags, picks a walk animation and tweens the child sprite toward its point. The tween's
 * oncomplete calls the next method, so the cycle runs one, two, three, four, one. Update watches
 * GameManager.gameMode and calls Pause or UnPause once per transition. UnPause and the post-hit
 * coroutine both restart whichever leg the flags record.
 */
using UnityEngine;
using System.Collections;

public class Enemy2Control : MonoBehaviour
{ 	
  //Score
  int scoreGuard = 500;
	
 /* Collider of the enemy */
  public Collider theCollider;

  /* The sprite of the enemy */
  public Transform theActualEnemy;
  /// <summary>
  /// This animator is found on a child in Awake, and its transform replaces theActualEnemy, so any
  /// inspector value of that field is overwritten.
  /// </summary>
  tk2dSpriteAnimator enemySprite;

  public Transform patrolPointOne;
  Patrolpoint ppOne;
  public Transform patrolPointTwo;
  Patrolpoint ppTwo;
  public Transform patrolPointThree;
  Patrolpoint ppThree;
  public Transform patrolPointFour;
  Patrolpoint ppFour;

  /* The speed the enemy is walking at. */
  public float walkSpeed = 0.25f;

  /* Animation list */
  public string walkRightAnim = "walkRightAnim";
  public string walkDownAnim = "walkDownAnim";
  public string walkUpAnim = "walkUpAnim";

  Vector3 rightFlip = Vector3.zero;
  Vector3 leftFlip = new Vector3(0, 180, 0);

  /// <summary>
  /// All four flags start true, but Start always calls one MoveTo method, which leaves exactly one
  /// set. The resume code checks them in order, one to four.
  /// </summary>
  bool headingToOne = true;
  bool headingToTwo = true;
  bool headingToThree = true;
  bool headingToFour = true;
  /// <summary>
  /// Mirrors whether the last seen gameMode was Paused, so Pause and UnPause run once per change
  /// rather than every frame.
  /// </summary>
  bool pausedGame = false;

  /// <summary>
  /// Set on the first qualifying contact and not cleared anywhere in this class, so every later
  /// contact returns early.
  /// </summary>
  bool enemyGotHit;
		
  /* Sound for getting hurt */
  public AudioClip hurtHeadSound;
  public AudioClip hurtInvulnerableSound;
	
		
  void Awake()
  {
    // Enemy related components
    enemySprite = GetComponentInChildren<tk2dSpriteAnimator>();
    theActualEnemy = enemySprite.gameObject.transform;

    ppOne = patrolPointOne.GetComponent<Patrolpoint>();
    ppTwo = patrolPointTwo.GetComponent<Patrolpoint>();
    ppThree = patrolPointThree.GetComponent<Patrolpoint>();
    ppFour = patrolPointFour.GetComponent<Patrolpoint>();

    theActualEnemy.position = new Vector3(theActualEnemy.position.x, theActualEnemy.position.y, theActualEnemy.position.z);
		
    gameObject.layer = (int)Flags.Level.Enemy;
  }

  /// <summary>
  /// Chooses the first leg with exact float comparisons against the root position, in this order:
  /// point one's x, then point three's x, then point two's y. A guard matching none of these begins
  /// toward point four.
  /// </summary>
  void Start()
  {		
    enemySprite.Play(walkDownAnim);
    enemySprite.AnimationCompleted = null;
		
    // Start walking towards the patrol point that matches the current position.
    if(transform.position.x == patrolPointOne.position.x)
      MoveToPatrolPointOne();
    else if(transform.position.x == patrolPointThree.position.x)
      MoveToPatrolPointThree();
    else if(transform.position.y == patrolPointTwo.position.y)
      MoveToPatrolPointTwo();
    else
      MoveToPatrolPointFour();
			
  }	

  // Update is called once per frame
  void Update ()
  {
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
  void FixedUpdate ()
  {
	
  }

  /// <summary>
  /// Faces up or down by comparing the root's y with point one's y, then tweens linearly at
  /// walkSpeed units per second. At 0.25, a 2 unit leg takes 8 seconds.
  /// </summary>
  void MoveToPatrolPointOne() {
		
    headingToOne = true;
    headingToTwo = false;
    headingToThree = false;
    headingToFour = false;
		
    //If character is below position one, walk up, else walk down
    if(this.transform.position.y < patrolPointOne.position.y) {
      enemySprite.Play(walkUpAnim);
      enemySprite.AnimationCompleted = null;
    }
    else{
      enemySprite.Play(walkDownAnim);
      enemySprite.AnimationCompleted = null;
    }
			
    //Tween the character to position 1
    iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointOne.position.x, patrolPointOne.position.y, theActualEnemy.position.z),
                                                         "speed", walkSpeed,
                                                         "easetype", "linear",
                                                         "oncomplete", "MoveToPatrolPointTwo",
                                                         "oncompletetarget", gameObject));
  }

  /// <summary>
  /// Legs two and four both play walkRightAnim. They differ only in y rotation: 0 here, and 180 on
  /// leg four, which mirrors the sprite to walk left.
  /// </summary>
  void MoveToPatrolPointTwo() {
		
    headingToOne = false;
    headingToTwo = true;
    headingToThree = false;
    headingToFour = false;
		
    enemySprite.Play(walkRightAnim);
    enemySprite.AnimationCompleted = null;
    theActualEnemy.eulerAngles = rightFlip;
		
    //Tween the character to position 2
    iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointTwo.position.x, patrolPointTwo.position.y, theActualEnemy.position.z),
                                                          "speed", walkSpeed,
                                                          "easetype", "linear",
                                                          "oncomplete", "MoveToPatrolPointThree",
                                                          "oncompletetarget", gameObject));
  }

  void MoveToPatrolPointThree() {
		
    headingToOne = false;
    headingToTwo = false;
    headingToThree = true;
    headingToFour = false;
		
    //If character is above position three, walk down, else walk up
    if(this.transform.position.y > patrolPointThree.position.y){
      enemySprite.Play(walkDownAnim);
      enemySprite.AnimationCompleted = null;
    }
    else {
      enemySprite.Play(walkUpAnim);
      enemySprite.AnimationCompleted = null;
    }		
    //Tween the character to position 3
    iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointThree.position.x, patrolPointThree.position.y, theActualEnemy.position.z),
                                                          "speed", walkSpeed,
                                                          "easetype", "linear",
                                                          "oncomplete", "MoveToPatrolPointFour",
                                                          "oncompletetarget", gameObject));
  }
	
  void MoveToPatrolPointFour() {
		
    headingToOne = false;
    headingToTwo = false;
    headingToThree =false;
    headingToFour = true;
		
    enemySprite.Play(walkRightAnim);
    enemySprite.AnimationCompleted = null;
			
    theActualEnemy.eulerAngles = leftFlip;
		
    //Tween the character to position 4
    iTween.MoveTo(theActualEnemy.gameObject, iTween.Hash("position", new Vector3(patrolPointFour.position.x, patrolPointFour.position.y, theActualEnemy.position.z),
                                                          "speed", walkSpeed,
                                                          "easetype", "linear",
                                                          "oncomplete", "MoveToPatrolPointOne",
                                                          "oncompletetarget", gameObject));
  }
	
  /// <summary>
  /// Only an object on the player layer tagged Player counts. The contact is ignored while this
  /// guard, or GameManager, already records a hit or a hit start. gotHitStart is set here before
  /// EnemyHit is called.
  /// </summary>
  void OnTriggerEnter(Collider triggered) {			
    if(triggered.gameObject.layer == (int)Flags.Level.Player && triggered.gameObject.tag == "Player") {
		
      if(enemyGotHit || GameManager.Instance.gotHit) {	
        return;
      }
		
      if(GameManager.Instance.gotHitStart)
        return;

      enemyGotHit = true;
      GameManager.Instance.gotHitStart = true;
			
      GameManager.Instance.totalLivesKept = false;

      iTween.Stop(gameObject);
			
      // Faces the player. If the player is within 0.2 of the sprite's y, they are to the side, so
      // the guard turns left or right. If within 0.2 of its x, the player is below or above.
      // Example: a player at (1.0, 2.1) against a sprite at (1.5, 2.0) falls in the first band, so
      // the guard faces left. A player outside both bands leaves the current animation unchanged.
      if(GameManager.Instance.playerCurrentPosition.x <= theActualEnemy.position.x && GameManager.Instance.playerCurrentPosition.y <= theActualEnemy.position.y + 0.2f && GameManager.Instance.playerCurrentPosition.y >= theActualEnemy.position.y - 0.2f) {
        enemySprite.Play(walkRightAnim);
        enemySprite.AnimationCompleted = null;
        theActualEnemy.eulerAngles = leftFlip;
			}
      else if(GameManager.Instance.playerCurrentPosition.x > theActualEnemy.position.x && GameManager.Instance.playerCurrentPosition.y <= theActualEnemy.position.y + 0.2f && GameManager.Instance.playerCurrentPosition.y >= theActualEnemy.position.y - 0.2f) {
        enemySprite.Play(walkRightAnim);
        enemySprite.AnimationCompleted = null;
        theActualEnemy.eulerAngles = rightFlip;
      }
      else if(GameManager.Instance.playerCurrentPosition.y <= theActualEnemy.position.y && GameManager.Instance.playerCurrentPosition.x <= theActualEnemy.position.x + 0.2f && GameManager.Instance.playerCurrentPosition.x >= theActualEnemy.position.x - 0.2f) {
        enemySprite.Play(walkDownAnim);
        enemySprite.AnimationCompleted = null;
      }
      else if(GameManager.Instance.playerCurrentPosition.y > theActualEnemy.position.y && GameManager.Instance.playerCurrentPosition.x <= theActualEnemy.position.x + 0.2f && GameManager.Instance.playerCurrentPosition.x >= theActualEnemy.position.x - 0.2f) {
        enemySprite.Play(walkUpAnim);
        enemySprite.AnimationCompleted = null;
      }

      // After 0.25 seconds, the recorded leg restarts from wherever the sprite is and re-chooses
      // its animation.
      StartCoroutine (WaitTillContWalking());
			
      GameManager.Instance.EnemyHit();
    }
  }

  IEnumerator WaitTillContWalking()
  {
    yield return new WaitForSeconds(0.25f);
		
    if(headingToOne)
      MoveToPatrolPointOne();
    else if(headingToTwo)
      MoveToPatrolPointTwo();
    else if(headingToThree)
      MoveToPatrolPointThree();
    else if(headingToFour)
      MoveToPatrolPointFour();
  }
		
  private void Pause()
  {		
    iTween.Stop(gameObject);
  }

  /// <summary>
  /// Restarting a leg from the current position keeps the same pace, because iTween's speed option
  /// derives the duration from the remaining distance.
  /// </summary>
  private void UnPause()
  {
    if(headingToOne)
      MoveToPatrolPointOne();
    else if(headingToTwo)
      MoveToPatrolPointTwo();
    else if(headingToThree)
      MoveToPatrolPointThree();
    else if(headingToFour)
      MoveToPatrolPointFour();
  }
}
