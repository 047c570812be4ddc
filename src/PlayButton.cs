/*
 * Activates the assigned game mode, hides this button's parent screen and turns screen buttons
 * off, so no screen button responds until something re-enables them.
 */
using UnityEngine;

public class PlayButton : ImgButtonBase {
	public Transform GameModeToTurnOn;
	
	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.ScreenButtonsActive){
			GameModeToTurnOn.gameObject.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			UI.Instance.ScreenButtonsActive = false;
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
