/*
 * Runs Cube Attack mode, in which cubes keep spawning on a timer and the game ends once the board
 * holds NUM_SPAWNED_CUBES. Enabling the component starts the Setup coroutine. Setup resets the
 * shared Game state, shows the HUD with stored records and turns the camera 45 degrees. It then
 * spawns eight starting cubes one at a time and hands off to ShowControlsOrStartPlay. While
 * GameState is Play, Update calls Play every frame: it advances the play timer, handles input and
 * matches, spawns waves, and detects the end of the game. At the end it saves records, picks the
 * result screen and may submit scores.
 */
using UnityEngine;
using System.Collections;

public class CubeAttackMode : GameMode
{   
    /// <summary>
    /// Seconds a combo stays alive; DoWhenMatched refills both multiplier timers to this after
    /// every match.
    /// </summary>
    const float CUBE_ATTACK_MODE_COMBO_TIME = 1.5f;
    
    public static CubeAttackMode Instance;
    
    float cubeAttackModeCubeSpawnTimer;
    float cubeAttackModeCurrentCubeSpawnTime;
    int cubeAttackModeNumPairsToSpawn;
    
    void Awake() {
        Instance = this;
    }
    
    void Start() {
        
    }
    
    void OnEnable() {
        // The coroutine is started by its string name, so renaming Setup breaks this call;
        // StartNew also re-enters here to restart the mode.
        StartCoroutine( "Setup" );
    }
    
	void Update() {
        if( GameState == Game.GameState.Play ) {
            Play();
        }
	}
    
    IEnumerator Setup() {
        Game.Instance.Reset();
        Game.Instance.IsGameInProgress = true;
        if( !Game.Instance.ShowSkyBox ) {
            RenderSettings.skybox = null;
        }
        SoundManager.Instance.PlayBgMusicRandom();

        cubeAttackModeCubeSpawnTimer = 0;
        // The spawn interval starts at the minimum and grows with play time in Play.
        cubeAttackModeCurrentCubeSpawnTime = Game.CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MIN;
        cubeAttackModeNumPairsToSpawn = 1;

        GameState = Game.GameState.Setup;
        UI.Instance.ShowPuzzleAndCubeAttackModeUI();
        
        // A negative record means none has been stored yet, so a maximal placeholder time is shown
        // instead.
        if( Game.Instance.RecordCubeAttackModePlayTime < 0 ) {
            UI.Instance.HUD.RecordPlayTimeVal.text = "59:59:99";
        }
        else if( Game.Instance.RecordCubeAttackModePlayTime >= 0 ) {
            UI.Instance.HUD.RecordPlayTimeVal.text = Game.Instance.ReturnFormattedTimePlayed( Game.Instance.RecordCubeAttackModePlayTime );
        }        
        UI.Instance.HUD.RecordScoreVal.text = Game.Instance.RecordCubeAttackModeScore.ToString();
            
        // Rotate is relative, so the 45 degrees adds to the camera's current rotation.
        CameraRoot.Instance.transform.Rotate( 0, 45, 0, Space.Self );

        #region Set Pieces
        Game.Instance.SpawnedCubeType = Random.Range( 0, Game.Instance.BaseCubes.Length );
        Game.Instance.CubeTypeNumRepeated = 0;
        // Eight fixed board slots for the starting cubes, used as indices into arrays of length
        // NUM_SPAWNED_CUBES.
        int[] cubeSlotToSpawnInto = new int[] { 86, 129, 87, 128, 92, 123, 93, 122 };
        Game.Instance.TestableSlotsList = new ArrayList();
        Game.Instance.AlreadyUsedSlotsTrackingArray = new bool[Game.NUM_SPAWNED_CUBES];
        Game.Instance.AlreadyUsedSlotsTrackingArray[Game.Instance.CubeToBeTestedSlot] = true;
        // Marks all eight starting slots as used before any cube is spawned.
        for( int c = 0; c < 8; c++ ) {
            Game.Instance.CubeToBeTestedSlot = cubeSlotToSpawnInto[c];
            Game.Instance.AlreadyUsedSlotsTrackingArray[Game.Instance.CubeToBeTestedSlot] = true;
        }
        for( int c = 0; c < 8; c++ ) {
            Game.Instance.CubeToBeTestedSlot = cubeSlotToSpawnInto[c];
            Game.Instance.TestableSlotsList.Add( Game.Instance.CubeToBeTestedSlot );
            // Each type is used for two consecutive cubes. After two, a new random type is drawn
            // and its sound plays, so the eight cubes form four pairs; pairs may share a type.
            if( Game.Instance.CubeTypeNumRepeated == 2 ) {
                Game.Instance.SpawnedCubeType = Random.Range( 0, Game.Instance.BaseCubes.Length );
                SoundManager.Instance.PlayCubeSound( Game.Instance.SpawnedCubeType );
                Game.Instance.CubeTypeNumRepeated = 0;
            }
            Game.Instance.SpawnCube( Game.Instance.SpawnedCubeType, true );
            Game.Instance.CubeTypeNumRepeated++;
            Game.Instance.ProcessAddingToTestableSlots( Game.Instance.CubeToBeTestedSlot );
            // The gap makes the starting cubes appear one after another instead of all at once.
            yield return new WaitForSeconds( Game.GAME_SETUP_CUBE_APPEARANCE_GAP_TIME );
        }
        #endregion
        ShowControlsOrStartPlay();
    }
    
    void Play() {       
        Game.Instance.PlaytimeTimer += Time.deltaTime;
        HandleInput();        
        Game.Instance.ProcessMultiplier();
        ProcessTwoCubesSelected();
        UI.Instance.HUD.CurrentPlayTimeVal.text = Game.Instance.ReturnFormattedTimePlayed( Game.Instance.PlaytimeTimer );        
            
        #region Spawn Cubes
        // spawn new cubes when time's up
        if( Game.Instance.NumCubesLeft < Game.NUM_SPAWNED_CUBES ) {
            // The timer only runs while the board has room.
            cubeAttackModeCubeSpawnTimer += Time.deltaTime;
            // based on two cases: time's up, or no cubes are left
            if( cubeAttackModeCubeSpawnTimer > cubeAttackModeCurrentCubeSpawnTime || Game.Instance.NumCubesLeft == 0 ) {
                
                // The interval grows linearly from MIN with play time and is capped at MAX once
                // MAX_TIME seconds have passed; halfway to MAX_TIME it is MIN plus half of RANGE.
                if( Game.Instance.PlaytimeTimer > Game.CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MAX_TIME ) {
                    cubeAttackModeCurrentCubeSpawnTime = Game.CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MAX;
                }
                else {
                    cubeAttackModeCurrentCubeSpawnTime = Game.CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MIN + Game.Instance.PlaytimeTimer / Game.CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_MAX_TIME * Game.CUBE_ATTACK_MODE_CUBE_SPAWN_TIME_RANGE;
                }
                // The interval truncated to an int is also the number of pairs in the wave, so
                // later and longer waits bring bigger waves: 2.7 s spawns two pairs.
                cubeAttackModeNumPairsToSpawn = (int) cubeAttackModeCurrentCubeSpawnTime;
                for( int j = 0; j < cubeAttackModeNumPairsToSpawn; j++ ) {
                    // Checked again for each pair, so a wave stops as soon as the board is full.
                    if( Game.Instance.NumCubesLeft < Game.NUM_SPAWNED_CUBES ) {
                        Game.Instance.SpawnCubes();
                    }
                }
                SoundManager.Instance.PlayLouderCubeSpawnSounds();
                cubeAttackModeCubeSpawnTimer = 0;
            }
        }
        #endregion
        
        #region Check For End of Game
        // This runs after spawning, so a wave that fills the board ends the game in the same
        // frame.
        if( Game.Instance.NumCubesLeft >= Game.NUM_SPAWNED_CUBES ) {            
            GameState = Game.GameState.Over;            
            UI.Instance.HUDButtonsActive = false;
            
            Game.Instance.NewRecordTimeAchieved = false;
            Game.Instance.NewRecordScoreAchieved = false;
            
            // Surviving longer is better here, so a greater time beats the record; a negative
            // record means none is stored yet.
            if( Game.Instance.RecordCubeAttackModePlayTime < 0 || Game.Instance.PlaytimeTimer > Game.Instance.RecordCubeAttackModePlayTime ) {
                Game.Instance.RecordRecordCubeAttackModePlayTime();
                Game.Instance.NewRecordTimeAchieved = true;
            }
            if( Game.Instance.RecordCubeAttackModeScore < Game.Instance.CurrentScore ) {                
                Game.Instance.RecordRecordCubeAttackModeScore();
                Game.Instance.NewRecordScoreAchieved = true;
            }
            // Two new records show the combined screen; otherwise one record screen or the plain
            // game-over screen is shown.
            if( Game.Instance.NewRecordTimeAchieved && Game.Instance.NewRecordScoreAchieved ) {
                UI.Instance.Screens.NewRecordTimeAndScoreScreen.gameObject.SetActive( true );
            }
            else if( Game.Instance.NewRecordTimeAchieved && !Game.Instance.NewRecordScoreAchieved ) {
                UI.Instance.Screens.NewRecordTimeScreen.gameObject.SetActive( true );
            }
            else if( Game.Instance.NewRecordScoreAchieved ) {
                UI.Instance.Screens.NewRecordScoreScreen.gameObject.SetActive( true );
            }
            else {
                UI.Instance.Screens.CubeAttackModeOverScreen.gameObject.SetActive( true );
            }            
            UI.Instance.ButtonsTemporarilyInactive( 1f );            
            Game.Instance.Timer = 0;            
            UI.Instance.TurnOnTimers();            
            // Scores are submitted only once the AGS service reports ready; the time is truncated
            // to whole seconds.
            if( App.Instance.AndroidPlatform == App.androidPlatform.Amazon && AGSClient.IsServiceReady() ) {
                AGSLeaderboardsClient.SubmitScore( "GemistryCubeAttackModeTime", (long) Game.Instance.PlaytimeTimer );
                AGSLeaderboardsClient.SubmitScore( "GemistryCubeAttackModeScore", (long) Game.Instance.CurrentScore );
            }
        }       
        #endregion
    }   
    
    public void Restart() {
        StartNew();
    }
    
    /// <summary>
    /// ClearGame runs before OnEnable, so Setup starts from an empty board; timers stay hidden if
    /// the player turned them off.
    /// </summary>
    public void StartNew() {
        Game.Instance.ClearGame();
        if( !Game.Instance.ShowTimers ) {
            UI.Instance.TurnOffTimers();
        }
        OnEnable();
    }
    
    protected override void DoWhenMatched() {
        Game.Instance.MultiplierTimer = CUBE_ATTACK_MODE_COMBO_TIME;
        Game.Instance.MultiplierDownTimer = CUBE_ATTACK_MODE_COMBO_TIME;
        // Both matched cubes are destroyed and their slot numbers are added back to
        // TestableSlotsList.
        Game.Instance.SpawnedCubes[Game.Instance.FirstSelectedCubeNum].Delete();   
        Game.Instance.TestableSlotsList.Add( Game.Instance.FirstSelectedCubeNum );
        Game.Instance.SpawnedCubes[Game.Instance.SecondSelectedCubeNum].Delete();   
        Game.Instance.TestableSlotsList.Add( Game.Instance.SecondSelectedCubeNum );
    }
}
