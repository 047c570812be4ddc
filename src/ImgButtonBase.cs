using UnityEngine;

public class ImgButtonBase : MonoBehaviour {
	public Color NormalColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	public Color TouchColor  = new Color(0.8f, 0.8f, 0.8f, 1.0f);
	
	protected virtual void Start () {
	
	}
	
	public virtual void Reset(){
		GetComponent<GUITexture>().color = NormalColor;
	}
	
	protected virtual void Update () {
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
					OnTouch();
					break;
				}
			}
		}
#endif
	}
	
	void OnMouseOver(){
		if(Input.GetMouseButton(0)){
			OnTouch();
		}else if(Input.GetMouseButtonUp(0)){
			DoButton();
		}else{
			Reset();
		}
	}
	
	void OnMouseExit(){
		Reset();
	}
	
	protected virtual void DoButton(){
		Reset();
	}
	
	protected void OnTouch(){
		GetComponent<GUITexture>().color = TouchColor;
	}
}
