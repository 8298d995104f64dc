using UnityEngine;

/// <summary>
/// This is the daddy class for our World 1..6 world unlockers.
/// if they are not unlocked, they contain a fancy animation to play, which unlocks the world.
///
/// (In its current implementation I manually chose a location in the world to put each of these for every world)
/// This is a daddy class. Call base.Start() in the child classes.
/// </summary>
public abstract class WorldUnlocker : MonoBehaviour {
	public static int LOCKED = 0;
    public static int UNLOCKED = 1;

    public static int NOT_PLAYED = 0;
    public static int HAS_PLAYED = 1;

    // Which world
    [HideInInspector]
	public string UNLOCK_WORLD_CONSTANT;
	[HideInInspector]
// Whether this animation has played or not
	public string HAS_ANIMATION_PLAYED_CONSTANT;

	[HideInInspector]
    public string WORLD_STRING;

    private Animator animator;

	private GameObject Collider;

	/// <summary>
	/// Subclasses must assign the keys before calling base.Start(), because this check reads them.
	/// </summary>
	public virtual void Start() {
		this.animator = transform.GetComponentInChildren<Animator>();

		// If not unlocked
		if (SaveGame.GetInt (UNLOCK_WORLD_CONSTANT, LOCKED) == LOCKED &&
            SaveGame.GetInt (HAS_ANIMATION_PLAYED_CONSTANT, NOT_PLAYED) == NOT_PLAYED) {
            print ("world " + UNLOCK_WORLD_CONSTANT + " is LOCKED");
		} else { // if its already unlocked, skip the animation to the end of it.
			print ("world " + UNLOCK_WORLD_CONSTANT + " is UNLOCKED");
			SkipToEndOfAnimation ();
        }
		
	}

	/// <summary>
	/// Plays the animation and turns off the collision.
	/// </summary>
	public void PlayAnimation() {
		// Needs a child named "Collider"; the collider is switched off on both the play and the
		// skip paths.
		this.animator.SetTrigger ("Go");
		this.Collider = transform.Find ("Collider").gameObject;
		this.Collider.SetActive (false);
    }

    /// <summary>
    /// Skips to end of animation.
    /// </summary>
    private void SkipToEndOfAnimation() {
		// Plays "BridgeDown" on layer 0 at normalized time 1, its final frame, so the finished
		// state shows without animating.
		int animationState = Animator.StringToHash ("BridgeDown");
        this.animator.Play(animationState, 0, 1f);
		this.Collider = transform.Find ("Collider").gameObject;
		this.Collider.SetActive (false);
	}
}
