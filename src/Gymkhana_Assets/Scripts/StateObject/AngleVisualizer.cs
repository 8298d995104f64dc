/*
 * Scales a marker object in proportion to a current angle, so that it matches the target marker's
 * size when the angle reaches the target.
 */
using UnityEngine;

public class AngleVisualizer
{
    private GameObject TargetObject;
    private GameObject CurrentScoreObject;
    private float targetAngle;

    public AngleVisualizer(GameObject TargetObject, GameObject CurrentScoreObject, float targetAngle)
    {
        this.TargetObject = TargetObject;
        this.CurrentScoreObject = CurrentScoreObject;
        this.targetAngle = targetAngle;
    }

    public void Update(float currentAngle)
    {
        // Example: target x-scale 2 and targetAngle 360; at 180 degrees the scale is 1, at 360 it
        // is 2. Y is kept, and x and z share the value.
        float scale = currentAngle * TargetObject.transform.localScale.x / targetAngle;
        CurrentScoreObject.transform.localScale = new Vector3(scale, CurrentScoreObject.transform.localScale.y, scale);
    }
}
