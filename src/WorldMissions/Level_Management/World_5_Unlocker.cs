using UnityEngine;

public class World_5_Unlocker : WorldUnlocker {
    public override void Start() {
        this.UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_IS_UNLOCKED;
        this.WORLD_STRING = "World5";
        base.Start();
    }
}
