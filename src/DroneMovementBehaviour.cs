/*
 * Drives the drone's Rigidbody in flight. Init scales the base constants by the drone's stats, and
 * Enable and Disable start and stop the component. The input methods, called each physics step,
 * add forces, ease the tilt and yaw, and limit speed. Tilt values written by MoveForward and
 * MoveSidewards only reach the body when Rotate calls MoveRotation. With the order used by the
 * drone states, forward tilt set in one step is therefore applied in the next.
 */
using UnityEngine;

#pragma warning disable 0649
public class DroneMovementBehaviour : MonoBehaviour
{
    // CONSTANTS
    public const float BASE_FORWARD_ACCELERATON = 600f;
    public const float BASE_SIDEWARD_ACCELERATION = 450f;
    public const float BASE_UPWARD_ACCELERATION = 600f;
    public const float BASE_DOWNWARD_ACCELERATION = 600f;
    public const float BASE_ROTATION_ACCELERATION = 2f;

    public const float BASE_FORWARD_SPEED = 30f;
    public const float BASE_SLOWDOWN_TIME = 3f;

    const float BASE_UP_FORCE = 98f;
    const float BASE_MOVEMENT_UP_FORCE_RATIO = 1.25f;

    const float BASE_TILT_AMOUNT = 10f;

    public float forwardAcceleration;
    public float sidewardAcceleration;
    public float upwardAcceleration;
    public float downwardAcceleration;
    public float rotationAcceleration;

    public float forwardSpeed;

    public float slowDownTime;

    Rigidbody rb;

    Vector3 velocityToSmoothDampToZero;

    float upForce;

    float wantedYRotation;
    float rotationYVelocity;
    float currentYRotation;

    float tiltAmountSideways;
    float tiltVelocitySideways;

    float tiltAmountForward;
    float tiltVelocityForward;
    float tiltMovementSpeed = 0.2f;
    float tiltNoMovementSpeed = 0.1f;

    Vector3 initialPosition;

    /// <summary>
    /// Velocity is in units per second; multiplying by 3.6 converts metres per second to km/h, e.g.
    /// 10 gives 36.
    /// </summary>
    public float SpeedMagnitude => rb.velocity.magnitude * 3.6f; // To km/h
    public float UpForce => upForce;

    public void Init(DroneController droneController)
    {
        rb = droneController.rb;

        // Each stat goes through MapFromRangeToDroneData, where value / 20 picks a point in the
        // config range. Example: acceleration 10 with range [0.5, 1.5] gives 0.5 * 1.0 + 0.5 =
        // 1.0, so forwardAcceleration stays 600.
        forwardAcceleration = BASE_FORWARD_ACCELERATON * droneController.droneData.acceleration.MapFromRangeToDroneData(Config.droneHorizontalAccelerationRange);
        sidewardAcceleration = BASE_SIDEWARD_ACCELERATION * droneController.droneData.acceleration.MapFromRangeToDroneData(Config.droneHorizontalAccelerationRange);
        upwardAcceleration = BASE_UPWARD_ACCELERATION * droneController.droneData.acceleration.MapFromRangeToDroneData(Config.droneVerticalAccelerationRange);
        downwardAcceleration = BASE_DOWNWARD_ACCELERATION * droneController.droneData.acceleration.MapFromRangeToDroneData(Config.droneVerticalAccelerationRange);
        rotationAcceleration = BASE_ROTATION_ACCELERATION * droneController.droneData.handling.MapFromRangeToDroneData(Config.droneHandlingRange);

        forwardSpeed = BASE_FORWARD_SPEED * droneController.droneData.speed.MapFromRangeToDroneData(Config.droneSpeedRange);

        // Dividing rather than multiplying gives better handling a shorter slowdown time; a factor
        // of 1.5 gives 2 s instead of 3.
        slowDownTime = BASE_SLOWDOWN_TIME / droneController.droneData.handling.MapFromRangeToDroneData(Config.droneHandlingRange);
    }

    public void Enable()
    {
        // Starts the yaw target and the current yaw at the present heading, so Rotate does not
        // swing the drone back toward 0 on its first step.
        wantedYRotation = transform.rotation.eulerAngles.y;
        currentYRotation = wantedYRotation;

        enabled = true;

        initialPosition = transform.position;
    }

    public void Disable()
    {
        wantedYRotation = 0;
        // Zeroing both velocities stops the drone from drifting once input is no longer applied.
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;

        enabled = false;
    }

    public void MoveForward(float forwardInput)
    {
        // Drone flying forward/backwards input handling and drone tilting behaviour
        rb.AddRelativeForce(Vector3.forward * forwardAcceleration * forwardInput);
        // Tilt eases toward 10 degrees times the input over about 0.2 s, so full input targets 10
        // and full reverse targets -10.
        tiltAmountForward = Mathf.SmoothDamp(tiltAmountForward, BASE_TILT_AMOUNT * forwardInput, ref tiltVelocityForward, tiltMovementSpeed);
    }

    public void MoveUpwards(float upwardInput, float forwardInput)
    {
        // Drone flying upwards/downwards input handling
        upForce = BASE_UP_FORCE;
        // While pitch input is held, vertical velocity is pulled toward zero and the hover force
        // rises from 98 to 122.5. With a 0.02 s step, the Lerp factor is 0.1, taking 10% off
        // vertical speed each step.
        if (forwardInput != 0)
        {
            rb.velocity = new Vector3(rb.velocity.x, Mathf.Lerp(rb.velocity.y, 0, Time.deltaTime * 5f), rb.velocity.z);
            upForce *= BASE_MOVEMENT_UP_FORCE_RATIO;
        }

        // Positive input uses upwardAcceleration and negative input uses downwardAcceleration, so
        // only one of these lines adds a nonzero amount. Example: input -0.5 with 600 gives 98 -
        // 300 = -202, a net downward push. The force acts along the drone's local up, so tilt
        // changes its direction.
        upForce += upwardInput > 0 ? upwardInput * upwardAcceleration : 0;
        upForce += upwardInput < 0 ? upwardInput * downwardAcceleration : 0;
        rb.AddRelativeForce(Vector3.up * upForce);
    }

    public void MoveSidewards(float sidewardInput)
    {
        // Drone flying sidewards input handling and drone tilting behaviour
        if (sidewardInput != 0)
        {
            rb.AddRelativeForce(Vector3.right * sidewardInput * sidewardAcceleration);
            // The sideways tilt target is twice the forward amount with the opposite sign: input 1
            // targets -20 degrees. Without input it eases back to 0 faster, over about 0.1 s.
            tiltAmountSideways = Mathf.SmoothDamp(tiltAmountSideways, -BASE_TILT_AMOUNT * 2 * sidewardInput, ref tiltVelocitySideways, tiltMovementSpeed);
        }
        else
        {
            tiltAmountSideways = Mathf.SmoothDamp(tiltAmountSideways, 0, ref tiltVelocitySideways, tiltNoMovementSpeed);
        }
    }

    public void AlterWantedYRotation(int angle)
    {
        // Shifts the yaw target by whole degrees; Rotate then eases toward it.
        wantedYRotation += angle;
    }

    public void Rotate(float rotationInput)
    {
        // Drone rotation to left/right
        if (rotationInput != 0)
        {
            // rotationAcceleration is degrees added per call: at the base value of 2 and full
            // input, 2 degrees per physics step.
            wantedYRotation += rotationAcceleration * rotationInput;
        }
        currentYRotation = Mathf.SmoothDamp(currentYRotation, wantedYRotation, ref rotationYVelocity, 0.25f);
        // Combines forward tilt on x, smoothed yaw on y and sideways tilt on z, all from fields
        // that the other methods set.
        rb.MoveRotation(Quaternion.Euler(new Vector3(tiltAmountForward, currentYRotation, tiltAmountSideways)));
    }

    public void Slowdown(float forwardInput, float sidewardInput)
    {
        // Drone slow down
        rb.velocity = Vector3.ClampMagnitude(rb.velocity, forwardSpeed);
        if (forwardInput == 0 && sidewardInput == 0)  // Just flying up/down, slow down forwards/sidewards speed
        {
            rb.velocity = Vector3.SmoothDamp(rb.velocity, Vector3.zero, ref velocityToSmoothDampToZero, slowDownTime);
        }
    }
}
