/*
 * Resets the camera root to the identity local rotation, but only while HUD buttons are active.
 */
using UnityEngine;

public class ResetCameraButton : ButtonBase {
	protected override void DoButton(){
		base.DoButton();
		if(UI.Instance.HUDButtonsActive){
			CameraRoot.Instance.transform.localRotation = Quaternion.identity;
			SoundManager.Instance.PlayButtonActivated();
		}
	}
}
