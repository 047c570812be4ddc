/*
 * Returns to the screen stored in UI.Instance.PreviousScreen and hides this button's parent
 * screen.
 */
using UnityEngine;

public class ReturnToPreviousScreenButton : TextButtonBase {
	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.ScreenButtonsActive){
			UI.Instance.PreviousScreen.gameObject.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			// The stored screen is shown before being overwritten with this one, so pressing back
			// again returns here.
			UI.Instance.PreviousScreen = transform.parent;
			UI.Instance.ButtonsTemporarilyInactive();
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
