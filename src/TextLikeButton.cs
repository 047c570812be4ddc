/*
 * While screen buttons are enabled, restores the normal colour, plays the button sound and opens
 * LikePageURL through Application.OpenURL.
 */
using UnityEngine;

public class TextLikeButton : TextButtonBase {
	
	public string LikePageURL;
	
	protected override void DoButton (){
		if (UI.Instance.ScreenButtonsActive){
			Reset();
			
			SoundManager.Instance.PlayButtonActivated();
			Application.OpenURL(LikePageURL);
		}
	}
	
}
