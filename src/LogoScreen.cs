/*
 * Plays the startup logo sequence once. After a blank pause, four logo textures fade up one after
 * another to half alpha, hold, then fade out together. After a final pause, the splash screen root
 * is switched on and this object off. A key press during a fade-up skips the rest of the fade-ups
 * and the hold, and a key press during the hold ends it early.
 */
using UnityEngine;
using System.Collections;

public class LogoScreen : MonoBehaviour {
	public float BeginBlankDuration		= 0.4f;
	public float FadeUpDuration 		= 0.5f;
	public float HoldDuration			= 0.7f;
	public float FadeOutDuration		= 1.0f;
	public float EndBlankDuration		= 0.5f;
	
	public GUITexture The;
	public GUITexture Weldelin;
	public GUITexture Company;
	public GUITexture TM;
	public Transform SoundManagerRoot;
	public Transform SplashScreenRoot;
	
	private float timer;
	private bool startFadeOut;
	private float newAlpha;
	
	void Start () {
		StartCoroutine("DoLogo");
	}
	
	IEnumerator DoLogo () {
		yield return new WaitForSeconds(BeginBlankDuration);
		
		startFadeOut = false;
		
		timer = 0.0f;
		newAlpha = 0.0f;
		while(timer < FadeUpDuration){
			timer += Time.deltaTime;
			if(Input.anyKeyDown){
				timer = FadeUpDuration;
				startFadeOut = true;
			}
			// Alpha runs from 0 to 0.5 over FadeUpDuration; for example, with 0.5 s, at timer 0.25
			// the alpha is 0.25 / 0.5 / 2 = 0.25.
			The.color = new Color(The.color.r, The.color.g, The.color.b, timer / FadeUpDuration / 2);
			yield return 0;
		}
		The.color = new Color(The.color.r, The.color.g, The.color.b, 0.5f);
		
		// After a skip, timer stays at FadeUpDuration, so the later fade-up loops never run and
		// each logo is just snapped to 0.5.
		if(!startFadeOut){
			timer = 0.0f;
			newAlpha = 0.0f;
		}
		while(timer < FadeUpDuration){
			timer += Time.deltaTime;
			if(Input.anyKeyDown){
				timer = FadeUpDuration;
				startFadeOut = true;
			}
			Weldelin.color = new Color(Weldelin.color.r, Weldelin.color.g, Weldelin.color.b, timer / FadeUpDuration / 2);
			yield return 0;
		}
		Weldelin.color = new Color(Weldelin.color.r, Weldelin.color.g, Weldelin.color.b, 0.5f);
		
		if(!startFadeOut){
			timer = 0.0f;
			newAlpha = 0.0f;
		}
		while(timer < FadeUpDuration){
			timer += Time.deltaTime;
			if(Input.anyKeyDown){
				timer = FadeUpDuration;
				startFadeOut = true;
			}
			Company.color = new Color(Company.color.r, Company.color.g, Company.color.b, timer / FadeUpDuration / 2);
			yield return 0;
		}
		Company.color = new Color(Company.color.r, Company.color.g, Company.color.b, 0.5f);
		
		if(!startFadeOut){
			timer = 0.0f;
			newAlpha = 0.0f;
		}
		while(timer < FadeUpDuration){
			timer += Time.deltaTime;
			if(Input.anyKeyDown){
				timer = FadeUpDuration;
				startFadeOut = true;
			}
			TM.color = new Color(TM.color.r, TM.color.g, TM.color.b, timer / FadeUpDuration / 2);
			yield return 0;
		}
		TM.color = new Color(TM.color.r, TM.color.g, TM.color.b, 0.5f);
		
		if(!startFadeOut){
			// Timer is not reset here, so the hold continues from about FadeUpDuration; with the
			// defaults it lasts about 0.7 − 0.5 = 0.2 s.
			while(timer < HoldDuration){
				timer += Time.deltaTime;
				if(Input.anyKeyDown){
					timer = HoldDuration;
				}
				yield return 0;
			}
			startFadeOut = true;
		}
		
		timer = 0.0f;
		while(timer < FadeOutDuration){
			timer += Time.deltaTime;
			// Alpha falls linearly from near 1 to 0 over FadeOutDuration; for example, at timer
			// 0.25 with 1.0 s the alpha is 0.75.
			newAlpha = (FadeOutDuration - timer) / FadeOutDuration;
			The.color = 	new Color(The.color.r,     The.color.g,     The.color.b,     newAlpha);
			Weldelin.color = 	new Color(Weldelin.color.r,   Weldelin.color.g,   Weldelin.color.b,   newAlpha);
			Company.color = new Color(Company.color.r, Company.color.g, Company.color.b, newAlpha);
			TM.color = 		new Color(TM.color.r,      TM.color.g,      TM.color.b,      newAlpha);
			yield return 0;
		}
		// The last frame can push timer past FadeOutDuration and make alpha negative, so each logo
		// is set to exactly 0.
		The.color = 	new Color(The.color.r,     The.color.g,     The.color.b,     0.0f);
		Weldelin.color = 	new Color(Weldelin.color.r,   Weldelin.color.g,   Weldelin.color.b,   0.0f);
		Company.color = new Color(Company.color.r, Company.color.g, Company.color.b, 0.0f);
		TM.color = 		new Color(TM.color.r,      TM.color.g,      TM.color.b,      0.0f);
		
		yield return new WaitForSeconds(EndBlankDuration);
		
		SplashScreenRoot.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
