/*
 * Drives one ball: each frame it either follows a sine-shaped jump arc or falls at a constant
 * speed, then casts a ray down and, on hitting a slice that is not falling away, bounces that
 * slice and starts the next jump. DoJump picks the landing lane through Difficulty and moves the x
 * coordinate toward that lane's fixed position. StartBoost hands movement to a coroutine that
 * lifts the ball for about two seconds, after which BallManager.BoostStop calls BoostEnd and
 * Update resumes falling. The attached Character is told about each jump and boost stage so it can
 * animate, and distanceTravelled (score since spawn) feeds the Difficulty lookups.
 */
using System.Collections;
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Limits the downward raycast in CheckForFalling to these layers.
    /// </summary>
    public LayerMask layerMask;
    public BallPosition ballPosition;
    public BallNumber ballNumber;
    public Transform _transform;
    /// <summary>
    /// Result of the latest downward raycast; it is overwritten every frame.
    /// </summary>
    private RaycastHit hit;

    #region Lane Properties

    [Header("Lane Properties")]
    public bool isToChangeLane;
    public bool isToJumpDoubleLane;
    /// <summary>
    /// jumpTime is the jump's progress from 0 to 1; the deltas hold the last computed x and height
    /// offset.
    /// </summary>
    private float jumpTime, jumpDeltaX, jumpDeltaY;
    /// <summary>
    /// Local positions at the start of the jump and at its landing; only the target's x is used,
    /// because Jump takes y and z from the start.
    /// </summary>
    private Vector3 jumpStartPos, jumpTargetPos;

    #endregion

    #region Jump Properties

    [Header("Jump Properties")]
    public float jumpHeight = 5f;
    public float jumpDuration = 1.5f;

    #endregion

    #region Jump Flags

    [Header("Jump Flags")]
    public bool isToJump;
    public bool isJumpingUp;
    public bool isJumpingDown;

    #endregion

    #region FreeFall

    [Header("FreeFall")]
    public bool isBallJumped;

    #endregion

    #region Tutorial

    [Header("Tutorial")]
    public bool isBallFrozen;

    #endregion

    #region Travel

    [Header("Travel")]
    public int distanceTravelled;
    /// <summary>
    /// Score at which distance counting starts; it is set on enable and on gameplay start, and
    /// BoostEnd moves it forward by 25.
    /// </summary>
    public int spwanedAtDistance;

    #endregion

    #region Character

    [Header("Character")]
    public Character character;

    #endregion

    #region Jump Target

    [Header("Jump Target")]
    private Vector3 leftTargetPos = new Vector3(-2f, 0f, -2f);
    private Vector3 middleTargetPos_Left = new Vector3(0f, 0f, -2f);
    private Vector3 middleTargetPos_Right = new Vector3(0.8f, 0f, -2f);
    private Vector3 rightTargetPos = new Vector3(2.5f, 0f, -2f);

    #endregion

    #region Boost

    [Header("Boost")]
    public bool isToBoost;
    private Vector3 boostStartPos, boostTargetPos;
    public bool isToFreeFallAfterBoost;

    #endregion

    #region Freefall

    /// <summary>
    /// Fall speeds in units per second; FreeFall picks one each frame. At 60 fps the normal 8.5
    /// drops the ball about 0.14 per frame.
    /// </summary>
    private float initFreeFallVelocityY = 4.5f;
    private float freeFallVelocityY = 8.5f;
    private float afterBoostFreeFallVelocityY = 2.8f;
    private float tutorialFreeFallVelocityY = 4.0f;

    #endregion

    #region Rotate Animation

    [Header("Rotate Animation")]
    public bool isToDoRotateAnim;
    /// <summary>
    /// Percent chance, out of 100, that a lane-changing jump plays the flip animation.
    /// </summary>
    private float rotateAnimProbability = 20f;

    #endregion

    /// <summary>
    /// False until the first DoJump, so the first jump uses the inspector jumpHeight and
    /// jumpDuration instead of the values from Difficulty.
    /// </summary>
    private bool isFirstTimeJumped = false;
    private Vector3 target;
    private Vector3 freeFallTarget;

    /// <summary>
    /// Freeze Ball for Tutorial
    /// </summary>
    #region Ball Freeze
    public void FreezeBall()
    {
        // StopJump clears the jump flags and progress, so no half-finished arc is kept while the
        // ball is frozen.
        if (isBallJumped)
        {
            StopJump();
        }
        isBallFrozen = true;
    }
    #endregion

    #region OnEnable - OnDisable
    private void OnEnable()
    {
        // Distance is measured from the score at this moment. The handler is removed in OnDisable,
        // so a disabled ball gets no callbacks.
        spwanedAtDistance = ScoreManager.score;
        GameManager.OnGamePlay += OnGamePlay;
    }

    private void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
    }
    #endregion

    private void OnGamePlay()
    {
        // Restarts distance counting when gameplay begins, so score earned before that point is
        // not counted.
        spwanedAtDistance = ScoreManager.score;
    }

    #region Start
    private void Start()
    {
        jumpTime = 0f;
        jumpDeltaX = 0f;
        jumpDeltaY = 0f;

        UpdateCharacter();
    }
    #endregion

    #region Update Character
    public void UpdateCharacter()
    {
        // Runs only when a character is already attached, and replaces it with a fresh instance of
        // the prefab chosen by ballNumber.
        if (character != null)
        {
            // DestroyImmediate removes the old object now. With a deferred Destroy, the Find below
            // could still return the old child of the same name.
            DestroyImmediate(character.gameObject);

            GameObject obj = null;
            switch (ballNumber)
            {
                case BallNumber.FirstBall:
                    obj = Instantiate(PurchaseManager.instance.firstBall, _transform);
                    break;

                case BallNumber.SecondBall:
                    obj = Instantiate(PurchaseManager.instance.secondBall, _transform);
                    break;

                case BallNumber.ThirdBall:
                    obj = Instantiate(PurchaseManager.instance.thirdBall, _transform);
                    break;
            }

            // The fixed name lets Find locate it below. Zero position and identity rotation centre
            // it on the ball.
            obj.name = "Character";
            obj.transform.localPosition = Vectors.v3_zero;
            obj.transform.localRotation = Quaternion.identity;

            character = _transform.Find("Character").GetComponent<Character>();
        }
    }
    #endregion

    #region Update
    private void Update()
    {
        // Nothing moves outside gameplay or after game over; during the tutorial a frozen ball
        // also stays still.
        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (GlobalData.isInTutorial && isBallFrozen)
        {
            return;
        }

        // Updated before the boost check, so distance keeps counting during a boost.
        distanceTravelled = ScoreManager.score - spwanedAtDistance;

        // While boosting, the DoingBoost coroutine owns the position, so jumping, falling and the
        // slice check are all skipped.
        if(isToBoost)
        {
            return;
        }

        if (isToJump)
        {
            Jump();
        }
        else
        {
            FreeFall();
        }

        // Runs after moving, so the ray starts from this frame's position. During the rising half,
        // DoJump ignores any hit.
        CheckForFalling();
    }
    #endregion

    #region DoJump
    public void DoJump()
    {
        // A new jump can't start while rising. A slice hit while descending restarts the jump from
        // the current position.
        if (isJumpingUp)
        {
            return;
        }

        character.JumpStart();

        isToJump = true;
        isJumpingUp = true;
        isJumpingDown = false;
        isBallJumped = true;

        // A jump ends the slow after-boost fall and any flip chosen for the previous jump.
        isToFreeFallAfterBoost = false;

        isToDoRotateAnim = false;

        jumpTime = 0f;
        jumpDeltaX = 0f;
        jumpDeltaY = 0f;

        if (isFirstTimeJumped)
        {
            jumpDuration = Difficulty.GetJumpDuration();
            jumpHeight = Difficulty.GetJumpHeight();
        }
        else
        {
            isFirstTimeJumped = true;
        }

        // Without a lane change the target equals the start, so the ball jumps straight up and
        // lands at the same x.
        jumpStartPos = _transform.localPosition;
        jumpTargetPos = jumpStartPos;

        // Difficulty sets both lane flags by reference, based on the distance travelled.
        Difficulty.SetLaneJumpProperties(ref isToChangeLane, ref isToJumpDoubleLane, distanceTravelled);

        if (isToChangeLane)
        {
            // Range with int arguments returns 0 or 1, which gives the 50/50 choices below.
            int random = UnityEngine.Random.Range(0, 2); //Exclusive of last value

            CheckToShowCharacterRotateAnim();

            // Outer lanes move inward: Left goes to Middle_Right, or, on a double-lane jump, to
            // Middle_Right or Right at random. Either middle lane goes to Left or Right at random,
            // whatever the double-lane flag says.
            switch (ballPosition)
            {
                case BallPosition.Left:
                    if (isToJumpDoubleLane)
                    {
                        ballPosition = random == 0 ? BallPosition.Middle_Right : BallPosition.Right;
                    }
                    else
                    {
                        ballPosition = BallPosition.Middle_Right;
                    }
                    break;

                case BallPosition.Right:
                    if (isToJumpDoubleLane)
                    {
                        ballPosition = random == 0 ? BallPosition.Middle_Left : BallPosition.Left;
                    }
                    else
                    {
                        ballPosition = BallPosition.Middle_Left;
                    }
                    break;

                case BallPosition.Middle_Left:
                    ballPosition = random == 0 ? BallPosition.Left : BallPosition.Right;
                    break;

                case BallPosition.Middle_Right:
                    ballPosition = random == 0 ? BallPosition.Left : BallPosition.Right;
                    break;
            }

            switch (ballPosition)
            {
                case BallPosition.Left:
                    jumpTargetPos = leftTargetPos;
                    break;

                case BallPosition.Right:
                    jumpTargetPos = rightTargetPos;
                    break;

                case BallPosition.Middle_Left:
                    jumpTargetPos = middleTargetPos_Left;
                    break;

                case BallPosition.Middle_Right:
                    jumpTargetPos = middleTargetPos_Right;
                    break;
            }
        }
        // Lane targets have y 0, so y is reset to the start height; Jump adds the arc on top of
        // it.
        jumpTargetPos.y = jumpStartPos.y;

        SoundManager.instance.PlaySound(SoundManager.instance.sound_jump);
    }
    #endregion

    #region CheckToShowCharacterRotateAnim
    private void CheckToShowCharacterRotateAnim()
    {
        // Values run from 0 to 99, so a probability of 20 matches 20 of the 100 values, a 20%
        // chance.
        int percentage = UnityEngine.Random.Range(0, 100); //Exclusive of last value

        if (percentage < rotateAnimProbability)
        {
            isToDoRotateAnim = true;
        }
    }
    #endregion

    #region Jump
    private void Jump()
    {
        // jumpTime runs from 0 to 1 over jumpDuration seconds; the first half is flagged as rising
        // and the second half as falling.
        if (jumpTime < 1f)
        {
            if (jumpTime < 0.5f)
            {
                isJumpingUp = true;
                isJumpingDown = false;
            }
            else
            {
                isJumpingUp = false;
                isJumpingDown = true;
            }

            jumpDeltaX = Mathf.Lerp(jumpStartPos.x, jumpTargetPos.x, jumpTime);

            // Height follows sin(pi * t) and peaks at t = 0.5. With jumpHeight 5, t = 0.25 gives
            // about 3.54 above the start and t = 0.5 gives 5.
            jumpDeltaY = Mathf.Sin(3.1416f * jumpTime) * jumpHeight;

            target.x = jumpDeltaX;
            target.y = jumpStartPos.y + jumpDeltaY;
            target.z = jumpStartPos.z;

            _transform.localPosition = target;

            // Advanced after placing the ball, so each frame's position uses the previous
            // progress. With jumpDuration 1.5 at 60 fps, t grows by about 0.011 per frame.
            jumpTime += Time.deltaTime / jumpDuration;

            if (GlobalData.isInTutorial)
            {
                Tutorial.instance.BallJumped(jumpTime);
            }

            if(character)
            {
                character.Jumped(jumpTime, isToDoRotateAnim);
            }

        }
        else
        {
            // Once progress reaches 1 the flags are cleared, and Update switches to FreeFall on
            // the next frame.
            StopJump();
        }
    }
    #endregion

    #region StopJump
    private void StopJump()
    {
        jumpTime = 0f;
        jumpDeltaX = 0f;
        jumpDeltaY = 0f;

        isToJump = false;
        isJumpingUp = false;
        isJumpingDown = false;
    }
    #endregion

    #region AutoPlay
    private void AutoPlay()
    {
        // StopJump clears isJumpingUp first, so the guard in DoJump can't reject the restart.
        StopJump();
        DoJump();
    }
    #endregion

    #region FreeFall
    private void FreeFall()
    {
        freeFallTarget.x = _transform.localPosition.x;

        // Priority order: tutorial speed, then the slower after-boost speed, then the gentler
        // speed before the first jump, then the normal speed.
        if (GlobalData.isInTutorial)
        {
            freeFallTarget.y = _transform.localPosition.y - tutorialFreeFallVelocityY * Time.deltaTime;
        }
        else if (isToFreeFallAfterBoost)
        {
            freeFallTarget.y = _transform.localPosition.y - afterBoostFreeFallVelocityY * Time.deltaTime;
        }
        else if (!isBallJumped)
        {
            freeFallTarget.y = _transform.localPosition.y - initFreeFallVelocityY * Time.deltaTime;
        }
        else
        {
            freeFallTarget.y = _transform.localPosition.y - freeFallVelocityY * Time.deltaTime;
        }

        freeFallTarget.z = _transform.localPosition.z;

        _transform.localPosition = freeFallTarget;
    }
    #endregion

    #region CheckForFalling
    private void CheckForFalling()
    {
        // Casts 0.5 units straight down from the ball's world position. On a miss the out value
        // has a null collider.
        Physics.Raycast(_transform.position, Vectors.v3_down, out hit,0.5f, layerMask);

        if (hit.collider == null)
        {
            return;
        }

        if (hit.collider.gameObject.layer == Layers.slice)
        {
            SliceCollider sliceCollider = hit.collider.gameObject.GetComponent<SliceCollider>();

            // A slice already set to rotate and fall lets the ball pass and keep falling.
            // Otherwise the slice bounces and the ball jumps.
            if (!sliceCollider.slice.isToRotateAndFall)
            {
                sliceCollider.slice.Bounce();
                DoJump();
            }
        }
    }
    #endregion

    #region StartBoost

    public void StartBoost(float height, BallPosition bp)
    {
        // Cancels any jump, so when Update resumes after the boost the ball falls instead of
        // continuing an old arc.
        StopJump();

        boostStartPos = _transform.localPosition;

        // The ball is moved to the given lane; only the lane's x is used, the height comes from
        // the height argument, and z is kept.
        if (bp == BallPosition.Left)
        {
            ballPosition = BallPosition.Left;
            boostTargetPos.x = leftTargetPos.x;
        }
        else if (bp == BallPosition.Middle_Left)
        {
            ballPosition = BallPosition.Middle_Left;
            boostTargetPos.x = middleTargetPos_Left.x;
        }
        else if (bp == BallPosition.Middle_Right)
        {
            ballPosition = BallPosition.Middle_Right;
            boostTargetPos.x = middleTargetPos_Right.x;
        }
        else if (bp == BallPosition.Right)
        {
            ballPosition = BallPosition.Right;
            boostTargetPos.x = rightTargetPos.x;
        }

        boostTargetPos.y = height;
        boostTargetPos.z = _transform.localPosition.z;


        // Makes Update skip movement until BoostEnd.
        isToBoost = true;

        StartCoroutine(DoingBoost());
        character.BoostStart();
    }
    #endregion

    #region DoingBoost
    private IEnumerator DoingBoost()
    {
        // t grows by deltaTime / 2 each frame, so the rise lasts about two seconds; after one
        // second the ball is halfway to the target.
        for (float t = 0; t < 1f; t += Time.deltaTime / 2f)
        {
            _transform.localPosition = Vector3.Lerp(boostStartPos, boostTargetPos, t);
            
            character.Boosting(t);

            yield return null;
        }

        // Snaps to the exact target because the loop stops before t reaches 1, then lets
        // BallManager end the boost for every active ball.
        _transform.localPosition = boostTargetPos;
        BallManager.instance.BoostStop();
    }
    #endregion

    #region BoostEnd

    public void BoostEnd()
    {
        // Update resumes, and FreeFall uses the slower after-boost speed until the next DoJump
        // clears the flag.
        isToBoost = false;
        isToFreeFallAfterBoost = true;
        // Taking 25 off distance eases difficulty right after a boost; Update measures distance from
        // the spawn score, so that is moved up.
        spwanedAtDistance += 25;

        character.BoostEnd();
    }
    #endregion
}
