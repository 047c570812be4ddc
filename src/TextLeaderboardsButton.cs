/*
 * Opens the Amazon leaderboards overlay only when the Android platform is Amazon. On any other
 * platform it just plays the button sound.
 */
using UnityEngine;

public class TextLeaderboardsButton : TextButtonBase {
	
	protected override void DoButton (){
		
		if (UI.Instance.ScreenButtonsActive){
			
			if (App.Instance.AndroidPlatform == App.androidPlatform.Amazon){
				AGSLeaderboardsClient.ShowLeaderboardsOverlay();
			}
			
			SoundManager.Instance.PlayButtonActivated();
		}
	}
	
}
