using UnityEngine;

/// <summary>
/// Ends the running game and returns to the splash screen. It clears the game and the HUD,
/// deactivates every game-mode object and its own parent screen, marks no game as in progress and
/// restores Game.Instance.SkyBoxMaterial as the skybox. ButtonsTemporarilyInactive is called after
/// the splash screen is enabled. The time scale returns to 1 so the splash coroutine's scaled-time
/// waits can run.
/// </summary>
public class StopButton : ImgButtonBase {
	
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
