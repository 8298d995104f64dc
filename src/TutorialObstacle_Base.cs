using UnityEngine;
using System.Collections;

/// <summary>
/// Tutorial gate. Once at least one challenge for this leaderboard is complete, the animation plays
/// once and the played flag is saved.
/// </summary>
public abstract class TutorialObstacle : MonoBehaviour
{
	private TextMesh NumberCompletedText;

	private const int MIN_CHALLENGES_TO_CONTINUE = 1;
	[HideInInspector] public int numChallengesComplete;
	[HideInInspector] public int numChallenges;
	protected bool hasAnimationPlayed;

	private GameObject Collider;
	private Animator animator;

	[HideInInspector] public Leaderboard leaderboard;
	[HideInInspector] public string saveConstant;
	[HideInInspector] public string EventID;
	[HideInInspector] public bool hasEventPlayed;
	public bool isAlternateAnimation;
	
	// Use this for initialization
	public virtual void Start() {
		// Store component reference for speed
		animator = transform.GetComponentInChildren<Animator>();


		// Store challenge information for the current event. Passed as out parameters
		EventChallengeManager.Instance().GetEventChallengeInfo(leaderboard, out numChallenges, out numChallengesComplete);

		// Use saved condition here
		hasAnimationPlayed = (SaveGame.GetInt(saveConstant, 0) == 1) ? true : false;

		NumberCompletedText = transform.Find("NumberCompleted").GetComponent<TextMesh>();
		// Shows the required count, not how many are completed.
		NumberCompletedText.text = "" + MIN_CHALLENGES_TO_CONTINUE;

		if (numChallengesComplete >= MIN_CHALLENGES_TO_CONTINUE && !hasAnimationPlayed) {
			StartCoroutine(PlayAnimation(true));

			// Save progress in save game and remember that we have played the above event animation
			SaveGame.SetInt(saveConstant, 1);
			// The flag is written right away, before the 3 s delay in PlayAnimation has elapsed.
			SaveGame.Save();
		}else if(hasAnimationPlayed) {
			int hash;
			if (isAlternateAnimation) {
				hash = Animator.StringToHash("TutorialObstacleAlternate");
			}else  {
				hash = Animator.StringToHash("TutorialObstacle");
			}

			// Already played: jumps to normalized time 1 on layer 0 to show the end pose.
			// UnlockThingsHere is not called on this path.
			animator.Play(hash, 0, 1);
		}
	}

	public IEnumerator PlayAnimation(bool playSoundEffect) {

		// The "Go" trigger fires 3 s after Start.
		yield return new WaitForSeconds(3f);

		animator.SetTrigger("Go");

		if (playSoundEffect) {
			AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.MISSION_COMPLETE);
		}

		UnlockThingsHere();
	}

	/// <summary>
	/// Hook for subclasses. Runs after the "Go" trigger whenever PlayAnimation finishes.
	/// </summary>
	protected virtual void UnlockThingsHere() {}
}
