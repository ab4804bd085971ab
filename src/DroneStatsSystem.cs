/*
 * Updates the run's drone height and speeds from a Transform each frame. Apply runs the downward
 * height raycast and then the speed estimate, which measures movement against the position saved
 * on the previous call.
 */
using UnityEngine;

public class DroneStatsSystem
{
    private const float MAX_SPEED = 32;

    /// <summary>
    /// Static and shared by all calls, so speeds are measured against whichever transform was
    /// passed last.
    /// </summary>
    private static Vector3 lastPosition;

    public static void Apply(Play play, Transform transform)
    {
        SetHeight(play, transform);
        SetSpeeds(play, transform);       
    }

    public static void SetHeight(Play play, Transform transform)
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, Mathf.Infinity, 4096, QueryTriggerInteraction.Collide))
        {
            // The ray distance is divided by 10 before storing, so a hit 25 units below gives a
            // height of 2.5.
            play.droneStatsData.height = hit.distance / 10.0f;
        }
    }
    public static void SetSpeeds(Play play, Transform transform)
    {
        var verticalSpeed = Mathf.Abs((transform.position.y - lastPosition.y) / Time.deltaTime);
        // Y is zeroed on both points so only ground-plane movement counts; moving 0.5 units in a
        // 0.02 s frame gives 25.
        var horizontalSpeed = Mathf.Abs(Vector3.Distance(new Vector3(transform.position.x, 0.0f, transform.position.z), new Vector3(lastPosition.x, 0.0f, lastPosition.z)) / Time.deltaTime);
        play.droneStatsData.SetVerticalSpeed(verticalSpeed, MAX_SPEED);
        play.droneStatsData.SetHorizontalSpeed(horizontalSpeed, MAX_SPEED);
        lastPosition = transform.position;
    }
}
