/*
 * Guides the first tutorial move. When the first ball reaches the tutorial trigger, or passes
 * three quarters of a jump, the ball is frozen and a hand hint appears beside it. While input is
 * enabled, a click on a slice in the ball's pillar and below it slides that slice through
 * SliceManager, then the hand is hidden and the ball is unfrozen.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
    public static Tutorial instance;
    public LayerMask layer;
    RaycastHit hit;
    public Camera cam;
    public GameObject tutorialCollider;
    public GameObject hand;
    public Transform handTransform;
    bool isToTakeInput;
    Ball ball;
    Transform ballTransform;
    SliceCollider sliceCollider;
    Vector3 touchPos;
    Vector3 handShowPos;

    void Awake() {
        instance = instance != null ? instance : this;
    }

    void Start() {
        // The tutorial always follows the first ball in the manager's list.
        ball = BallManager.instance.ballScripts[0];
        ballTransform = ball.gameObject.transform;
    }

    void Update() {
        // Clicks are read only during tutorial gameplay, never after game over, and only while a
        // hint is waiting.
        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || !GlobalData.isInTutorial) return;
        if (isToTakeInput) TakeInput();
    }

    void OnTriggerEnter(Collider coll) {
        if (!GlobalData.isInTutorial) return;
        int layer = coll.gameObject.layer;

        if (layer == Layers.ballCollider) {
            ball.FreezeBall();
            Showhand();
            this.isToTakeInput = true;
            // With the trigger object inactive, this hint cannot fire again from the trigger.
            tutorialCollider.SetActive(false);
        }
    }

    public void BallJumped(float percentage) {
        // Example: a jump reported at 0.8 freezes the ball and shows the hint, while one at 0.5
        // switches input off.
        if (percentage > 0.75f) {
            ball.FreezeBall();
            Showhand();
            isToTakeInput = true;
        }
        else {
            isToTakeInput = false;
        }
    }

    void TakeInput() {
        if (Input.GetMouseButtonDown(0)) {
            touchPos = cam.ScreenToWorldPoint(Input.mousePosition);
            // Casts 12 units along the camera's forward axis from the clicked world point, testing
            // only the configured layer mask.
            Physics.Raycast(touchPos, cam.transform.forward, out hit, 12f, (int)layer);

            if (hit.collider == null) return;

            sliceCollider = hit.collider.gameObject.GetComponent<SliceCollider>();

            if (!IsBallAndSliceInSamePiller(ball.ballPosition, sliceCollider.slice.slicePosition)) return;
            if (IsSliceAboveBall(sliceCollider.gameObject.transform.position.y, ballTransform.position.y)) return;

            SliceManager.instance.Slide(sliceCollider.slice);
            HideHand();
        }
    }

    bool IsBallAndSliceInSamePiller(BallPosition ballPosition, SlicePosition slicePosition) {
        if (ballPosition == BallPosition.Left && slicePosition == SlicePosition.Left) return true;
        if (ballPosition == BallPosition.Right && slicePosition == SlicePosition.Right) return true;
        // Both middle ball positions share the middle slice pillar.
        if (ballPosition == BallPosition.Middle_Left || ballPosition == BallPosition.Middle_Right)
            if (slicePosition == SlicePosition.Middle) return true;
        return false;
    }

    /// <summary>
    /// Example: a slice at y 3 with the ball at y 3.5 gives 4 &gt;= 3.5, so the click is ignored. A
    /// slice at y 1 gives 2 and is accepted.
    /// </summary>
    bool IsSliceAboveBall(float sliceY, float ballY) {
        if (sliceY + 1f >= ballY)
            return true;
        return false;
    }

    void Showhand() {
        if (ball.ballPosition == BallPosition.Left) {
            // Each pillar has a fixed x offset, and any middle position uses 0.3. The hand sits 2
            // units below the ball and keeps its own depth.
            handShowPos.x = -1.5f;
        }
        else if (ball.ballPosition == BallPosition.Right) {
            handShowPos.x = 2f;
        }
        else {
            handShowPos.x = 0.3f;
        }

        handShowPos.y = ballTransform.position.y - 2f;
        handShowPos.z = handTransform.position.z;
        handTransform.position = handShowPos;
        hand.SetActive(true);
    }

    void HideHand() {
        hand.SetActive(false);
        // Clearing the frozen flag lets the ball move again once the player has slid a slice.
        ball.isBallFrozen = false;
        this.isToTakeInput = false;
    }
}
