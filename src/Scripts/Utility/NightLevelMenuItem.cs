/*
 * Night-event menu entry: after the base setup, it shows the unlocked or locked object under its
 * parent according to EventChallengeProgress for WorldNumber, announces a fresh unlock once, and
 * otherwise shows how many event challenges remain.
 */
using UnityEngine;

public class NightLevelMenuItem : LevelMenuItem
{
    [HideInInspector]
    public GameObject UnlockedGameObject;
    [HideInInspector]
    public GameObject LockedGameObject;
    [HideInInspector]
    public TextMesh ProgressDisplay;
    [HideInInspector]
    public TextMesh LabelDisplay;
    [HideInInspector]
    public int WorldNumber;

    /// <summary>
    /// WorldNumber must already be set by the subclass. The Find paths are relative to the parent,
    /// and Transform.Find returns null for a missing child, so a missing one throws here.
    /// </summary>
    public override void Start()
	{
		base.Start();
        UnlockedGameObject = transform.parent.Find("Unlocked").gameObject;
        LockedGameObject = transform.parent.Find("Locked").gameObject;
        ProgressDisplay = transform.parent.Find("Locked/ProgressDisplay").GetComponent<TextMesh>();
        LabelDisplay = transform.parent.Find("Locked/Label").GetComponent<TextMesh>();
        if (EventChallengeProgress.IsNightEventUnlocked(WorldNumber))
        {
            UnlockedGameObject.SetActive(true);
            LockedGameObject.SetActive(false);
            challengeDisplay.gameObject.SetActive(true);
            if (EventChallengeProgress.DidJustUnlockNightEvent(WorldNumber))
            {
                EventNotification.AddMessage("world " + (WorldNumber + 1) + " midnight event unlocked!");
                // The flag is cleared after the message is queued, so the notice is not repeated
                // on the next Start.
                EventChallengeProgress.ClearJustUnlockedNightEvent(WorldNumber);
            }
        }
        else
        {
            UnlockedGameObject.SetActive(false);
            LockedGameObject.SetActive(true);
            challengeDisplay.gameObject.SetActive(false);
            int progress = EventChallengeProgress.GetEventChallengeProgress(WorldNumber);
            // Concatenating with string.Empty turns the count into text; 3 becomes "3".
            ProgressDisplay.text = string.Empty + progress;
            // Only exactly 1 gets the singular "challenge"; 0 or 2 and above get "challenges".
            if (progress == 1)
            {
                LabelDisplay.text = "event" + System.Environment.NewLine + "challenge" + System.Environment.NewLine + "left";
            }
            else
            {
                LabelDisplay.text = "event" + System.Environment.NewLine + "challenges" + System.Environment.NewLine + "left";
            }
        }
	}
}
