using UnityEngine;
using System;
using System.Collections;

public class MsgBox : MonoBehaviour {
	const string MSG_BOX_DEFAULT_URL 	= "http://msgbox-host.example/";
	const string MSG_BOX_URL_FRONT 		= "http://msgbox-host.example/msgBoxes/";
	
	public static MsgBox Instance;
	
	public Texture2D 	DefaultImage;
	
	private string imageURL;
	private string linkURL;
	private WWW     linkWWW;
	private WWW     imageWWW;
	private string  link = MSG_BOX_DEFAULT_URL;
	private int 	currentAdNum;
	
	void Awake(){
		Instance = this;
	}
	
	void Start () {
		LoadAd();
	}
	
	private static bool IsWebLink(string url){
		if(url == null){
			return false;
		}
		Uri uri;
		if(!Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)){
			return false;
		}
		return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
	}
	
	public void LoadAd(){
		currentAdNum = UnityEngine.Random.Range(0,100);
		switch(App.Instance.AndroidPlatform){
		case App.androidPlatform.Amazon:
			imageURL = MSG_BOX_URL_FRONT + currentAdNum.ToString() + "/Amazon.jpg";
			linkURL = MSG_BOX_URL_FRONT + currentAdNum.ToString() + "/Amazon.txt";
			break;
		case App.androidPlatform.GooglePlay:
			imageURL = MSG_BOX_URL_FRONT + currentAdNum.ToString() + "/GooglePlay.jpg";
			linkURL = MSG_BOX_URL_FRONT + currentAdNum.ToString() + "/GooglePlay.txt";
			break;
		}
		
		StartCoroutine("LoadLink");
		StartCoroutine("LoadImage");
	}
	
	IEnumerator LoadLink() {
		linkWWW = new WWW(linkURL);

		yield return linkWWW;
		
		if(linkWWW.error == null && IsWebLink(linkWWW.text)){
			link = linkWWW.text.Trim();
		}else{
			link = MSG_BOX_DEFAULT_URL;
		}
	}
	
	IEnumerator LoadImage() {
		imageWWW = new WWW(imageURL);

		yield return imageWWW;
		
		if(imageWWW.error == null){
			GetComponent<GUITexture>().texture = imageWWW.texture;
		}else{
			GetComponent<GUITexture>().texture = DefaultImage;
		}
	}
	
	protected virtual void Update () {
#if UNITY_IPHONE || UNITY_ANDROID
        //iPhone or iPad or Android
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(GetComponent<GUITexture>().HitTest(touch.position) && touch.phase == TouchPhase.Ended){
				Application.OpenURL(link);
			}
		}
#endif
	}
	
	void OnMouseOver(){
		if(Input.GetMouseButtonUp(0)){
			Application.OpenURL(link);
		}
	}
}
