/*
 * Pauses the game by setting time scale to 0, turning HUD buttons off and showing the pause
 * screen. It also briefly locks buttons so the same press does not reach that screen.
 */
using UnityEngine;

public class PauseButton : HUDButtonBase {

	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.HUDButtonsActive){
			Time.timeScale = 0;
			UI.Instance.HUDButtonsActive = false;
			UI.Instance.Screens.PauseScreen.gameObject.SetActive(true);
			UI.Instance.ButtonsTemporarilyInactive();
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
