using UnityEngine;

/// <summary>
/// Text counterpart of StopButton. It clears the game and the HUD, deactivates every mode object
/// and its parent screen, marks no game as in progress and restores the default skybox. It then
/// shows the splash screen and calls ButtonsTemporarilyInactive. Finally it sets the time scale to
/// 1 so the splash screen's scaled-time waits can run.
/// </summary>
public class TextStopButton : TextButtonBase {
	
	protected override void DoButton (){
		
		base.DoButton();
		
		if (UI.Instance.ScreenButtonsActive){
		
			Game.Instance.ClearGame();
			UI.Instance.TurnOffHUD();
			
			Game.Instance.GameModes.PuzzleMode.gameObject.SetActive(false);
			Game.Instance.GameModes.CubeAttackMode.gameObject.SetActive(false);
			Game.Instance.GameModes.StationaryCameraMode.gameObject.SetActive(false);
			Game.Instance.GameModes.OneMinuteMode.gameObject.SetActive(false);
			Game.Instance.GameModes.FiveMinutesMode.gameObject.SetActive(false);
			Game.Instance.GameModes.TenMinutesMode.gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
			
			Game.Instance.IsGameInProgress = false;
			RenderSettings.skybox = Game.Instance.SkyBoxMaterial;
			
			UI.Instance.Screens.SplashScreen.gameObject.SetActive(true);
			
			UI.Instance.ButtonsTemporarilyInactive();
			
			Time.timeScale = 1f;
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
