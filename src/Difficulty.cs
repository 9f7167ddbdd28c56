/*
 * Sets how the balls jump as the game goes on. Jump duration and height are step tables over the
 * score, with doubling thresholds from 25 to 3200: jumps get shorter and higher. Each
 * GetJumpHeight call also checks the randomly drawn score marks for adding a second or third ball,
 * and clones the previous ball when one is passed. SetLaneJumpProperties rolls a random number
 * and, by distance travelled, writes through its two ref flags whether the next jump stays in
 * lane, moves one lane or moves two.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {

	public static Difficulty instance;
						
	/// <summary>
	/// Starts at one, and only the two clone methods raise it, each at most once. SliceManager
	/// reads it to cap how many slices may be out at once.
	/// </summary>
	public int numberOfActiveBalls = 1;

	private GameObject firstBall;
	private GameObject secondBall;
	private GameObject thirdBall;

	private Ball firstBallScript;
	private Ball secondBallScript;
	private Ball thirdBallScript;

	/// <summary>
	/// These latches keep each clone from being enabled twice; nothing here clears them.
	/// </summary>
	private bool isSecondBallEnabled;
	private bool isThirdBallEnabled;

	private static int secondBallSpawnScore;
	private static int thirdBallSpawnScore;

	void Awake () {
		instance = instance == null ? this : instance;

		// Integer Random.Range excludes its upper bound, so the second ball comes after a score in
		// 70..149 and the third after one in 300..399. The ranges don't overlap.
		secondBallSpawnScore = Random.Range(70, 150);
		thirdBallSpawnScore  = Random.Range(300, 400);
	}
	// Use this for initialization
	void Start () {
		// Indices 0, 1 and 2 of BallManager's arrays are taken as the three balls, so both arrays
		// need at least three entries when this Start runs.
		firstBall  = BallManager.instance.ballTransforms[0].gameObject;
		firstBallScript = BallManager.instance.ballScripts[0];

		secondBall = BallManager.instance.ballTransforms[1].gameObject;
		secondBallScript = BallManager.instance.ballScripts[1];

		thirdBall = BallManager.instance.ballTransforms[2].gameObject;
		thirdBallScript = BallManager.instance.ballScripts[2];
	}
	
	public static float GetJumpDuration () {
		int currentScore  = ScoreManager.score;
		int height        = HeightCalculator.instance.GetCurrentHeight();

		// The checks are strict and run from the top, so the first threshold the score exceeds
		// wins. A score of 25 gives 1.5, 26 gives 1.4625, and above 3200 gives 1.2, with each step
		// taking off 0.0375.
		if (currentScore  > 3200)
			return 1.200f;
		if (currentScore  > 1600)
			return 1.2375f;
		if (currentScore  > 800)
			return 1.275f;
		if (currentScore  > 400)
			return 1.3125f;
		if (currentScore  > 200)
			return 1.350f;
		if (currentScore  > 100)
			return 1.3875f;
		if (currentScore  > 50)
			return 1.425f;
		if (currentScore  > 25)
			return 1.4625f;
		return 1.5f;
	}

	public static float GetJumpHeight () {

		int currentScore  = ScoreManager.score;
		int height        = HeightCalculator.instance.GetCurrentHeight();
		// Ball spawning rides on this call, so a new ball can appear only when something asks for
		// the jump height.
		instance.CheckToEnableBall();

		// Height uses the same thresholds, rising 0.375 per step from 5 to 8. A score of 150
		// passes 100 but not 200, giving 6.125.
		if (currentScore  > 3200)
			return 8f;
		if (currentScore  > 1600)
			return 7.625f;
		if (currentScore  > 800)
			return 7.250f;
		if (currentScore  > 400)
			return 6.875f;
		if (currentScore  > 200)
			return 6.500f;
		if (currentScore  > 100)
			return 6.125f;
		if (currentScore  > 50)
			return 5.750f;
		if (currentScore  > 25)
			return 5.375f;
		return 5.0f;
	}

	void CheckToEnableBall () {
		int currentScore  = ScoreManager.score;

		// At most one ball is enabled per call. While the second ball is pending, the third check
		// can't be reached, because any score above the third mark also exceeds the second.
		if (currentScore > secondBallSpawnScore && !isSecondBallEnabled) {
			CheckToEnableSecondBall();
			return;
		}

		if (currentScore > thirdBallSpawnScore && !isThirdBallEnabled) {
			CheckToEnableThirdBall();
			return;
		}
	}

	void CheckToEnableSecondBall() {
		if (isSecondBallEnabled) return;
		isSecondBallEnabled = true;

		numberOfActiveBalls++;
		// The clone copies the first ball's world position and lane value, so it appears on that
		// ball and then jumps on its own.
		secondBall.transform.position = firstBall.transform.position;
		secondBallScript.ballPosition = firstBallScript.ballPosition;
		secondBall.SetActive(true);
		secondBallScript.DoJump();
		SoundManager.instance.PlaySound(SoundManager.instance.sound_clone);
	}

	void CheckToEnableThirdBall() {
		if (isThirdBallEnabled) return;
		isThirdBallEnabled = true;

		numberOfActiveBalls++;
		thirdBall.transform.position = secondBall.transform.position;
		thirdBallScript.ballPosition = secondBallScript.ballPosition;
		thirdBall.SetActive(true);
		thirdBallScript.DoJump();
		SoundManager.instance.PlaySound(SoundManager.instance.sound_clone);
	}

	public static void SetLaneJumpProperties (ref bool isToChangeLane, ref bool isToJumpDoubleLane, int metersTravelled) {

		// The roll is 0..99, so a test against n covers exactly n percent. At 150 meters, a roll
		// of 75 lands in 10..79 and gives a single-lane jump, while 85 gives a double.
		int randomness = Random.Range(0, 100);

		if (metersTravelled < 25) {     // initial stages (0 - 24)
			if (randomness < 50)       // 50% chance of jumping straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 50% chance of jumping single lane
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 25 && metersTravelled < 50) { // (25 - 49)
			if (randomness < 30)       // 30% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 70% chance of jumping single lane (randomness 30 - 99)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 50 && metersTravelled < 100) { // (50 - 99)
			if (randomness < 20)       // 20% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 80% chance of jumping single lane (randomness 20 - 99)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 100 && metersTravelled < 200) { // (100 - 199)
			if (randomness < 10)       // 10% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else if (randomness >= 10 && randomness < 80)                      // 70% chance of jumping single lane (randomness 10 - 79)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 20% chance of double lane
				DoubleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 200 && metersTravelled < 300) { // (200 - 299)
			if (randomness < 10)       // 10% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else if (randomness >= 10 && randomness < 70)                      // 60% chance of jumping single lane (randomness 10 - 69)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 30% chance of double lane
				DoubleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 300 && metersTravelled < 400) { // (300 - 399)
			if (randomness < 10)       // 10% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else if (randomness >= 10 && randomness < 60)                      // 50% chance of jumping single lane (randomness 10 - 59)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 40% chance of double lane
				DoubleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 400 && metersTravelled < 500) { // (400 - 499)
			if (randomness < 10)       // 10% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else if (randomness >= 10 && randomness < 55)                      // 45% chance of jumping single lane (randomness 10 - 54)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 45% chance of double lane
				DoubleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 500 && metersTravelled < 600) { // (500 - 599)
			if (randomness < 5)       // 5% chance of straight ahead
				StraightJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else if (randomness >= 5 && randomness < 55)                      // 50% chance of jumping single lane (randomness 5 - 54)
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 45% chance of double lane
				DoubleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
		else if (metersTravelled >= 600) { // (600 - )
			// From 600 meters on, a straight jump is no longer possible.
			if (randomness < 50)       // 50% chance of jumping single lane
				SingleJump(ref isToChangeLane, ref isToJumpDoubleLane);
			else                       // 50% chance of jumping double lane
				DoubleJump(ref isToChangeLane, ref isToJumpDoubleLane);
		}
	}

	/// <summary>
	/// These three helpers are the only writers of the flags here, and a double jump also sets the
	/// lane-change flag.
	/// </summary>
	static void StraightJump(ref bool isToChangeLane, ref bool isToJumpDoubleLane) {
		isToChangeLane = false;
		isToJumpDoubleLane = false;
	}

	static void SingleJump(ref bool isToChangeLane, ref bool isToJumpDoubleLane) {
		isToChangeLane = true;
		isToJumpDoubleLane = false;
	}

	static void DoubleJump(ref bool isToChangeLane, ref bool isToJumpDoubleLane) {
		isToChangeLane = true;
		isToJumpDoubleLane = true;
	}
		
}
