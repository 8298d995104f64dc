/*
 * An Option selector for the ghost choice; its list and saved index are rebuilt each time the
 * object is enabled, and each step updates the pregame screen and saves at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostFilterOptions : Option 
{
	public void OnEnable()
    {
        stringList = new List<string>();
        stringList.Add("No Ghost");
        stringList.Add("Personal Record Ghost");
        stringList.Add("World Record Ghost");
        optionListLength = stringList.Count - 1;

        // Falls back to 0 when nothing is stored; the stored value is used as it is.
        index = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, 0);
        if (Debug.isDebugBuild)
        {
            Debug.Log("Ghost filter save key: " + index);
        }

        StartInit();
    }


	/// <summary>
	/// Left empty so that setup happens in OnEnable through StartInit instead of base.Start.
	/// </summary>
	public override void Start()
    { 
		//nothing
    }
    
	public override void Previous()
    {
		if (index > 0)
        {	
			index--;
			UpdateOptionTextAndArrows ();

            var screenMan = GameEntryPoint.levelManager.screenManager;
            screenMan.pregameScreen.PrevGhostFilter();
            // Saved on every step, so the next OnEnable restores this choice.
            Save();
		}
		StartCoroutine(WaitToSetSelectedGameObject());
	}

	public override void Next()
    {
		if (index < optionListLength)
        {	
			index++;
			UpdateOptionTextAndArrows ();

            var screenMan = GameEntryPoint.levelManager.screenManager;
            screenMan.pregameScreen.NextGhostFilter();
            Save();

		}
		StartCoroutine(WaitToSetSelectedGameObject());
	}

	public override void Save()
	{
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, index);
	}
}
