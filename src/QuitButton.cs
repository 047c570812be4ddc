/*
 * Plays the click sound and quits the application while screen buttons are active.
 */
using UnityEngine;

public class QuitButton : ImgButtonBase {
	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.ScreenButtonsActive){
			SoundManager.Instance.PlayButtonActivated();
			Application.Quit();
		}
	}
}
