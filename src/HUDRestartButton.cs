/*
 * On release, restarts stationary camera mode if it is active; the click sound plays whenever HUD
 * buttons are active.
 */
using UnityEngine;

public class HUDRestartButton : TextHUDButtonBase {
	
	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.HUDButtonsActive){
			if(Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf){
				StationaryCameraMode.Instance.Restart();
			}
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
