/*
 * Coordinates the balls through parallel arrays that share one index per ball, so ballScripts,
 * ballTransforms and ballObjects must line up. It latches isAnyBallJumped once any ball has jumped
 * and reports the highest and lowest jumped ball to callers such as CameraFollow. It also starts
 * and stops the boost on every active ball at once and tells the camera to follow.
 */
using UnityEngine;

public class BallManager : MonoBehaviour
{
    public static BallManager instance;

    public Ball[] ballScripts;
    public Transform[] ballTransforms;
    public GameObject[] ballObjects;

    public int numberOfBalls;

    public bool isAnyBallJumped;

    public bool isBoosting;

    private void Awake()
    {
        // Keeps the first instance if one already exists.
        instance = instance ? instance : this;

        // The count comes from ballTransforms, so ballScripts needs at least as many entries.
        numberOfBalls = ballTransforms.Length;
    }

    #region IsAnyPowerUpActive
    public bool IsAnyPowerUpActive()
    {
        return isBoosting;
    }
    #endregion

    #region MaxHeightInActiveBalls
    /// <summary>
    /// Considers only balls that have jumped, measured by world y. Returns 0 if none have jumped,
    /// or if all of them are below 0.
    /// </summary>
    public float MaxHeightInActiveBalls()
    {
        float max = 0f;
        for (int i = 0; i < numberOfBalls; i++)
        {
            if (ballScripts[i].isBallJumped)
            {
                if (ballTransforms[i].position.y > max)
                {
                    max = ballTransforms[i].position.y;
                }
            }
        }
        return max;
    }
    #endregion

    #region MinHeightInActiveBalls
    public float MinHeightInActiveBalls()
    {
        // 99999 is returned unchanged when no ball has jumped.
        float min = 99999f;
        for (int i = 0; i < numberOfBalls; i++)
        {
            if (ballScripts[i].isBallJumped)
            {
                if (ballTransforms[i].position.y < min)
                {
                    min = ballTransforms[i].position.y;
                }
            }
        }
        return min;
    }
    #endregion

    #region CheckIfAnyBallJumped
    private void CheckIfAnyBallJumped()
    {
        // Only ever sets the flag; once it is true, Update stops calling this.
        for (int i = 0; i < numberOfBalls; i++)
        {
            if (ballScripts[i].isBallJumped)
            {
                isAnyBallJumped = true;
            }
        }
    }
    #endregion

    #region Update
    private void Update()
    {
        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
        {
            return;
        }

        if (!isAnyBallJumped)
        {
            CheckIfAnyBallJumped();
        }
    }
    #endregion

    #region BoostStart
    public void BoostStart()
    {
        // A second call during a boost is ignored.
        if (isBoosting)
        {
            return;
        }

        isBoosting = true;

        // Balls rise to staggered heights: with the highest ball at 10, they target 35, 35.2 and
        // 35.4. Inactive balls are skipped.
        float targetY = MaxHeightInActiveBalls() + 25f;

        if (ballObjects[0].activeInHierarchy)
        {
            ballScripts[0].StartBoost(targetY, BallPosition.Left);
        }
        if (ballObjects[1].activeInHierarchy)
        {
            ballScripts[1].StartBoost(targetY + 0.2f, BallPosition.Middle_Left);
        }
        if (ballObjects[2].activeInHierarchy)
        {
            ballScripts[2].StartBoost(targetY + 0.4f, BallPosition.Right);
        }

        CameraFollow.instance.StartBoostFollow(targetY);

    }
    #endregion

    #region BoostStop
    public void BoostStop()
    {
        // Each ball's DoingBoost calls this when it finishes. The first call ends the boost for
        // all active balls, and the later calls return here.
        if (!isBoosting)
        {
            return;
        }

        isBoosting = false;

        if (ballObjects[0].activeInHierarchy)
        {
            ballScripts[0].BoostEnd();
        }
        if (ballObjects[1].activeInHierarchy)
        {
            ballScripts[1].BoostEnd();
        }
        if (ballObjects[2].activeInHierarchy)
        {
            ballScripts[2].BoostEnd();
        }

        CameraFollow.instance.EndBoostFollow();

    }
    #endregion

    #region UpdateCharacters

    public void UpdateCharacters()
    {
        // Uses the fixed indexes 0 to 2, so ballScripts needs three entries.
        ballScripts[0].UpdateCharacter();
        ballScripts[1].UpdateCharacter();
        ballScripts[2].UpdateCharacter();
    }

    #endregion
}
