/*
 * Runs the in-level pause menu. Toggle, Continue, Restart and Finish are the entry points, and
 * Show and Hide are coroutines that switch input maps, game state, vibration and time scale around
 * the pause animation. isActive records whether the menu is up. Update counts timeOut in unscaled
 * time, and Show and Hide act only once it exceeds 0.45 seconds, so presses that come sooner are
 * ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelPauseScreen : MonoBehaviour
{
	private Canvas PauseScreen;

	private Text GameModeText;

	private Text LevelTypeText;

	private GameObject FirstSelectedObject;

	private PauseAnimation pauseScreenAnimation;

	/// <summary>
	/// True from the start of Show until the end of Hide; Toggle uses it to choose which of the two
	/// to run.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Seconds of unscaled time since Start or the last Show or Hide; being unscaled, it keeps
	/// growing while the time scale is near zero.
	/// </summary>
	private float timeOut;

	private const float TIME_OUT_TIME = 0.45f;

	private void Start()
	{
		this.PauseScreen = transform.GetComponentInChildren<Canvas>();
		this.pauseScreenAnimation = transform.GetComponent<PauseAnimation>();
		this.pauseScreenAnimation.Init();
		this.InitText();
		this.FirstSelectedObject = transform.Find("Canvas/SafeRegionScale/Screens/Continue").gameObject;
		// The canvas starts hidden and timeOut starts at zero, so the menu cannot open until 0.45
		// seconds after Start.
		this.PauseScreen.gameObject.SetActive(false);
		this.isActive = false;
		this.timeOut = 0f;
		ControlSchemeManager.EnableDefaultMap(true);
		ControlSchemeManager.EnableUIMap(true);
		CheatManager.ResetPauseScreenCheats();
	}

	private void InitText()
	{
		this.GameModeText = transform.Find("Canvas/SafeRegionScale/LevelInfo/GameModeLabel").GetComponent<Text>();
		this.LevelTypeText = transform.Find("Canvas/SafeRegionScale/LevelInfo/LevelLabel").GetComponent<Text>();
	}

	private void Update()
	{
		this.timeOut += Time.unscaledDeltaTime;
		// While paused, each frame runs the cheat input check; otherwise the audio filter is
		// switched off every frame.
		if (!this.isActive)
		{
			this.pauseScreenAnimation.DisableAudioFilter();
		}
		else
		{
			CheatManager.UpdatePauseScreenCheats();
		}
	}

	private void ResetTimeOutTime()
	{
		this.timeOut = 0f;
	}

	public IEnumerator Show()
	{
		if (!this.isActive && this.timeOut > TIME_OUT_TIME)
		{
			GameEntryPoint.levelManager.screenManager.pregameScreen.eventChallengeDisplayer.Refresh(true);
			this.ResetTimeOutTime();
			Input.ResetInputAxes();
			VibrationSingleton.instance.Pause();
			ControlSchemeManager.EnableDefaultMap(false);
			ControlSchemeManager.EnableUIMap(true);
			GameStates.SetState(GameStates.CURRENT_STATE.PAUSED);
			this.PauseScreen.gameObject.SetActive(true);
			EventSystem.current.SetSelectedGameObject(this.FirstSelectedObject, null);
			this.isActive = true;
			yield return StartCoroutine(this.pauseScreenAnimation.Show());
			// Scaled time is slowed only once the show animation has finished; Hide puts it back
			// to 1.
			Time.timeScale = 0.001f;
		}
		yield break;
	}

	public IEnumerator Hide()
	{
		if (this.isActive && this.timeOut > TIME_OUT_TIME)
		{
			this.ResetTimeOutTime();
			this.ResetSelectedObject();
			yield return StartCoroutine(this.pauseScreenAnimation.Hide());
			GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);
			this.PauseScreen.gameObject.SetActive(false);
			ControlSchemeManager.EnableDefaultMap(true);
			this.pauseScreenAnimation.DisableBlur();
			// Time scale and vibration are restored only after the hide animation and the state
			// change to RUNNING.
			Time.timeScale = 1f;
			VibrationSingleton.instance.UnPause();
			this.isActive = false;
		}
		yield break;
	}

	public void SetText(string GameModeLabel, string LevelLabel)
	{
		if (this.GameModeText == null || this.LevelTypeText == null)
		{
			this.InitText();
		}
		this.GameModeText.text = GameModeLabel;
		this.LevelTypeText.text = LevelLabel;
	}

	public void Toggle()
	{
		// Stopping this component's coroutines, which include the animation coroutine started from
		// Show or Hide, keeps a previous Show or Hide from running alongside the new one.
		base.StopAllCoroutines();
		if (this.isActive)
		{
			StartCoroutine(this.Hide());
		}
		else
		{
			StartCoroutine(this.Show());
		}
	}

	public void Continue()
	{
		StartCoroutine(this.Hide());
		VibrationSingleton.instance.UnPause();
	}

	public void Restart()
	{
		Time.timeScale = 1f;
		VibrationSingleton.instance.UnPause();
		PreGameScreen.IsReloadingEventScene = true;
		ReplayManager.Instance().NotifyEventEnded(false);
		// The current scene is reloaded with the time scale already back at 1.
		AutoFade.LoadLevel(SceneManager.GetActiveScene().buildIndex, 0.1f, 1f, Color.white);
	}

	public void Finish()
	{
		print("clicked finish");
		GameEntryPoint.levelManager.GameOver(false);
		this.pauseScreenAnimation.DisableAudioFilter();
		this.PauseScreen.gameObject.SetActive(false);
		VibrationSingleton.instance.ClearVibration();
		VibrationSingleton.instance.UnPause();
		// The menu is closed directly rather than through Hide, so no timeout check or hide
		// animation takes place.
		this.isActive = false;
	}

	private void ResetSelectedObject()
	{
		EventSystem.current.SetSelectedGameObject(this.FirstSelectedObject, null);
	}
}
