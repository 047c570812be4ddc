using UnityEngine;

/// <summary>
/// Holds all the sound FX and music in the game as assets
/// </summary>
public class GameSounds : MonoBehaviour 
{
	// Instance - singleton of this class
	public static GameSounds Instance;

    // Background music clips
    public AudioClip BgMusic_SplashScreen;
    /// <summary>
    /// Four in-game tracks chosen at random by the sound manager.
    /// </summary>
    public AudioClip BgMusic01;
    public AudioClip BgMusic02;
    public AudioClip BgMusic03;
    public AudioClip BgMusic04;

    // Miscellaneous sound FX
    public AudioClip Mismatch01;

    // All the cubes and their three sounds each - up to 54 cubes
    public CubeSoundsSet[] CubeSounds;

	/// <summary>
	/// Gives the splash clip to the SoundManager on this object in Awake, so it is set before any
	/// Start runs.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		GetComponent<SoundManager>().SetBgMusic_SplashScreen(BgMusic_SplashScreen);
	}
}

/// <summary>
/// Serializable so the inspector can edit it.
/// </summary>
[System.Serializable]
public class CubeSoundsList
{
    public CubeSoundsSet[] Cube;
}

/// <summary>
/// Each set is indexed 0 to 2 by the sound manager, so it needs at least three clips.
/// </summary>
[System.Serializable]
public class CubeSoundsSet
{
    public AudioClip[] Sound;
}
