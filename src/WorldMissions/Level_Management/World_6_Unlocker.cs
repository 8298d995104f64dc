/*
 * Sets world 6's name and uses its unlock key for both saved checks before calling base Start.
 */
using UnityEngine;

public class World_6_Unlocker : WorldUnlocker {
    public override void Start() {
        this.UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_6_IS_UNLOCKED;
        this.HAS_ANIMATION_PLAYED_CONSTANT = PlayerPrefsConstants.WORLD_6_IS_UNLOCKED;
        this.WORLD_STRING = "World6";
        base.Start();
    }
}
