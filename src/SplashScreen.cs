/*
 * Plays the splash screen's entrance each time it is enabled. A coroutine hides the logo and most
 * menu items, starts the splash music, waits half a second, then reveals each item in turn, 0.07
 * seconds apart. Screen buttons stay disabled for the whole sequence and are re-enabled only at
 * its end, so taps during the reveal are ignored. The message box is parked off-screen at x 100
 * and moved into view at x 0 only when the messages setting is on.
 */
using UnityEngine;
using System.Collections;


public class SplashScreen : MonoBehaviour {
	
	private const float TURN_ON_INTERVAL = 0.07f;
	
	public Transform GameLogo;
	public Transform PlayButton;
	public Transform LeaderboardsButton;
	public Transform RateButton;
	public Transform LikeButton;
	public Transform SettingsButton;
	public Transform CreditsButton;
	public Transform QuitButton;
	
	public Transform CopyrightNotice;
	
	public Transform SoundManagerRoot;
	
	public Transform MsgBox;
	
	void OnEnable(){
		// The coroutine is started by name, so it can be stopped with
		// StopCoroutine("DoSplashScreenOn"). Unity also stops it when the object is deactivated.
		StartCoroutine("DoSplashScreenOn");
	}
	
	void OnDisable(){
		// Parks the message box off-screen again so it is not left in view once this screen is
		// gone.
		MsgBox.localPosition = new Vector3(100f, -0.41f, 1f);
	}
	
	IEnumerator DoSplashScreenOn(){
		
		UI.Instance.ScreenButtonsActive = false;
		
		SoundManagerRoot.gameObject.SetActive(true);
		
		GameLogo.gameObject.SetActive(false);
		PlayButton.gameObject.SetActive(false);
		LeaderboardsButton.gameObject.SetActive(false);
		LikeButton.gameObject.SetActive(false);
		SettingsButton.gameObject.SetActive(false);
		CreditsButton.gameObject.SetActive(false);
		CopyrightNotice.gameObject.SetActive(false);
		
		MsgBox.localPosition = new Vector3(100f, -0.41f, 1f);

		
		
		
		
		
		SoundManager.Instance.PlayBgMusic_SplashScreen();
		
		// After this 0.5 s pause, the seven reveals take 7 × 0.07 = 0.49 s. Buttons therefore
		// unlock about 0.99 s after enabling, measured in scaled time.
		yield return new WaitForSeconds(0.5f);
		
		
		GameLogo.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
		
		PlayButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
	
		LeaderboardsButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
		
		LikeButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
		
		SettingsButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
		
		CreditsButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
		
		CopyrightNotice.gameObject.SetActive(true);
		yield return new WaitForSeconds(TURN_ON_INTERVAL);
		
		if (Game.Instance.ShowWeldelinCompanyMsgs){
			MsgBox.localPosition = new Vector3(0f, -0.41f, 1f);
		}
		
		
		UI.Instance.ScreenButtonsActive = true;
		
	}
	
	
}
