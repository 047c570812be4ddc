using UnityEngine;

/// <summary>
/// Singleton for music and effects; volumes are stored as player preferences.
/// </summary>
public class SoundManager : MonoBehaviour 
{
    /// <summary>
    /// One spawn sound plays per 17 calls, since the counter must exceed 16.
    /// </summary>
    private const int BOINGS_TO_SKIP_BEFORE_PLAYING_A_BOING = 16;

    public static SoundManager Instance;

    public AudioSource BgMusicAudioSource;   // Audio source for background music
    public AudioSource SoundFxAudioSource;   // Audio source for sound FX, like the mismatch buzz sound
	
    private AudioClip bgMusic_SplashScreen;

    /// <summary>
    /// Defaults apply only until Awake loads the saved values.
    /// </summary>
    public float MusicVolume = 0.5f;
    public float SoundFXVolume = 0.5f;

    private int gameSetupCubeSpawnSoundsCounter;
    private int soundToPlay;

    private void Awake()
    {
        Instance = this;
        // Runs in Awake so saved volumes apply before any music starts in Start.
        LoadVolumeSettings();
    }

    void Start()
    {
        PlayBgMusic(GameSounds.Instance.BgMusic_SplashScreen);
    }

    /// <summary>
    /// If the song that is currently playing has ended, starts another song to play
    /// </summary>
    void LateUpdate()
    {
        // When a track ends, splash music plays on the splash screen and a random track elsewhere,
        // so the music never stops.
        if (!BgMusicAudioSource.isPlaying)
        {
            if (UI.Instance.Screens.SplashScreen.gameObject.activeSelf)
            {
                PlayBgMusic_SplashScreen();
            }
            else
            {
                PlayBgMusicRandom();
            }
        }
    }

    /// <summary>
    /// Plays a single sound FX as an AudioClip
    /// </summary>
    /// <param name="audioClip">Sound FX AudioClip to play.</param>
    public void PlaySound(AudioClip audioClip)
    {
        SoundFxAudioSource.PlayOneShot(audioClip);
    }

    /// <summary>
    /// Starts playing an actual game level background music track for the duration of the current game.
    /// </summary>
    /// <param name="audioClip">Background music AudioClip to play.</param>
    public void PlayBgMusic(AudioClip audioClip)
    {
        BgMusicAudioSource.clip = audioClip;
        BgMusicAudioSource.Play();
    }

    /// <summary>
    /// Picks a random bacgkround music track to play from a select few.
    /// </summary>
    public void PlayBgMusicRandom()
    {
        // The upper bound is exclusive, so this gives 1 to 4, one per case.
        soundToPlay = Random.Range(1, 5);
        switch(soundToPlay)
        {
            case 1:
                BgMusicAudioSource.clip = GameSounds.Instance.BgMusic01;
                break;
            case 2:
                BgMusicAudioSource.clip = GameSounds.Instance.BgMusic02;
                break;
            case 3:
                BgMusicAudioSource.clip = GameSounds.Instance.BgMusic03;
                break;
            case 4:
                BgMusicAudioSource.clip = GameSounds.Instance.BgMusic04;
                break;
        }
        BgMusicAudioSource.Play();
    }
	
    /// <summary>
    /// Plays the background music set in the splash screen panel
    /// </summary>
    public void PlayBgMusic_SplashScreen()
    {
        BgMusicAudioSource.clip = bgMusic_SplashScreen;
        BgMusicAudioSource.Play();
    }
    
    /// <summary>
    /// Plays a sound when a main menu button is activated.
    /// </summary>
    public void PlayButtonActivated()
    {
        PlayRandomAnimalSound();
    }

    /// <summary>
    /// Plays sounds when all the cubes are spawned in at the beginning of each level.
    /// </summary>
    public void PlayGameSetupCubeSpawnSounds()
    {
        // Counts every spawn call; only the call after 16 skipped plays, then the count restarts.
        gameSetupCubeSpawnSoundsCounter++;
        if (gameSetupCubeSpawnSoundsCounter > BOINGS_TO_SKIP_BEFORE_PLAYING_A_BOING)
        {
            PlayRandomAnimalSound();
            gameSetupCubeSpawnSoundsCounter = 0;
        }  // Otherwise skip it - there are too many cubes spawning and the sounds become cacophonous.
    }

    /// <summary>
    /// Five overlapping random sounds mark the set coming back on.
    /// </summary>
    public void PlayLouderCubeSpawnSounds()
    {
        PlayRandomAnimalSound();
        PlayRandomAnimalSound();
        PlayRandomAnimalSound();
        PlayRandomAnimalSound();
        PlayRandomAnimalSound();
    }

    /// <summary>
    /// Plays the currently selected cube of the type number passed in. Plays one of three random sounds.
    /// </summary>
    /// <param name="cubeTypeNum">Cube number to play.</param>
    public void PlayCubeSound(int cubeTypeNum)
    {
        // Exclusive bound: index 0 to 2, so every sound set needs three clips.
        soundToPlay = Random.Range(0,3);
        PlaySound(GameSounds.Instance.CubeSounds[cubeTypeNum].Sound[soundToPlay]);
    }
	
    /// <summary>
    /// Plays a random bounce/animal sound. Used where we just want to play a random sound without regard to cube number or sequence.
    /// </summary>
    public void PlayRandomAnimalSound()
    {
        // Gives 0 to 53, so CubeSounds must hold at least 54 sets.
        soundToPlay = Random.Range(0, Game.NUM_BASE_CUBES);
        PlayCubeSound(soundToPlay);
    }

    /// <summary>
    /// Sets the splash screen background music
    /// </summary>
    /// <param name="audioClip">Splash screen music AudioClip.</param>
    public void SetBgMusic_SplashScreen(AudioClip audioClip)
    {
        bgMusic_SplashScreen = audioClip;
    }

    /// <summary>
    /// Sets the music audio source volume
    /// </summary>
    /// <param name="volume">New music volume.</param>
    public void SetMusicVolume(float volume)
    {
        MusicVolume = volume;
        BgMusicAudioSource.volume = MusicVolume;
        // Saved on every change; dragging across buttons saves each time.
        SaveMusicVolumeSetting();
    }

    /// <summary>
    /// Sets the volume of the SoundFX audio source.
    /// </summary>
    /// <param name="volume">New SoundFX volume.</param>
    public void SetSoundFXVolume(float volume)
    {
        SoundFXVolume = volume;
        SoundFxAudioSource.volume = SoundFXVolume;
        SaveSoundFXVolumeSetting();
    }

    /// <summary>
    /// Saves the music audio source volume setting to the device.
    /// </summary>
    public void SaveMusicVolumeSetting()
    {
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
    }

    /// <summary>
    /// Saves the soundfx audio source volume setting to the device.
    /// </summary>
    public void SaveSoundFXVolumeSetting()
    {
        PlayerPrefs.SetFloat("SoundFXVolume", SoundFXVolume);
    }

    /// <summary>
    /// Loads and sets the audio source volume settings on the game device.
    /// </summary>
    public void LoadVolumeSettings()
    {
        // A 0.5 default is written first so the reads below always find a key.
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.5f);
        }
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        // Music is set directly without re-saving; the effects volume goes through its setter,
        // which saves again.
        BgMusicAudioSource.volume = MusicVolume;
        if (!PlayerPrefs.HasKey("SoundFXVolume"))
        {
            PlayerPrefs.SetFloat("SoundFXVolume", 0.5f);
        }
        SoundFXVolume = PlayerPrefs.GetFloat("SoundFXVolume");
        SetSoundFXVolume(SoundFXVolume);
    }
}
