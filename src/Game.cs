/*
 * Holds the shared state and helpers for a 6×6×6 cube board. Awake loads 54 cube prefabs and 54
 * matching particle prefabs, seeds missing PlayerPrefs settings and records, reads them into
 * fields, and publishes the object through the static Instance that other components use.
 * SetupCubes fills the board by growing outward from slot 86 through a frontier list, placing
 * every cube type in pairs while the camera spins, and SpawnCubes later adds pairs from that same
 * frontier. SpawnCube turns a slot number (z*36 + y*6 + x) into a world position centred on the
 * origin. Scoring, the decaying multiplier, record saving and the time formatters write their
 * results straight into UI.Instance.HUD texts.
 */
using UnityEngine;
using System.Collections;
using System;

public class Game : MonoBehaviour
{
	public const float MAX_SCREEN_SIZE_X = 1280.0f;
	public const float MAX_SCREEN_SIZE_Y = 800.0f;
	//
	public const int NUM_BASE_CUBES = 54; // number of base cube GameObjects
	/// <summary>
	/// Cubes per axis; slot numbers are split into x, y and z with this value and with its square,
	/// NUM_ROWS_SQUARED (36).
	/// </summary>
	public const int NUM_CUBES_XYZ = 6;
	public const int NUM_CUBES_XYZ_MINUS_ONE = 5;
	/// <summary>
	/// 216 slots numbered 0–215 as z*36 + y*6 + x; SpawnedCubes and AlreadyUsedSlotsTrackingArray
	/// have one entry per slot.
	/// </summary>
	public const int NUM_SPAWNED_CUBES = 6 * 6 * 6; // number of cube GameObjects to spawn
	public const int NUM_ROWS_SQUARED = 6 * 6;
	/// <summary>
	/// 30 is the step from a y=0 slot to the y=5 slot in the same column of a z layer; the
	/// forward-back edge test in ProcessAddingToTestableSlots uses it.
	/// </summary>
	public const int NUM_ROWS_TIMES_FIVE = 6 * 5;
	/// <summary>
	/// 180 is the first slot of the z=5 layer; slots from here up have no neighbour at z+1.
	/// </summary>
	public const int NUM_SPAWNED_CUBES_MINUS_NUM_ROWS_SQUARED = 6 * 6 * 6 - 6 * 6;
	//
	public const float CUBES_POSITION_SHIFT_VALUE = 2.5f;
	public const int INITIAL_SPAWNED_CUBE_XYZ = 3;
	/// <summary>
	/// Traced through SpawnCube: z = 86/36 = 2, y = (86-72)/6 = 2, x = 86-72-12 = 2, so this slot
	/// is cell (2,2,2) at world position (-0.5,-0.5,-0.5).
	/// </summary>
	public const int NUM_CUBE_PUZZLE_MODE_INITIAL_SPAWN_SLOT = 86;
	//
	public const float GAME_SETUP_CUBE_APPEARANCE_GAP_TIME = 0.005f;
	public const float GAME_SETUP_CUBE_APPEARANCE_TOTAL_TIME = 2.376f;
	//
	public const float GAME_SETUP_CUBES_FINISH_APPEARING_TIME = 1.58f;
	//
	public const float TIME_TO_WAIT_BEFORE_SPLASH_SCREEN_ON = 1.5f;
	public const float GAME_SETUP_CAM_ROT_PER_SECOND_AT_START = -40.0f;
	public const float GAME_SETUP_EASE_OUT_TIME = 1.5f;
	//
	public const float GAME_END_POP_NEXT_POP_TIME_MIN = 0.05f;
	public const float GAME_END_POP_NEXT_POP_TIME_MAX = 0.2f;
	public const float WON_GAME_FIRST_POP_TIME = 1.0f;
	public const float GAME_END_POP_SPAWN_LOC_MIN = -4.0f;
	public const float GAME_END_POP_SPAWN_LOC_MAX = 4.0f;
	//
	public const int PLAY_TIME_LABEL_GUITEXTS_FONT_SIZE_MAX = 36;
	public const int PLAY_TIME_VALUE_GUITEXTS_FONT_SIZE_MAX = 94;
	//
	public const int CUSTOM_CURSOR_WIDTH_AND_HEIGHT = 32;
	//
	public const float RECORD_PLAY_TIME_LABEL_GUITEXTURE_MAX_WIDTH = 286.0f;
	public const float RECORD_PLAY_TIME_LABEL_GUITEXTURE_MAX_HEIGHT = 14.0f;
	//
	public const float CURRENT_PLAY_TIME_LABEL_GUITEXTURE_MAX_WIDTH = 306.0f;
	public const float CURRENT_PLAY_TIME_LABEL_GUITEXTURE_MAX_HEIGHT = 14.0f;
	//
	public const float PAUSE_BUTTON_GUITEXTURE_MAX_WIDTH = 65.0f;
	public const float PAUSE_BUTTON_GUITEXTURE_MAX_HEIGHT = 78.0f;
	//
	public const float RESET_CAMERA_BUTTON_GUITEXTURE_MAX_WIDTH = 78.0f;
	public const float RESET_CAMERA_BUTTON_GUITEXTURE_MAX_HEIGHT = 78.0f;
	//
	public const float UNDO_BUTTON_GUITEXTURE_MAX_WIDTH = 143.0f;
	public const float UNDO_BUTTON_GUITEXTURE_MAX_HEIGHT = 78.0f;
	//
	static public Game Instance;
	//
	public const float TIME_TO_WAIT_BEFORE_STARTING_CAM_ROTATION = 0.1f;
	public const float CURRENT_ROT_AMT_DIVISION_FACTOR = 2.0f;
	public const float CURRENT_STOP_DURATION_TRIGGER_DISTANCE = 3.0f;
	public const float CURRENT_STOP_DURATION_CUT_OFF_TIME = 0.25f;
	public const float MAX_LAST_ROT_VALUE = 6.0f;
	public const float DRIFT_DURATION_DIVISION_FACTOR = 10.0f;
	public const float TOUCH_MOVE_DURATION_CUT_OFF_VALUE = 0.25f;
	//
	public bool ClearPlayerPrefs;
	//
	public bool ActivateFinishCheat;
	//
	public bool ShowTutorial;
	public bool TutorialWasShown;
	public bool ShowTimers;
	public bool ShowWeldelinCompanyMsgs;
	public bool ShowSkyBox;
	//
	public GameModesList GameModes;
	//
	public AchievementsList AchievementsInfo;
	//
	public const float BASE_POINTS_PER_MATCH = 10.0f;
	//
	public int NumSelectedCubes;
	public int FirstSelectedCubeNum;
	public int SecondSelectedCubeNum;
	public GameObject CurrentCubeObject;
	public Cube CurrentCube;
	public float CurrentScore;
	public float CurrentMultiplier;
	public int NumCubesLeft;
	public int NumClearedCubes;
	public float RecordPuzzleModePlayTime;
	public float RecordPuzzleModeScore;
	public float RecordCubeAttackModePlayTime;
	public float RecordCubeAttackModeScore;
	public int RecordOneMinuteModeClearedCubes;
	public int RecordFiveMinutesModeClearedCubes;
	public int RecordTenMinutesModeClearedCubes;
	//
	public GameObject[] Particles;				// holds all particles
	//
	public float MouseDeltaX { get; set; }
	public float MouseDeltaY { get; set; }
	public float MouseLastX { get; set; }
	public float MouseLastY { get; set; }
	public float CubeTimer { get; set; }
	//
	public bool IsGameEndButtonActiveTime
	{
		get
		{
			// Timer is also advanced by DoGameEndPops and zeroed by Reset, so this turns true once
			// more than 0.75 s has built up since the last reset.
			if(Timer > TIME_BEFORE_GAME_END_BUTTONS_ACTIVE)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	//
	public GameObject[] BaseCubes;
	public Cube[] SpawnedCubes;
	//
	public ArrayList TestableSlotsList;
	/// <summary>
	/// Slot that the next SpawnCube call fills; callers set it before each spawn.
	/// </summary>
	public int CubeToBeTestedSlot;
	/// <summary>
	/// Marks a slot true once it has been put in the frontier TestableSlotsList (or is the seed
	/// slot), so no slot is ever queued twice even after it leaves the list.
	/// </summary>
	public bool[] AlreadyUsedSlotsTrackingArray;
	//
	public int SpawnedCubeType;
	/// <summary>
	/// Counts how many cubes have been placed with the current pick; SetupCubes moves on to a new
	/// pick once it reaches 2.
	/// </summary>
	public int CubeTypeNumRepeated;
	//
	public float Timer { get; set; }
	public float PlaytimeTimer { get; set; }
	public float GameEndNextPopTime { get; set; }
	public bool NewRecordTimeAchieved { get; set; }
	public bool NewRecordScoreAchieved { get; set; }
	public bool CubesSetupFinished { get; set; }
	//
	//
	public float CurrentRotAmtX { get; set; }
	public float CurrentRotAmtY { get; set; }
	//
	internal bool IsGameInProgress;
	//
	public Material SkyBoxMaterial;
	
	//
	public enum GameState
	{
		Setup,
		MidgameSetup,
		  Play,
		  Over
	}
	//
	//
	internal int GameEndPopCubeType;
	//
	const float COMBO_TIME = 2.5f;
	//
	public float MultiplierTimer, MultiplierDownTimer;
	
	/// <summary>
	/// Scratch coordinates for DoGameEndPops, overwritten on every pop.
	/// </summary>
	private float popSpawnX, popSpawnY, popSpawnZ;
	//
	private int spawnedCubeXRow;		// 0 - 5
	private int spawnedCubeYRow;		// 0 - 5
	private int spawnedCubeZRow;		// 0 - 5
	private int spawnedCubeYRowsStartSlotNum;	// 0 - 5
	private float spawnedCubeX;
	private float spawnedCubeY;
	private float spawnedCubeZ;
	//
	private string timePlayedString;
	/// <summary>
	/// Scratch fields shared by ReturnFormattedTimePlayed and ReturnFormattedPlayTimeForTwitter;
	/// each call overwrites them.
	/// </summary>
	private float timePlayed_Hours;
	private float timePlayed_Minutes;
	private float timePlayed_Seconds;
	private float timePlayed_SubSeconds;
	private float playedTimerMinusTimePlayedHoursInSeconds;
	//
	private float currentGameSetUpCameraRotationVal;
	//
	public const float CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MIN = 4.0f;
	public const float CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MAX = 24.0f;
	/// <summary>
	/// Equals MAX minus MIN (24 - 4).
	/// </summary>
	public const float CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_RANGE = 20.0f;
	public const float CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MAX_TIME = 1800.0f;
	
	private Touch touch;
	private RaycastHit hit;
	private Ray ray;
	//
	public const float TIME_BEFORE_GAME_END_BUTTONS_ACTIVE = 0.75f;

	void Awake()
	{
		// Set first, so the rest of Awake and every later caller of Game.Instance sees this
		// object; a second Game would replace the reference.
		Instance = this;
		//
		BaseCubes = new GameObject[NUM_BASE_CUBES];
		Particles = new GameObject[NUM_BASE_CUBES];
		// Assets are numbered from 1 and padded to three digits (b=7 gives "Cube007", b=54 gives
		// "Cube054"), then stored at b-1 so type numbers run 0–53 and line up between BaseCubes
		// and Particles.
		for(int b = 1; b <= NUM_BASE_CUBES; b ++)
		{
			string loadNum;
			if(b < 10)
				loadNum = "00" + b.ToString();
			else if(b < 100)
				loadNum = "0" + b.ToString();
			else
				loadNum = b.ToString();
			//
			BaseCubes[b-1] = Resources.Load ("Gemistry/Cubes/Cube" + loadNum) as GameObject;
			Particles[b-1] = Resources.Load ("Gemistry/Particles/Cube" + loadNum) as GameObject;
		}
		//
		//
		if(ClearPlayerPrefs)
		{
			// Runs before the defaults below, so a wipe is followed straight away by re-seeding
			// every key.
			PlayerPrefs.DeleteAll();
		}
		//
		//
		if(!PlayerPrefs.HasKey("PlayBgMusic"))
		{
			PlayerPrefs.SetInt("PlayBgMusic", 1);
		}
		//
		if(!PlayerPrefs.HasKey("PlaySoundFX"))
		{
			PlayerPrefs.SetInt("PlaySoundFX", 1);
		}
		//
		//
		if(!PlayerPrefs.HasKey("RecordPlayTime"))
		{
			// Play-time records are seeded as -1, while scores and cleared-cube counts start at 0;
			// ResetLocalRecordScore writes the same values back.
			PlayerPrefs.SetFloat("RecordPlayTime", -1.0f);
		}
		// The puzzle-mode play-time key is "RecordPlayTime", not the field name;
		// RecordRecordPuzzleModePlayTime and ResetLocalRecordScore use the same key, so all three
		// must change together.
		RecordPuzzleModePlayTime = PlayerPrefs.GetFloat("RecordPlayTime");
		//
		if(!PlayerPrefs.HasKey("RecordPuzzleModeScore"))
		{
			PlayerPrefs.SetFloat("RecordPuzzleModeScore", 0.0f);
		}
		RecordPuzzleModeScore = PlayerPrefs.GetFloat("RecordPuzzleModeScore");
		//
		//
		if(!PlayerPrefs.HasKey("RecordCubeAttackModePlayTime"))
		{
			PlayerPrefs.SetFloat("RecordCubeAttackModePlayTime", -1.0f);
		}
		RecordCubeAttackModePlayTime = PlayerPrefs.GetFloat("RecordCubeAttackModePlayTime");
		//
		if(!PlayerPrefs.HasKey("RecordCubeAttackModeScore"))
		{
			PlayerPrefs.SetFloat("RecordCubeAttackModeScore", 0.0f);
		}
		RecordCubeAttackModeScore = PlayerPrefs.GetFloat("RecordCubeAttackModeScore");
		//
		//
		if(!PlayerPrefs.HasKey("RecordOneMinuteModeClearedCubes"))
		{
			PlayerPrefs.SetInt("RecordOneMinuteModeClearedCubes", 0);
		}
		RecordOneMinuteModeClearedCubes = PlayerPrefs.GetInt("RecordOneMinuteModeClearedCubes");
		//
		if(!PlayerPrefs.HasKey("RecordFiveMinutesModeClearedCubes"))
		{
			PlayerPrefs.SetInt("RecordFiveMinutesModeClearedCubes", 0);
		}
		RecordFiveMinutesModeClearedCubes = PlayerPrefs.GetInt("RecordFiveMinutesModeClearedCubes");
		//
		if(!PlayerPrefs.HasKey("RecordTenMinutesModeClearedCubes"))
		{
			PlayerPrefs.SetInt("RecordTenMinutesModeClearedCubes", 0);
		}
		RecordTenMinutesModeClearedCubes = PlayerPrefs.GetInt("RecordTenMinutesModeClearedCubes");	
		//
		//
		if(!PlayerPrefs.HasKey("ShowTutorial"))
		{
			// Flags are stored as ints and only an exact 1 reads as true; the tutorial flags
			// default to off, while timers, messages and skybox default to on.
			PlayerPrefs.SetInt("ShowTutorial", 0);
		}
		if(PlayerPrefs.GetInt("ShowTutorial") == 1)
		{
			ShowTutorial = true;
		}
		else
		{
			ShowTutorial = false;
		}
		//
		if(!PlayerPrefs.HasKey("TutorialWasShown"))
		{
			PlayerPrefs.SetInt("TutorialWasShown", 0);
		}
		if(PlayerPrefs.GetInt("TutorialWasShown") == 1)
		{
			TutorialWasShown = true;
		}
		else
		{
			TutorialWasShown = false;
		}
		//
		if(!PlayerPrefs.HasKey("ShowTimers"))
		{
			PlayerPrefs.SetInt("ShowTimers", 1);
		}
		if(PlayerPrefs.GetInt("ShowTimers") == 1)
		{
			ShowTimers = true;
		}
		else
		{
			ShowTimers = false;
		}
		//
		if(!PlayerPrefs.HasKey("ShowWeldelinCompanyMsgs"))
		{
			PlayerPrefs.SetInt("ShowWeldelinCompanyMsgs", 1);
		}
		if(PlayerPrefs.GetInt("ShowWeldelinCompanyMsgs") == 1)
		{
			ShowWeldelinCompanyMsgs = true;
		}
		else
		{
			ShowWeldelinCompanyMsgs = false;
		}
		//
		if(!PlayerPrefs.HasKey("ShowSkyBox"))
		{
			PlayerPrefs.SetInt("ShowSkyBox", 1);
		}
		if(PlayerPrefs.GetInt("ShowSkyBox") == 1)
		{
			ShowSkyBox = true;
		}
		else
		{
			ShowSkyBox = false;
		}
		//
		LoadAchievements();
		//
		MouseLastX = Input.mousePosition.x;
		MouseLastY = Input.mousePosition.y;
		//
		Reset();
	}
	
	/// <summary>
	/// Same 1/0 int pattern as the settings in Awake; AchievementsInfo has to reference an object
	/// before Awake runs, because its field is written directly.
	/// </summary>
	private void LoadAchievements()
	{
		//
		if(!PlayerPrefs.HasKey("NoRotatingAround"))
		{
			PlayerPrefs.SetInt("NoRotatingAround", 0);
		}
		if(PlayerPrefs.GetInt("NoRotatingAround") == 1)
		{
			AchievementsInfo.NoRotatingAround = true;
		}
		else
		{
			AchievementsInfo.NoRotatingAround = false;
		}
		//
	}
	
	/// <summary>
	/// Zeroes per-round values and allocates a fresh SpawnedCubes array; records and PlayerPrefs
	/// are untouched. The new array drops references to any existing cubes without deleting them,
	/// so ClearGame or DeleteSpawedCubes has to run first if cubes are on the board.
	/// </summary>
	public void Reset()
	{
		Timer = 0.0f;
		PlaytimeTimer = 0.0f;
		// Starts a third of the way into CubeTimer's 0–1.5 cycle.
		CubeTimer = 0.5f;
		//
		SpawnedCubes = new Cube[NUM_SPAWNED_CUBES];
		NumCubesLeft = 0;
		NumClearedCubes = 0;
		NumSelectedCubes = 0;
		CubeToBeTestedSlot = NUM_CUBE_PUZZLE_MODE_INITIAL_SPAWN_SLOT;
		GameEndNextPopTime = 0.0f;
		//
		CurrentRotAmtX = 0.0f;
		CurrentRotAmtY = 0.0f;
		//
		CurrentScore = 0.0f;
		CurrentMultiplier = 1.0f;
		MultiplierTimer = 0.0f;
		MultiplierDownTimer = 0.0f;
		//
		NewRecordTimeAchieved = false;
		NewRecordScoreAchieved = false;
		//
		SpawnedCubeType = 0;
		CubeTypeNumRepeated = 0;
		//
		spawnedCubeXRow = 0;		// 0 - 5
		spawnedCubeYRow = 0;		// 0 - 5
		spawnedCubeZRow = 0;		// 0 - 5
		spawnedCubeYRowsStartSlotNum = 0;	// 0 - 5
		spawnedCubeX = 0.0f;
		spawnedCubeY = 0.0f;
		spawnedCubeZ = 0.0f;
		//
		CubesSetupFinished = false;
	}
	
	// Update is called once per frame
	virtual protected void Update()
	{
		// Grows at half of real time and wraps to 0 once past 1.5, so one cycle lasts about 3 s.
		CubeTimer += Time.deltaTime / 2.0f;
		if(CubeTimer > 1.5f)
			CubeTimer = 0.0f;
		//
		MouseDeltaX = Input.mousePosition.x - MouseLastX;
		MouseDeltaY = Input.mousePosition.y - MouseLastY;
		//
		MouseLastX = Input.mousePosition.x;
		MouseLastY = Input.mousePosition.y;
	}
	
	/// <summary>
	/// Unlike DeleteSpawedCubes, this turns enabled cubes off before deleting them, then resets the
	/// camera and the HUD score, multiplier and playtime.
	/// </summary>
	public void ClearGame()
	{
		// delete all cubes
		for(int s = 0; s < NUM_SPAWNED_CUBES; s ++)
		{
			if(SpawnedCubes[s] != null)
			{
				if(SpawnedCubes[s].enabled == true)
					SpawnedCubes[s].TurnOff(false); // takes care of NumCubesLeft = 0; 
				SpawnedCubes[s].Delete();
			}
			//
		}
		//
		CameraRoot.Instance.Reset();
		//
		ResetCurrentScoreAndMultiplierAndPlaytime();
	}
	
	public void SetUpCubes()
	{
		// The coroutine is started by its string name, so renaming SetupCubes breaks this call
		// without a compile error.
		StartCoroutine("SetupCubes");
	}
	
	/// <summary>
	/// Grows the board one random frontier slot at a time until every slot is filled, placing each
	/// cubeTypes entry twice, then spends 1.5 s slowing the camera spin before turning the HUD
	/// buttons back on.
	/// </summary>
	IEnumerator SetupCubes()
	{
		UI.Instance.HUDButtonsActive = false; /////////////////
		//
		TestableSlotsList = new ArrayList();
		// Seeds the frontier with slot 86 and marks it used, so growth spreads out from the centre
		// cell.
		CubeToBeTestedSlot = NUM_CUBE_PUZZLE_MODE_INITIAL_SPAWN_SLOT;
		TestableSlotsList.Add(CubeToBeTestedSlot);
		//
		AlreadyUsedSlotsTrackingArray = new bool[NUM_SPAWNED_CUBES];
		AlreadyUsedSlotsTrackingArray[CubeToBeTestedSlot] = true;
		//
		ArrayList cubeTypes = new ArrayList();
		// Each of the 54 types goes in twice, giving 108 entries; each entry is placed twice, so
		// 108*2 = 216, which fills every slot.
		for(int c = 0; c < NUM_BASE_CUBES; c ++)
		{
			for(int d = 0; d < 2; d ++)
			{
				cubeTypes.Add(c);
			}
		}
		// Integer Random.Range excludes its upper bound, so this is a valid index 0–107.
		SpawnedCubeType = UnityEngine.Random.Range(0, cubeTypes.Count);
		CubeTypeNumRepeated = 0;
		//
		//
		//
		float currentGameSetUpCameraRotationVal = Game.GAME_SETUP_CAM_ROT_PER_SECOND_AT_START;
		//
		const float MAX_TIME_PERIOD_BETWEEN_CUBE_SPAWNINGS = 1000.0f;
		const float YIELD_VARIANCE = 3.0f;
		const float CAM_ROT_DURATION_AFTER_LAST_CUBE_SPAWN = 1.5f;
		//
		int yieldCounter = 0;
		// The rotation value declared above is a local that hides the field of the same name, so
		// the field is not changed by this coroutine.
		float timerForCamRot = 0.0f;
		float timeLastCubeWasSpawned = 0.0f;
		// The large bound keeps the loop running until the frontier empties; it is then replaced
		// with the last spawn time plus 1.5 s.
		float timeToStopSpinning = MAX_TIME_PERIOD_BETWEEN_CUBE_SPAWNINGS;
		// timerForCamRot advances by Time.deltaTime on every loop pass, including passes that run
		// within the same frame between yields.
		while(timerForCamRot < timeToStopSpinning)
		{
			//
			if(TestableSlotsList.Count > 0)
			{
				// After two placements the used entry is removed; its type number can still come
				// back through its other copy in the list.
				if(CubeTypeNumRepeated == 2)
				{
					cubeTypes.RemoveAt(SpawnedCubeType);
					//
					SpawnedCubeType = UnityEngine.Random.Range(0, cubeTypes.Count);
					CubeTypeNumRepeated = 0;
				}
				//
				//
				yieldCounter ++;
				// The counter passes 3 on its fourth increment, so four cubes are placed per wait.
				if(yieldCounter > YIELD_VARIANCE)
				{
					yield return new WaitForSeconds(Game.GAME_SETUP_CUBE_APPEARANCE_GAP_TIME);
					yieldCounter = 0;
				}
				// ArrayList stores objects, so the entry must be cast back to int before it is
				// passed as a type number.
				SpawnCube((int)cubeTypes[SpawnedCubeType], true);
				//
				SoundManager.Instance.PlayGameSetupCubeSpawnSounds();
				//
				//
				CubeTypeNumRepeated ++;
				//
				ProcessAddingToTestableSlots(CubeToBeTestedSlot);
				//
				if(TestableSlotsList.Count > 0)
				{
					// Picking the next slot at random from the frontier makes the board grow
					// unevenly, but every new cube touches one already placed.
					CubeToBeTestedSlot = (int)TestableSlotsList[UnityEngine.Random.Range(0, TestableSlotsList.Count)];
				}
				else
				{
					// Frontier is empty, so every slot is filled; from now on only the else branch
					// runs, until the timer passes this stop time.
					timeLastCubeWasSpawned = timerForCamRot;
					timeToStopSpinning = timeLastCubeWasSpawned + CAM_ROT_DURATION_AFTER_LAST_CUBE_SPAWN;
				}
			}
			else
			{
				// Scales the speed by the fraction of the 1.5 s wind-down that is left, and the
				// scaling compounds on each step: 0.75 s after the last spawn the factor is 0.5. A
				// following check resets the value to 0 if it ever turns positive, so the spin
				// never reverses.
				currentGameSetUpCameraRotationVal = (1.0f - ((timerForCamRot - timeLastCubeWasSpawned) / CAM_ROT_DURATION_AFTER_LAST_CUBE_SPAWN)) * currentGameSetUpCameraRotationVal;
				//
				yield return new WaitForFixedUpdate();
			}
			//
			if(currentGameSetUpCameraRotationVal > 0.0f)
				currentGameSetUpCameraRotationVal = 0.0f;
			//
			CameraRoot.Instance.transform.Rotate(0.0f, currentGameSetUpCameraRotationVal * Time.deltaTime, 0.0f, Space.Self);
			//
			timerForCamRot += Time.deltaTime;
		}
		//	
		CubesSetupFinished = true;
		// Matches the disable at the start; the HUD buttons stay inactive for the whole setup and
		// wind-down.
		UI.Instance.HUDButtonsActive = true; //////////////
	}
	
	public void SpawnCubes()
	{
		// Type number 0–53; both cubes of the pair share it.
		SpawnedCubeType = UnityEngine.Random.Range(0, BaseCubes.Length);
		//
		for(int a = 0; a < 2; a ++)
		{
			// Needs TestableSlotsList and AlreadyUsedSlotsTrackingArray from a previous SetupCubes
			// run and at least one frontier slot for each of the two picks.
			CubeToBeTestedSlot = (int)TestableSlotsList[UnityEngine.Random.Range(0, TestableSlotsList.Count)];
			//
			SpawnCube(SpawnedCubeType, false);
			//
			ProcessAddingToTestableSlots(CubeToBeTestedSlot);
			//
		}
	}
	
	public void SpawnCube(int cubeTypeToSpawn, bool playSpawnSound)
	{
		// Example: slot 100 gives z = 100/36 = 2, layer start 72, y = (100-72)/6 = 4, x = 28-24 =
		// 4, so cell (4,4,2).
		spawnedCubeZRow = CubeToBeTestedSlot / NUM_ROWS_SQUARED;
		//
		spawnedCubeYRowsStartSlotNum = spawnedCubeZRow * NUM_ROWS_SQUARED;
		spawnedCubeYRow = (CubeToBeTestedSlot - spawnedCubeYRowsStartSlotNum) / NUM_CUBES_XYZ;
		//
		spawnedCubeXRow = CubeToBeTestedSlot - (spawnedCubeYRowsStartSlotNum + (spawnedCubeYRow * NUM_CUBES_XYZ));
		//
		spawnedCubeX = spawnedCubeXRow - CUBES_POSITION_SHIFT_VALUE;
		spawnedCubeY = spawnedCubeYRow - CUBES_POSITION_SHIFT_VALUE;
		spawnedCubeZ = spawnedCubeZRow - CUBES_POSITION_SHIFT_VALUE;
		//
		GameObject cubeGameObject = Instantiate(BaseCubes[cubeTypeToSpawn], new Vector3(spawnedCubeX, spawnedCubeY, spawnedCubeZ), Quaternion.identity) as GameObject;
		// Looks up the component by its type name as a string. The cube is then told its slot
		// number, stored in SpawnedCubes at that slot (replacing any earlier entry) and counted in
		// NumCubesLeft.
		Cube cube = cubeGameObject.GetComponent ("Cube") as Cube;
		//
		cube.PlaySpawnSound = playSpawnSound;
		//
		cube.CubeNum = CubeToBeTestedSlot;
		//
		SpawnedCubes[CubeToBeTestedSlot] = cube;
		//
		NumCubesLeft ++;
	}
	
	/// <summary>
	/// Records up to two selections in order; calls made while two are already held change nothing.
	/// </summary>
	public void SelectCube(int cubeToSelectNum)
	{
		if(NumSelectedCubes == 0)
		{
			FirstSelectedCubeNum = cubeToSelectNum;
			NumSelectedCubes ++;
		}
		else if(NumSelectedCubes == 1)
		{
			SecondSelectedCubeNum = cubeToSelectNum;
			NumSelectedCubes ++;
		}
	}
	
	/// <summary>
	/// On a mismatch the first cube is deselected and the second becomes the new first, so exactly
	/// one selection remains either way. The mismatch sound plays in both cases.
	/// </summary>
	public void DeselectSelectedCubes(bool cubesAreSame)
	{
		if(cubesAreSame == false)
		{
			SpawnedCubes[FirstSelectedCubeNum].Deselect();
			FirstSelectedCubeNum = SecondSelectedCubeNum;
		}
		NumSelectedCubes = 1;
		//
		//
		SoundManager.Instance.PlaySound(GameSounds.Instance.Mismatch01);
	}	
	
	
	
	/// <summary>
	/// For a slot that has just been filled, queues each free neighbour along x, y and z, skipping
	/// the ones past the grid edge, then takes the slot itself out of the frontier.
	/// </summary>
	public void ProcessAddingToTestableSlots(int cubeToAddToTestableSlots)
	{
		//
		// left-right
		int row = 0;
		int type = 3;
		// Walks the row starts 0, 6, 12… up to the slot: type 1 means x=0 (no left neighbour),
		// type 2 means x=5 (no right neighbour), type 3 means both exist. Example: slot 11 matches
		// 6+5, so only 10 is queued.
		while(cubeToAddToTestableSlots >= row)
		{
			if(cubeToAddToTestableSlots == row)
				type = 1;
			if(cubeToAddToTestableSlots == row + NUM_CUBES_XYZ - 1)
				type = 2;
			//
			row += NUM_CUBES_XYZ;
		}
		switch(type)
		{
			case 1:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots + 1);
			break;
			case 2:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots - 1);
			break;
			case 3:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots + 1);
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots - 1);
			break;
		}
		//
		// forward-back
		row = 0;
		type = 3;
		int rowCount = 0;
		// Visits the y=0 slots of each layer (0–5, then 36–41, 72–77…), jumping 30 after every
		// six. A match with a start means y=0, and a match with start+30 means y=5. Example: slot
		// 40 is a start, so only 46 is queued.
		while(cubeToAddToTestableSlots >= row)
		{
			if(cubeToAddToTestableSlots == row)
				type = 1;
			if(cubeToAddToTestableSlots == row + NUM_ROWS_TIMES_FIVE)
				type = 2;
			//
			rowCount ++;
			row ++;
			if(rowCount > NUM_CUBES_XYZ_MINUS_ONE)
			{
				row += NUM_ROWS_TIMES_FIVE;
				rowCount = 0;
			}
		}
		switch(type)
		{
			case 1:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots + NUM_CUBES_XYZ);
			break;
			case 2:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots - NUM_CUBES_XYZ);
			break;
			case 3:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots + NUM_CUBES_XYZ);
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots - NUM_CUBES_XYZ);
			break;
		}
		//
		// up-down
		type = 3;
		// Below 36 is the bottom layer and from 180 up is the top layer; every other slot gets
		// both vertical neighbours.
		if(cubeToAddToTestableSlots < NUM_ROWS_SQUARED)
			type = 1;
		if(cubeToAddToTestableSlots >= NUM_SPAWNED_CUBES_MINUS_NUM_ROWS_SQUARED)
			type = 2;
		//
		switch(type)
		{
			case 1:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots + NUM_ROWS_SQUARED);
			break;
			case 2:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots - NUM_ROWS_SQUARED);
			break;
			case 3:
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots + NUM_ROWS_SQUARED);
			AddToTestableSlotsIfOpen(cubeToAddToTestableSlots - NUM_ROWS_SQUARED);
			break;
		}
		//
		// remove active slot
		int slotToTest;
		// The slot appears at most once in the list because AlreadyUsedSlotsTrackingArray blocks
		// repeats, so removing it while looping does not skip a match.
		for(int t = 0; t < TestableSlotsList.Count; t ++)
		{
			slotToTest = (int)TestableSlotsList[t];
			if(slotToTest == cubeToAddToTestableSlots)
			{
				TestableSlotsList.RemoveAt(t);
			}
		}
	}
	
	/// <summary>
	/// Callers pass only in-range slots, because the edge tests above stop any step past the grid.
	/// </summary>
	private void AddToTestableSlotsIfOpen(int slotToTest)
	{
		if(AlreadyUsedSlotsTrackingArray[slotToTest] == false)
		{
			TestableSlotsList.Add(slotToTest);
			AlreadyUsedSlotsTrackingArray[slotToTest] = true;
		}
	}
	//
	//
	//
	//
	
	public void DeleteSpawedCubes()
	{
		// delete all cubes
		for(int s = 0; s < NUM_SPAWNED_CUBES; s ++)
		{
			// Only deletes cube objects; it does not turn them off, reset the camera, or clear the
			// score as ClearGame does.
			if(SpawnedCubes[s] != null)
			{
				SpawnedCubes[s].Delete();
			}
		}
	}	
	//
	
	public void ProcessMultiplier()
	{
		// Meant to be called every frame; both timers count down here, and only
		// MultiplierDownTimer is checked.
		MultiplierTimer -= Time.deltaTime;
		MultiplierDownTimer -= Time.deltaTime;
		//
		if(MultiplierDownTimer < 0.0f)
		{
			if(CurrentMultiplier > 1.0f)
			{
				CurrentMultiplier -= 1.0f;
				//
				MultiplierDownTimer = Game.COMBO_TIME;
				UI.Instance.HUD.CurrentMultiplierVal.text = CurrentMultiplier.ToString();
			}
		}
		
		
	}
	//
	
	public void GivePoints()
	{
		// Each match is worth 10 times the multiplier, so at a multiplier of 3 the score rises by
		// 30.
		CurrentScore += Game.BASE_POINTS_PER_MATCH * CurrentMultiplier;
		UI.Instance.HUD.CurrentScoreVal.text = CurrentScore.ToString();
	}
	
	//
	
	public void ToggleShowTimers()
	{
		// Each toggle flips its flag and saves it as 1/0 under the same key Awake reads.
		if(ShowTimers)
		{
			ShowTimers = false;
			PlayerPrefs.SetInt("ShowTimers", 0);
			//
			UI.Instance.TurnOffTimers();
		}
		else if(ShowTimers == false)
		{
			ShowTimers = true;
			PlayerPrefs.SetInt("ShowTimers", 1);	
			//
			UI.Instance.TurnOnTimers();
		}
	}
	
	public void ToggleShowTutorial()
	{
		if(ShowTutorial)
		{
			ShowTutorial = false;
			PlayerPrefs.SetInt("ShowTutorial", 0);
		}
		else if(ShowTutorial == false)
		{
			ShowTutorial = true;
			PlayerPrefs.SetInt("ShowTutorial", 1);	
		}
	}
	
	public void ToggleShowWeldelinCompanyMsgs()
	{
		if(ShowWeldelinCompanyMsgs)
		{
			ShowWeldelinCompanyMsgs = false;
			PlayerPrefs.SetInt("ShowWeldelinCompanyMsgs", 0);
		}
		else if(ShowWeldelinCompanyMsgs == false)
		{
			ShowWeldelinCompanyMsgs = true;
			PlayerPrefs.SetInt("ShowWeldelinCompanyMsgs", 1);	
		}
	}
	
	public void ToggleShowSkyBox()
	{
		if(ShowSkyBox)
		{
			ShowSkyBox = false;
			PlayerPrefs.SetInt("ShowSkyBox", 0);
			
			// RenderSettings.skybox changes right away only while a game is in progress; otherwise
			// only the saved flag changes.
			if(IsGameInProgress)
			{
				RenderSettings.skybox = null;
			}
			
		}
		else if(ShowSkyBox == false)
		{
			ShowSkyBox = true;
			PlayerPrefs.SetInt("ShowSkyBox", 1);	
			
			if(IsGameInProgress)
			{
				RenderSettings.skybox = SkyBoxMaterial;
			}
		}
	}
	
	/// <summary>
	/// Puts every stored record back to its Awake default and reads it back into the field, then
	/// blanks the HUD record texts.
	/// </summary>
	public void ResetLocalRecordScore()
	{
		//
		PlayerPrefs.SetFloat("RecordPlayTime", -1.0f);
		RecordPuzzleModePlayTime = PlayerPrefs.GetFloat("RecordPlayTime");
		//
		PlayerPrefs.SetFloat("RecordPuzzleModeScore", 0.0f);
		RecordPuzzleModeScore = PlayerPrefs.GetFloat("RecordPuzzleModeScore");
		//
		//
		PlayerPrefs.SetFloat("RecordCubeAttackModePlayTime", -1.0f);
		RecordCubeAttackModePlayTime = PlayerPrefs.GetFloat("RecordCubeAttackModePlayTime");
		//
		PlayerPrefs.SetFloat("RecordCubeAttackModeScore", 0.0f);
		RecordCubeAttackModeScore = PlayerPrefs.GetFloat("RecordCubeAttackModeScore");
		//
		//
		PlayerPrefs.SetInt("RecordOneMinuteModeClearedCubes", 0);
		RecordOneMinuteModeClearedCubes = PlayerPrefs.GetInt("RecordOneMinuteModeClearedCubes");
		//
		PlayerPrefs.SetInt("RecordFiveMinutesModeClearedCubes", 0);
		RecordFiveMinutesModeClearedCubes = PlayerPrefs.GetInt("RecordFiveMinutesModeClearedCubes");
		//
		PlayerPrefs.SetInt("RecordTenMinutesModeClearedCubes", 0);
		RecordTenMinutesModeClearedCubes = PlayerPrefs.GetInt("RecordTenMinutesModeClearedCubes");
		//
		//
		UI.Instance.HUD.RecordPlayTimeVal.text = ReturnFormattedTimePlayed(0.0f);
		UI.Instance.HUD.RecordScoreVal.text = "0";
		UI.Instance.HUD.RecordClearedCubesVal.text = "0";
	}
	
	/// <summary>
	/// Leaves NumClearedCubes and the records untouched.
	/// </summary>
	public void ResetCurrentScoreAndMultiplierAndPlaytime()
	{
		PlaytimeTimer = 0.0f;
		UI.Instance.HUD.CurrentPlayTimeVal.text = ReturnFormattedTimePlayed(PlaytimeTimer);
		//
		CurrentScore = 0.0f;
		UI.Instance.HUD.CurrentScoreVal.text = CurrentScore.ToString();
		CurrentMultiplier = 1.0f;
		UI.Instance.HUD.CurrentMultiplierVal.text = CurrentMultiplier.ToString();
	}
	
	/// <summary>
	/// The Record… methods overwrite the stored record with the current value without comparing the
	/// two, so a caller has to check for a better result first.
	/// </summary>
	public void RecordRecordPuzzleModePlayTime()
	{
		Instance.RecordPuzzleModePlayTime = PlaytimeTimer;
		PlayerPrefs.SetFloat("RecordPlayTime", Instance.RecordPuzzleModePlayTime);
		UI.Instance.HUD.RecordPlayTimeVal.text = ReturnFormattedTimePlayed(Instance.RecordPuzzleModePlayTime);
	}
	
	public void RecordRecordPuzzleModeScore()
	{
		Instance.RecordPuzzleModeScore = CurrentScore;
		PlayerPrefs.SetFloat("RecordPuzzleModeScore", Instance.RecordPuzzleModeScore);
		UI.Instance.HUD.RecordScoreVal.text = Instance.RecordPuzzleModeScore.ToString();
	}
	
	public void RecordRecordCubeAttackModePlayTime()
	{
		Instance.RecordCubeAttackModePlayTime = PlaytimeTimer;
		PlayerPrefs.SetFloat("RecordCubeAttackModePlayTime", Instance.RecordCubeAttackModePlayTime);
		// Shares RecordPlayTimeVal with the puzzle-mode record, so the HUD shows whichever was
		// written last.
		UI.Instance.HUD.RecordPlayTimeVal.text = ReturnFormattedTimePlayed(Instance.RecordCubeAttackModePlayTime);
	}
	
	public void RecordRecordCubeAttackModeScore()
	{
		Instance.RecordCubeAttackModeScore = CurrentScore;
		PlayerPrefs.SetFloat("RecordCubeAttackModeScore", Instance.RecordCubeAttackModeScore);
		UI.Instance.HUD.RecordScoreVal.text = Instance.RecordCubeAttackModeScore.ToString();
	}
	
	public void RecordRecordOneMinuteModeClearedCubes()
	{
		Instance.RecordOneMinuteModeClearedCubes = NumClearedCubes;
		PlayerPrefs.SetInt("RecordOneMinuteModeClearedCubes", Instance.RecordOneMinuteModeClearedCubes);
		UI.Instance.HUD.RecordClearedCubesVal.text = Instance.RecordOneMinuteModeClearedCubes.ToString();
	}
	
	public void RecordRecordFiveMinutesModeClearedCubes()
	{
		Instance.RecordFiveMinutesModeClearedCubes = NumClearedCubes;
		PlayerPrefs.SetInt("RecordFiveMinutesModeClearedCubes", Instance.RecordFiveMinutesModeClearedCubes);
		UI.Instance.HUD.RecordClearedCubesVal.text = Instance.RecordFiveMinutesModeClearedCubes.ToString();
	}
	
	public void RecordRecordTenMinutesModeClearedCubes()
	{
		Instance.RecordTenMinutesModeClearedCubes = NumClearedCubes;
		PlayerPrefs.SetInt("RecordTenMinutesModeClearedCubes", Instance.RecordTenMinutesModeClearedCubes);
		UI.Instance.HUD.RecordClearedCubesVal.text = Instance.RecordTenMinutesModeClearedCubes.ToString();
	}
	
	//

	public string ReturnFormattedTimePlayed(float timeToFormat)
	{
		//
		timePlayedString = string.Empty;
		//
		//
		timePlayed_Hours = (int)(timeToFormat / 3600.0f);
		// Returns minutes:seconds:hundredths, each padded to two digits, or "Hour+" from 3600 s
		// up. Example: 75.25 gives 1 minute, 15 seconds, 25 hundredths, which is "01:15:25".
		if(timePlayed_Hours >= 1)
		{
			timePlayedString = "Hour+";
		}
		else
		{
			playedTimerMinusTimePlayedHoursInSeconds = timeToFormat - (timePlayed_Hours * 3600.0f);
			timePlayed_Minutes = (int)(playedTimerMinusTimePlayedHoursInSeconds / 60.0f);
			timePlayed_Seconds = (int)(playedTimerMinusTimePlayedHoursInSeconds - (timePlayed_Minutes * 60.0f));
			// Hundredths come from the fractional part of the input, truncated.
			timePlayed_SubSeconds = (int)((timeToFormat - (int)timeToFormat) * 100.0f);
			//
			//
			if(timePlayed_Minutes < 10.0f)
			{
				timePlayedString = timePlayedString + "0";
			}
			timePlayedString = timePlayedString + timePlayed_Minutes.ToString() + ":";
			//
			if(timePlayed_Seconds < 10.0f)
			{
				timePlayedString = timePlayedString + "0";
			}
			timePlayedString = timePlayedString + timePlayed_Seconds.ToString() + ":";
			//
			if(timePlayed_SubSeconds < 10.0f)
			{
				timePlayedString = timePlayedString + "0";
			}
			timePlayedString = timePlayedString + timePlayed_SubSeconds.ToString();
		}
		//
		return timePlayedString;
	}
	
	//
	
	public string ReturnFormattedPlayTimeForTwitter(bool returnRecordPlayTime)
	{
		//
		string returnVal = string.Empty;
		//
		//
		if(returnRecordPlayTime)
		{
			// The record to format is picked by which mode's GameObject is active.
			if(Instance.GameModes.PuzzleMode.gameObject.activeSelf)
			{
				timePlayed_Hours = (int)(Instance.RecordPuzzleModePlayTime / 3600.0f);
			}
			else if(Instance.GameModes.CubeAttackMode.gameObject.activeSelf)
			{
				timePlayed_Hours = (int)(Instance.RecordCubeAttackModePlayTime / 3600.0f);
			}
		}
		else
		{
			timePlayed_Hours = (int)(PlaytimeTimer / 3600.0f);
		}
		
		//
		if(timePlayed_Hours >= 1)
		{
			// %20 is a URL-encoded space, so the result can go straight into a query string.
			returnVal = "Hour%20Plus";
		}
		else
		{
			if(returnRecordPlayTime)
			{
				if(Instance.GameModes.PuzzleMode.gameObject.activeSelf)
				{
					playedTimerMinusTimePlayedHoursInSeconds = Instance.RecordPuzzleModePlayTime - (timePlayed_Hours * 3600.0f);
					timePlayed_SubSeconds = (int)((Instance.RecordPuzzleModePlayTime - (int)Instance.RecordPuzzleModePlayTime) * 100.0f);
				}
				else if(Instance.GameModes.CubeAttackMode.gameObject.activeSelf)
				{
					playedTimerMinusTimePlayedHoursInSeconds = Instance.RecordCubeAttackModePlayTime - (timePlayed_Hours * 3600.0f);
					timePlayed_SubSeconds = (int)((Instance.RecordCubeAttackModePlayTime - (int)Instance.RecordCubeAttackModePlayTime) * 100.0f);
				}
				//
				timePlayed_Minutes = (int)(playedTimerMinusTimePlayedHoursInSeconds / 60.0f);
				timePlayed_Seconds = (int)(playedTimerMinusTimePlayedHoursInSeconds - (timePlayed_Minutes * 60.0f));
			}
			else
			{
				playedTimerMinusTimePlayedHoursInSeconds = PlaytimeTimer - (timePlayed_Hours * 3600.0f);
				timePlayed_Minutes = (int)(playedTimerMinusTimePlayedHoursInSeconds / 60.0f);
				timePlayed_Seconds = (int)(playedTimerMinusTimePlayedHoursInSeconds - (timePlayed_Minutes * 60.0f));
				timePlayed_SubSeconds = (int)((PlaytimeTimer - (int)PlaytimeTimer) * 100.0f);
			}
			//
			//
			//
			//
			//
			if(timePlayed_Minutes > 0.0f)
			{
				// Singular for exactly one minute; the minute part is left out entirely below one
				// minute.
				if(timePlayed_Minutes == 1)
				{
					returnVal = returnVal + "%20" + timePlayed_Minutes.ToString() + "%20Minute";
				}
				else
				{
					returnVal = returnVal + "%20" + timePlayed_Minutes.ToString() + "%20Minutes";
				}
				//
				returnVal = returnVal + "%20and";
			}
			//
			if(timePlayed_Seconds >= 0.0f)
			{
				returnVal = returnVal + "%20" + timePlayed_Seconds.ToString() + ".";
			}
			//
			//
			if(timePlayed_SubSeconds < 10.0f)
			{
				returnVal = returnVal + "0";
			}
			// Example: a playtime of 75.5 gives "%201%20Minute%20and%2015.50%20Seconds", and 42.5
			// gives "%2042.50%20Seconds".
			returnVal = returnVal + timePlayed_SubSeconds.ToString();
			//
			returnVal = returnVal + "%20Seconds";
		}
		//
		return returnVal;
	}
	
	//
	
	public void DoGameEndPops()
	{
		// Called each frame after a game ends. When Timer passes the scheduled time, it spawns a
		// random type's particle prefab somewhere in the cube from -4 to 4 on each axis and plays
		// that type's sound. Because Reset sets the schedule to 0, the first pop comes on the
		// first call.
		Timer += Time.deltaTime;
		if(Timer > GameEndNextPopTime)
		{
			popSpawnX = UnityEngine.Random.Range(Game.GAME_END_POP_SPAWN_LOC_MIN, Game.GAME_END_POP_SPAWN_LOC_MAX);
			popSpawnY = UnityEngine.Random.Range(Game.GAME_END_POP_SPAWN_LOC_MIN, Game.GAME_END_POP_SPAWN_LOC_MAX);
			popSpawnZ = UnityEngine.Random.Range(Game.GAME_END_POP_SPAWN_LOC_MIN, Game.GAME_END_POP_SPAWN_LOC_MAX);
			//
			GameEndPopCubeType = UnityEngine.Random.Range(0, Game.NUM_BASE_CUBES);
			Instantiate(Instance.Particles[GameEndPopCubeType], new Vector3(popSpawnX, popSpawnY, popSpawnZ), Quaternion.identity);
			//
			SoundManager.Instance.PlayCubeSound(GameEndPopCubeType);
			//
			GameEndNextPopTime = Timer + UnityEngine.Random.Range(Game.GAME_END_POP_NEXT_POP_TIME_MIN, Game.GAME_END_POP_NEXT_POP_TIME_MAX);
		}
	}
	
	/// <summary>
	/// Runs only while ActivateFinishCheat is set and clears it, so each activation takes effect
	/// once.
	/// </summary>
	public void Cheat_FinishPuzzleModeTypeGame()
	{
		if(ActivateFinishCheat)
		{
			// delete all cubes
			for(int s = 0; s < NUM_SPAWNED_CUBES; s ++)
			{
				if(SpawnedCubes[s] != null)
				{
					if(SpawnedCubes[s].enabled)
						SpawnedCubes[s].TurnOff(false); // takes care of NumCubesLeft = 0; 
					SpawnedCubes[s].Delete();
				}
			}
			
			CameraRoot.Instance.Reset();
			// Zeroed again after the deletions and camera reset so the count reads empty whatever
			// the cubes' own handling did.
			NumCubesLeft = 0;
			ActivateFinishCheat = false;
		}
	}
	
	public void Cheat_FinishTimedModeGame()
	{
		if(ActivateFinishCheat)
		{
			// Writes zero into PlaytimeTimer and shows it in the time-remaining field.
			PlaytimeTimer = 0.0f;
			UI.Instance.HUD.TimeRemainingVal.text = Instance.ReturnFormattedTimePlayed(Instance.PlaytimeTimer);
			ActivateFinishCheat = false;
		}
	}
}
