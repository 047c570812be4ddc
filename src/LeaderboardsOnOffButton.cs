/*
 * Toggles leaderboards in App, plays the click sound, then lets the base class swap the text.
 */
using UnityEngine;

public class LeaderboardsOnOffButton : SwapTextButtonBase {
	protected override void DoButton(){
		if(UI.Instance.ScreenButtonsActive){
			App.Instance.ToggleLeaderboards();
			SoundManager.Instance.PlayButtonActivated();
			base.DoButton();
		}
	}
}
