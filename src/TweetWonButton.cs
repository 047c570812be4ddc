/*
 * Opens a prefilled tweet about the finished game for whichever mode object is active. The puzzle
 * mode posts play time and current score, the timed modes post the current count of cleared cubes,
 * and stationary camera mode posts fixed text.
 */
using UnityEngine;

public class TweetWonButton : TextButtonBase
{
	protected override void DoButton ()
	{
		// Unlike the record buttons, this override goes straight to the activity check without
		// calling the base DoButton.
		if (UI.Instance.ScreenButtonsActive) {
			SoundManager.Instance.PlayButtonActivated();
			if (Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20won%20a%20game%20of%20%23Gemistry%20in" + Game.Instance.ReturnFormattedPlayTimeForTwitter(false) + "%20with%20" + Game.Instance.CurrentScore.ToString () + "%20points!%20http://studio.example");
			} else if (Game.Instance.GameModes.StationaryCameraMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20beat%20Stationary%20Camera%20Mode%20in%20%23Gemistry!%20http://studio.example");
			} else if (Game.Instance.GameModes.OneMinuteMode.gameObject.activeSelf) {
				// NumClearedCubes is read when the button is pressed, so the tweet carries the
				// count at that moment.
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20cleared%20" + Game.Instance.NumClearedCubes.ToString () + "%20cubes%20in%20one%20minute!%20%23Gemistry%20http://studio.example");
			} else if (Game.Instance.GameModes.FiveMinutesMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20cleared%20" + Game.Instance.NumClearedCubes.ToString () + "%20cubes%20in%20five%20minutes!%20%23Gemistry%20http://studio.example");
			} else if (Game.Instance.GameModes.TenMinutesMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20cleared%20" + Game.Instance.NumClearedCubes.ToString () + "%20cubes%20in%20ten%20minutes!%20%23Gemistry%20http://studio.example");
			}
		}
	}
}
