/*
 * Drains the run's battery each frame in proportion to speed; CanApply holds while the value is
 * non-negative.
 */
using UnityEngine;

public class BatteryConsumptionSystem
{
    public static bool CanApply(Stat battery)
    {
        return battery.value >= 0;
    }

    public static void Apply(Play play, float speed)
    {
        // Lerp clamps speed/60 to the range 0..1, so at speed 30 the drain is half the ratio per
        // second, and from 60 up it stays at the full ratio.
        play.battery.value -= Time.deltaTime * Config.rulesData.batteryConsumptionRatio * Mathf.Lerp(0, 1, speed / 60f);
    }
}
