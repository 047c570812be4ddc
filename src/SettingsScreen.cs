/*
 * Keeps the settings screen in step with the current option values each time it is enabled. Each
 * option has an on button and an off button. OnEnable hides both, then shows only the one that
 * would flip the current value, reading the flags from Game.Instance and App.Instance. It then
 * moves the music and sound-effect volume knobs onto the button that matches the stored volume,
 * one of eleven steps from 0 to 1. Nothing here changes a setting: toggle buttons such as
 * SkyBoxOnOffButton flip a flag and swap their own visibility, and this code restores a matching
 * pair whenever the screen reopens.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour {
	
	/// <summary>
	/// Each option has an On/Off pair, and exactly one of the two is left active after OnEnable.
	/// The On button shows when the flag is false, so tapping it turns the option on.
	/// </summary>
	public Transform TurnWeldelinCompanyMsgOnBtn;
	public Transform TurnWeldelinCompanyMsgOffBtn;
	public Transform TurnTimerOnBtn;
	public Transform TurnTimerOffBtn;
	public Transform TurnSkyBoxOnBtn;
	public Transform TurnSkyBoxOffBtn;
	/// <summary>
	/// Unlike the three pairs above, this pair reflects App.Instance.LoginToLeaderboards rather
	/// than a Game.Instance flag.
	/// </summary>
	public Transform TurnLeaderboardsOnBtn;
	public Transform TurnLeaderboardsOffBtn;
	
	/// <summary>
	/// Runs every time the screen object becomes active, so the buttons pick up flags that changed
	/// since the last visit. Every referenced Transform must be assigned in the inspector. If one
	/// is missing, the first SetActive on it throws a NullReferenceException and every later
	/// section is skipped, including the knob placement.
	/// </summary>
	void OnEnable(){
		
		// Hiding both buttons first guarantees that exactly one ends up active, whatever state the
		// pair was left in.
		TurnWeldelinCompanyMsgOnBtn.gameObject.SetActive(false);
		TurnWeldelinCompanyMsgOffBtn.gameObject.SetActive(false);
		
		// When messages are currently shown, the visible button is the one that turns them off,
		// and the reverse when they are hidden.
		if (Game.Instance.ShowWeldelinCompanyMsgs){
			TurnWeldelinCompanyMsgOffBtn.gameObject.SetActive(true);
		}else{
			TurnWeldelinCompanyMsgOnBtn.gameObject.SetActive(true);
		}

		
		TurnTimerOnBtn.gameObject.SetActive(false);
		TurnTimerOffBtn.gameObject.SetActive(false);
		
		if (Game.Instance.ShowTimers){
			TurnTimerOffBtn.gameObject.SetActive(true);
		}else{
			TurnTimerOnBtn.gameObject.SetActive(true);
		}
		
		
		
		TurnSkyBoxOnBtn.gameObject.SetActive(false);
		TurnSkyBoxOffBtn.gameObject.SetActive(false);
		
		if (Game.Instance.ShowSkyBox){
			TurnSkyBoxOffBtn.gameObject.SetActive(true);
		}else{
			TurnSkyBoxOnBtn.gameObject.SetActive(true);
		}
		
		TurnLeaderboardsOnBtn.gameObject.SetActive(false);
		TurnLeaderboardsOffBtn.gameObject.SetActive(false);
		
		if (App.Instance.LoginToLeaderboards){
			TurnLeaderboardsOffBtn.gameObject.SetActive(true);
		}else{
			TurnLeaderboardsOnBtn.gameObject.SetActive(true);
		}
		
		
		
		
		// Exact float equality against the literals 0f, 0.1f ... 0.9f picks the knob slot, so the
		// stored volume must equal one of these literals bit for bit to match. Any other value,
		// including 1.0, matches none of the tests and falls through to the final else, which
		// places the knob on Button10.
		if (SoundManager.Instance.MusicVolume == 0f){
			// Only x and y are taken from the step button. The knob keeps its own z so its depth
			// in the scene does not change.
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button00.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button00.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.1f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button01.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button01.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.2f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button02.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button02.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.3f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button03.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button03.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.4f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button04.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button04.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.5f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button05.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button05.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.6f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button06.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button06.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.7f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button07.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button07.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.8f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button08.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button08.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.MusicVolume == 0.9f){
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button09.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button09.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}else{
			// Reached for 1.0 and for any value that is not one of the ten literals above.
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.MusicVolumeButtons.Button10.transform.position.x,UI.Instance.Buttons.MusicVolumeButtons.Button10.transform.position.y,UI.Instance.MusicVolumeKnob.transform.position.z);
		}
		
		
		// Same mapping for sound effects, using SoundFXVolume and the SoundFxVolumeButtons set.
		// For example, 0.5f fails the first five tests, matches the sixth and puts the knob on
		// Button05.
		if (SoundManager.Instance.SoundFXVolume == 0f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button00.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button00.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.1f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button01.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button01.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.2f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button02.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button02.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.3f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button03.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button03.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.4f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button04.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button04.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.5f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button05.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button05.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.6f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button06.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button06.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.7f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button07.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button07.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.8f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button08.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button08.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else if (SoundManager.Instance.SoundFXVolume == 0.9f){
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button09.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button09.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}else{
			UI.Instance.SoundFXVolumeKnob.transform.position = new Vector3(UI.Instance.Buttons.SoundFxVolumeButtons.Button10.transform.position.x,UI.Instance.Buttons.SoundFxVolumeButtons.Button10.transform.position.y,UI.Instance.SoundFXVolumeKnob.transform.position.z);
		}
	}
}
