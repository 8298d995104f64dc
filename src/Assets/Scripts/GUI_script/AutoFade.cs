/*
 * Keeps one persistent full-screen overlay image, fades it to an opaque color, loads a scene, then
 * fades back to clear. Static entry points go through the lazily created Instance, set the target
 * index and start the Fade coroutine. Fade runs FadeIn, the scene load and FadeOut in order, and t
 * carries the alpha from one stage to the next. The Fading flag blocks new requests until the
 * whole sequence ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AutoFade : MonoBehaviour
{
	public static AutoFade m_Instance = null;

	/// <summary>
	/// Adding the component runs Awake at once, which assigns m_Instance and builds the canvas, so
	/// later reads reuse that object.
	/// </summary>
	private static AutoFade Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GameObject ("AutoFade").AddComponent<AutoFade> ();
			}
			return m_Instance;
		}
	}

	private int m_LevelIndex;

	private bool m_Fading;
	public static bool Fading
	{
		get { return Instance.m_Fading; }
	}

	public int NavigateToScene;
	public string NavigateToSceneName;
	float t;

	UnityEngine.UI.Image backgroundColor;

	void Awake()
	{
		m_Instance = this;

		//Create canvas for UI components
		m_Instance.gameObject.AddComponent<Canvas>();
		m_Instance.gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		m_Instance.gameObject.GetComponent<Canvas>().sortingLayerID = 1;

		//Create a child for the color
		GameObject child = new GameObject("White_Background");
		child.transform.parent = m_Instance.transform;
		child.AddComponent<RectTransform>();
		child.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, -5);

		backgroundColor = child.AddComponent<UnityEngine.UI.Image>();
		backgroundColor.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
		backgroundColor.color = Color.clear;

		NavigateToScene = -1;

		t = 0;

		// Keeps the overlay alive through SceneManager.LoadScene so the fade back to clear can run
		// in the new scene.
		DontDestroyOnLoad(this);
	}

	public static void FadeForFun(int aLevelIndex, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		// Requests made while a fade is running are dropped, not queued.
		if (Fading)
		{
			return;
		}
		Instance.m_LevelIndex = aLevelIndex;
		Instance.StartFade(aFadeOutTime, aFadeInTime, aColor);
	}

	public static void FadeForEOS(int aLevelIndex, float aFadeOutTime, float aFadeInTime, Color aColor)
	{

		if (CanFadeOutForEOS())
		{
			FadeForFun(aLevelIndex, aFadeOutTime, aFadeInTime, aColor);
		}
		else
		{
			Instance.StartCoroutine(Instance.FadeEOS(aColor));
		}
	}

	IEnumerator FadeEOS (Color aColor) {
		while (!CanFadeOutForEOS ()) {
			DrawQuad(aColor, 1);
			yield return null;
		}
		DrawQuad(aColor, 0);
	}

	public static bool CanFadeOutForEOS () {
		return true;
	}

	public static void LoadLevel(string sceneName, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		Instance.NavigateToSceneName = sceneName;
		LoadLevel(-1, aFadeOutTime, aFadeInTime, aColor);
	}

	public static void LoadLevel(int aLevelIndex, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		if (Fading)
		{
			return;
		}

		GUI_LoadingScreenHint.showHintOnLoad = (aLevelIndex == 5);
		Instance.m_LevelIndex = 2; // hard-coded value for Loading_Screen scene (the only one we should use with this method)
		Instance.NavigateToScene = aLevelIndex;
		Instance.StartFade(aFadeOutTime, aFadeInTime, aColor);
	}


	void StartFade(float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		m_Fading = true;

		// Resized on every fade so the overlay covers the screen even if the window size changed
		// since Awake.
		backgroundColor.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
		StartCoroutine(Fade(aFadeOutTime, aFadeInTime, aColor));
	}


	IEnumerator Fade(float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		t = 0.0F;
		isLoadingAScene = true;

		yield return StartCoroutine(FadeIn(aFadeOutTime, aColor));
		// An index of 999 skips loading: the overlay fades in and out over the current scene, and
		// the index is reset to -1.
		if (m_LevelIndex != 999)
		{
			SceneManager.LoadScene(m_LevelIndex);
		}
		else
			m_LevelIndex = -1;



		isLoadingAScene = false;
		yield return StartCoroutine(FadeOut(aFadeInTime, aColor));
		m_Fading = false;
	}

	IEnumerator FadeIn(float aFadeOutTime, Color aColor)
	{
		t = 0.0F;

		while (t < 1.0F)
		{
			yield return new WaitForEndOfFrame();
			// Alpha rises by deltaTime / fade time each frame; a 0.5 s fade at 60 fps adds about
			// 0.033 a frame and takes about 30 frames, and a time of zero gives infinity, which
			// Clamp01 turns into 1 on the first frame.
			t = Mathf.Clamp01(t + Time.deltaTime / aFadeOutTime);
			DrawQuad(aColor, t);
		}
	}

	IEnumerator FadeOut(float aFadeInTime, Color aColor)
	{
		// Starts from the t that FadeIn left, normally 1, and lowers it the same way until the
		// overlay is clear.
		while (t > 0.0F)
		{
			yield return new WaitForEndOfFrame();
			t = Mathf.Clamp01(t - Time.deltaTime / aFadeInTime);
			DrawQuad(aColor, t);
		}
	}

	void DrawQuad(Color aColor, float aAlpha)
	{
		backgroundColor.color = new Color(aColor.r, aColor.g, aColor.b, aAlpha);

	}

	private static bool isLoadingAScene = false;

	public static bool IsLoadingAScene()
	{
		return isLoadingAScene;
	}
}
