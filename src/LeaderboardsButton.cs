/*
 * The Amazon leaderboards overlay opens only on the Amazon platform; on other platforms the button
 * just plays the click sound.
 */
using UnityEngine;

public class LeaderboardsButton : ImgButtonBase {
	protected override void DoButton(){
		if(UI.Instance.ScreenButtonsActive){
			if(App.Instance.AndroidPlatform == App.androidPlatform.Amazon){
				AGSLeaderboardsClient.ShowLeaderboardsOverlay();
			}
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
