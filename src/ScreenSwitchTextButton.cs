using UnityEngine;

/// <summary>
/// Shows ScreenToTurnOn, hides this button's parent screen, then briefly locks buttons so the press
/// does not carry over.
/// </summary>
public class ScreenSwitchTextButton : TextButtonBase {
	public Transform ScreenToTurnOn;
	public bool SetPreviousScreen = true;
	
	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.ScreenButtonsActive){
			ScreenToTurnOn.gameObject.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			
			// Turning SetPreviousScreen off keeps the earlier back target instead of this screen.
			if(SetPreviousScreen){
				UI.Instance.PreviousScreen = transform.parent;
			}
			
			UI.Instance.ButtonsTemporarilyInactive();
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
