/*
 * Flips the show-tutorial setting, plays the click sound, then lets the base class swap the
 * button's text.
 */
using UnityEngine;

public class DoOrDoNotShowControlsAtGameStartButton : SwapTextButtonBase {
	protected override void DoButton(){
		if(UI.Instance.ScreenButtonsActive){
			Game.Instance.ToggleShowTutorial();
			SoundManager.Instance.PlayButtonActivated();
			base.DoButton();
		}
	}
}
