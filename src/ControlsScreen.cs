/*
 * Each time the controls screen is enabled, it shows only one of the two show-at-start toggle
 * buttons, chosen by Game.Instance.ShowTutorial. It also hides Play and shows Back.
 */
using UnityEngine;

public class ControlsScreen : MonoBehaviour {


	
	void OnEnable(){
		UI.Instance.Buttons.ControlsScreen.ShowControlsAtGameStartBtn.gameObject.SetActive(false);
		UI.Instance.Buttons.ControlsScreen.DoNotShowControlsAtGameStartBtn.gameObject.SetActive(false);
		
		if(Game.Instance.ShowTutorial){
			UI.Instance.Buttons.ControlsScreen.DoNotShowControlsAtGameStartBtn.gameObject.SetActive(true);
		}else{
			UI.Instance.Buttons.ControlsScreen.ShowControlsAtGameStartBtn.gameObject.SetActive(true);
		}
		
		UI.Instance.Buttons.ControlsScreen.PlayButton.gameObject.SetActive(false);
		UI.Instance.Buttons.ControlsScreen.BackButton.gameObject.SetActive(true);
	}
}
