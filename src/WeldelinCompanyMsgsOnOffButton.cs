/*
 * Flips the messages setting held by Game, plays the click sound, then lets the base class swap
 * the text.
 */
using UnityEngine;

public class WeldelinCompanyMsgsOnOffButton : SwapTextButtonBase {
	protected override void DoButton(){
		if(UI.Instance.ScreenButtonsActive){
			Game.Instance.ToggleShowWeldelinCompanyMsgs();
			SoundManager.Instance.PlayButtonActivated();
			base.DoButton();
		}
	}
}
