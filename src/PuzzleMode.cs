using UnityEngine;
using System.Collections;

public class PuzzleMode : GameMode
{
    private const float PUZZLE_MODE_COMBO_TIME = 2.5f;

    public static PuzzleMode Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {

    }

    void OnEnable()
    {
        StartCoroutine("Setup");
    }

    void Update()
    {
        switch (GameState)
        {
            case Game.GameState.Play:
                Play();
                break;
            case Game.GameState.Over:
                Over();
                break;
        }
    }

    /// <summary>
    /// Starts the GameMode.
    /// </summary>
    public IEnumerator Setup()
    {
        // Prepare the game - turn off any mode that may be on, clear the burst of cubes if it's on, etc.
        Game.Instance.Reset();
        Game.Instance.IsGameInProgress = true;    // The game is ready for actual game play to happen, although the game hasn't officially started yet.

        if (!Game.Instance.ShowSkyBox)
        {
            RenderSettings.skybox = null;
        }

        // Pick a random music track to play, buy only after other game initialization stuff is done.
        SoundManager.Instance.PlayBgMusicRandom();
        GameState = Game.GameState.Setup;


        UI.Instance.ShowPuzzleAndCubeAttackModeUI();

        // Show the record times and scores of this mode and setup the cubes
        if (Game.Instance.RecordPuzzleModePlayTime < 0)
        {
            // Possibly a blank time or a corrupted record time
            UI.Instance.HUD.RecordPlayTimeVal.text = "59:59:99";
        }
        else if (Game.Instance.RecordPuzzleModePlayTime >= 0)
        {
            UI.Instance.HUD.RecordPlayTimeVal.text = Game.Instance.ReturnFormattedTimePlayed(Game.Instance.RecordPuzzleModePlayTime);
        }

        UI.Instance.HUD.RecordScoreVal.text = Game.Instance.RecordPuzzleModeScore.ToString();

        Game.Instance.CubesSetupFinished = false;
        Game.Instance.SetUpCubes();
        while (!Game.Instance.CubesSetupFinished)
        {
            yield return new WaitForFixedUpdate();
        }
        ShowControlsOrStartPlay();  // The actual game starts now, unless it needs to before the start.
    }

    /// <summary>
    /// Actual game play.
    /// </summary>
    void Play()
    {
        Game.Instance.PlaytimeTimer += Time.deltaTime;
        HandleInput();
        Game.Instance.ProcessMultiplier();

        ProcessTwoCubesSelected();

        // Update the HUD.
        UI.Instance.HUD.CurrentPlayTimeVal.text = Game.Instance.ReturnFormattedTimePlayed(Game.Instance.PlaytimeTimer);

        Game.Instance.Cheat_FinishPuzzleModeTypeGame();

        // Check for the game end condition - all the cubes have been found and matched.
        if (Game.Instance.NumCubesLeft <= 0)
        {
            // The game is over.
            GameState = Game.GameState.Over;
            UI.Instance.HUDButtonsActive = false;
            Game.Instance.GameEndNextPopTime = Game.Instance.Timer + Game.WON_GAME_FIRST_POP_TIME;

            Game.Instance.NewRecordTimeAchieved = false;
            Game.Instance.NewRecordScoreAchieved = false;
            if (Game.Instance.RecordPuzzleModePlayTime < 0 || Game.Instance.PlaytimeTimer < Game.Instance.RecordPuzzleModePlayTime)
            {
                Game.Instance.RecordRecordPuzzleModePlayTime();
                Game.Instance.NewRecordTimeAchieved = true;
            }

            if (Game.Instance.RecordPuzzleModeScore < Game.Instance.CurrentScore)
            {
                Game.Instance.RecordRecordPuzzleModeScore();
                Game.Instance.NewRecordScoreAchieved = true;
            }

            if (Game.Instance.NewRecordTimeAchieved && Game.Instance.NewRecordScoreAchieved)
            {
                UI.Instance.Screens.NewRecordTimeAndScoreScreen.gameObject.SetActive(true);
            }
            else if (Game.Instance.NewRecordTimeAchieved && !Game.Instance.NewRecordScoreAchieved)
            {
                UI.Instance.Screens.NewRecordTimeScreen.gameObject.SetActive(true);
            }
            else if (Game.Instance.NewRecordScoreAchieved)
            {
                UI.Instance.Screens.NewRecordScoreScreen.gameObject.SetActive(true);
            }
            else
            {
                UI.Instance.Screens.PuzzleModeWonScreen.gameObject.SetActive(true);
            }


            UI.Instance.ButtonsTemporarilyInactive(1.0f);

            // Start the timer on the End screen.
            Game.Instance.Timer = 0.0f;

            // Show timers on top of all other screens to see the final time
            UI.Instance.TurnOnTimers();

#if UNITY_ANDROID
            if (App.Instance.AndroidPlatform == App.androidPlatform.Amazon && AGSClient.IsServiceReady())
            {
                // Post player scores to the cloud
                AGSLeaderboardsClient.SubmitScore("GemistryPuzzleModeTime", (long)Game.Instance.PlaytimeTimer);

                AGSLeaderboardsClient.SubmitScore("GemistryPuzzleModeScore", (long)Game.Instance.CurrentScore);
            }
#endif
        }
    }

    /// <summary>
    /// Check whether all the fireworks and partie effects have finished animating.
    /// </summary>
    void Over()
    {
        Game.Instance.DoGameEndPops();
    }

	
    /// <summary>
    /// Fires when the player clicks the restart button. Resets the game to a playable state with a new
    /// random set of cubes to find.
    /// </summary>
    public void Restart()
    {
        RestartPuzzleTypeGame();
    }

    public void StartNew()
    {
        Game.Instance.ClearGame();
        if (!Game.Instance.ShowTimers)
        {
            UI.Instance.TurnOffTimers();
        }
        OnEnable();
    }

    protected override void DoWhenMatched()
    {
        Game.Instance.MultiplierTimer = PUZZLE_MODE_COMBO_TIME;
        Game.Instance.MultiplierDownTimer = PUZZLE_MODE_COMBO_TIME;
    }
}
