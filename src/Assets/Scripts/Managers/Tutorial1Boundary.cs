/*
 * Trigger boundary that, through WorldBoundary, saves WORLD_TUTORIAL_1 as the current world when
 * the car enters.
 */
using UnityEngine;

public class Tutorial1Boundary : WorldBoundary
{
    #region Member Functions

    public Tutorial1Boundary()
        : base()
    {
    }

    // Use this for initialization
    private void Start()
    {
        currentIndex = PlayerSpawnSingleton.WORLD_TUTORIAL_1;
    }

    #endregion
}
