/*
 * Calls Reset, then clears the locally stored record score, but only while screen buttons are
 * active.
 */
using UnityEngine;

public class ResetLocalRecordsButton : TextButtonBase {
	protected override void DoButton(){
		if(UI.Instance.ScreenButtonsActive){
			Reset();
			Game.Instance.ResetLocalRecordScore();
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
