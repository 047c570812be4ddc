using UnityEngine;

/// <summary>
/// Handles a music volume selection button press
/// </summary>
public class MusicVolumeButton : VolumeButtonBase 
{
	/// <summary>
	/// Ignored while screen buttons are off; otherwise sets and saves the volume and moves the knob
	/// to this button.
	/// </summary>
	protected override void DoButton()
	{
		if (UI.Instance.ScreenButtonsActive)
		{
			SoundManager.Instance.SetMusicVolume(Volume);
			// The knob keeps its own z so its draw order stays the same.
			UI.Instance.MusicVolumeKnob.transform.position = new Vector3(transform.position.x, transform.position.y, UI.Instance.MusicVolumeKnob.transform.position.z);
		}
	}
}
