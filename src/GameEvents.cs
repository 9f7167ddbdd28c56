/*
 * Subscribes empty handlers to GameManager's play and game-over events while enabled. It removes
 * them on disable, so the static events hold no disabled object.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour {

	void OnEnable() {

		GameManager.OnGamePlay += onGamePlay;
		GameManager.OnGameOver += onGameOver;
	}


	void OnDisable() {

		GameManager.OnGamePlay -= onGamePlay;
		GameManager.OnGameOver -= onGameOver;
	}


	void onGamePlay() {

	}


	void onGameOver() {
		
	}




	void onGamePause() {

	}


	void onHighScore() {
		
	}
}
