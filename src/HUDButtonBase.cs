using UnityEngine;

public class HUDButtonBase : ButtonBase {

	protected override void Update () {
#if UNITY_IPHONE || UNITY_ANDROID
        //iPhone or iPad or Android
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(GetComponent<GUITexture>().HitTest(touch.position)){
				switch(touch.phase){
				case TouchPhase.Canceled:
					Reset();
					break;
				case TouchPhase.Ended:
					DoButton();
					break;
				default:
					if(UI.Instance.HUDButtonsActive){
						OnTouch();
					}
					break;	
						
				}
			}
		}
#endif
	}
}
