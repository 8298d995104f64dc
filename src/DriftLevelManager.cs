/*
 * Runs drift levels. The constructor sets up drift scoring and a lap count of one when the
 * mountain flag is set, or three otherwise; each frame then shows the lap counter on the score HUD
 * as "current|total", for example "1|3".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DriftLevelManager : LevelManager
{
    public DriftLevelManager(bool isMtnDriftTrack)
    {
		pointsManager = new DriftPointsManager();
		screenManager = new ScreenManager();

		if (isMtnDriftTrack)
		{
			currentLap = 1;
			totalLaps = 1;
		}
		else
		{
			currentLap = 1;
			totalLaps = 3;
		}
	}

    public override void Update()
    {
        base.Update();
        GameEntryPoint.levelManager.scoreHUD.lapsAndTimeLabelText.text = "lap";
		GameEntryPoint.levelManager.scoreHUD.UpdateLapsTimeText (currentLap + "|" + totalLaps);
    }
}
