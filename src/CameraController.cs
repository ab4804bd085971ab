/*
 * Each LateUpdate, the camera is placed relative to a target GameObject according to the current
 * mode. First person follows the target's yaw, third person trails behind at a fixed distance and
 * is pulled in by obstacles, and setup eases toward an offset point. Static mode has no case in
 * the switch, so DOTween can move the camera without LateUpdate overwriting it. SetTarget must be
 * called before any following starts, because LateUpdate returns early while target is null.
 */
using DG.Tweening;
using UnityEngine;

public class CameraController : Singleton<CameraController>
{
    public float collisionAvoidanceSpeed = 10f;

    public Pose thirdPersonPose = new Pose()
    {
        position = new Vector3( 0f, 1.5f, -4f ),
        rotation = new Vector3( 14.5f, 0f, 0f )
    };

    public Pose firstPersonPose = new Pose()
    {
        position = new Vector3( 0f, 1f, 0f ),
        rotation = new Vector3( 0f, 0f, 0f )
    };

    public Pose setupPose = new Pose()
    {
        position = new Vector3( -3, 2, 1 ),
        rotation = new Vector3( 30f, -50f, 0f )
    };

    public CameraMode mode;

    private Vector3 velocityCameraFollow;
    private RaycastHit tempHit;
    private GameObject target;
    private float distance;
    public float cameraFollowPositionTime = 0.2f;

    private Pose initialPose;

    public void Awake()
    {
        // The starting world pose is captured here so ToInitialPose can tween back to it later.
        initialPose = new Pose( transform.position, transform.rotation.eulerAngles );
    }

    private void LateUpdate()
    {
        if ( target == null )
            return;

        switch ( mode )
        {
            case CameraMode.FirstPerson:
                // Pitch is fixed at 14 degrees and roll at zero, and only the yaw comes from the
                // target, so the camera doesn't tilt or roll with the target.
                transform.rotation = Quaternion.Euler( new Vector3( 14f, target.transform.rotation.eulerAngles.y, 0f ) );
                transform.position = target.transform.TransformPoint( firstPersonPose.position );
                break;
            case CameraMode.ThirdPerson:
                // Pitch comes from thirdPersonPose and yaw from the target, so the camera always
                // looks along the target's heading.
                var rotation = Quaternion.Euler( thirdPersonPose.rotation.x, target.transform.rotation.eulerAngles.y, firstPersonPose.rotation.z );
                transform.rotation = rotation;

                // With the default offset (0, 1.5, -4), distance is sqrt(1.5² + 4²) ≈ 4.27. The
                // camera sits 4.27 units back along the pitched forward axis, plus 0.2 × 4.27 ≈
                // 0.85 units up.
                var position = target.transform.position - (rotation * Vector3.forward * distance + new Vector3( 0, -distance * 0.2f, 0 ));
                transform.position = position;

                // Only hits on the default layer pull the camera toward the hit point. At 60 fps the
                // lerp factor is about 10 × 0.016 ≈ 0.16 of the gap per frame.
                if ( Physics.Linecast( target.transform.position, transform.position, out tempHit ) )
                {
                    if ( tempHit.collider.gameObject.layer == (int) CollisionLayer.Default )
                        transform.position = Vector3.Lerp( transform.position, tempHit.point, Time.deltaTime * collisionAvoidanceSpeed );
                }
                break;
            case CameraMode.Setup:
                transform.rotation = Quaternion.Euler( setupPose.rotation );
                // SmoothDamp keeps its velocity in velocityCameraFollow between frames, and
                // cameraFollowPositionTime is roughly how long it takes to catch up with the
                // moving offset point.
                transform.position = Vector3.SmoothDamp( transform.position, target.transform.TransformPoint( setupPose.position ), ref velocityCameraFollow, cameraFollowPositionTime );
                break;
        }
    }

    public void SetTarget( CameraMode mode, GameObject target )
    {
        SetMode( mode );
        this.target = target;
        // distance is the length of thirdPersonPose.position and is computed only in SetTarget, so
        // later edits to the pose take effect on the next SetTarget call.
        this.distance = Vector3.Distance( thirdPersonPose.position, Vector3.zero );
    }

    public void SetTarget( GameObject target )
    {
        this.target = target;
        this.distance = Vector3.Distance( thirdPersonPose.position, Vector3.zero );
    }

    public void SetPose( Pose pose, float poseTransitionTime )
    {
        mode = CameraMode.Static;
        // Mode is switched to Static first so LateUpdate stops writing the transform while both
        // tweens run over the same duration.
        transform.DOMove( pose.position, poseTransitionTime );
        transform.DORotate( pose.rotation, poseTransitionTime );
    }

    public void ToInitialPose()
    {
        mode = CameraMode.Static;
        // The return to the starting pose always uses a fixed one-second tween.
        transform.DOMove( initialPose.position, 1 );
        transform.DORotate( initialPose.rotation, 1 );
    }

    public void SetMode( CameraMode mode )
    {
        this.mode = mode;
    }
}
