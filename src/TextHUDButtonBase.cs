/*
 * Variant of the text button whose touch highlight appears only while UI.Instance.HUDButtonsActive
 * is true. Release and cancel are handled as in the base class, and the mouse path is inherited
 * unchanged.
 */
using UnityEngine;

public class TextHUDButtonBase : TextButtonBase {
	
	protected override void Update(){
		
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			
			if (GetComponent<GUITexture>().HitTest(touch.position)) {
				switch (touch.phase) {
					case TouchPhase.Canceled:
						Reset();
					break;
					case TouchPhase.Ended:
						DoButton();
					break;
					default:
						if (UI.Instance.HUDButtonsActive){
							OnTouch();
						}
					break;
				}
			}
		}
	}
	
}
