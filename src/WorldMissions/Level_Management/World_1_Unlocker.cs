/*
 * Sets world 1's unlock key and name, then runs the shared unlocker Start.
 */
using UnityEngine;

public class World_1_Unlocker : WorldUnlocker {
    public override void Start() {
        this.UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_1_IS_UNLOCKED;
        this.WORLD_STRING = "World1";
        base.Start();
    }
}
