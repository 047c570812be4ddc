/*
 * While screen buttons are enabled, restores the normal colour, plays the button sound and opens
 * AppPageURL through Application.OpenURL.
 */
using UnityEngine;

public class TextRateButton : TextButtonBase {
	
	public string AppPageURL;
	
	protected override void DoButton (){
		if (UI.Instance.ScreenButtonsActive){
			Reset();
			
			SoundManager.Instance.PlayButtonActivated();
			Application.OpenURL(AppPageURL);
		}
	}
	
}
