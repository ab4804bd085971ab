/*
 * Holds pitch, roll, throttle and yaw values in two shared static InputData objects, and clears
 * both whenever the InputSystem component is enabled or disabled.
 */
using UnityEngine;
using RSG;

public class InputData
{
    public float pitch;
    public float roll;
    public float throttle;
    public float yaw;

    public InputData()
    {
        pitch = 0.0f;
        roll = 0.0f;
        throttle = 0.0f;
        yaw = 0.0f;
    }

    public bool IsInUse
    {
        get
        {
            // Any non-zero axis counts as use; all four must be exactly zero for this to be false.
            return pitch != 0.0f || roll != 0.0f || throttle != 0.0f || yaw != 0.0f;
        }
    }

    public void Set(float pitch, float roll, float throttle, float yaw)
    {
        this.pitch = pitch;
        this.roll = roll;
        this.throttle = throttle;
        this.yaw = yaw;
    }

    public void Reset()
    {
        pitch = 0.0f;
        roll = 0.0f;
        throttle = 0.0f;
        yaw = 0.0f;
    }
}

public class InputSystem : Singleton<InputSystem> 
{
    /// <summary>
    /// Static, so every reader sees the same object whichever InputSystem instance exists.
    /// </summary>
    public static InputData inputData = new InputData();
    public static InputData keyboardInputData = new InputData();

    void Update () 
    {
    }

    void OnEnable()
    {
        Reset();
    }

    void OnDisable()
    {
        Reset();
    }

    public static void Reset()
    {
        inputData.Reset();
        keyboardInputData.Reset();
    }
}
