/*
 * Display values for the current drone's height and speeds; raw speeds are rescaled onto a display
 * range from 0 to MAX_SPEED through the Map extension.
 */
using System;
using UnityEngine;

[Serializable]
public class DroneStatsData
{
    #region Properties

    private const float MAX_SPEED = 16; //The max speed to display
    private const float MAX_TURBO_SPEED = 20; //The max turbo speed to display

    public float height;
    public float verticalSpeed;
    public float horizontalSpeed;

    #endregion

    #region Constructors

    public void Reset()
    {
        height = 0;
        horizontalSpeed = 0;
        verticalSpeed = 0;
    }

    public void SetVerticalSpeed(float speed, float maxSpeed)
    {
        // Both setters use MAX_SPEED, so the vertical and horizontal displays share the same
        // scale.
        this.verticalSpeed = speed.Map(0, maxSpeed, 0, MAX_SPEED);
    }

    public void SetHorizontalSpeed(float speed, float maxSpeed)
    {
        this.horizontalSpeed = speed.Map(0, maxSpeed, 0, MAX_SPEED);
    }

    #endregion
}
