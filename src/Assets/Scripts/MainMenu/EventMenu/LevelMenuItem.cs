/*
 * Base for event-menu entries: it shows completed and total challenges for the subclass's
 * leaderboard and records the respawn point beside the entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public abstract class LevelMenuItem : MonoBehaviour
{
    [HideInInspector]
    public Leaderboard leaderboard;
	[HideInInspector]
	public TextMesh challengeDisplay;

	public virtual void Start () {
		challengeDisplay = transform.parent.Find ("Challengedisplay").GetComponent<TextMesh> ();
        // The text reads completed|total, for example 2|5; the parent needs a child named
        // Challengedisplay that has a TextMesh.
        challengeDisplay.text = EventChallengeManager.Instance().GetNumChallengesComplete(leaderboard) + "|" + EventChallengeManager.Instance().GetNumChallenges(leaderboard);
    }

	public void SavePlayerSpawn()
    {
        PlayerSpawnSingleton.instance.SetLevelSpawnLocation(transform.parent.Find("PlayerSpawnPosition").transform);
    }
}
