/*
 * Runs the game's flow from a single object that survives scene loads: it keeps one instance,
 * holds the run's state (level, score, timer, inventory counts, crystal spots, input flags,
 * achievements) in public fields that other components read and write, and saves progress and
 * achievement flags through PlayerPrefs. Menu actions call FadeToBlack and then store a callback,
 * which FadeToBlackFinished runs once the overlay is opaque; this is how scene changes are put in
 * order. A level starts in LoadNextLevel, which resets per-level state and picks the crystal and
 * time limits. FinishLoadingNextLevel then fills the HUD and starts the once-per-second UpdateTime
 * countdown. After completion, UpdateTime switches to a fast bonus mode that turns remaining
 * seconds into points and then advances and saves the level, while HUD text is pushed with
 * SendMessage to components on the same GameObject.
 */
using DressProfile;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Parameterless action stored in callbackDelegate and run by a fade's finish handler.
	/// </summary>
	public delegate void Callback();
	
	/// <summary>
	/// Only Playing lets the *Activated methods raise input flags, and UpdateTime returns at once
	/// while Paused; Loading is set by the menu paths while a fade or scene change is pending.
	/// </summary>
	public enum GameMode
	{
		Loading = 0,
		Playing = 1,
		Paused = 2,
	}
	
	public GameMode		gameMode;               // Game mode
	
	public bool			useButton;              // Disable button use when transition is running
	public bool			leftButton;				// Left Button
	public bool			rightButton;			// Right Button
	public bool			upButton;				// Up Button
	public bool			downButton;				// Down Button
	public bool			interactButton;			// Interact Button
	public bool         pauseButton;            // Pause Button
	public bool         undoButton;             // Undo Button
	
	/// <summary>
	/// Each of these is raised together with its button flag, and AllowPressingDirectionButton
	/// clears all four 0.5 seconds later, so a press on one direction is refused again for that
	/// half second.
	/// </summary>
	public bool			leftButtonPressed;		// Left Button is pressed
	public bool			rightButtonPressed;		// Right Button is pressed
	public bool			upButtonPressed;		// Up Button is pressed
	public bool			downButtonPressed;		// Down Button is pressed
	
	/// <summary>
	/// Set by the first Awake to run; later copies destroy themselves instead, and
	/// OnApplicationQuit clears it.
	/// </summary>
	private static GameManager 		instance;           // Singleton instance
	/// <summary>
	/// Both fade finish handlers share this field: whichever runs first invokes the stored action
	/// and sets it to null, so each action runs at most once. BackToMenu and DeleteAchievements
	/// null it to drop a pending action.
	/// </summary>
	public static Callback 		callbackDelegate;   // Callback delegate when fading is done
	
	public bool					DEBUG = false;      // Show debugging messages
		
    public PauseMenu 			pauseMenu;          // Pause menu object
	public int 					collectedMagicCrystals;
    
    public int 					totalScore;         // Store total score of the game
    public float 				totalTime = 199.0f;     // Store total time for level


	/// <summary>
	/// Static, so the value stays the same when scenes change; it starts true until a caller sets
	/// ShowStory.
	/// </summary>
	private static bool showStory = true;
	// Property for singleton instance
	public static GameManager Instance 
	{
		get
		{
			
			return instance;
		}
	}

	public static bool ShowStory
	{
		get
		{
			return showStory;
		}
		set
		{
			showStory = value;
		}
	}

	public int CollectedMagicCrystals 
	{ 
		get 
		{ 
			return collectedMagicCrystals; 
		} 
		set 
		{ 
			collectedMagicCrystals = value; 
		} 
	}
	public float TotalTime 
	{ 
		get 
		{ 
			return totalTime; 
		} 
		set 
		{ 
			totalTime = value; 
		} 
	}
	public int TotalScore 
	{ 
		get 
		{ 
			return totalScore; 
		} 
		set 
		{
			totalScore = value; 
		} 
	}
	
    public HUDManager			hudManager;

	/// <summary>
	/// Static backing field; the setter below also pushes the change to the HUD.
	/// </summary>
	private static bool displayInGameUi;
	/// <summary>
	/// Never assigned in this class, so it stays 0 and FadeFromBlack tweens the overlay to fully
	/// transparent.
	/// </summary>
	private float				alphaOut;                               // Alpha overlay for fading to black
	public GameObject 			black;                                  // Game Object for Overlay fading
    private GameObject 			fadeCaller;                             // Game Object that calls fading
	private float 				fadeSpeedIn 		= 0.25f;            // Fading in speed in seconds
	private float 				fadeSpeedOut 		= 0.25f;            // Fading out speed in seconds
    /// <summary>
    /// Target alpha for FadeToBlack; 1 leaves the overlay fully opaque when the tween ends.
    /// </summary>
    private float 				alphaIn 			= 1.0f;             // Alpha value for overlay fading
	public static bool DisplayInGameUi
	{
		get 
		{
			return displayInGameUi; 
		}
		set
		{
			// The value is stored first and then sent on as a ShowInGameUI or HideInGameUI
			// message. The instance checks skip the message when the setter runs before Awake or
			// after OnApplicationQuit has cleared the singleton.
			displayInGameUi = value;
			if(displayInGameUi)
			{
				if(instance) instance.SendMessage("ShowInGameUI");
			}
			else 
			{
				if(instance) instance.SendMessage("HideInGameUI");
			}
		}
	}

	/// <summary>
	/// Crystals needed to finish the current level; LoadNextLevel sets it from the level table and
	/// LoadMainMenu resets it to 3.
	/// </summary>
	public int					totalMagicCrystals;

    public bool					showTimeBonusText;
    public bool					addTimeBonus; // Add Bonus - UpdateTime called with InvokeRepeating
    public bool					addingTimeBonus; // Adding Bonus - UpdateTime called with InvokeRepeatingg
    public bool					timeRunOut; // The Time ran out! Game is over
    
    /// <summary>
    /// During the bonus count each remaining second is worth 10 points, so a level finished with 37
    /// seconds left gains 370.
    /// </summary>
    private int					scoreTime = 10; // Points per remaining second
	/// <summary>
	/// Added by FinishCompletedLevel and by the level-51 branch of UpdateMagicCrystal;
	/// completedScore is the matching label.
	/// </summary>
	private int					scoreLevel = 25000; // Points for finishing level

	public int					saveCurrentLevel = 1;
	public int					currentLevel = 1;

	/// <summary>
	/// These three hold the checkpoint, meaning the score and achievement counters as they stood
	/// when the current level began. Awake reads them from PlayerPrefs, the bonus count refreshes
	/// them when a level is cleared, ReLoadLevel and ContinueGame restore them, and PlayGame zeroes
	/// them.
	/// </summary>
	private int					reSetScoreValue;
    private int					reSetAchievementObjectsValue;
    private int					reSetAchievementBridgeValue;
	private string				levelText = "Level";
	
	/// <summary>
	/// Makes the level-4 hint get scheduled once per PlayGame, even when level 4 is reloaded after
	/// a hit.
	/// </summary>
	private bool				reLoadText;
	
	private bool				gameEnded;
	public bool					GameEnded
	{
		get
		{
			return gameEnded;
		}
	}
	
	private string				achievementText = "Achievement unlocked!";
    private string				congratulationsText = "CONGRATULATIONS!\nYou have mastered all puzzles\nand found the Magic Floating Cloak.";
    private string				completedText = "Level completed!";
    private string				completedScore = "+25000";
	/// <summary>
	/// WaitBeforeFinishingLastLevel first counts the end-of-campaign achievements here and then
	/// replaces the count with the points it gives. Only LoadMainMenu sets it back to zero.
	/// </summary>
	private int					addAchievementScore;
	private int					achievementScore = 35000;
	
	/// <summary>
	/// Set by GoToHighScore and by the level-16 stop; HighScore then restarts the menu music once
	/// and clears the flag.
	/// </summary>
	private bool				playMenuMusic;
    
    private string				instructionText = "Princess can move only forward\nwhile controlling a Magic Crystal";
    private string				instructionText2 = "Press wand-button to set\nMagic Trap for the Thief";

	public float				offsetPresentX;
	public float				offsetPresentY;
	public bool					fallingPresent;
	public bool					levelCompleted;
	
	/// <summary>
	/// While true, each direction method accepts only the direction currently faced, and
	/// UndoActivated requires it to be set.
	/// </summary>
	public bool					hasMagicCrystal;
	
	/// <summary>
	/// Item counts changed by UpdateHammer, UpdateKeyChest and UpdateMagicScroll; LoadNextLevel
	/// zeroes them at every level load.
	/// </summary>
	public int					hasHammer;
	public int					hasKeyChest;
	public int					hasMagicScroll;
	
	/// <summary>
	/// Read by the next UpdateTime tick outside bonus mode, which adds 51 seconds and clears it
	/// before the usual one-second decrement. For example, 120 left becomes 170 after that tick.
	/// </summary>
	public bool					increaseTime;
	
	public bool					movingLeft;
	public bool					movingRight;
	public bool					movingUp;
	public bool					movingDown;
	
	public bool					facingLeft;
	public bool					facingRight;
	public bool					facingUp;
	public bool					facingDown = true;
	
	/// <summary>
	/// With gotHitStart set and the level not completed, any of these makes Update clear them and
	/// reload the level.
	/// </summary>
	public bool					turnedLeft;
	public bool					turnedRight;
	public bool					turnedUp;
	public bool					turnedDown;
	
	public bool					rePositionedWall = true;
	
	public bool					putMagicCrystalOnSpot;
	
	/// <summary>
	/// Fifteen spot slots. LoadNextLevel resets only the Finished flags at each level, while the
	/// Active flags are reset only by LoadMainMenu.
	/// </summary>
	public bool					magicCrystal1SpotActive;
	public bool					magicCrystal2SpotActive;
	public bool					magicCrystal3SpotActive;
	public bool					magicCrystal4SpotActive;
	public bool					magicCrystal5SpotActive;
	public bool					magicCrystal6SpotActive;
	public bool					magicCrystal7SpotActive;
	public bool					magicCrystal8SpotActive;
	public bool					magicCrystal9SpotActive;
	public bool					magicCrystal10SpotActive;
	public bool					magicCrystal11SpotActive;
	public bool					magicCrystal12SpotActive;
	public bool					magicCrystal13SpotActive;
	public bool					magicCrystal14SpotActive;
	public bool					magicCrystal15SpotActive;
	
	public bool					magicCrystal1SpotFinished;
	public bool					magicCrystal2SpotFinished;
	public bool					magicCrystal3SpotFinished;
	public bool					magicCrystal4SpotFinished;
	public bool					magicCrystal5SpotFinished;
	public bool					magicCrystal6SpotFinished;
	public bool					magicCrystal7SpotFinished;
	public bool					magicCrystal8SpotFinished;
	public bool					magicCrystal9SpotFinished;
	public bool					magicCrystal10SpotFinished;
	public bool					magicCrystal11SpotFinished;
	public bool					magicCrystal12SpotFinished;
	public bool					magicCrystal13SpotFinished;
	public bool					magicCrystal14SpotFinished;
	public bool					magicCrystal15SpotFinished;
	
	/// <summary>
	/// No method in this class reads or writes these crystal or trap positions.
	/// </summary>
	public float				magicCrystal1PosX;
	public float				magicCrystal2PosX;
	public float				magicCrystal3PosX;
	public float				magicCrystal4PosX;
	public float				magicCrystal5PosX;
	public float				magicCrystal6PosX;
	public float				magicCrystal7PosX;
	public float				magicCrystal8PosX;
	public float				magicCrystal9PosX;
	public float				magicCrystal10PosX;
	public float				magicCrystal11PosX;
	public float				magicCrystal12PosX;
	public float				magicCrystal13PosX;
	public float				magicCrystal14PosX;
	public float				magicCrystal15PosX;
	
	public float				magicCrystal1PosY;
	public float				magicCrystal2PosY;
	public float				magicCrystal3PosY;
	public float				magicCrystal4PosY;
	public float				magicCrystal5PosY;
	public float				magicCrystal6PosY;
	public float				magicCrystal7PosY;
	public float				magicCrystal8PosY;
	public float				magicCrystal9PosY;
	public float				magicCrystal10PosY;
	public float				magicCrystal11PosY;
	public float				magicCrystal12PosY;
	public float				magicCrystal13PosY;
	public float				magicCrystal14PosY;
	public float				magicCrystal15PosY;
	
	public float				MagicTrapPosX;
	public float				MagicTrapPosY;
	public bool					cannotSetTrap;
	
	private int					currentLevelText;
	
	/// <summary>
	/// gotHit refuses every button method. StartCompletedLevel sets it to freeze input at the end
	/// of a level, and FinishLoadingNextLevel clears it and gotHitStart once the next level is
	/// ready.
	/// </summary>
	public bool					gotHit;
	public bool 				gotHitStart;
	
	public bool					fountainActivated;
	
	public bool					teleport1;
	public bool					teleport2;
	public float				teleport1PosX;
	public float				teleport1PosY;
	public float				teleport2PosX;
	public float				teleport2PosY;
	public bool					objectAround;
	public bool					crystalNotOnTeleport = true;
	
	public float				startingPointForUndoX;
	public float				startingPointForUndoY;
	
	public Vector3				playerCurrentPosition = Vector3.zero;
	
	/// <summary>
	/// Filled per level by FinishLoadingNextLevel and appended to the level text.
	/// </summary>
	private string				passkey = string.Empty;
	
	/// <summary>
	/// Saved as 0/1 under ShowRate, ShowRate2 and ShowContinue; they control the level-10 rating
	/// prompt and whether a saved game has been played.
	/// </summary>
	public bool					ratedYet;
	public bool					alreadyAskedForRating;
	public bool					gamePlayed;
	
	public AudioClip			bonusTimeSound;
	public AudioClip			levelCompletedSound;
	public AudioClip			buttonSound;
	
	/// <summary>
	/// Counts UpdateObjects calls; the objects award fires when it equals 347.
	/// achievementHammersNumber does the same for UpdateBridges at 16, and both roll back to the
	/// checkpoint on reload.
	/// </summary>
	public int					achievementObjectsNumber;
	private int					achievementHammersNumber;
	public bool					achievementGameOn;
	public bool					achievementObjectsOn;
	public bool					achievementLifeOn;
	public bool					achievementTrapOn;
	public bool					achievementTimeOn;
	public bool					achievementHammersOn;
	public bool					achievementFlowerOn;
	public bool					achievementAirOn;
	public bool					achievementStoneOn;
	public bool					allThreeItemAchFound;
	
	/// <summary>
	/// Campaign sets both to true. UpdateTime keeps alwaysOnTime matching whether the latest tick
	/// left at least 50 seconds, and WaitBeforeFinishingLastLevel awards the life and time
	/// achievements from them.
	/// </summary>
	public bool					totalLivesKept = true;
	public bool					alwaysOnTime = true;
	public bool					startedFromBeginning;
	/// <summary>
	/// Limits the trap award to one per PlayGame; PlayGame clears it.
	/// </summary>
	private bool				alreadyShownInThisCampaign;
	
	public bool					showNowCredits;
	
	/// <summary>
	/// Loaded in Awake; while false, level 16 halts on the purchase prompt instead of starting.
	/// </summary>
	public static bool			allLevelsUnlocked;
	
	/// <summary>
	/// Built only when DEBUG is on in Start, and drawn by OnGUI.
	/// </summary>
	public Rect					touchArea;
	
	public bool					showButtonsNow;
	
	/// <summary>
	/// Loaded in Awake from PlayerPrefs, defaulting to 0 cast to DressColor.
	/// </summary>
	public static DressColor currentActiveColor;

    void Awake()
    {
        // Check if instance already exists
        if (instance == null)
        {
			// Save instance
			instance = this;

			// Don't destroy this object when switching scenes
			DontDestroyOnLoad(gameObject);
        }
        else
        {
        	// Destroy our new instance
        	DestroyImmediate(this.gameObject);
        	// Returning here keeps a duplicate from reading PlayerPrefs into the fields of an
        	// object that DestroyImmediate has already removed.
        	return;
        }
		
		// Runs before the saved values below are read and requests the HighScore scene; Start
		// later requests Menu through BackToMenu.
		HighScore();
		
		currentActiveColor = (DressColor)PlayerPrefs.GetInt(Flags.saveId_activeDressColor, 0);
		allLevelsUnlocked = (PlayerPrefs.GetInt(Flags.saveId_allLevelsUnlocked, 0) == 1);

		// Checkpoint used by ContinueGame; on a first run the defaults give level 1 and zero
		// counters.
		saveCurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
		reSetScoreValue = PlayerPrefs.GetInt("CurrentScore", 0);
		reSetAchievementObjectsValue = PlayerPrefs.GetInt("CurrentAchievementObjects", 0);
		reSetAchievementBridgeValue = PlayerPrefs.GetInt("CurrentAchievementBridges", 0);
		// Boolean flags are stored as 0/1 ints, which matches the ?1:0 writes used elsewhere in
		// this class.
		gamePlayed = (PlayerPrefs.GetInt("ShowContinue", 0) == 1);
		ratedYet = (PlayerPrefs.GetInt("ShowRate", 0) == 1);
		alreadyAskedForRating = (PlayerPrefs.GetInt("ShowRate2", 0) == 1);
		achievementGameOn = (PlayerPrefs.GetInt("ShowGame", 0) == 1);
		achievementObjectsOn = (PlayerPrefs.GetInt("ShowObjects", 0) == 1);
		achievementLifeOn = (PlayerPrefs.GetInt("ShowLife", 0) == 1);
		achievementTrapOn = (PlayerPrefs.GetInt("ShowTrap", 0) == 1);
		achievementTimeOn = (PlayerPrefs.GetInt("ShowTime", 0) == 1);
		achievementHammersOn = (PlayerPrefs.GetInt("ShowHammers", 0) == 1);
		achievementFlowerOn = (PlayerPrefs.GetInt("ShowFlower", 0) == 1);
		achievementAirOn = (PlayerPrefs.GetInt("ShowAir", 0) == 1);
		achievementStoneOn = (PlayerPrefs.GetInt("ShowStone", 0) == 1);
        allThreeItemAchFound = (PlayerPrefs.GetInt("ThreeItemAch", 0) == 1);
    }

    void Start()
    {
        // Fade from Black
        FadeFromBlack();
		
		//Play Music
		StartCoroutine(PlayMusicMenu());
		
		// Clears any pending callback, resets the whole run and loads Menu.
		BackToMenu();
		
		if(DEBUG)
		{
			// A 200 by 150 rectangle centred on the screen; on an 800 by 600 display it starts at
			// (300, 225).
			touchArea = new Rect(Screen.width/2-100, Screen.height/2-75, 200, 150);
		}
    }
	
	public void ShowGameCenterRequestMenu()
	{
	}

    void Update()
    {
		// A hit that has started, with a movement flag or a turn flag before completion, restarts the level from
		// the checkpoint. The flags are cleared first so the reload is triggered only once.
		if(gotHitStart)
		{
			if(movingUp || movingDown || movingLeft || movingRight)
			{
				movingLeft = false;
				movingRight = false;
				movingDown = false;
				movingUp = false;
				ReLoadLevel();
				return;
			}
		}
    
		// The turn check is skipped once levelCompleted is set, so turning during the completion
		// sequence does not reload.
		if(gotHitStart && !levelCompleted)
		{
			if(turnedUp || turnedDown || turnedLeft || turnedRight)
			{
				turnedLeft = false;
				turnedRight = false;
				turnedDown = false;
				turnedUp = false;
				ReLoadLevel();
			}
		}
    }
    
    /// <summary>
    /// Scheduled by PlayGame on level 1 and by the first level-4 load. It shows the first hint on
    /// level 1 and the second on any other level, and HideInstructionText clears it 3 seconds
    /// later.
    /// </summary>
    IEnumerator ShowInstructionText()
    {
        yield return new WaitForSeconds(7.5f);
        ShowInstructionTextNow();
    }
    
    void ShowInstructionTextNow()
    {
        if(currentLevel == 1)
        {
        	SendMessage("SetInstructionText", instructionText);
        }
        else
        {
        	SendMessage("SetInstructionText", instructionText2);
        }
        StartCoroutine(HideInstructionText());
    }
    
    IEnumerator HideInstructionText()
    {
        yield return new WaitForSeconds(3.0f);
        SendMessage("SetInstructionText", string.Empty);
    }

    void OnGUI()
    {
	    if(!DEBUG)
	    {
	    	return;
	    }
	    
    	GUI.Box(touchArea, string.Empty);
    }
    
    public void LoadMainMenu()
    {
	    // Broadcast first, so receivers reset before the fields below change and before the Menu
	    // scene is requested at the end.
	    SendMessage("Reset");
		
		gameMode = GameMode.Loading;
		useButton = true;
		SendMessage("HideInGameUI");
		leftButton = false;
		rightButton = false;
		upButton = false;
		downButton = false;
		interactButton = false;
		pauseButton = false;
		undoButton = false;
		leftButtonPressed = false;
		rightButtonPressed = false;
		upButtonPressed = false;
		downButtonPressed = false;
		
		levelCompleted = false;
		gameEnded = false;
		addAchievementScore = 0;
		
		// Stops any running countdown or bonus count so no tick fires into the menu.
		CancelInvoke("UpdateTime");
    	addTimeBonus = false;
		addingTimeBonus = false;
		showNowCredits = false;
		
		showTimeBonusText = false;
		SendMessage("SetInstructionText", string.Empty);
		
		currentLevel = 1;
    	
		timeRunOut = false;
    	gotHit = false;
    	gotHitStart = false;
    	totalScore = 0;
    	// 199 seconds and 3 crystals match the limits LoadNextLevel uses for levels 1 to 5.
    	totalTime = 199.0f;
    	
    	collectedMagicCrystals = 0;
    	totalMagicCrystals = 3;
    	
		hasHammer = 0;
		hasKeyChest = 0;
		hasMagicScroll = 0;
		teleport1 = false;
		teleport2 = false;
		objectAround = false;
		crystalNotOnTeleport = true;
		facingLeft = false;
		facingRight = false;
		facingUp = false;
		facingDown = true;
		movingLeft = false;
		movingRight = false;
		movingUp = false;
		movingDown = false;
		turnedLeft = false;
		turnedRight = false;
		turnedDown = false;
		turnedUp = false;
		rePositionedWall = true;
		cannotSetTrap = false;
		fountainActivated = false;
		putMagicCrystalOnSpot = false;
		magicCrystal1SpotActive = false;
		magicCrystal2SpotActive = false;
		magicCrystal3SpotActive = false;
		magicCrystal4SpotActive = false;
		magicCrystal5SpotActive = false;
		magicCrystal6SpotActive = false;
		magicCrystal7SpotActive = false;
		magicCrystal8SpotActive = false;
		magicCrystal9SpotActive = false;
		magicCrystal10SpotActive = false;
		magicCrystal11SpotActive = false;
		magicCrystal12SpotActive = false;
		magicCrystal13SpotActive = false;
		magicCrystal14SpotActive = false;
		magicCrystal15SpotActive = false;
		magicCrystal1SpotFinished = false; 
		magicCrystal2SpotFinished = false; 
		magicCrystal3SpotFinished = false; 
		magicCrystal4SpotFinished = false; 
		magicCrystal5SpotFinished = false; 
		magicCrystal6SpotFinished = false; 
		magicCrystal7SpotFinished = false; 
		magicCrystal8SpotFinished = false; 
		magicCrystal9SpotFinished = false; 
		magicCrystal10SpotFinished = false;
		magicCrystal11SpotFinished = false;
		magicCrystal12SpotFinished = false;
		magicCrystal13SpotFinished = false;
		magicCrystal14SpotFinished = false;
		magicCrystal15SpotFinished = false;
		showButtonsNow = false;
    	
    	Application.LoadLevel("Menu");
    }
    
	
    /// <summary>
    /// Unity calls this after each scene load, and as a coroutine it waits one second. It then
    /// fades in only when the overlay is still active, which is the case after a FadeToBlack led to
    /// the load.
    /// </summary>
    IEnumerator OnLevelWasLoaded(int levelIndex) 
    {
		yield return new WaitForSeconds(1.0f);
		if(black.active)
		{
		    FadeFromBlack();
		}
    }
    
    
    //Functions for Buttons
    public void StartGame()
    {
		// Loading refuses in-game input during the fade. The callback is stored after FadeToBlack,
		// but the tween takes 0.25 seconds, so it is in place when FadeToBlackFinished runs.
		gameMode = GameMode.Loading;
    	useButton = false;

    	FadeToBlack();
		callbackDelegate = delegate {
        	LoadMainMenu();
   		};
    }
    
    public void Intro()
    {
		gameMode = GameMode.Loading;
    	useButton = false;

    	FadeToBlack();
		callbackDelegate = delegate {
        	IntroScreen();
   		};
    }
    
    public void IntroScreen()
    {
        Application.LoadLevel("Intro");
    }
    
    public void Credits()
    {
		gameMode = GameMode.Loading;
    	useButton = false;
        SendMessage("HideInGameUI");
        // Set before the fade; the bonus count also reaches Credits once level 51 is cleared.
        showNowCredits = true;

    	FadeToBlack();
		callbackDelegate = delegate {
        	CreditsScreen();
   		};
    }
    
    public void CreditsScreen()
    {
        Application.LoadLevel("Credits");
    }
    
    /// <summary>
    /// Starts a campaign from level 1. It resets the in-memory achievement trackers and counters so
    /// their conditions are measured over the whole run; the stored PlayerPrefs flags are not
    /// rewritten here. PlayGame runs when the fade to black completes.
    /// </summary>
    public void Campaign()
    {
    	FadeToBlack();
		
		startedFromBeginning = true;
		
		saveCurrentLevel = 1;
    	
    	achievementGameOn = false;
    	
		achievementObjectsOn = false;
		achievementObjectsNumber = 0;
		achievementLifeOn = false;
		totalLivesKept = true;
		achievementTrapOn = false;
		
		achievementTimeOn = false;
		alwaysOnTime = true;
		
		achievementFlowerOn = false;
		achievementAirOn = false;
		achievementStoneOn = false;
		
    	achievementHammersOn = false;
    	achievementHammersNumber = 0;

    	callbackDelegate = delegate {
        	PlayGame();
   		};
    }
    
    //Button: Play
    public void PlayGame()
    {
		// PlayGame is the callback of Campaign, so it runs after the overlay is opaque; it
		// re-enables input and starts the level sequence.
		gameMode = GameMode.Playing;
    	useButton = true;
    	alreadyShownInThisCampaign = false;
		
		// Zeroes the checkpoint so a reload early in the new run restores empty counters instead
		// of values from an earlier saved game.
		reSetScoreValue = 0;
        reSetAchievementObjectsValue = 0;
        reSetAchievementBridgeValue = 0;
	
    	reLoadText = false;
	
    	// Seeds the HUD with the current values; LoadNextLevel and FinishLoadingNextLevel then
    	// replace time and crystal count with the level's limits.
    	SendMessage("SetScore", totalScore.ToString());
    	SendMessage("SetTime", totalTime.ToString());
    	SendMessage("SetMagicCrystals", collectedMagicCrystals.ToString() + "/" + totalMagicCrystals.ToString());
    	SendMessage("SetGameText", levelText + " " + currentLevel.ToString());
    	// Both branches load the saved level; only a start at level 1 also schedules the hint 7.5
    	// seconds later.
    	if(saveCurrentLevel == 1)
    	{
    		StartCoroutine(LoadNextLevel());
    		StartCoroutine(ShowInstructionText());
    	}
    	else
    	{
    		StartCoroutine(LoadNextLevel());
    	}
    }
    
    public void DressingRoom()
    {
		gameMode = GameMode.Loading;
    	useButton = true;

    	FadeToBlack();
		callbackDelegate = delegate {
        	LoadDressingRoom();
   		};
    }
	
	public void Achievements()
	{
		gameMode = GameMode.Loading;
		useButton = true;
		
		FadeToBlack ();
		callbackDelegate = delegate {
			LoadAchievements();
		};
	}

    public void Passkey()
    {
		gameMode = GameMode.Loading;
    	useButton = true;

    	FadeToBlack();
		callbackDelegate = delegate {
        	LoadPasskey();
   		};
    }
	
	//Load Scenes
	public void LoadDressingRoom()
	{
		Application.LoadLevel("DressingRoom");
	}
	
	public void LoadPasskey()
	{
		Application.LoadLevel("Passkey");
	}
	
	public void LoadAchievements()
	{
		Application.LoadLevel("Achievements");
	}
    
    //Button: Score
	public void HighScore()
    {
		// Also called from Awake, so the first scene requested is HighScore; input mode is reset
		// and the in-game UI hidden first.
		gameMode = GameMode.Loading;
    	useButton = true;
    	
    	SendMessage("HideInGameUI");
    	
    	if(playMenuMusic)
    	{
    		playMenuMusic = false;
	    	StartCoroutine(PlayMusicMenu());
    	}

    	Application.LoadLevel("HighScore");
    }
    
    //Button: Back (Menu)
    public void BackToMenu()
    {
    	callbackDelegate = null;
    	LoadMainMenu();
    }
    
    /// <summary>
    /// Clears the achievement flags in memory and in PlayerPrefs, then reloads the Achievements
    /// scene directly without a fade so it shows the cleared state.
    /// </summary>
    public void DeleteAchievements()
    {
		callbackDelegate = null;
    	
		achievementGameOn = false;
    	achievementObjectsOn = false;
    	achievementLifeOn = false;
    	achievementTrapOn = false;
    	achievementTimeOn = false;
    	achievementHammersOn = false;
    	achievementFlowerOn = false;
    	achievementAirOn = false;
    	achievementStoneOn = false;
        allThreeItemAchFound = false;

		PlayerPrefs.SetInt("ShowGame", 0);
		PlayerPrefs.SetInt("ShowObjects", 0);
		PlayerPrefs.SetInt("ShowLife", 0);
		PlayerPrefs.SetInt("ShowTrap", 0);
		PlayerPrefs.SetInt("ShowTime", 0);
		PlayerPrefs.SetInt("ShowHammers", 0);
		PlayerPrefs.SetInt("ShowFlower", 0);
		PlayerPrefs.SetInt("ShowAir", 0);
		PlayerPrefs.SetInt("ShowStone", 0);
		PlayerPrefs.SetInt("ThreeItemAch", 0);
		
		PlayerPrefs.Save();
		
		Application.LoadLevel("Achievements");
    }
    
    public void HighScoreQuit()
    {
    	StartCoroutine(GoToHighScore());
    }
    
    public IEnumerator GoToHighScore()
    {
		// Makes HighScore restart the menu music; the half-second wait lets the 0.25-second fade
		// finish before the scene is requested.
		playMenuMusic = true;
    	FadeToBlack();
		yield return new WaitForSeconds(0.5f);
        	HighScore();
	        SendMessage("SetGameText", string.Empty);
    	MusicManager.Instance.StopFX();
    }
    
    public void RatingYes()
    {
		// On level 10 FinishLoadingNextLevel stopped at the rating prompt without starting the
		// level. This branch does what the normal path would have done: it shows the level text,
		// starts the countdown after one second and brings the buttons back, and it adds 5000
		// points on top.
		if(currentLevel == 10)
    	{
    		showButtonsNow = false;
    		SendMessage("SetGameText", string.Empty);
			SendMessage("SetGameText", levelText + " " + currentLevel.ToString() + "\nPasskey: DRJL");
    		StartCoroutine(DeleteLevelText());
	        UpdateScore(5000);
	        InvokeRepeating("UpdateTime", 1.0f, 1.0f);
	        
	        GameObject UIB = GameObject.Find("UI-Buttons");
			UIB.GetComponent<ButtonInGameControl>().MoveInsideScreen();
    	}
    	
    	// Saved before the store page opens, so the prompt is not offered again even if the app
    	// loses focus.
    	ratedYet = true;
    	PlayerPrefs.SetInt("ShowRate", ratedYet?1:0);
        PlayerPrefs.Save();
        
        

        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
		// Outside level 10 there is no running level to return to, so the menu is loaded instead.
		if (currentLevel != 10) 
		{
			Application.LoadLevel("Menu");
		}
    }
    
    /// <summary>
    /// Resumes level 10 after the rating prompt the same way RatingYes does, but without points. It
    /// records that the prompt was answered so FinishLoadingNextLevel skips it on later loads.
    /// </summary>
    public void RatingNo()
    {
		showButtonsNow = false;
		SendMessage("SetGameText", string.Empty);
		SendMessage("SetGameText", levelText + " " + currentLevel.ToString() + "\nPasskey: DRJL");
		StartCoroutine(DeleteLevelText());
    	alreadyAskedForRating = true;
    	PlayerPrefs.SetInt("ShowRate2", alreadyAskedForRating?1:0);
        PlayerPrefs.Save();

		InvokeRepeating("UpdateTime", 1.0f, 1.0f);
		
		GameObject UIB = GameObject.Find("UI-Buttons");
		UIB.GetComponent<ButtonInGameControl>().MoveInsideScreen();
    }
    
    public void ContinueGame()
    {
		gameMode = GameMode.Playing;
    	useButton = true;
    	FadeToBlack();
    	
    	// Restores the checkpoint that Awake read from PlayerPrefs; LoadNextLevel then loads
    	// saveCurrentLevel, which Awake also read.
    	totalScore = reSetScoreValue;
        achievementObjectsNumber = reSetAchievementObjectsValue;
        achievementHammersNumber = reSetAchievementBridgeValue;
    	
    	StartCoroutine(LoadNextLevel());
    }
    
    
    
    //Buttons
    public void LeftActivated()
    {
		// A press is refused outside Playing, while hit or completing, while this direction's
		// half-second lock is active, or while any other button flag is still set, so only one
		// action is pending at a time.
		if(gameMode != GameMode.Playing || leftButton || leftButtonPressed || gotHit || gotHitStart || interactButton || downButton || upButton || rightButton || pauseButton || undoButton)
		{
			return;
		}

		// While carrying a crystal only the faced direction is accepted; the other three direction
		// methods apply the same rule to their own direction.
		if(hasMagicCrystal && !facingLeft)
			return;
		
    	leftButton = true;
		leftButtonPressed = true;
    	StartCoroutine(AllowPressingDirectionButton());
    }
    
    public void RightActivated()
    {
		if(gameMode != GameMode.Playing || rightButton || rightButtonPressed || gotHit || gotHitStart || interactButton || downButton || upButton || pauseButton || leftButton || undoButton)
		{
			return;
		}
		
		if(hasMagicCrystal && !facingRight)
			return;

    	rightButton = true;
    	rightButtonPressed = true;
    	StartCoroutine(AllowPressingDirectionButton());
    }
    
    public void UpActivated()
    {
		if(gameMode != GameMode.Playing || upButton || upButtonPressed || gotHit || gotHitStart || interactButton || downButton || pauseButton || rightButton || leftButton || undoButton)
		{
			return;
		}
		
		if(hasMagicCrystal && !facingUp)
		{
			return;
		}

    	upButton = true;
    	upButtonPressed = true;
    	StartCoroutine(AllowPressingDirectionButton());
    }
    
    public void DownActivated()
    {
		if(gameMode != GameMode.Playing || downButton || downButtonPressed || gotHit || gotHitStart || interactButton || pauseButton || upButton || rightButton || leftButton || undoButton)
		{
			return;
		}
		
		if(hasMagicCrystal && !facingDown)
			return;

    	downButton = true;
    	downButtonPressed = true;
    	StartCoroutine(AllowPressingDirectionButton());
    }
    
    public void InteractActivated()
    {
		if(gameMode != GameMode.Playing || interactButton || gotHit || gotHitStart || pauseButton || downButton || upButton || rightButton || leftButton || undoButton)
		{
			return;
		}

    	interactButton = true;
    }
    
    public void PauseActivated()
    {
		if(gameMode != GameMode.Playing || pauseButton || gotHit || gotHitStart || interactButton || downButton || upButton || rightButton || leftButton || undoButton)
		{
			return;
		}

        pauseButton = true;
    }
    
    public void UndoActivated()
    {
        // Undo additionally needs a held crystal and no movement in progress, which prevents an
        // undo in the middle of a move.
        if(gameMode != GameMode.Playing || undoButton || gotHit || gotHitStart || interactButton || downButton || upButton || rightButton || leftButton || pauseButton || movingLeft || movingRight || movingUp || movingDown || !hasMagicCrystal)
		{
			return;
		}
		
        undoButton = true;
    }
    
    /// <summary>
    /// Clears all four pressed flags together, whichever direction started the wait.
    /// </summary>
    IEnumerator AllowPressingDirectionButton()
    {
		yield return new WaitForSeconds(0.5f);
		leftButtonPressed = false;
		rightButtonPressed = false;
		upButtonPressed = false;
		downButtonPressed = false;
    }
    
    public void CrystalHitWall()
    {
    	// Looks the player up by the object name Princess on each call, so a scene without that
    	// object makes the GetComponent call fail.
    	GameObject Princess = GameObject.Find("Princess");
		Princess.GetComponent<PlayerControl>().MagicCrystalWall();
    }
    
    public void CrystalHitWaterfall()
    {
    	GameObject Princess = GameObject.Find("Princess");
		Princess.GetComponent<PlayerControl>().PlayHitSoundWaterfall();
    }
    
    public void CrystalHitElecField()
    {
    	GameObject Princess = GameObject.Find("Princess");
		Princess.GetComponent<PlayerControl>().PlayHitSoundElecField();
    }
    
    public void UpdateHammer(int hammer)
    {
    	// Adds the given amount to the count, then refreshes the HUD icon and the xN label; the
    	// same pattern is used for key chests and scrolls.
    	hasHammer = hasHammer + hammer;

    	GameObject HUDHammer = GameObject.Find("HUDHammer");
    	HUDHammer.GetComponent<HUDControl>().ReSetHUDHammer();
		SendMessage("SetHammer", "x" + hasHammer.ToString());
    }
    
    public void UpdateKeyChest(int key)
    {
    	hasKeyChest = hasKeyChest + key;

    	GameObject HUDKeyChest = GameObject.Find("HUDKeyChest");
    	HUDKeyChest.GetComponent<HUDControl>().ReSetHUDKeyChest();
		SendMessage("SetKeyChest", "x" + hasKeyChest.ToString());
    }
    
    public void UpdateMagicScroll(int scroll)
    {
    	hasMagicScroll = hasMagicScroll + scroll;

    	GameObject HUDMagicScroll = GameObject.Find("HUDMagicScroll");
    	HUDMagicScroll.GetComponent<HUDControl>().ReSetHUDMagicScroll();
		SendMessage("SetMagicScroll", "x" + hasMagicScroll.ToString());
    }
    
    public void UpdateMagicCrystal(int magicCrystal)
    {
    	collectedMagicCrystals = collectedMagicCrystals + magicCrystal;
    	SendMessage("SetMagicCrystals", collectedMagicCrystals.ToString() + "/" + totalMagicCrystals.ToString());
    	// Reaching or passing the level's total ends the level, except on level 51. There the
    	// score and completed text are given and the waterfall is switched off, but
    	// StartCompletedLevel is not called, so the level keeps running.
    	if(collectedMagicCrystals >= totalMagicCrystals)
    	{
    		if(currentLevel == 51)
    		{
    			SendMessage("SetGameText", completedText + "\n" + completedScore);
		        UpdateScore(scoreLevel);
		        StartCoroutine(DeleteLevelText());
		        
		        GameObject Waterfall = GameObject.Find("Waterfall");
		    	Waterfall.GetComponent<ObjectControlAnim2>().WaterfallDeactivated();
    		}
    		else
    		{
    			StartCompletedLevel();
    		}
    	}
    	
    	
    }
    
    public void StartCompletedLevel()
    {
	    // Pause is disabled and gotHit freezes input. levelCompleted makes UpdateTime stop
	    // counting down and Update ignore turn flags until the next level loads.
	    PauseMenu.canPause = false;
    	gotHit = true;
    	levelCompleted = true;
    		
    	GameObject Princess = GameObject.Find("Princess");
		Princess.GetComponent<PlayerControl>().NotMoving();
	   
    	MusicManager.Instance.StopLevelMusic();
    	MusicManager.Instance.StartFX(levelCompletedSound);
    }
    
    public void FinishCompletedLevel()
    {
        // Awards the level points and sets addTimeBonus so the next UpdateTime tick stops the
        // countdown and schedules the bonus count.
        SendMessage("SetGameText", completedText + "\n" + completedScore);
        UpdateScore(scoreLevel);
        addTimeBonus = true;

        // After the time has run out the repeating call was cancelled, so UpdateTime is called
        // directly to move on to the bonus step.
        if(timeRunOut)
        {
        	UpdateTime();
        }
    }
    
    public void FinishCompletedLastLevel()
    {
    	StartCoroutine(WaitBeforeFinishingLastLevel());
    }
    
    IEnumerator WaitBeforeFinishingLastLevel()
    {
		yield return new WaitForSeconds(2.0f);
		
		// Each condition met adds 1 to the multiplier; both need a campaign that began at level 1.
		if(startedFromBeginning && totalLivesKept)
    	{
    		addAchievementScore = addAchievementScore+1;
    		GameObject achLife = GameObject.Find("AchLife 1");
    		achLife.GetComponent<AchievementControl>().ShowAchLife();
    		achievementLifeOn = true;
	        PlayerPrefs.SetInt("ShowLife", achievementLifeOn?1:0);
    	}
    		
		if(startedFromBeginning && alwaysOnTime)
    	{
    		addAchievementScore = addAchievementScore+1;
    		GameObject achTime = GameObject.Find("AchTime 1");
    		achTime.GetComponent<AchievementControl>().ShowAchTime();
    		achievementTimeOn = true;
	        PlayerPrefs.SetInt("ShowTime", achievementTimeOn?1:0);
    	}
    	
		if(startedFromBeginning)
    	{
	    	addAchievementScore = addAchievementScore+1;
	    	// For example, keeping all lives and staying on time gives 1 + 1 + 1 = 3, times 35000
	    	// = 105000 points, while only starting from the beginning gives 35000.
	    	addAchievementScore = achievementScore*addAchievementScore;
	    	
    		GameObject achGame = GameObject.Find("AchGame 1");
    		achGame.GetComponent<AchievementControl>().ShowAchGame();
    		achievementGameOn = true;
    		PlayerPrefs.SetInt("ShowGame", achievementGameOn?1:0);
    		
    		UpdateScore(addAchievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + addAchievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    	}
		// A single save here covers the life, time and game flags written above.
		PlayerPrefs.Save();

    	// The achievement text clears after 2.5 seconds, so the congratulations text follows it;
    	// the bonus starts 1.5 seconds after that.
    	yield return new WaitForSeconds(3.5f);
    	
    	SendMessage("SetGameText", congratulationsText);
		yield return new WaitForSeconds(1.5f);

    	addTimeBonus = true;

        if(timeRunOut)
        {
        	UpdateTime();
        }
    }
    
    public void ReStartCountDown()
    {
	    // Restarts the one-second countdown with its first tick after 0.1 seconds.
	    InvokeRepeating("UpdateTime", 0.1f, 1.0f);
    }
    
    public void UpdateTrap()
    {
        if(startedFromBeginning)
        {
        	// Awards the trap achievement at most once per PlayGame, however many traps fire.
        	if(!alreadyShownInThisCampaign)
        	{
        	alreadyShownInThisCampaign = true;
    		GameObject achTrap = GameObject.Find("AchTrap 1");
    		achTrap.GetComponent<AchievementControl>().ShowAchTrap();
    		UpdateScore(achievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + achievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    		achievementTrapOn = true;
    		PlayerPrefs.SetInt("ShowTrap", achievementTrapOn?1:0);
    		PlayerPrefs.Save();
        	}
        }
    }
    
    public void UpdateObjects()
    {
        achievementObjectsNumber = achievementObjectsNumber+1;
        
        if(startedFromBeginning)
        {
        	// The equality test fires the award on the 347th object of a campaign begun at level
        	// 1. Because reloads roll the counter back to the checkpoint, objects collected again
        	// in a retried level are not counted twice.
        	if(achievementObjectsNumber == 347)
    		{
    		GameObject achObjects = GameObject.Find("AchObjects 1");
    		achObjects.GetComponent<AchievementControl>().ShowAchObjects();
    		UpdateScore(achievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + achievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    		achievementObjectsOn = true;
    		PlayerPrefs.SetInt("ShowObjects", achievementObjectsOn?1:0);
    		PlayerPrefs.Save();
        	}
        }
    }
    
    public void UpdateBridges()
    {
        achievementHammersNumber = achievementHammersNumber+1;
        
        if(startedFromBeginning)
        {
        	// Same scheme as UpdateObjects, firing on the 16th call.
        	if(achievementHammersNumber == 16)
    		{
    		GameObject achBridges = GameObject.Find("AchBridges 1");
    		achBridges.GetComponent<AchievementControl>().ShowAchBridges();
    		UpdateScore(achievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + achievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    		achievementHammersOn = true;
    		PlayerPrefs.SetInt("ShowHammers", achievementHammersOn?1:0);
    		PlayerPrefs.Save();
        	}
        }
    }
    
    public void UpdateFlower()
    {
        // Each call made while startedFromBeginning shows the award and adds achievementScore; no
        // flag here limits it to one call.
        if(startedFromBeginning)
        {
    		GameObject achFlower = GameObject.Find("AchFlower 1");
    		achFlower.GetComponent<AchievementControl>().ShowAchFlower();
    		UpdateScore(achievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + achievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    		achievementFlowerOn = true;
    		PlayerPrefs.SetInt("ShowFlower", achievementFlowerOn?1:0);
    		PlayerPrefs.Save();
        }
    }
    
    public void UpdateAir()
    {
        if(startedFromBeginning)
        {
    		GameObject achAir = GameObject.Find("AchAir 1");
    		achAir.GetComponent<AchievementControl>().ShowAchAir();
    		UpdateScore(achievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + achievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    		achievementAirOn = true;
    		PlayerPrefs.SetInt("ShowAir", achievementAirOn?1:0);
    		PlayerPrefs.Save();
        }
    }
    
    public void UpdateStone()
    {
        if(startedFromBeginning)
        {
    		GameObject achStone = GameObject.Find("AchStone 1");
    		achStone.GetComponent<AchievementControl>().ShowAchStone();
    		UpdateScore(achievementScore);
    		SendMessage("SetGameText", achievementText + "\n+" + achievementScore.ToString());
			StartCoroutine(DeleteAchievementText());
    		achievementStoneOn = true;
    		PlayerPrefs.SetInt("ShowStone", achievementStoneOn?1:0);

            // Only here is the three-item flag set, when the stone is found after the flower and
            // air awards. That flag sends level 45 on to level 52 and lets LoadNextLevel keep
            // level 52.
            if(achievementFlowerOn && achievementAirOn)
            {
                allThreeItemAchFound = true;
                PlayerPrefs.SetInt("ThreeItemAch", allThreeItemAchFound?1:0);
            }
    		
    		PlayerPrefs.Save();
        }
    }
    
    public void UpdateTime()
    {
    	// A paused game keeps the timer frozen whatever mode it is in.
    	if(gameMode == GameMode.Paused)
        	return;
        
        // The first branch is the normal once-per-second countdown, and the else branch is the
        // fast bonus count started by TimeBonus.
        if(!addingTimeBonus)
        {
        if(increaseTime)
        {
        increaseTime = false;
        totalTime = totalTime + 51;
        }
        
        	// Before completion, each tick removes one second; once addTimeBonus is set, the next
        	// tick stops the countdown and starts the bonus sequence instead.
        	if(!addTimeBonus)
        	{
            	// Don't count when level is completed
				if(levelCompleted)
				{
                	return;
				}

            	totalTime = totalTime-1;
            	
            	// The flag follows the current time rather than latching. A drop from 50 to 49
            	// sets it false, and a later rise back to 50 or more, for example through
            	// increaseTime, sets it true again; its value when the campaign ends is what
            	// counts.
            	if(alwaysOnTime && totalTime < 50.0f)
            	{
            		alwaysOnTime = false;
            	}
            	else if(!alwaysOnTime && totalTime >= 50.0f)
            	{
            		alwaysOnTime = true;
            	}
            	
            	// Check if time is over
            	if(totalTime <= 0.0f)
            	{
                    // Running out stops the countdown and only raises timeRunOut; nothing here
                    // fails the level.
                    CancelInvoke("UpdateTime");
                    
					timeRunOut = true;
				}
        	}
			else
        	{
        		// Stops the one-second ticks and shows the bonus text; WaitTime calls TimeBonus
        		// 3.5 seconds later.
        		showTimeBonusText = true;
        		CancelInvoke("UpdateTime");
        		StartCoroutine(WaitTime());
        	}
        
			SendMessage("SetTime", totalTime.ToString());
        }
        else
        {
			// With timeRunOut already set the time stays at 0, so the first bonus tick goes
			// straight to the level advance below without points.
			if(!timeRunOut)
			{
				totalTime = totalTime-1;
			}
			
			SendMessage("SetTime", totalTime.ToString());

            // Check if time is over
            if(totalTime <= 0.0f)
            {
                CancelInvoke("UpdateTime");
                
                // The tick that reaches zero gives the last second's points; with 37 seconds left,
                // 36 ticks pay in the else branch and this one pays the 37th, 370 points in all.
                if(!timeRunOut)
                {
                	UpdateScore(scoreTime);
                }

                // Level 51 is the last regular level, so clearing it goes to Credits instead of
                // advancing.
                if(currentLevel != 51)
                {
                	reSetScoreValue = totalScore;
		            reSetAchievementObjectsValue = achievementObjectsNumber;
        		    reSetAchievementBridgeValue = achievementHammersNumber;
                    // Order of levels: level 45 goes to the secret level 52 when all three item
                    // awards are held, 52 returns to 46, and every other level adds 1.
                    if(currentLevel == 45 && allThreeItemAchFound)
                    {
                        currentLevel = 52;
                    }
                    else if(currentLevel == 52)
                    {
                        currentLevel = 46;
                    }
                    else
                    {
                        currentLevel = currentLevel+1;
                    }
					// The checkpoint and next level are saved before loading, so Continue resumes
					// at the start of the level just reached.
					saveCurrentLevel = currentLevel;

					PlayerPrefs.SetInt("CurrentScore", reSetScoreValue);
					PlayerPrefs.SetInt("CurrentAchievementObjects", reSetAchievementObjectsValue);
		            PlayerPrefs.SetInt("CurrentAchievementBridges", reSetAchievementBridgeValue);
		            PlayerPrefs.SetInt("CurrentLevel", saveCurrentLevel);
		            PlayerPrefs.Save();
                	
                	StartCoroutine(LoadNextLevel());
                }
                else
                {
                	Credits();
                }
            }
            else
            {      
            	MusicManager.Instance.StartFXSecond(bonusTimeSound);
				UpdateScore(scoreTime);
            }
        }
    }
    
    IEnumerator WaitTillShowBuyText()
    {
        yield return new WaitForSeconds(1.5f);
        	SendMessage("SetGameText", "Thank you for playing Princess Lullaby 2.\nGet all 51 levels + secret level now!");
        showButtonsNow = true;
    }
    
    IEnumerator WaitTillShowRateText()
    {
        yield return new WaitForSeconds(0.5f);
        SendMessage("SetGameText", "Rate game now!\nReward: +5000 coins");
        showButtonsNow = true;
    }
    
    public void TimeBonus()
    {
        // Hides the bonus text and switches UpdateTime into bonus mode, ticking every 0.01 seconds
        // after a 0.5-second delay.
        showTimeBonusText = false;
    	addingTimeBonus = true;
    	InvokeRepeating("UpdateTime", 0.5f, 0.01f);
    }
    
    
    public void UpdateScore(int score)
    {   
        // Not add score when already on maximum limit
        // 9999999 is maximum
        if(totalScore >= 9999999)
            return;
        
        // Check if adding score exceed limit
        // When true, add only up to limit.
        if(9999999 - totalScore <= score)
        {
            totalScore = 9999999;
            SendMessage("SetScore", totalScore.ToString());
        }
        else
        {
            totalScore = totalScore + score;
            SendMessage("SetScore", totalScore.ToString());
        }
    	
    }
    
    public void Teleport()
    {
    	GameObject Princess = GameObject.Find("Princess");
		Princess.GetComponent<PlayerControl>().TeleportNow();
    }
    
    public void DestroyThief()
    {
    	GameObject Stone = GameObject.Find("TrapFlame");
    	Stone.GetComponent<ObjectControlAnim>().ActivateTrapFlame();
	   
    }

	public void EnemyHit()
	{
        PauseMenu.canPause = false;
		GameObject Player = GameObject.Find("Princess");
		Player.GetComponent<PlayerControl>().Hit();
	}
	
	public void TookSetMagicCrystal()
	{
    	GameObject Princess = GameObject.Find("Princess");
		Princess.GetComponent<PlayerControl>().AnimateIdle();
	}
	
    public void ReLoadLevel()
    {
    	// Stops the countdown and restores the checkpoint counters, then reloads saveCurrentLevel
    	// through LoadNextLevel, which resets the rest.
    	CancelInvoke("UpdateTime");
    	
    	totalScore = reSetScoreValue;
        achievementObjectsNumber = reSetAchievementObjectsValue;
        achievementHammersNumber = reSetAchievementBridgeValue;
        
		StartCoroutine(LoadNextLevel());
    }
    
    IEnumerator LoadNextLevel()
    {
    	// The 2-second wait gives the current scene time to show the hit or completion before the
    	// fade starts.
    	yield return new WaitForSeconds(2.0f);
    	FadeToBlack();
    	
		// The first level load marks the save as played, which Awake reads back as gamePlayed.
		if(!gamePlayed)
		{
			gamePlayed = true;
			PlayerPrefs.SetInt("ShowContinue", gamePlayed?1:0);
			PlayerPrefs.Save();
		}

    	currentLevel = saveCurrentLevel;
        // Level 52 is only kept while the three-item flag holds; otherwise the saved level falls
        // back to 46.
        if(currentLevel == 52 && !Instance.allThreeItemAchFound)
        {
            currentLevel = 46;
        }
    	
    	addTimeBonus = false;
    	addingTimeBonus = false;
    	levelCompleted = false;
    	
		facingLeft = false;
		facingRight = false;
		facingUp = false;
		facingDown = true;
		movingLeft = false;
		movingRight = false;
		movingUp = false;
		movingDown = false;
		turnedLeft = false;
		turnedRight = false;
		turnedDown = false;
		turnedUp = false;
    	
    	SendMessage("SetGameText", string.Empty);
		timeRunOut = false;
    	
    	hasHammer = 0;
    	hasKeyChest = 0;
    	hasMagicScroll = 0;
    	
    	// Thresholds are tested from the highest down, so the first match wins: level 30 gets 8
    	// crystals and 499 seconds, level 5 gets 3 and 199, and level 52 gets 1 and 999.
    	if(currentLevel >= 52)
    	{
    		totalMagicCrystals = 1;
    		totalTime = 999;
    	}
    	else if(currentLevel >= 51)
    	{
    		totalMagicCrystals = 15;
    		totalTime = 799;
    	}
    	else if(currentLevel >= 49)
    	{
    		totalMagicCrystals = 14;
    		totalTime = 799;
    	}
    	else if(currentLevel >= 47)
    	{
    		totalMagicCrystals = 13;
    		totalTime = 699;
    	}
    	else if(currentLevel >= 44)
    	{
    		totalMagicCrystals = 12;
    		totalTime = 699;
    	}
    	else if(currentLevel >= 41)
    	{
    		totalMagicCrystals = 11;
    		totalTime = 599;
    	}
    	else if(currentLevel >= 37)
    	{
    		totalMagicCrystals = 10;
    		totalTime = 599;
    	}
    	else if(currentLevel >= 32)
    	{
    		totalMagicCrystals = 9;
    		totalTime = 499;
    	}
    	else if(currentLevel >= 28)
    	{
    		totalMagicCrystals = 8;
    		totalTime = 499;
    	}
    	else if(currentLevel >= 24)
    	{
    		totalMagicCrystals = 7;
    		totalTime = 399;
    	}
    	else if(currentLevel >= 17)
    	{
    		totalMagicCrystals = 6;
    		totalTime = 399;
    	}
    	else if(currentLevel >= 12)
    	{
    		totalMagicCrystals = 5;
    		totalTime = 299;
    	}
    	else if(currentLevel >= 6)
    	{
    		totalMagicCrystals = 4;
    		totalTime = 299;
    	}
    	else
    	{
    		totalMagicCrystals = 3;
    		totalTime = 199;
    	}

		teleport1 = false;
		teleport2 = false;
		objectAround = false;
		fountainActivated = false;
		crystalNotOnTeleport = true;
		putMagicCrystalOnSpot = false;
		magicCrystal1SpotFinished = false; 
		magicCrystal2SpotFinished = false; 
		magicCrystal3SpotFinished = false; 
		magicCrystal4SpotFinished = false; 
		magicCrystal5SpotFinished = false; 
		magicCrystal6SpotFinished = false; 
		magicCrystal7SpotFinished = false; 
		magicCrystal8SpotFinished = false; 
		magicCrystal9SpotFinished = false; 
		magicCrystal10SpotFinished = false;
		magicCrystal11SpotFinished = false;
		magicCrystal12SpotFinished = false;
		magicCrystal13SpotFinished = false;
		magicCrystal14SpotFinished = false;
		magicCrystal15SpotFinished = false;
    		
    	// Runs when this fade reaches full black, about 0.25 seconds from now, and moves the
    	// LevelManager to the next level.
    	callbackDelegate = delegate {
    		LevelManager.Instance.NextLevel();
   		};
   		
    	// Its 1.5-second wait starts together with the fade, so the HUD is refreshed after the
    	// level switch.
    	StartCoroutine(FinishLoadingNextLevel());
    }
    
    IEnumerator FinishLoadingNextLevel()
    {
    	// The wait lets the new level finish loading; after it the held crystal is dropped and the
    	// counters and HUD are reset.
    	yield return new WaitForSeconds(1.5f);
        // Remove Magic Crystal after level is completed 
        if(hasMagicCrystal)
        	hasMagicCrystal = false;
        
    	            	
        collectedMagicCrystals = 0;
    	SendMessage("SetMagicCrystals", collectedMagicCrystals.ToString() + "/" + totalMagicCrystals.ToString());
        SendMessage("SetTime", totalTime.ToString());
		if(currentLevel == 10 && ratedYet)
		{
           // Applies on every load of level 10 while ratedYet is set, reloads included.
           totalScore = totalScore + 5000;
    	}
    	SendMessage("SetScore", totalScore.ToString());
		
		SendMessage("SetMagicScroll", "x" + hasMagicScroll.ToString());
    	SendMessage("SetKeyChest", "x" + hasKeyChest.ToString());
		SendMessage("SetHammer", "x" + hasHammer.ToString());

        // Without all levels unlocked the run stops at level 16: buttons are moved off screen, a
        // purchase message appears, and the countdown is not started. playMenuMusic makes a later
        // HighScore restart the menu music.
        if(currentLevel == 16 && !allLevelsUnlocked)
        {
        	GameObject UIB = GameObject.Find("UI-Buttons");
			UIB.GetComponent<ButtonInGameControl>().MoveOutsideScreen();
			
			playMenuMusic = true;
        	StartCoroutine(WaitTillShowBuyText());
        }
        else if(currentLevel == 10 && !alreadyAskedForRating && !ratedYet)
        {
        	GameObject UIB = GameObject.Find("UI-Buttons");
			UIB.GetComponent<ButtonInGameControl>().MoveOutsideScreen();
			StartCoroutine(WaitTillShowRateText());
        }
        else 
        {
        	StartCoroutine(PlayMusicLevel());
        	
	        // Level 1 shows only the level number; later levels append a passkey chosen by level.
	        if(currentLevel == 1)
	        {
				SendMessage("SetGameText", levelText + " " + currentLevel.ToString());
	        }
	        else
	        {
	        	if(currentLevel == 2)
	        	{
	        		passkey = "GRDV";
	        	}
	        	else if(currentLevel == 3)
	        	{
	        		passkey = "CFGY";
	        	}
	        	else if(currentLevel == 4)
	        	{
	        		passkey = "BHGY";
	        		// reLoadText limits the level-4 hint to one per PlayGame.
	        		if(!reLoadText)
		        	{
		        		reLoadText = true;
		        		StartCoroutine(ShowInstructionText());
		        	}
	        	}
	        	else if(currentLevel == 5)
	        	{
	        		passkey = "AWJI";
	        	}
	        	else if(currentLevel == 6)
	        	{
	        		passkey = "KHFS";
	        	}
	        	else if(currentLevel == 7)
	        	{
	        		passkey = "DRBU";
	        	}
	        	else if(currentLevel == 8)
	        	{
	        		passkey = "PONT";
	        	}
	        	else if(currentLevel == 9)
	        	{
	        		passkey = "QXEA";
	        	}
	        	else if(currentLevel == 10)
	        	{
	        		passkey = "DRJL";
	        	}
	        	else if(currentLevel == 11)
	        	{
	        		passkey = "UYIT";
	        	}
	        	else if(currentLevel == 12)
	        	{
	        		passkey = "PIOK";
	        	}
	        	else if(currentLevel == 13)
	        	{
	        		passkey = "JMHB";
	        	}
	        	else if(currentLevel == 14)
	        	{
	        		passkey = "NGVC";
	        	}
	        	else if(currentLevel == 15)
	        	{
	        		passkey = "NBFT";
	        	}
	        	else if(currentLevel == 16)
	        	{
	        		passkey = "FCXS";
	        	}
	        	else if(currentLevel == 17)
	        	{
	        		passkey = "ASWI";
	        	}
	        	else if(currentLevel == 18)
	        	{
	        		passkey = "EDSR";
	        	}
	        	else if(currentLevel == 19)
	        	{
	        		passkey = "FEHT";
	        	}
	        	else if(currentLevel == 20)
	        	{
	        		passkey = "CFET";
	        	}
	        	else if(currentLevel == 21)
	        	{
	        		passkey = "GDQZ";
	        	}
	        	else if(currentLevel == 22)
	        	{
	        		passkey = "LWDH";
	        	}
	        	else if(currentLevel == 23)
	        	{
	        		passkey = "XQGY";
	        	}
	        	else if(currentLevel == 24)
	        	{
	        		passkey = "VDTJ";
	        	}
	        	else if(currentLevel == 25)
	        	{
	        		passkey = "NGFT";
	        	}
	        	else if(currentLevel == 26)
	        	{
	        		passkey = "DSRG";
	        	}
	        	else if(currentLevel == 27)
	        	{
	        		passkey = "VGFR";
	        	}
	        	else if(currentLevel == 28)
	        	{
	        		passkey = "BHJI";
	        	}
	        	else if(currentLevel == 29)
	        	{
	        		passkey = "ASWE";
	        	}
	        	else if(currentLevel == 30)
	        	{
	        		passkey = "AKJS";
	        	}
	        	else if(currentLevel == 31)
	        	{
	        		passkey = "FGTY";
	        	}
	        	else if(currentLevel == 32)
	        	{
	        		passkey = "GBHY";
	        	}
	        	else if(currentLevel == 33)
	        	{
	        		passkey = "KMID";
	        	}
	        	else if(currentLevel == 34)
	        	{
	        		passkey = "SLOK";
	        	}
	        	else if(currentLevel == 35)
	        	{
	        		passkey = "SQWE";
	        	}
	        	else if(currentLevel == 36)
	        	{
	        		passkey = "QHGI";
	        	}
	        	else if(currentLevel == 37)
	        	{
	        		passkey = "AFHR";
	        	}
	        	else if(currentLevel == 38)
	        	{
	        		passkey = "JKUI";
	        	}
	        	else if(currentLevel == 39)
	        	{
	        		passkey = "HJUO";
	        	}
	        	else if(currentLevel == 40)
	        	{
	        		passkey = "OPIU";
	        	}
	        	else if(currentLevel == 41)
	        	{
	        		passkey = "FGQS";
	        	}
	        	else if(currentLevel == 42)
	        	{
	        		passkey = "XDWR";
	        	}
	        	else if(currentLevel == 43)
	        	{
	        		passkey = "XNMP";
	        	}
	        	else if(currentLevel == 44)
	        	{
	        		passkey = "HTEC";
	        	}
	        	else if(currentLevel == 45)
	        	{
	        		passkey = "BNMQ";
	        	}
	        	else if(currentLevel == 46)
	        	{
	        		passkey = "LPGV";
	        	}
	        	else if(currentLevel == 47)
	        	{
	        		passkey = "JTCA";
	        	}
	        	else if(currentLevel == 48)
	        	{
	        		passkey = "ZVHO";
	        	}
	        	else if(currentLevel == 49)
	        	{
	        		passkey = "GFRY";
	        	}
	        	else if(currentLevel == 50)
	        	{
	        		passkey = "HOPA";
	        	}
	        	else if(currentLevel == 51)
	        	{
	        		passkey = "TWPL";
	        	}
	        	else if(currentLevel == 52)
	        	{
	        		passkey = "PDTA";
	        	}

        		// Level 52 is labelled as the secret level instead of by number.
        		if(currentLevel != 52)
        		{
					SendMessage("SetGameText", levelText + " " + currentLevel.ToString() + "\nPasskey: " + passkey);
        		}
        		else
        		{
					SendMessage("SetGameText", "Secret Level" + "\nPasskey: " + passkey);   		
        		}
	        }
                              
	     	// The countdown begins 4 seconds in, after the level text has been cleared at 3
	     	// seconds.
	     	InvokeRepeating("UpdateTime", 4.0f, 1.0f);
	        
	        rePositionedWall = true;
	        
	        SendMessage("ShowInGameUI");
	        // Input and pause are enabled only here, after the level is ready, which ends the
	        // freeze set by a hit or a completion.
	        PauseMenu.canPause = true;
	        gotHit = false;
	        gotHitStart = false;
	        StartCoroutine(DeleteLevelText());
        }
    }
    
    public void ShowObjects(string objectsText)
    {
        SendMessage("SetObjects", objectsText);
    }
    
    public IEnumerator DeleteLevelText()
    {
        yield return new WaitForSeconds(3.0f);
        SendMessage("SetGameText", string.Empty);
    }
    
        
    IEnumerator DeleteAchievementText()
    {
        yield return new WaitForSeconds(2.5f);
        SendMessage("SetGameText", string.Empty);
    }
    
	// For PauseMenu
	public void PauseSession()
	{
		Debug.Log ("GM");
		// Levels 36 to 52 use the second button set, UI-Buttons2; the rest use UI-Buttons.
		if(currentLevel >= 36 && currentLevel <= 52)
		{
			GameObject UIB = GameObject.Find("UI-Buttons2");
			UIB.GetComponent<ButtonInGameControl>().MoveOutsideScreen();
		}
		else
		{
			GameObject UIB = GameObject.Find("UI-Buttons");
			UIB.GetComponent<ButtonInGameControl>().MoveOutsideScreen();
		}
		hudManager.HandlePauseButtonOnTouchUpInside();
	}
	
	public IEnumerator PlayMusicMenu()
	{
		// The one-second wait lets a scene change and fade start before the menu theme begins.
		yield return new WaitForSeconds(1.0f);
		//GameMenu Theme
		MusicManager.Instance.PlayMenuMusic();
	}
	
	public IEnumerator PlayMusicLevel()
	{
		yield return new WaitForSeconds(1.0f);
		
        //Gameplay Theme
    	MusicManager.Instance.PlayLevelMusic();
	}
	
	public void PlayPauseButtonSound()
	{
		MusicManager.Instance.StartFX(buttonSound);
		
		// Brings back the same button set that PauseSession moved out, using the same level range.
		if(currentLevel >= 36 && currentLevel <= 52)
		{
			GameObject UIB = GameObject.Find("UI-Buttons2");
			UIB.GetComponent<ButtonInGameControl>().MoveInsideScreen();
		}
		else
		{
			GameObject UIB = GameObject.Find("UI-Buttons");
			UIB.GetComponent<ButtonInGameControl>().MoveInsideScreen();
		}
	}

    IEnumerator WaitTime()
    {
        // Gives the bonus text 3.5 seconds on screen before the points start counting.
        yield return new WaitForSeconds(3.5f);
        TimeBonus();
    }
    
	#region Fader
    public void FadeToBlack()
    {
		// The overlay is activated before the tween so the fade is visible.
		black.active = true;
		
		// Tweens to alphaIn over fadeSpeedIn and names this object as the target of the completion
		// message, which runs FadeToBlackFinished.
		iTween.FadeTo(black, iTween.Hash("alpha", alphaIn, "time", fadeSpeedIn,
			"easetype", "easeInQuad", "oncomplete", "FadeToBlackFinished",
			"oncompletetarget", gameObject));
    }
    
    public void FadeToBlackFinished()
    {
    	// If there is a delegate, invoke delegate
    	if(callbackDelegate != null )
    	{
    		callbackDelegate();
	    }
    	// Cleared even when nothing was stored, so a fade in that follows does not repeat the
    	// action.
    	callbackDelegate = null;
    }
        
    public void FadeFromBlack()
    {
        // If the overlay was hidden it is first made visible at alpha 1, so the fade in starts
        // from full cover.
        if(!black.active)
        {
			black.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			black.active = true;
        }
        
		iTween.FadeTo(black, iTween.Hash("alpha", alphaOut, "time", fadeSpeedOut,
			"easetype", "easeInQuad", "oncomplete", "FadeFromBlackFinished",
			"oncompletetarget", gameObject));
    }
    
    public void FadeFromBlackFinished()
    {
    	// If there is a delegate, invoke delegate
    	if(callbackDelegate != null )
    	{
    		callbackDelegate();
    	}
    	callbackDelegate = null;
    	
    	// Hiding the overlay at the end keeps the transparent overlay from staying active over the
    	// scene.
    	black.active = false;
    }
    #endregion

    public void OnApplicationQuit()
    {
        Application.Quit();
        // Clears the singleton so the DisplayInGameUi setter stops sending messages during
        // shutdown.
        instance = null;
    }
    
}
