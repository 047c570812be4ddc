/*
 * Restarts whichever game mode object is active, after restoring normal time and hiding this
 * button's parent screen.
 */
using UnityEngine;

public class RestartButton : ImgButtonBase {

	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.ScreenButtonsActive){
			// A time scale of 0, such as the one PauseButton sets, is undone here so the restarted
			// mode actually runs.
			Time.timeScale = 1;
			
			transform.parent.gameObject.SetActive(false);
			// Only the first active mode in this order is restarted; if none is active, only the
			// click sound plays.
			if(Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf){
				PuzzleMode.Instance.Restart();
			}else if(Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf){
				CubeAttackMode.Instance.Restart();
			}else if(Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf){
				StationaryCameraMode.Instance.Restart();
			}else if(Game.Instance.GameModes.OneMinuteMode.gameObject.activeSelf){
				OneMinuteMode.Instance.Restart();
			}else if(Game.Instance.GameModes.FiveMinutesMode.gameObject.activeSelf){
				FiveMinutesMode.Instance.Restart();
			}else if(Game.Instance.GameModes.TenMinutesMode.gameObject.activeSelf){
				TenMinutesMode.Instance.Restart();
			}
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
