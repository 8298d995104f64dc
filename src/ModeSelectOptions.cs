/*
 * Builds the list of event modes the player has unlocked, with display names and mode constants
 * held in two parallel lists, and tells the level selector whenever the choice changes. The
 * position in the list is stored in UIStateCache, so the screen reopens on the same mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectOptions : Option
{
	public int selectedMode;

	private List<int> unlockedModes;

	public LeaderboardSelectOptions levelSelectOption;

	public const int Tutorial = 0;

	public const int Drift_Track = 1;

	public const int Driftkhana = 2;

	public const int Mtn_Drift = 3;

	public const int Night_Drift = 4;

	/// <summary>
	/// Static, so the night event unlock check in Start runs once instead of each time the screen
	/// starts.
	/// </summary>
	private static bool checkedNightEventUnlock;

	public override void Start()
	{
		this.stringList = new List<string>();
		this.unlockedModes = new List<int>();
		if (UIStateCache.EventScreenModeIndex != 0)
		{
			this.index = UIStateCache.EventScreenModeIndex;
		}
		if (!ModeSelectOptions.checkedNightEventUnlock)
		{
			EventChallengeProgress.CheckAllNightEventUnlocks();
			ModeSelectOptions.checkedNightEventUnlock = true;
		}
		this.InitModes();
		// A list index maps to a mode through unlockedModes: with Driftkhana locked and Mtn Drift
		// unlocked, the lists are Tutorial, Drift Track, Mtn Drift, and index 2 gives Mtn_Drift,
		// which is 3.
		this.selectedMode = this.unlockedModes[this.index];
		this.optionListLength = this.stringList.Count - 1;
		base.Start();
	}

	/// <summary>
	/// Tutorial and Drift Track are always listed; each other mode appears only when one of its
	/// save flags equals 1.
	/// </summary>
	private void InitModes()
	{
		this.stringList.Add("Tutorial");
		this.unlockedModes.Add(Tutorial);
		this.stringList.Add("Drift Track");
		this.unlockedModes.Add(Drift_Track);
		if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
		{
			this.stringList.Add("Driftkhana");
			this.unlockedModes.Add(Driftkhana);
		}
		if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
		{
			this.stringList.Add("Mtn Drift");
			this.unlockedModes.Add(Mtn_Drift);
		}
		if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, 0) == 1)
		{
			this.stringList.Add("Midnight Drift");
			this.unlockedModes.Add(Night_Drift);
		}
	}

	public override void Previous()
	{
		if (this.stringList.Count > 1 && this.index > 0)
		{
			this.index--;
			this.selectedMode = this.unlockedModes[this.index];
			this.UpdateOptionTextAndArrows();
			this.levelSelectOption.ModeChanged();
		}
		// The index is cached even when the press did not move the selection.
		UIStateCache.EventScreenModeIndex = this.index;
		StartCoroutine(this.WaitToSetSelectedGameObject());
	}

	public override void Next()
	{
		if (this.stringList.Count > 1 && this.index < this.optionListLength)
		{
			this.index++;
			this.selectedMode = this.unlockedModes[this.index];
			this.UpdateOptionTextAndArrows();
			this.levelSelectOption.ModeChanged();
		}
		UIStateCache.EventScreenModeIndex = this.index;
		StartCoroutine(this.WaitToSetSelectedGameObject());
	}

	public override void Save()
	{
	}
}
