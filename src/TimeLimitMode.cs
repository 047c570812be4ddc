using UnityEngine;
using System.Collections;

/// <summary>
/// Base for timed modes: subclasses set duration before calling OnEnable and override record and
/// leaderboard hooks.
/// </summary>
public class TimeLimitMode : GameMode
{
    protected float duration;

    /// <summary>
    /// Subclasses must assign duration before calling this, as Setup reads it straight away.
    /// </summary>
    protected virtual void OnEnable()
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
            // Between rounds, play resumes once a full new set has spawned.
            case Game.GameState.MidgameSetup:
                CheckForSwitchToPlayState();
                break;
        }
    }

    /// <summary>
    /// Starts the GameMode.
    /// </summary>
    IEnumerator Setup()
    {
        // Prepare the game - turn off any mode that may be on, clear the burst of cubes if it's on, etc.
        Game.Instance.Reset();
        // Set before the cubes spawn, so the game counts as in progress during setup.
        Game.Instance.IsGameInProgress = true;    // The game is ready for actual game play to happen, although the game hasn't officially started yet.

        if (!Game.Instance.ShowSkyBox)
        {
            RenderSettings.skybox = null;
        }

        // Pick a random music track to play, buy only after other game initialization stuff is done.
        SoundManager.Instance.PlayBgMusicRandom();
        // Setup is ignored by Update, so the countdown does not run while cubes spawn.
        GameState = Game.GameState.Setup;

        // Show the proper HUD elements and initialize the countdown timer.
        Game.Instance.PlaytimeTimer = duration;
        // Timer and cleared-cube labels show only when the timers option is on; their values are
        // still updated.
        if (Game.Instance.ShowTimers)
        {
            UI.Instance.HUD.TimeRemainingLabel.gameObject.SetActive(true);
            UI.Instance.HUD.TimeRemainingVal.gameObject.SetActive(true);
            UI.Instance.HUD.RecordClearedCubesLabel.gameObject.SetActive(true);
            UI.Instance.HUD.RecordClearedCubesVal.gameObject.SetActive(true);
            UI.Instance.HUD.CurrentClearedCubesLabel.gameObject.SetActive(true);
            UI.Instance.HUD.CurrentClearedCubesVal.gameObject.SetActive(true);
        }
 
        UI.Instance.HUD.PauseButton.gameObject.SetActive(true);
        UI.Instance.HUD.ResetCameraButton.gameObject.SetActive(true);

        // Shows the full duration before counting starts.
        UI.Instance.HUD.TimeRemainingVal.text = Game.Instance.ReturnFormattedTimePlayed(duration);

        // Duration picks which record is shown: under 300 is one minute, under 600 is five
        // minutes, anything else is ten.
        if (duration < 300)
        {
            UI.Instance.HUD.RecordClearedCubesVal.text = Game.Instance.RecordOneMinuteModeClearedCubes.ToString();
        }
        else if (duration < 600)
        {
            UI.Instance.HUD.RecordClearedCubesVal.text = Game.Instance.RecordFiveMinutesModeClearedCubes.ToString();
        }
        else
        {
            UI.Instance.HUD.RecordClearedCubesVal.text = Game.Instance.RecordTenMinutesModeClearedCubes.ToString();
        }

        UI.Instance.HUD.CurrentClearedCubesVal.text = "0";

        Game.Instance.CubesSetupFinished = false;
        Game.Instance.SetUpCubes();
        while (!Game.Instance.CubesSetupFinished)
        {
            yield return new WaitForFixedUpdate();
        }

        // Time stops so the countdown and input wait until play is set, which sets the scale back
        // to 1.
        Time.timeScale = 0;
        ShowControlsOrStartPlay();  // The actual game starts now, unless it needs to before the start.
    }

    private void CheckForSwitchToPlayState()
    {
        // A new round starts only once all 216 cubes are counted again.
        if (Game.Instance.NumCubesLeft >= Game.NUM_SPAWNED_CUBES)
        {
            SetModeToPlay();
        }
    }

    /// <summary>
    /// Actual game play.
    /// </summary>
    void Play()
    {
        // Countdown; it may go below zero for one frame before the end check.
        Game.Instance.PlaytimeTimer -= Time.deltaTime;
        HandleInput();

        ProcessTwoCubesSelected();

        // Update the HUD.
        UI.Instance.HUD.TimeRemainingVal.text = Game.Instance.ReturnFormattedTimePlayed(Game.Instance.PlaytimeTimer);

        // Runs before the end checks, so its effect is seen the same frame.
        Game.Instance.Cheat_FinishTimedModeGame();

        // Clearing every cube rebuilds a fresh set while the clock keeps its remaining time; this
        // is checked before the timeout, so clearing on the last frame starts another round.
        if (Game.Instance.NumCubesLeft < 1)
        {
            // Old cubes go and the camera resets before the new set spawns.
            Game.Instance.DeleteSpawedCubes();
            // MidgameSetup stops the countdown until the new set is complete.
            GameState = Game.GameState.MidgameSetup;
            CameraRoot.Instance.Reset();

            // Setup a new set of cube objects
            Game.Instance.CubesSetupFinished = false;
            Game.Instance.SetUpCubes();
        }
        else if (Game.Instance.PlaytimeTimer <= 0)
        {
            // The game is over - the player ran out of time.
            GameState = Game.GameState.Over;
            // First end pop comes one second after the timer value now, before the timer is reset
            // below.
            Game.Instance.GameEndNextPopTime = Game.Instance.Timer + 1.0f;

            // Check if the final score was a new record
            Game.Instance.NewRecordScoreAchieved = false;
            CheckAndRecordRecord();

            // Show either the overall New Record screen or the regular one
            if (Game.Instance.NewRecordScoreAchieved)
            {
                UI.Instance.Screens.TimedModeNewRecordScreen.gameObject.SetActive(true);
            }
            else
            {
                UI.Instance.Screens.TimedModeOverScreen.gameObject.SetActive(true);
            }

            // Screen buttons ignore input for one second so a tap does not skip the end screen.
            UI.Instance.ButtonsTemporarilyInactive(1.0f);

            // Start the timer on the End screen.
            Game.Instance.Timer = 0.0f;

            // Show 00:00 on the countdown as the final score
            UI.Instance.HUD.TimeRemainingVal.text = Game.Instance.ReturnFormattedTimePlayed(0);

            // Show timers on top of all other screens to see the final time
            UI.Instance.TurnOnTimers();

            // Score is sent after the local record check.
            SubmitClearedCubesToCloud();
        }
    }

    /// <summary>
    /// Subclasses compare the cleared count to their record and set the new-record flag.
    /// </summary>
    protected virtual void CheckAndRecordRecord()
    {
        
    }

    /// <summary>
    /// Subclasses send the cleared count to their leaderboard.
    /// </summary>
    protected virtual void SubmitClearedCubesToCloud()
    {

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
    public virtual void Restart()
    {
        // Turns all 216 cubes back on; the layout is not rebuilt.
        for (int i = 0; i < Game.NUM_SPAWNED_CUBES; i++)
        {
            if (!Game.Instance.SpawnedCubes[i].enabled)
            {
                Game.Instance.SpawnedCubes[i].TurnBackOn(false);
            }
        }
        // The count is reset here as well, because turning cubes back on is not shown changing it.
        Game.Instance.NumCubesLeft = Game.NUM_SPAWNED_CUBES;

        // The clock restarts at the full duration.
        Game.Instance.PlaytimeTimer = duration;
        UI.Instance.HUD.TimeRemainingVal.text = Game.Instance.ReturnFormattedTimePlayed(duration);

        Game.Instance.NumClearedCubes = 0;
        UI.Instance.HUD.CurrentClearedCubesVal.text = Game.Instance.NumClearedCubes.ToString();

        SetModeToPlay();

        if (!Game.Instance.ShowTimers)
        {
            UI.Instance.TurnOffTimers();
        }
        SoundManager.Instance.PlayLouderCubeSpawnSounds();
    }

    /// <summary>
    /// Clears the game and reruns the setup coroutine through OnEnable.
    /// </summary>
    public void StartNew()
    {
        Game.Instance.ClearGame();
        if (!Game.Instance.ShowTimers)
        {
            UI.Instance.TurnOffTimers();
        }
        OnEnable();
    }

    /// <summary>
    /// Each match clears two cubes.
    /// </summary>
    protected override void DoWhenMatched()
    {
        Game.Instance.NumClearedCubes += 2;
        UI.Instance.HUD.CurrentClearedCubesVal.text = Game.Instance.NumClearedCubes.ToString();
    }
}
