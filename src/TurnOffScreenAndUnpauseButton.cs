/*
 * Unpauses the game by setting the time scale to 1, hides its parent screen and turns off screen
 * buttons. HUD buttons are left as they are.
 */
using UnityEngine;

public class TurnOffScreenAndUnpauseButton : TextButtonBase {
	
	protected override void DoButton (){
		
		base.DoButton();
		
		if (UI.Instance.ScreenButtonsActive){
		
			Time.timeScale = 1f;
			
			transform.parent.gameObject.SetActive(false);
			
			UI.Instance.ScreenButtonsActive = false;
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
