/*
 * Sets world 5's unlock and animation-played keys and name, then calls base Start, which reads
 * those keys.
 */
using UnityEngine;

public class World_5_Unlocker : WorldUnlocker {
    public override void Start() {
        this.UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_IS_UNLOCKED;
        this.HAS_ANIMATION_PLAYED_CONSTANT = PlayerPrefsConstants.WORLD_5_HAS_UNLOCKED_ANIMATION_PLAYED;
        this.WORLD_STRING = "World5";
        base.Start();
    }
}
