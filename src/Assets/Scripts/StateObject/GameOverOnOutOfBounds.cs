/*
 * Calls the level manager's GameOver with false whenever any collider enters this trigger.
 */
using UnityEngine;

public class GameOverOnOutOfBounds : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        GameEntryPoint.levelManager.GameOver(false);
    }
}
