/*
 * Pairs a waypoint's transform with a flag recording whether the player has passed it on the
 * current lap.
 */
using UnityEngine;

public class Waypoint
{
    public Transform currentTransform;
    public bool isPassed;

    public Waypoint(Transform currentTransform, bool isPassed)
    {
        this.currentTransform = currentTransform;
        this.isPassed = isPassed;
    }
}
