/*
 * Activates the assigned game-mode object and hides its own parent screen. It also turns off
 * screen buttons so further taps on screens are ignored.
 */
using UnityEngine;

public class TextPlayButton : TextButtonBase {
	
	public Transform GameModeToTurnOn;
	
	protected override void DoButton (){
		base.DoButton();
		
		if (UI.Instance.ScreenButtonsActive){
		
			GameModeToTurnOn.gameObject.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			UI.Instance.ScreenButtonsActive = false;
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
