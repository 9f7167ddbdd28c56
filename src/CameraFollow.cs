/*
 * Moves the camera rig up after the balls. Update computes the target height from the highest
 * jumped ball and decides whether to follow. LateUpdate, which runs after the balls have moved,
 * eases the rig toward that height. While a boost is active, the rig instead tracks ball 0 from
 * below.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instance;

    public Transform camComponents;

    public Camera cam;

    public Transform cameraDown;

    [Range(-2f, 2f)]
    public float offset;

    private float maxHeightInActiveBalls;

    private float camBallDistance;

    private Vector3 targetPos;

    private bool isToFollowBall;

    private float lastCameraHeight;

    private bool isToBoostFollow;
    private Vector3 boostTargetPos;
    private float boostYPos;

    private float smoothingFactor = 0.2f;
    private float boostFollowOffset = 2.5f;

    private void Awake()
    {
        instance = instance ? instance : this;

        // Only the y of this target changes later, so the rig keeps its starting x and z while
        // following.
        targetPos = camComponents.position;

        lastCameraHeight = camComponents.position.y;

        boostTargetPos = Vectors.v3_zero;
    }

    private void Update()
    {
        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (!BallManager.instance.isAnyBallJumped)
        {
            return;
        }

        maxHeightInActiveBalls = BallManager.instance.MaxHeightInActiveBalls() + offset;

        // This distance scales the follow speed in LateUpdate: the further behind the camera is,
        // the faster it catches up.
        camBallDistance = maxHeightInActiveBalls - cameraDown.position.y;
            
        isToFollowBall = true;

        targetPos.y = maxHeightInActiveBalls;

        // If the camera was already above the target last frame it stays put, so it never follows
        // a ball downward.
        if (lastCameraHeight > targetPos.y)
        {
            isToFollowBall = false;
        }
        lastCameraHeight = camComponents.position.y;

        if(isToBoostFollow)
        {
            // During a boost the rig aims 2.5 units below ball 0.
            boostTargetPos.y = BallManager.instance.ballTransforms[0].position.y - boostFollowOffset;
        }
    }

    private void LateUpdate()
    {
        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (!BallManager.instance.isAnyBallJumped)
        {
            return;
        }

        if (isToBoostFollow)
        {
            // Moves only while the boost target is above the camera height recorded in the last
            // Update.
            if (boostTargetPos.y > lastCameraHeight)
            {
                camComponents.position = Vector3.Lerp(camComponents.position, boostTargetPos, 5f * Time.deltaTime);
            }
        }
        else if (isToFollowBall)
        {
            // With a distance of 10 at 60 fps the rig covers about 3% of the gap per frame; a
            // negative distance clamps to no movement.
            camComponents.position = Vector3.Lerp(camComponents.position, targetPos, smoothingFactor * camBallDistance * Time.deltaTime);
        }
    }

    public void StartBoostFollow(float targetY)
    {
        boostYPos = targetY - boostFollowOffset;

        isToBoostFollow = true;
    }

    public void EndBoostFollow()
    {
        isToBoostFollow = false;
    }
}
