/*
 * Plays the button sound and calls Application.Quit while screen buttons are enabled.
 */
using UnityEngine;

public class TextQuitButton : TextButtonBase {
	
	protected override void DoButton (){
		base.DoButton();

		if (UI.Instance.ScreenButtonsActive){
			SoundManager.Instance.PlayButtonActivated();
			Application.Quit();
		}
	}
	
}
