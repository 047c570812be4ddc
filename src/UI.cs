using UnityEngine;
using System.Collections;

////
//// UI parents the Screens, Buttons and HUD. It also handles
//// changing the look of the game when the screen is rotated.
////
public class UI : MonoBehaviour
{
	//// Gets/sets
	////
	public float ScreenRatioX { get; set; }
	public float ScreenRatioY { get; set; }

	// The screen at whatever orientation.
	private const float MAX_SCREEN_SIZE_X_HORIZONTAL = 1920f;
	/// <summary>
	/// Reference sizes for the layout. The vertical pair is the horizontal pair swapped.
	/// </summary>
	private const float MAX_SCREEN_SIZE_Y_HORIZONTAL = 1200f;

	//// The screen at whatever orientation rotated 90 degrees.
	////
	private const float MAX_SCREEN_SIZE_X_VERTICAL = 1200f;
	private const float MAX_SCREEN_SIZE_Y_VERTICAL = 1920f;

	//// Constants for the various iPhone and iPad sizes
	////
	public const float IPHONE_5_ASPECT_RATIO = 1.77f;
	public const float IPHONE_3_4_ASPECT_RATIO = 1.5f;
	public const float IPAD_ASPECT_RATIO = 1.33f;
	public const float IPAD_ASPECT_RATIO_ADJUSTMENT_X = 0.8018797f;
	
	public enum screenType {NonIOS, IPhone5, IPhone3And4, IPad}

	/// <summary>
	/// Default lockout in seconds, measured in real time.
	/// </summary>
	private const float BUTTONS_ACTIVE_DELAY = 0.1f;

	/// <summary>
	/// Set in Awake, so the last UI to wake becomes the one every caller sees.
	/// </summary>
	public static UI Instance;

	//// Used when playing pieces
	////
	public bool ScreenButtonsActive;

	//// The HUD buttons need to be active in a mode that doesn't play pieces
	//// (needed right at the end of a Timed Mode).
	////
	public bool HUDButtonsActive;

	//// Various screens that can impact the game
	////
	public ScreensList Screens;	
	
	////
	//// Various ingame buttons that don't belong to a screen
	////
	public ButtonsList Buttons;	
	
	////
	//// Heads-Up Display info
	////
	public HUDList HUD;	

	//// The knobs that indicate the volume
	////
	public Transform MusicVolumeKnob, SoundFXVolumeKnob;

	//// A screen that needs to be reloaded when the ControlsScreen is done
	////
	public Transform PreviousScreen;

	//// Last UnityEngine.Time.realtimeSinceStartup
	////
	private float realTime_Last;
	
	//// UnityEngine.Time.realtimeSinceStartup - realTime_Last
	////
	private float realTime_Delta;
	
	//// Indicates how much realTime has passed since continued
	//// play should have resumed.
	////
	private float realTime_Elapsed;
	
	//// Seconds that need to pass before buttons can be pressed
	//// after the game has begun a new play cycle or after a DisplayExplosions
	//// event has occurred.
	////
	private float buttonsActiveDelay;

	//// Init
	////
	private void Awake()
	{
		Instance = this;			
		// Seeds the clock so the first Update delta covers only the time since Awake.
		realTime_Last = Time.realtimeSinceStartup;
	}
	
	//// Update all components
	////
	private void Reset ()
	{
#region							Horizontal Orientation
		// Ratio example: a 1136x640 landscape screen gives X = 1136/1920 ≈ 0.592 and Y = 640/1200
		// ≈ 0.533. X and Y are scaled separately, so the aspect ratio is not kept.
		if (App.Instance.Orientation == App.orientation.Landscape_Left) {	
			//// Scale the UI to match window size at horizontal orientation.
			////
			ScreenRatioX = Screen.width / MAX_SCREEN_SIZE_X_HORIZONTAL;
			ScreenRatioY = Screen.height / MAX_SCREEN_SIZE_Y_HORIZONTAL;
#endregion						

#region							Vertical Orientation
		} else {			
			//// Scale the UI to match window size at vertical orientation.
			////
			ScreenRatioX = Screen.width / MAX_SCREEN_SIZE_X_VERTICAL;
			ScreenRatioY = Screen.height / MAX_SCREEN_SIZE_Y_VERTICAL;
#endregion		            
		}
	}
	
	//// Init
	////
	private void Start()
	{
		// Ratios are computed once at start, so a later change of screen size or App orientation
		// needs Reset to run again.
		Reset();
	}

#region							Update
	private void Update()		
	{		
#region							Horizontal Orientation		
		if (App.Instance.Orientation == App.orientation.Landscape_Left) {			
			// The screen only flips between the two landscape sides. Face-up, face-down and
			// unknown readings keep the current orientation.
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			} else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
#endregion	
			
#region							Vertical Orientation
		} else {
			// In vertical layout the screen only flips between the two portrait sides.
			if (Input.deviceOrientation == DeviceOrientation.Portrait) {
				Screen.orientation = ScreenOrientation.Portrait;
			} else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown) {
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			}
		}
#endregion
			
		// Real time is not scaled by Time.timeScale, so the button lockout still runs out while
		// the game is paused.
		realTime_Delta = Time.realtimeSinceStartup - realTime_Last;
		realTime_Last = Time.realtimeSinceStartup;
	}
#endregion
	
#region			Buttons Temporarily Inactive (ButtonsTemporarilyInactive, ButtonsTemporarilyInactive)
	////
	//// Make all buttons temporarily inactive for a specified number of seconds.
	////
	//// buttonsActiveDelay: The number of seconds that should pass before buttons can be activated.
	////
	public void ButtonsTemporarilyInactive() 
	{
		//// At the beginning of another game cycle, also prevent button
		//// activity for a short time.
		//// 
		buttonsActiveDelay = BUTTONS_ACTIVE_DELAY;
		// Started by name. A running copy is stopped first, so one wait is counted at a time.
		StopCoroutine("DoButtonsTemporarilyInactive");
		StartCoroutine("DoButtonsTemporarilyInactive");
	}
	
	public void ButtonsTemporarilyInactive (float duration) 
	{
		// Duration is in real seconds. A value of zero or less still disables the buttons until
		// the coroutine's next check.
		buttonsActiveDelay = duration;
		StopCoroutine("DoButtonsTemporarilyInactive");
		StartCoroutine("DoButtonsTemporarilyInactive");
	}
#endregion

#region							DoButtonsTemporarilyInactive
	//// Private: Make the buttons temporarily inactive,
	//// turning them active again after buttonsActiveDelay is elapsed.
	////
	private IEnumerator DoButtonsTemporarilyInactive() 
	{		
		// A new call stops the running copy and restarts the wait with its own delay.
		Instance.ScreenButtonsActive = false;
		
		realTime_Elapsed = 0f;
		// The loop ends on the first frame where the summed deltas reach the delay, so the actual
		// lockout is rounded up to a whole frame.
		while (realTime_Elapsed < buttonsActiveDelay) {
			realTime_Elapsed += realTime_Delta;
			yield return 0;   
		}
		
		// Turns screen buttons back on unconditionally, even if something else turned them off
		// during the wait.
		Instance.ScreenButtonsActive = true;	
	}
#endregion	
	
#region						TurnOffHUD
	public void TurnOffHUD() 
	{
		// TurnOffTimers already hides the score, multiplier, time and cube fields. Only the
		// buttons below are new here.
		TurnOffTimers();
				
		HUD.RecordScoreLabel.gameObject.SetActive(false);
		HUD.RecordScoreVal.gameObject.SetActive(false);
		HUD.CurrentScoreLabel.gameObject.SetActive(false);
		HUD.CurrentScoreVal.gameObject.SetActive(false);

		HUD.RecordClearedCubesLabel.gameObject.SetActive(false);
		HUD.RecordClearedCubesVal.gameObject.SetActive(false);
		HUD.CurrentClearedCubesLabel.gameObject.SetActive(false);
		HUD.CurrentClearedCubesVal.gameObject.SetActive(false);
						
		HUD.CurrentMultiplierLabel.gameObject.SetActive(false);
		HUD.CurrentMultiplierVal.gameObject.SetActive(false);
		HUD.CurrentMultiplierX.gameObject.SetActive(false);
				
		HUD.TimeRemainingLabel.gameObject.SetActive(false);
		HUD.TimeRemainingVal.gameObject.SetActive(false);
		
		HUD.PauseButton.gameObject.SetActive(false);
		
		HUD.ResetCameraButton.gameObject.SetActive(false);
		
		HUD.HUDRestartButton.gameObject.SetActive(false);
			
		HUD.HUDStartNewButton.gameObject.SetActive(false);
	}
#endregion	

#region						TurnOffTimers
	/// <summary>
	/// Hides every HUD text field but leaves the pause, camera, restart and new-game buttons as
	/// they are.
	/// </summary>
	public void TurnOffTimers() 
	{
		HUD.RecordPlayTimeLabel.gameObject.SetActive(false);
		HUD.RecordPlayTimeVal.gameObject.SetActive(false);
		HUD.CurrentPlayTimeLabel.gameObject.SetActive(false);
		HUD.CurrentPlayTimeVal.gameObject.SetActive(false);
		
		HUD.RecordScoreLabel.gameObject.SetActive(false);
		HUD.RecordScoreVal.gameObject.SetActive(false);
		HUD.CurrentScoreLabel.gameObject.SetActive(false);
		HUD.CurrentScoreVal.gameObject.SetActive(false);
		
		HUD.CurrentMultiplierLabel.gameObject.SetActive(false);
		HUD.CurrentMultiplierVal.gameObject.SetActive(false);
		HUD.CurrentMultiplierX.gameObject.SetActive(false);
		
		HUD.TimeRemainingLabel.gameObject.SetActive(false);
		HUD.TimeRemainingVal.gameObject.SetActive(false);	
		
		HUD.RecordClearedCubesLabel.gameObject.SetActive(false);
		HUD.RecordClearedCubesVal.gameObject.SetActive(false);
		HUD.CurrentClearedCubesLabel.gameObject.SetActive(false);
		HUD.CurrentClearedCubesVal.gameObject.SetActive(false);
	}
#endregion	

#region						TurnOnTimers
	public void TurnOnTimers() 
	{
		//// Timers appropriate for puzzle, cube attack modes
		////
		if (Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf 
		    || Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf) {								
			HUD.RecordPlayTimeLabel.gameObject.SetActive(true);
			HUD.RecordPlayTimeVal.gameObject.SetActive(true);
			HUD.CurrentPlayTimeLabel.gameObject.SetActive(true);
			HUD.CurrentPlayTimeVal.gameObject.SetActive(true);
			
			HUD.RecordScoreLabel.gameObject.SetActive(true);
			HUD.RecordScoreVal.gameObject.SetActive(true);
			HUD.CurrentScoreLabel.gameObject.SetActive(true);
			HUD.CurrentScoreVal.gameObject.SetActive(true);
						
			HUD.CurrentMultiplierLabel.gameObject.SetActive(true);
			HUD.CurrentMultiplierVal.gameObject.SetActive(true);
			HUD.CurrentMultiplierX.gameObject.SetActive(true);
		} else if (!Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf) {
			//// Timers appropriate for timed modes
			HUD.TimeRemainingLabel.gameObject.SetActive(true);							
			HUD.TimeRemainingVal.gameObject.SetActive(true);											
			HUD.RecordClearedCubesLabel.gameObject.SetActive(true);
			HUD.RecordClearedCubesVal.gameObject.SetActive(true);
			HUD.CurrentClearedCubesLabel.gameObject.SetActive(true);
			HUD.CurrentClearedCubesVal.gameObject.SetActive(true);					
		}		
	}
#endregion
	
#region						ShowPuzzleAndCubeAttackModeUI	
	/// <summary>
	/// The timer fields depend on ShowTimers, but pause and reset-camera are always shown.
	/// </summary>
	public void ShowPuzzleAndCubeAttackModeUI() 
	{
		////
		//// Show/Hide the Timer information as appropriate
		////
		if (Game.Instance.ShowTimers) {
			HUD.RecordPlayTimeLabel.gameObject.SetActive(true);
			HUD.RecordPlayTimeVal.gameObject.SetActive(true);
			HUD.CurrentPlayTimeLabel.gameObject.SetActive(true);
			HUD.CurrentPlayTimeVal.gameObject.SetActive(true);
			
			HUD.RecordScoreLabel.gameObject.SetActive(true);
			HUD.RecordScoreVal.gameObject.SetActive(true);
			HUD.CurrentScoreLabel.gameObject.SetActive(true);
			HUD.CurrentScoreVal.gameObject.SetActive(true);
			
			HUD.CurrentMultiplierLabel.gameObject.SetActive(true);
			HUD.CurrentMultiplierVal.gameObject.SetActive(true);
			HUD.CurrentMultiplierX.gameObject.SetActive(true);
		}
					
		HUD.PauseButton.gameObject.SetActive(true);
		
		HUD.ResetCameraButton.gameObject.SetActive(true);
	}	
#endregion	

#region					HUDActiveScreensInactive
	////
	//// Allow HUD buttons but disallow screen buttons
	////
	public void HUDActiveScreensInactive ()
	{
		// Lets the HUD accept presses while screen buttons stay blocked, as at the end of a timed
		// mode.
		HUDButtonsActive = true;
		ScreenButtonsActive = false;
	}
#endregion
}

#region						ScreensList
[System.Serializable]
public class ScreensList
{	
	public Transform SplashScreen;
	public Transform ControlsScreen;
	public Transform PauseScreen;
	public Transform NewRecordTimeAndScoreScreen;
	public Transform NewRecordTimeScreen;
	public Transform NewRecordScoreScreen;
	public Transform PuzzleModeWonScreen;
	public Transform CubeAttackModeOverScreen;
	public Transform StationaryCameraModeWonScreen;
	public Transform TimedModeNewRecordScreen;
	public Transform TimedModeOverScreen;
}
#endregion

#region					Buttons List
[System.Serializable]
public class ButtonsList
{	
	public ControlsScreenButtonsList ControlsScreen;
	public VolumeButtonsList MusicVolumeButtons;
	public VolumeButtonsList SoundFxVolumeButtons;
}

[System.Serializable]
public class ControlsScreenButtonsList
{	
	public Transform BackButton;
	public Transform PlayButton;
	public Transform ShowControlsAtGameStartBtn;
	public Transform DoNotShowControlsAtGameStartBtn;
}

/// <summary>
/// Eleven buttons, Button00 to Button10, one for each volume step.
/// </summary>
[System.Serializable]
public class VolumeButtonsList
{	
	public Transform Button00;
	public Transform Button01;
	public Transform Button02;
	public Transform Button03;	
	public Transform Button04;
	public Transform Button05;
	public Transform Button06;
	public Transform Button07;	
	public Transform Button08;
	public Transform Button09;
	public Transform Button10;	
}
#endregion

[System.Serializable]
public class HUDList
{	
	public GUIText RecordPlayTimeLabel;
	public GUIText RecordPlayTimeVal;
	public GUIText CurrentPlayTimeLabel;
	public GUIText CurrentPlayTimeVal;
	
	public GUIText RecordScoreLabel;			
	public GUIText RecordScoreVal;										
	public GUIText CurrentScoreLabel;		
	public GUIText CurrentScoreVal;

	public GUIText RecordClearedCubesLabel;				
	public GUIText RecordClearedCubesVal;															
	public GUIText CurrentClearedCubesLabel;		
	public GUIText CurrentClearedCubesVal;
	
	public GUIText CurrentMultiplierLabel;
	public GUIText CurrentMultiplierVal;
	public GUIText CurrentMultiplierX;
	
	public GUIText TimeRemainingLabel;
	public GUIText TimeRemainingVal;
	
	public GUITexture PauseButton;
	public GUITexture ResetCameraButton;
	public GUITexture HUDRestartButton;
	public GUITexture HUDStartNewButton;
}
