/*
 * Holds a circle's position, texture and a radius that grows with multiplier progress. Update sets
 * the radius to maxRadius times currentValue over the current level's target, capping it at
 * maxRadius with a warning; for example, 125 of 250 gives half of maxRadius. Reset returns the
 * radius to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointsDynamicCircle
{
    public float x;
    public float y;
    public float maxRadius;
    public float currentRadius;

    public Texture texture;

    public PointsDynamicCircle(float x, float y, float maxRadius, Texture texture)
    {
        this.x = x;
        this.y = y;
        this.maxRadius = maxRadius;
        this.currentRadius = 0.0f;
        this.texture = texture;
    }

    public void Update(int currentValue, List<int> multiplierValues, int currentMultiplier)
    {
        float interpolation = (float)currentValue / (float)multiplierValues[currentMultiplier];
        currentRadius = interpolation * maxRadius;

        if (currentRadius > maxRadius)
        {
            currentRadius = maxRadius;
            Debug.Log("Warning: current radius exceeds maxradius");
        }
    }

    public void Reset()
    {
        currentRadius = 0.0f;
    }

}
