/*
 * Opens LikePageURL in the browser, but only while screen buttons are active.
 */
using UnityEngine;

public class LikeButton : ImgButtonBase {
	public string LikePageURL;
	
	protected override void DoButton(){
		if(UI.Instance.ScreenButtonsActive){
			Reset();
			SoundManager.Instance.PlayButtonActivated();
			Application.OpenURL(LikePageURL);
		}
	}
}
