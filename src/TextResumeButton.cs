/*
 * Unpauses the game by setting the time scale back to 1, hides the screen it sits on and
 * re-enables the HUD buttons.
 */
using UnityEngine;

public class TextResumeButton : TextButtonBase {
	
	protected override void DoButton (){
		
		base.DoButton();
		
		if (UI.Instance.ScreenButtonsActive){
			
			Time.timeScale = 1f;
			
			transform.parent.gameObject.SetActive(false);
			
			UI.Instance.HUDButtonsActive = true;
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
