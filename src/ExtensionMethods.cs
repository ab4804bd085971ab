/*
 * Numeric helpers: linear remapping between ranges and a clamp.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static float Map(this float value, float from1, float to1, float from2, float to2)
    {
        // Example: 5 mapped from 0..10 onto 100..200 gives 150. Values outside the source range
        // are extrapolated, and from1 equal to to1 divides by zero.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    public static float MapFromRangeToDroneData(this float value, float[] range)
    {
        // Maps a stat on a 0 to 20 scale onto range[0]..range[1], so 0 gives range[0] and 20 gives
        // range[1]; range needs at least two elements.
        return value / 20f * (range[1] - range[0]) + range[0];
    }

    public static float MapFromRangeToDroneData(this int value, float[] range)
    {
        // Dividing by 20f keeps int stats from integer division, so 10 gives 0.5 rather than 0.
        return value / 20f * (range[1] - range[0]) + range[0];
    }

    public static float Clamp(this float value, float min, float max)
    {
        if(value < min)
        {
            return min;
        }
        if(value > max)
        {
            return max;
        }
        return value;
    }
}
