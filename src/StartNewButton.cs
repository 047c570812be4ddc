/*
 * Image button that starts the current game mode over from scratch. It resets the time scale to 1
 * in case the game was paused, hides its parent screen and calls StartNew on whichever mode object
 * is active. The checks run in a fixed order from PuzzleMode to TenMinutesMode, and only the first
 * active mode is started. If none is active, the screen still closes and the sound still plays.
 */
using UnityEngine;

public class StartNewButton : ImgButtonBase {
	
	protected override void DoButton (){
		
		base.DoButton();
		
		if (UI.Instance.ScreenButtonsActive){
		
			Time.timeScale = 1f;
			
			transform.parent.gameObject.SetActive(false);
			
			if (Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf){
				PuzzleMode.Instance.StartNew();
			}else if (Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf){
				CubeAttackMode.Instance.StartNew();
			}else if (Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf){
				StationaryCameraMode.Instance.StartNew();
			}else if (Game.Instance.GameModes.OneMinuteMode.gameObject.activeSelf){
				OneMinuteMode.Instance.StartNew();
			}else if (Game.Instance.GameModes.FiveMinutesMode.gameObject.activeSelf){
				FiveMinutesMode.Instance.StartNew();
			}else if (Game.Instance.GameModes.TenMinutesMode.gameObject.activeSelf){
				TenMinutesMode.Instance.StartNew();
			}
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
