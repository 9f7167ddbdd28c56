/*
 * Shows any ad flagged as pending when the scene starts, and shows the revival button when a
 * periodic revival is pending and menu UI is allowed. GameManager's OnGamePlay event hides the
 * button again.
 */
using UnityEngine;

public class AdServer : MonoBehaviour {

	public GameObject revivalButton;
	private string gameName = AdExpert.gameName;
	private bool debug =AdExpert.debug;

	private void OnEnable() {

		revivalButton.SetActive (false);
		GameManager.OnGamePlay += OnGamePlay;
	}

	private void OnDisable() {

		GameManager.OnGamePlay -= OnGamePlay;
	}

	private void OnGamePlay() {

		revivalButton.SetActive (false);
	}



	void Start () {

		// A revival scene clears its flag and skips every ad check, but only on this one start.
		if (GlobalData.isRevivalScene) {

			GlobalData.isRevivalScene = false;
			return;
		}


		if (AdExpert.isVideoAdPending) {

			if (debug) {
			}

			if (AdExpert.instance.IsVideoAvailable ()) {

				AdExpert.instance.ShowVideoAd (null);

			} else {

				if (debug) {
				}
			}
		}


		if (AdExpert.IsInterstitialAdPending) {

			if (debug) {
			}

			if (AdExpert.instance.IsInterstitialAvailable ()) {

				AdExpert.instance.ShowInterstitialAd ();

			} else {

				if (debug) {
				}
			}
		}
			
		// Buttons.PlayFromPurchaseScene sets disableMenuUI, which keeps this button hidden after
		// that scene load.
		if (AdExpert.IsPeriodicVideoRevivalPending && !GlobalData.disableMenuUI) {

			revivalButton.SetActive (true);

		}
	}
}
