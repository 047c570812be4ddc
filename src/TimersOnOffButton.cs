/*
 * Flips the timers setting while screen buttons are enabled, then lets the base class swap in the
 * opposite button.
 */
using UnityEngine;

public class TimersOnOffButton : SwapTextButtonBase {
	
	protected override void DoButton (){
		if (UI.Instance.ScreenButtonsActive){
			Game.Instance.ToggleShowTimers();
			
			SoundManager.Instance.PlayButtonActivated();
			base.DoButton();
		}
	}
	
}
