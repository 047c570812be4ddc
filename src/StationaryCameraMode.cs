using UnityEngine;
using System.Collections;

/// <summary>
/// Puzzle mode with the camera held still: input selects cubes but never rotates the view.
/// </summary>
public class StationaryCameraMode : GameMode
{
    public static StationaryCameraMode Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Each enable starts a fresh setup, and StartNew reuses this to begin again.
    /// </summary>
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
        // Set before the cubes spawn, so the game counts as in progress during setup.
        Game.Instance.IsGameInProgress = true;    // The game is ready for actual game play to happen, although the game hasn't officially started yet.

        if (!Game.Instance.ShowSkyBox)
        {
            RenderSettings.skybox = null;
        }

        // Pick a random music track to play, buy only after other game initialization stuff is done.
        SoundManager.Instance.PlayBgMusicRandom();
        // Setup is ignored by Update, so no input or end check runs until cubes finish and play
        // starts.
        GameState = Game.GameState.Setup;

        // Only these HUD buttons are turned on here; records and timers are not shown in this
        // mode.
        UI.Instance.HUD.PauseButton.gameObject.SetActive(true);
        UI.Instance.HUD.HUDRestartButton.gameObject.SetActive(true);
        UI.Instance.HUD.HUDStartNewButton.gameObject.SetActive(true);

        Game.Instance.CubesSetupFinished = false;
        Game.Instance.SetUpCubes();
        // Waits on a flag set elsewhere when spawning completes, checking once per physics step.
        while (!Game.Instance.CubesSetupFinished)
        {
            yield return new WaitForFixedUpdate();
        }
        // Either the controls screen appears or play begins now.
        ShowControlsOrStartPlay();  // The actual game starts now, unless it needs to before the start.
    }

    /// <summary>
    /// Actual game play.
    /// </summary>
    void Play()
    {
        // Playtime counts up.
        Game.Instance.PlaytimeTimer += Time.deltaTime;
        HandleInput();

        ProcessTwoCubesSelected();

        // Runs before the end check, so it takes effect the same frame.
        Game.Instance.Cheat_FinishPuzzleModeTypeGame();

        // Check for the game end condition - all the cubes have been found and matched.
        if (Game.Instance.NumCubesLeft <= 0)
        {
            // The game is over.
            GameState = Game.GameState.Over;
            // HUD buttons are off so the player cannot restart while the end effects play.
            UI.Instance.HUDButtonsActive = false;
            // The first end pop is one second after the timer value at this moment, before the
            // timer is reset below.
            Game.Instance.GameEndNextPopTime = Game.Instance.Timer + Game.WON_GAME_FIRST_POP_TIME;

            UI.Instance.Screens.StationaryCameraModeWonScreen.gameObject.SetActive(true);

            // Screen buttons ignore input for one second so a leftover tap does not dismiss the
            // win screen.
            UI.Instance.ButtonsTemporarilyInactive(1.0f);

            // Start the timer on the End screen.
            Game.Instance.Timer = 0.0f;

            // Check if the user won without rotating around the puzzle, and award if so
            if (!Game.Instance.AchievementsInfo.NoRotatingAround)
            {
                // Awarded only when the NoRotatingAround flag is still false at the win.
                Achievements.Achieved(Achievements.Achievement.NoRotatingAround);
            }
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
    /// Checks for player input - touch/mouse - and does the button or cube processing.
    /// </summary>
    protected override void HandleInput()
    {
        // STATIONARY CAMERA MODE VERSION - CUBE CLICKING ONLY, NO CAMERA ROTATING.
        if (Input.touchCount > 0)
        {
            // Only the first finger counts, and only its first tap; moves are ignored so the
            // camera stays put.
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                if (touch.tapCount == 1)
                {
                    ProcessSelectionInput(touch.position);
                }
            }
        }
        else
        {
            // If the user pressed the button this frame, find out which cube object was touched
            if (Input.GetMouseButtonDown(0))
            {
                // Mouse holds are not read, unlike the base, so dragging does nothing.
                ProcessSelectionInput(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
        }
    }


    /// <summary>
    /// Fires when the player clicks the restart button. Resets the game to a playable state with a new
    /// random set of cubes to find.
    /// </summary>
    public void Restart()
    {
        // Same cubes come back on; the layout is not rebuilt.
        RestartPuzzleTypeGame();
    }

    public void StartNew()
    {
        // Clears the game before the setup coroutine spawns a new set.
        Game.Instance.ClearGame();
        OnEnable();
    }
}
