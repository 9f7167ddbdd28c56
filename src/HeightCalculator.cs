/*
 * Four times a second, once play is live and a ball has jumped, raises the score to the tracked
 * transform's truncated height whenever the score lags behind it.
 */
using UnityEngine;

public class HeightCalculator : MonoBehaviour {

	public static HeightCalculator instance;

	public Transform _transform;

	int score;
	int markerToMarkerDistance;

	void Awake () {
		instance = instance == null ? this : instance;
	}
	
	void Start () {
		InvokeRepeating ("CustomUpdate", 0.01f, 1f / 4f);
	}
	
	public int GetCurrentHeight () {
		if (GlobalData.isInRevival)
		{
			// During a revival, the last gameplay score is added so scoring resumes where it
			// stopped: a height of 12.7 after a score of 40 gives 52.
			return (int)_transform.position.y + Stats.GetLastGamePlayScore();
		}

		return (int)_transform.position.y;
	}

	public void UpdateScoreByDistance () {
		int currentHeight = GetCurrentHeight();
	
		if (ScoreManager.score < currentHeight)
			ScoreManager.instance.UpdateScore (currentHeight - ScoreManager.score);
	}

	void CustomUpdate () {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
			return;

		if (!BallManager.instance.isAnyBallJumped)
			return;

		UpdateScoreByDistance();
	}
}
