/*
 * Switches the lighting for night events. Start finds three pregame lights by scene path and turns
 * them on, takes the first two Light components under the player car as headlights, and unlocks
 * the night achievement. ScreenManager then calls ToggleLights and TogglePlayerHeadlights as the
 * game state changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheDarkKnightManager : MonoBehaviour
{
	#region Member Functions

	// Use this for initialization
	void Start ()
	{
		PreGameDirectionalLight = GameObject.Find("PreGameScreens/DirectionalLightNight").GetComponent<Light>();
		PreGameDirectionalLight2 = GameObject.Find("PreGameScreens/Camera/DirectionalLightNight2").GetComponent<Light>();
		PreGameSpotLight = GameObject.Find("PreGameScreens/Camera/SpotLightNight").GetComponent<Light>();

		ToggleLights(true);

		PlayerHeadlights = new List<Light>();
		// The player car must already exist and have at least two Light components beneath it; the
		// first two found are used.
		PlayerHeadlights.Add(GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponentsInChildren<Light>()[0]);
		PlayerHeadlights.Add(GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponentsInChildren<Light>()[1]);

		Platform.Get().UnlockAchievement(GameAchievementNames.MidnightDrifter);
	}

	public void ToggleLights(bool on)
	{
		PreGameDirectionalLight.enabled = on;
		PreGameDirectionalLight2.enabled = on;
		PreGameSpotLight.enabled = on;
	}

	public void TogglePlayerHeadlights(bool on)
	{
		foreach(Light l in PlayerHeadlights)
		{
			// The argument is not read here, so ScreenManager's false calls leave the headlights
			// on.
			l.enabled = true;//always enable the car headlights in night mode
		}
	}

	#endregion

	#region Member Variables

	private Light PreGameDirectionalLight;
	private Light PreGameDirectionalLight2;
	private Light PreGameSpotLight;
	private List<Light> PlayerHeadlights;
	private const float AmbientLightIntensity = 0.03f;

	#endregion
}
