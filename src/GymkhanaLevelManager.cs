/*
 * Runs timed gymkhana and tutorial levels. The constructor sets the time limit to 120 seconds, or
 * 60 for tutorials. Every frame the HUD shows the remaining time, but elapsed time grows only
 * while the state is RUNNING. Once elapsed time reaches the limit, GameOver(true) is called.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GymkhanaLevelManager : LevelManager
{
    //Gymkhana time
    public ObscuredFloat        maxLevelDuration;
    public ObscuredFloat        currentLevelDuration;

    private ObscuredFloat       MAX_LEVEL_TIME_GYMKHANA = 120.0f;
    private ObscuredFloat       MAX_LEVEL_TIME_TUTORIAL = 60.0f;

    public GymkhanaLevelManager(bool isTutorialEvent, bool ignoreDriftPoints)
    {
		pointsManager = new GymkhanaPointsManager();
		screenManager = new ScreenManager();

		currentLevelDuration = 0.0f;

		if (isTutorialEvent)
		{
			maxLevelDuration = MAX_LEVEL_TIME_TUTORIAL;
		}
		else
		{
			maxLevelDuration = MAX_LEVEL_TIME_GYMKHANA;
		}

		if (ignoreDriftPoints)
		{
			// The field is assigned only when the argument is true, so passing false leaves the
			// inherited value as it was.
			this.ignoreDriftPoints = ignoreDriftPoints;
		}
	}

    public override void Update()
    {
        base.Update();

        UpdateTime();

        if(GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
        {
            currentLevelDuration += Time.deltaTime;

            // Uses >= rather than ==, because frame deltas step past the exact limit.
            if(currentLevelDuration >= maxLevelDuration)
            {
				if (GameStates.currentState != GameStates.CURRENT_STATE.GAME_OVER)
				{
					Debug.Log ("game over");
					GameOver (true);
				}
            }
        }
    }

    private void UpdateTime()
    {
        // Example: a limit of 120 s with 45.3 s elapsed leaves 74.7 s, which shows as "1:14".
        // Minutes and Seconds are whole parts, so the fraction is dropped.
        TimeSpan t = TimeSpan.FromSeconds(maxLevelDuration - currentLevelDuration);

        string time = string.Format("{0:0}:{1:00}", t.Minutes, t.Seconds);
        time = time.PadLeft(time.Length);

        GameEntryPoint.levelManager.scoreHUD.UpdateLapsTimeText(time);
		GameEntryPoint.levelManager.scoreHUD.lapsAndTimeLabelText.text = "time";
    }
}
