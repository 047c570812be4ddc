using UnityEngine;


/// <summary>
/// Inspector slots holding one root transform per game mode.
/// </summary>
[System.Serializable]
public class GameModesList
{
	public Transform PuzzleMode;
	public Transform CubeAttackMode;
	public Transform StationaryCameraMode;
	public Transform OneMinuteMode;
	public Transform FiveMinutesMode;
	public Transform TenMinutesMode;
}

/// <summary>
/// A class representation of a single Gemistry game mode. All the game modes are mostly
/// the same except for the first play screens and how the game mode is ended by the player.
/// </summary>
public class GameMode : MonoBehaviour 
{
    public Game.GameState GameState;
    private Touch touch;
    private RaycastHit hit;
    private Ray ray;

    /// <summary>
    /// Checks to see if the player should be shown the game controls screen instead of playing immediately.
    /// </summary>
    protected void ShowControlsOrStartPlay()
    {
        // The controls screen shows when the tutorial option is on or it has not been shown yet;
        // otherwise play starts at once.
        if (Game.Instance.ShowTutorial || !Game.Instance.TutorialWasShown)
        {
            UI.Instance.Screens.ControlsScreen.gameObject.SetActive(true);   // Show the controls screen for the first loaded game mode.
            // Only Play is offered here, so the player leaves the controls screen by starting the
            // game, not by going back.
            UI.Instance.Buttons.ControlsScreen.BackButton.gameObject.SetActive(false);
            UI.Instance.Buttons.ControlsScreen.PlayButton.gameObject.SetActive(true);
            UI.Instance.ScreenButtonsActive = true;
        }
        else
        {
            SetModeToPlay();
        }
    }


    /// <summary>
    /// Checks for player input - touch/mouse - and does the button or cube processing.
    /// </summary>
    protected virtual void HandleInput()
    {
        // A zero time scale means paused or waiting to start, so input is ignored then.
        if (Time.timeScale > 0.0f)
        {
            // Touch takes priority; mouse input is read only when no finger is down.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)   // If the finger just touched the screen since the last Update()
                {
                    // Only single taps select, so a double tap does not select the same cube
                    // twice.
                    if (touch.tapCount == 1)
                    {
                        ProcessSelectionInput(touch.position);
                    }
                }
                else if (touch.phase == TouchPhase.Moved)   // The touch moved since the last Update() - process camera rotation.
                {
                    ProcessRotationInput(touch.deltaPosition.x, touch.deltaPosition.y);
                }
            }
            else
            {
                // If the user pressed the button this frame, find out which cube object was touched
                if (Input.GetMouseButtonDown(0))  
                {
                    ProcessSelectionInput(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
				
                // Mouse-down both selects and starts rotation in the same frame; holding keeps
                // rotating by the per-frame mouse delta.
                if (Input.GetMouseButton(0))  // If mouse button is being held down
                {
					ProcessRotationInput(Game.Instance.MouseDeltaX, Game.Instance.MouseDeltaY);
                }
            }
        }
    }

    /// <summary>
    /// Processes a cube touch input from the player
    /// </summary>
    /// <param name="position">Screen position that the player touched.</param>
    protected void ProcessSelectionInput(Vector2 position)
    {
        // The raycast reaches 100 units, so cubes further from the camera cannot be picked.
        ray = Camera.main.ScreenPointToRay(position);
        if (Physics.Raycast(ray, out hit, 100))
        {
            Game.Instance.CurrentCubeObject = hit.collider.gameObject;
            if (Game.Instance.CurrentCubeObject != null)
            {
                // A hit collider without a Cube component is ignored.
                Game.Instance.CurrentCube = Game.Instance.CurrentCubeObject.GetComponent("Cube") as Cube;
                if (Game.Instance.CurrentCube != null)
                {
                    Game.Instance.CurrentCube.Select();
                }
            }
        }
    }

    /// <summary>
    /// Processes player input to rotate the CameraRoot
    /// </summary>
    /// <param name="deltaX">Horizontall amount to rotate.</param>
    /// <param name="deltaY">Vertical amount to rotate.</param>
    private void ProcessRotationInput(float deltaX, float deltaY)
    {
        // Screen X and Y swap axes here: a vertical drag pitches around world X and a horizontal
        // drag yaws around world Y, each at half the pixel delta, so a 10-pixel drag turns 5
        // degrees.
        Game.Instance.CurrentRotAmtX = deltaY /2;
        Game.Instance.CurrentRotAmtY = deltaX /2;

        // Both turns use world space so pitching does not tilt the yaw axis.
        CameraRoot.Instance.transform.Rotate(-Game.Instance.CurrentRotAmtX, 0, 0, Space.World);
        CameraRoot.Instance.transform.Rotate(0, Game.Instance.CurrentRotAmtY, 0, Space.World);
    }
	
    /// <summary>
    /// Checks to see if two valid cubes are selected and turns them off, or deselects 
    /// the two cubes if no match is found.
    /// </summary>
    public void ProcessTwoCubesSelected()
    {
        // Nothing happens until a second cube is selected.
        if (Game.Instance.NumSelectedCubes >= 2)
        {
            if (Game.Instance.FirstSelectedCubeNum != Game.Instance.SecondSelectedCubeNum)
            {
                if (Game.Instance.SpawnedCubes[Game.Instance.FirstSelectedCubeNum].CubeTypeNum == Game.Instance.SpawnedCubes[Game.Instance.SecondSelectedCubeNum].CubeTypeNum)  // If the two cubes match...
                {
                    Game.Instance.SpawnedCubes[Game.Instance.FirstSelectedCubeNum].TurnOff(true);	//  ...turn both of them off...
                    Game.Instance.SpawnedCubes[Game.Instance.SecondSelectedCubeNum].TurnOff(true);
		
                    Game.Instance.NumCubesLeft -= 2;  // ...and decrement the number of cubes still on.
                    // The multiplier grows only while a combo is running, either the timer still
                    // counting or the multiplier already above 1; a first match keeps it at its
                    // value.
                    if (Game.Instance.MultiplierTimer > 0	|| Game.Instance.CurrentMultiplier > 1)
                    {
                        Game.Instance.CurrentMultiplier++;
                        UI.Instance.HUD.CurrentMultiplierVal.text = Game.Instance.CurrentMultiplier.ToString();
                    }

                    // Mode hook runs before points are given, so combo timers or cleared counts it
                    // sets are in place when scoring.
                    DoWhenMatched();
					
                    Game.Instance.GivePoints();
                    Game.Instance.NumSelectedCubes= 0;   // Finally, reset the selected cube counter.
                }
                else   // The two cubes don't match...
                {
                    Game.Instance.DeselectSelectedCubes(false);  //  ...so do that.
                } 
            }
            else   // The currently selected cube and the previously selected cube are the same...
            {
                // Tapping the same cube twice goes through the deselect path with true instead of
                // counting as a match.
                Game.Instance.DeselectSelectedCubes(true);  // ...so turn this cube off and make the previous one go back to normal, then process it.
            } 
        }
    }

    /// <summary>
    /// Called when the game has been setup and is ready for game play. These actions happen once.
    /// </summary>
    public virtual void SetModeToPlay()
    {
        GameState = Game.GameState.Play;
        UI.Instance.HUDActiveScreensInactive();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Per-mode hook after a successful match; empty by default.
    /// </summary>
    protected virtual void DoWhenMatched()
    {

    }


    /// <summary>
    /// This type of game doesn't end, but has a restart button. So this function reactivates all the cubes, 
    /// resets the cube count and loads a random sky textures skybox.
    /// </summary>
    protected void RestartPuzzleTypeGame()
    {
        // The block always holds 216 cubes; every disabled one is turned back on.
        for (int i = 0; i < Game.NUM_SPAWNED_CUBES; i++)
        {
            if (!Game.Instance.SpawnedCubes[i].enabled)
            {
                Game.Instance.SpawnedCubes[i].TurnBackOn(false);
            }
        }
        Game.Instance.NumCubesLeft = Game.NUM_SPAWNED_CUBES;
        Game.Instance.ResetCurrentScoreAndMultiplierAndPlaytime();
        SetModeToPlay();

        if (!Game.Instance.ShowTimers)
        {
            UI.Instance.TurnOffTimers();
        }
        SoundManager.Instance.PlayLouderCubeSpawnSounds();
    }
}
