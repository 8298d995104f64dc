/*
 * Sets world 3's unlock and animation-played keys and name, then calls base Start, which reads
 * those keys.
 */
using UnityEngine;

public class World_3_Unlocker : WorldUnlocker {
    public override void Start() {
        this.UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_3_IS_UNLOCKED;
        this.HAS_ANIMATION_PLAYED_CONSTANT = PlayerPrefsConstants.WORLD_3_HAS_UNLOCKED_ANIMATION_PLAYED;
        this.WORLD_STRING = "World3";
        base.Start();
    }
}
