/*
 * Opens a prefilled tweet with the formatted record play time, only for the puzzle and candy
 * attack modes; in any other mode a press plays just the button sound.
 */
using UnityEngine;

public class TweetRecordTimeButton : TextButtonBase
{
	protected override void DoButton ()
	{
		base.DoButton();
		// Presses are ignored while UI holds screen buttons inactive.
		if (UI.Instance.ScreenButtonsActive) {
			SoundManager.Instance.PlayButtonActivated();
			if (Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20puzzle%20mode%20record%20time%20in%20%23Gemistry!%20" + Game.Instance.ReturnFormattedPlayTimeForTwitter(true) + "!%20http://studio.example");
			} else if (Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20candy%20attack%20mode%20record%20time%20in%20%23Gemistry!%20" + Game.Instance.ReturnFormattedPlayTimeForTwitter(true) + "!%20http://studio.example");
			}
		}
	}
}
