/*
 * Text button that, when pressed, activates its partner ButtonToSwapWith and hides itself, so the
 * two buttons of an on/off pair alternate. ButtonToSwapWith must be assigned.
 */
using UnityEngine;

public class SwapTextButtonBase : TextButtonBase {
	
	public Transform ButtonToSwapWith;
	
	protected override void DoButton (){
		base.DoButton();
		
		UI.Instance.ButtonsTemporarilyInactive();
		
		ButtonToSwapWith.gameObject.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
}
