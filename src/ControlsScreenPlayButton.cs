/*
 * When released, this button hides its parent controls screen and starts play in the active game
 * mode. It then marks the tutorial as shown, both in Game and in PlayerPrefs, so the flag survives
 * restarts.
 */
using UnityEngine;

public class ControlsScreenPlayButton : TextButtonBase {
	protected override void DoButton(){		
		base.DoButton();
		if(UI.Instance.ScreenButtonsActive){
			transform.parent.gameObject.SetActive(false);
			
			// The modes are checked in this order and only the first active one is started; if
			// none is active, the tutorial is still marked as shown.
			if(Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf){
				PuzzleMode.Instance.SetModeToPlay();
			}else if(Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf){
				CubeAttackMode.Instance.SetModeToPlay();
			}else if(Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf){
				StationaryCameraMode.Instance.SetModeToPlay();
			}else if(Game.Instance.GameModes.OneMinuteMode.gameObject.activeSelf){
				OneMinuteMode.Instance.SetModeToPlay();
			}else if(Game.Instance.GameModes.FiveMinutesMode.gameObject.activeSelf){
				FiveMinutesMode.Instance.SetModeToPlay();
			}else if(Game.Instance.GameModes.TenMinutesMode.gameObject.activeSelf){
				TenMinutesMode.Instance.SetModeToPlay();
			}
			
			Game.Instance.TutorialWasShown = true;
			PlayerPrefs.SetInt("TutorialWasShown", 1);
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
