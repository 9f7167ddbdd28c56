/*
 * Drops pooled rubies by score. A fresh game start sets the next drop 18 to 24 points above the
 * current score, and a revival reschedules from the current score. Update drops one whenever the
 * score passes the mark and no power-up is active. Each drop takes an object from a pool seeded
 * with five, places it in a random lane and lifts it to cameraUp's height.
 */
using System.Collections.Generic;
using UnityEngine;

public class RubyManager : MonoBehaviour {

	public static RubyManager instance;

	public Transform cameraUp;

	public GameObject ruby;
	List<GameObject> rubies = new List<GameObject>();

	Vector3 leftRubyPos   = new Vector3 (-1.25f, 0, -2f);
	Vector3 middleRubyPos = new Vector3 (0.1f, 0, -2f);
	Vector3 rightRubyPos  = new Vector3 (1.9f, 0, -2f);

	static int nextRubyAtScore = 99999;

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
			IncreaseNextRubyAtScore();
		}
		else
		{
			nextRubyAtScore = 0;
			IncreaseNextRubyAtScore();
		}
	}

	// Use this for initialization
	void Start () {
		ObjectPooler.CreateObjects(ruby, transform, 5, rubies);
	}
	
	public void IncreaseNextRubyAtScore () {
		nextRubyAtScore = ScoreManager.score + Random.Range(18, 25);
	}

	// Update is called once per frame
	void Update () {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver || GlobalData.isInTutorial)
			return;

		if (nextRubyAtScore < ScoreManager.score && !BallManager.instance.IsAnyPowerUpActive()) {
			IncreaseNextRubyAtScore();
			DropRuby();
		}
	}

	void DropRuby () {
		GameObject rubyObject = ObjectPooler.GetObject(ruby, transform, rubies);
		// The lanes split nearly evenly: 0..32 left, 33..65 middle and 66..99 right, giving 33, 33
		// and 34 percent.
		int randomness = Random.Range(0, 100);

		if (randomness < 33) {
			rubyObject.transform.position = leftRubyPos;
		} else if (randomness >= 33 && randomness < 66) {
			rubyObject.transform.position = middleRubyPos;
		} else {
			rubyObject.transform.position = rightRubyPos;
		}

		rubyObject.transform.position = new Vector3(rubyObject.transform.position.x, cameraUp.transform.position.y, rubyObject.transform.position.z);
		rubyObject.SetActive(true);
	}
}
