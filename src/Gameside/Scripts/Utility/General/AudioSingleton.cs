/*
 * Keeps one persistent set of 27 AudioSource components on a single object and plays game sound
 * effects by index. The first instance to wake, or the first one found through the instance
 * property, survives scene loads and builds its sources in Init. Init creates and configures the
 * sources, applies the saved effects volume with per-clip scaling, then exempts one clip from
 * listener effects. Callers pass SoundEffectConstants values, which are used directly as list
 * indices, so each must be below 27. Playback is gated on which manager exists and on the current
 * GameStates value.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioSingleton : MonoBehaviour
{
	/// <summary>
	/// Shared by the property and Awake, so whichever sets it first decides which object survives.
	/// </summary>
	private static AudioSingleton _instance;
	private List<AudioSource> soundEffectAudioSources;

	public static AudioSingleton instance
	{
		get
		{
			if( _instance == null)
			{
				// Used when instance is read before any Awake set it, so an AudioSingleton must
				// already be present in a loaded scene.
				_instance = FindObjectOfType<AudioSingleton>();
				DontDestroyOnLoad(_instance.gameObject);
				// Init runs here before that object's own Awake, and Awake then finds _instance
				// equal to this and skips a second Init.
				_instance.Init();
			}
			return _instance;
		}
	}

	private void Awake()
    {
		if( _instance == null )
		{
			_instance = this;
			DontDestroyOnLoad(this);
			Init();
		}
		else if( this != _instance )
		{
			// Any later copy, for example one in a reloaded scene, destroys its whole GameObject
			// so only the first set of sources exists.
			Destroy(gameObject);
		}
	}

	public void Init()
	{
		// load all sound resources here to be played around the game
		print("AudioSingleton Initializing...");
		// The order matters because the volume and bypass steps index into the list this call
		// fills.
		InitializeSoundEffectAudioSources();
		InitializeVolumes();
		IgnoreEffects();
		print("AudioSingleton Initializing - Success");
	}
	public void InitializeVolumes()
	{
		// SetVolume first resets every source to the saved volume, so the multipliers below scale
		// from that base and do not compound on repeated calls; with volume 0.8, UI_POINTS_METER
		// ends at 0.32.
		SetVolume();
		soundEffectAudioSources[SoundEffectConstants.UI_POINTS_METER].volume *= 0.4f;
		soundEffectAudioSources[SoundEffectConstants.BONUS_DRIFT].volume *= 0.5f;
		soundEffectAudioSources[SoundEffectConstants.BONUS_DRIFT_MULTIPLIER_UP].volume *= 0.47f;
		soundEffectAudioSources[SoundEffectConstants.BELL_LOW].volume *= 0.6f;
		soundEffectAudioSources[SoundEffectConstants.BELL_MED].volume *= 0.6f;
		soundEffectAudioSources[SoundEffectConstants.BELL_HIGH].volume *= 0.6f;
	}
	private void SetVolume()
	{
		float volume = SettingsManager.GetEffectsVolume();
		foreach (AudioSource audioSource in soundEffectAudioSources)
		{
			audioSource.volume = volume;
		}
	}

	public void PlaySoundEffect( int constant )
	{
		// Pitch is reset to 1 on every call, since the two-argument overload leaves its value on
		// the shared source.
		soundEffectAudioSources[constant].pitch = 1.0f;
		// Plays whenever a WorldManager player exists. Otherwise && binds tighter than ||, so it
		// plays in RUNNING with a level manager, or in LOADING or COUNTDOWN with or without one,
		// and stays silent in every other case.
		if (WorldManager.playerManager != null)
		{
			// PlayOneShot lets repeated plays of the same clip overlap instead of restarting it.
			soundEffectAudioSources[constant].PlayOneShot(soundEffectAudioSources[constant].clip);
		}
		else if (GameEntryPoint.levelManager != null && GameStates.currentState == GameStates.CURRENT_STATE.RUNNING ||
			((GameStates.currentState == GameStates.CURRENT_STATE.LOADING) || (GameStates.currentState == GameStates.CURRENT_STATE.COUNTDOWN)))
		{
			soundEffectAudioSources[constant].PlayOneShot(soundEffectAudioSources[constant].clip);
		}
    }
	/// <summary>
	/// Same gating as the one-argument overload, and the pitch stays on this source until the next
	/// call for the same index.
	/// </summary>
	public void PlaySoundEffect(int constant, float pitch)
	{
		soundEffectAudioSources[constant].pitch = pitch;
		if (WorldManager.playerManager != null)
		{
			soundEffectAudioSources[constant].PlayOneShot(soundEffectAudioSources[constant].clip);
		}
		else if (GameEntryPoint.levelManager != null && GameStates.currentState == GameStates.CURRENT_STATE.RUNNING ||
			((GameStates.currentState == GameStates.CURRENT_STATE.LOADING) || (GameStates.currentState == GameStates.CURRENT_STATE.COUNTDOWN)))
		{
			soundEffectAudioSources[constant].PlayOneShot(soundEffectAudioSources[constant].clip);
		}
	}
	public void PlaySoundEffectOverrideGameState( int constant )
	{
		// Plays in GAME_OVER or PAUSED whatever managers exist, otherwise only when a WorldManager
		// player exists. It never sets pitch, so a pitch left by the two-argument overload still
		// applies.
		if (GameStates.currentState == GameStates.CURRENT_STATE.GAME_OVER ||
			GameStates.currentState == GameStates.CURRENT_STATE.PAUSED)
		{
			soundEffectAudioSources[constant].PlayOneShot(soundEffectAudioSources[constant].clip);
		}
		else if (WorldManager.playerManager != null)
		{
			soundEffectAudioSources[constant].PlayOneShot(soundEffectAudioSources[constant].clip);
		}
	}

	private void InitializeSoundEffectAudioSources()
	{
		float effectsVol = SettingsManager.GetEffectsVolume();

		// create the containers
		soundEffectAudioSources = new List<AudioSource>();

		// add the right number
		for (int i = 0; i < 27; i++)
		{
			soundEffectAudioSources.Add(gameObject.AddComponent<AudioSource>());
		}

		// configure each one
		foreach (var audioSourceObject in soundEffectAudioSources)
		{
			audioSourceObject.playOnAwake = false;
			audioSourceObject.loop = false;
			// This volume is overwritten by SetVolume during Init.
			audioSourceObject.volume = effectsVol;
		}

		// set the clips in each
		soundEffectAudioSources[SoundEffectConstants.UI_CLICK].clip = Resources.Load("Audio/UI/ui_click") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.UI_SELECT].clip = Resources.Load("Audio/UI/ui_select") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.UI_TAP].clip = Resources.Load("Audio/UI/ui_tap") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BOOM].clip = Resources.Load("Audio/boom") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BELL_LOW].clip = Resources.Load("Audio/Bells/bell_low") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BELL_MED].clip = Resources.Load("Audio/Bells/bell_med") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BELL_HIGH].clip = Resources.Load("Audio/Bells/bell_high") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BONUS_BASSBUMP].clip = Resources.Load ("Audio/Bonus/bass_bump_1") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.WATERSPLASH].clip = Resources.Load ("Audio/watersplash") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.UI_POINTS_METER].clip = Resources.Load("Audio/xpmeter") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.MISSION_COMPLETE].clip = Resources.Load("Audio/Menu/mission_complete") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BELL_2].clip = Resources.Load("Audio/Bells/bell2") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BEEP_LOW].clip = Resources.Load("Audio/Countdown/countdown_beep_low") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BEEP_HIGH].clip = Resources.Load("Audio/Countdown/countdown_beep_high") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.UI_BASS_DROP].clip = Resources.Load ("Audio/UI/bass_drop_1") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.TUTORIAL_OVER].clip = Resources.Load("Audio/tutorial_over") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.STONE_GRIND].clip = Resources.Load("Audio/stonegrinding") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.WORLD_UNLOCKED].clip = Resources.Load("Audio/world_unlocked") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.SPRAYPAINT1].clip = Resources.Load("Audio/spraypaint1") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.SPRAYPAINT2].clip = Resources.Load("Audio/spraypaint2") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BONUS_DRIFT].clip = Resources.Load("Audio/Bonus/drift_effect") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BONUS_DRIFT_MULTIPLIER_UP].clip = Resources.Load("Audio/Bonus/drift_multiplier_up") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BONUS_DRIFT_MULTIPLIER_DOWN].clip = Resources.Load("Audio/Bonus/drift_multiplier_down") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.CAR_SELECT1].clip = Resources.Load("Audio/carselect1") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.CAR_SELECT2].clip = Resources.Load("Audio/carselect2") as AudioClip;
		soundEffectAudioSources[SoundEffectConstants.BLOW_OFF_VALVE].clip = Resources.Load("Audio/blow_off_valve_1") as AudioClip;
	}
	private void IgnoreEffects()
	{
		// don't pipe this one through the listener & global effects
		soundEffectAudioSources[SoundEffectConstants.UI_BASS_DROP].bypassListenerEffects = true;
		soundEffectAudioSources[SoundEffectConstants.UI_BASS_DROP].bypassEffects = true;
		soundEffectAudioSources[SoundEffectConstants.UI_BASS_DROP].bypassReverbZones = true;
	}

	void OnApplicationFocus(bool hasFocus)
	{
		// Pausing the AudioListener halts playback while the window lacks focus and resumes it
		// when focus returns.
		AudioListener.pause = !hasFocus;
	}
}
