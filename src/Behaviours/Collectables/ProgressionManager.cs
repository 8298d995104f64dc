using UnityEngine;

// Counts what the player has collected so far (score pick-ups).
public class ProgressionManager : MonoBehaviour
{
    public static ProgressionManager instance;

    public int scorePickUpCount;

    void Awake()
    {
        instance = this;
    }
}
