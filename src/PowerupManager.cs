/*
 * Schedules boost drops by score. A fresh game start sets the next drop 40 to 69 points above the
 * current score, and a revival reschedules from the current score. Update drops a boost once the
 * score passes that mark.
 */
using UnityEngine;

public class PowerupManager : MonoBehaviour {

	public static PowerupManager instance;

	static int nextPowerupAtScore = 99999;

	void Awake () {
		instance = instance == null ? this : instance;
	}

	void OnEnable () {
		GameManager.OnGamePlay += OnGamePlay;
	}

	void OnDisable () {
		GameManager.OnGamePlay -= OnGamePlay;
	}

	void OnGamePlay () {
		if (GlobalData.isInRevival)
		{
			IncreaseNextPowerupAtScore();
		}
		else
		{
			nextPowerupAtScore = 0;
			IncreaseNextPowerupAtScore();
		}
	}

	void IncreaseNextPowerupAtScore () {
		nextPowerupAtScore = ScoreManager.score + Random.Range(40, 70);
	}
	
	void Update () {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
			return;

		// While a power-up is active the drop waits, then fires as soon as it ends.
		if (ScoreManager.score > nextPowerupAtScore && !BallManager.instance.IsAnyPowerUpActive()) {
			IncreaseNextPowerupAtScore();
			DropPowerup();
		}
	}

	void DropPowerup () {
		BoostManager.instance.DropBoost();
	}
}
