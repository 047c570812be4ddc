/*
 * Opens a prefilled tweet about the player's record for whichever mode object is active, after the
 * base button handling runs. The puzzle and candy attack modes post the record score, and the
 * timed modes post the record count of cleared cubes.
 */
using UnityEngine;

public class TweetRecordScoreButton : TextButtonBase
{
	protected override void DoButton ()
	{
		base.DoButton();
		// UI clears ScreenButtonsActive while its short delay after a new play cycle runs, so a
		// press in that window plays no sound and opens nothing.
		if (UI.Instance.ScreenButtonsActive) {
			SoundManager.Instance.PlayButtonActivated();
			// Modes are tested in this order and the first active one picks the text; if none is
			// active, only the button sound plays.
			if (Game.Instance.GameModes.PuzzleMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20puzzle%20mode%20record%20score%20in%20%23Gemistry!%20" + Game.Instance.RecordPuzzleModeScore.ToString () + "%20points!%20http://studio.example");
			} else if (Game.Instance.GameModes.CubeAttackMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20candy%20attack%20mode%20record%20score%20in%20%23Gemistry!%20" + Game.Instance.RecordCubeAttackModeScore.ToString () + "%20points!%20http://studio.example");
			} else if (Game.Instance.GameModes.OneMinuteMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20one%20minute%20mode%20record%20in%20%23Gemistry!%20" + Game.Instance.RecordOneMinuteModeClearedCubes.ToString () + "%20cleared%20cubes!%20http://studio.example");
			} else if (Game.Instance.GameModes.FiveMinutesMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20five%20minutes%20mode%20record%20in%20%23Gemistry!%20" + Game.Instance.RecordFiveMinutesModeClearedCubes.ToString () + "%20cleared%20cubes!%20http://studio.example");
			} else if (Game.Instance.GameModes.TenMinutesMode.gameObject.activeSelf) {
				Application.OpenURL ("https://twitter.com/intent/tweet?text=I%20set%20a%20new%20ten%20minutes%20mode%20record%20in%20%23Gemistry!%20" + Game.Instance.RecordTenMinutesModeClearedCubes.ToString () + "%20cleared%20cubes!%20http://studio.example");
			}
		}
	}
}
