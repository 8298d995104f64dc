using UnityEngine;

public class DriftkhanaUnlocker : MonoBehaviour {

    private Animator animator;

    private const int LOCKED = 0;
    private const int UNLOCKED = 1;

    private GameObject Collider;

    // Use this for initialization
    void Start () {
        this.animator = transform.GetComponentInChildren<Animator>();

        // If not unlocked
        if (SaveGame.GetInt (PlayerPrefsConstants.PLAYER_PREFS_COMPLETED_DRIFTKHANA_TUTORIAL, LOCKED) == LOCKED) {
            // Do nothing... animation does not play, and platform is solid.
        } else {
            // Any saved value other than LOCKED counts as unlocked. A child named "Collider" must
            // exist here.
            this.PlayAnimation ();
            this.Collider = transform.Find ("Collider").gameObject;
            this.Collider.SetActive (false);
        }
    }

    /// <summary>
    /// Only fires the trigger; the collider stays active on this path.
    /// </summary>
    public void PlayAnimation() {
        this.animator.SetTrigger ("Go");
    }
}
