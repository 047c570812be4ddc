/*
 * Flips the skybox setting while screen buttons are enabled, then lets the base class swap in the
 * opposite button.
 */
using UnityEngine;

public class SkyBoxOnOffButton : SwapTextButtonBase {
	
	protected override void DoButton (){
		if (UI.Instance.ScreenButtonsActive){
			Game.Instance.ToggleShowSkyBox();
			
			SoundManager.Instance.PlayButtonActivated();
			base.DoButton();
		}
	}
	
}
