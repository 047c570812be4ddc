/*
 * Unpauses the game by restoring time scale 1, hiding the parent screen and re-enabling the HUD
 * buttons that PauseButton turned off.
 */
using UnityEngine;

public class ResumeButton : ImgButtonBase {
	protected override void DoButton(){
		base.DoButton();
		
		if(UI.Instance.ScreenButtonsActive){
			Time.timeScale = 1;
			
			transform.parent.gameObject.SetActive(false);
			UI.Instance.HUDButtonsActive = true;
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
