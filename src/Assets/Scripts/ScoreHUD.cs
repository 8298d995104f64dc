using UnityEngine;
using UnityEngine.UI;

// The in-game score display that LevelManager creates: the banked score, the combo being built with its
// multiplier, and the laps or time left. Its Texts are found in the scene's InGameOverlay.
public class ScoreHUD
{
    public Text pointsToAddText;
    public Text lapsAndTimeLabelText;

    private Text scoreText;
    private Text multiplierText;
    private Text lapsAndTimeText;
    private int pointsToAdd;

    public ScoreHUD()
    {
        Transform hud = GameObject.Find("InGameOverlay").transform.Find("Canvas/SafeRegionScale");
        scoreText = hud.Find("Score").GetComponent<Text>();
        pointsToAddText = hud.Find("PointsToAdd").GetComponent<Text>();
        multiplierText = hud.Find("Multiplier").GetComponent<Text>();
        lapsAndTimeLabelText = hud.Find("LapsAndTime/Label").GetComponent<Text>();
        lapsAndTimeText = hud.Find("LapsAndTime/Value").GetComponent<Text>();
        pointsToAddText.text = string.Empty;
    }

    public void Update()
    {
        PointsManager pointsManager = GameEntryPoint.levelManager.pointsManager;
        scoreText.text = ((int)pointsManager.totalPoints).ToString();
        multiplierText.text = "x" + pointsManager.GetMultiplier();
    }

    public void AddPoints(int points)
    {
        pointsToAdd += points;
        pointsToAddText.text = "+" + pointsToAdd;
    }

    // The combo was banked (or lost): its text slides out and the next combo starts from nothing.
    public void PointsExpired()
    {
        pointsToAdd = 0;
        pointsToAddText.GetComponent<ShakeText>().MoveOut();
    }

    public void UpdateLapsTimeText(string text)
    {
        lapsAndTimeText.text = text;
    }
}
