/*
 * Restarts the current game mode. It resets the time scale to 1, hides the parent screen and calls
 * Restart on the first active mode, checked in a fixed order from PuzzleMode to TenMinutesMode. It
 * calls Restart rather than StartNew. If no mode is active, only the screen closes and the sound
 * plays.
 */
using UnityEngine;

public class TextRestartButton : TextButtonBase {
	
	protected override void DoButton (){
		
		base.DoButton();
		
		if (UI.Instance.ScreenButtonsActive){
			
			Time.timeScale = 1f;
			
			transform.parent.gameObject.SetActive(false);
			
			if (Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf){
				PuzzleMode.Instance.Restart();
			}else if (Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf){
				CubeAttackMode.Instance.Restart();
			}else if (Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf){
				StationaryCameraMode.Instance.Restart();
			}else if (Game.Instance.GameModes.OneMinuteMode.gameObject.activeSelf){
				OneMinuteMode.Instance.Restart();
			}else if (Game.Instance.GameModes.FiveMinutesMode.gameObject.activeSelf){
				FiveMinutesMode.Instance.Restart();
			}else if (Game.Instance.GameModes.TenMinutesMode.gameObject.activeSelf){
				TenMinutesMode.Instance.Restart();
			}
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
