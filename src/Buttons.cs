/*
 * Handlers for UI buttons that route menu actions to other singletons. Scene loads go through
 * Navigation, settings panels through UIManager, and the rest to ads, the store, sound, social and
 * analytics calls. Play chooses between the tutorial and a normal game using a PlayerPrefs key
 * that Tutorial sets. A play request made in the purchase scene survives the scene load through a
 * GlobalData flag, and Start checks that flag to begin play automatically.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Buttons : MonoBehaviour {

	private bool debug = false;
	private const string KEY_FIRST_TIME_TUTORIAL = "keyFirstTimeTutorial";


	void Start() {

		CheckToAutoPlay ();
	}


	private void CheckToAutoPlay() {

		// The flag is cleared before Play runs, so each request starts the game only once.
		if (GlobalData.isPurchaseScenePlayPressed) {

			GlobalData.isPurchaseScenePlayPressed = false;
			Play ();
		}
	}


	public void Achievement()
	{
		if (debug) {
		}

		SocialService.instance.ShowAchievementsUI ();		
	}


	public void Back()
	{
		if(debug)
		{
		}

		Navigation.instance.LoadLevel (Navigation.LEVEL.GAMEPLAY);
	}

		
	public void FortuneWheel()
	{
		if(debug)
		{
		}

		Navigation.instance.LoadLevel (Navigation.LEVEL.FORTUNEWHEEL);
	}


	public void FreeGift()
	{
		if (debug) {
		}
	}


	public void FreeCharacterOffer () {
	
		if (debug) {
		}

	}


	public void GiveVirtualCurrency()
	{
		if (debug) {
		}
	}


	public void Language()
	{
		if (debug) {
		}

		Navigation.instance.LoadLevel (Navigation.LEVEL.LANGUAGE);
	}


	public void Leaderboard()
	{
		if (debug) {
		}

		SocialService.instance.ShowLeaderboardUI ();
	}


	public void Moregames()
	{
		if (debug) {
		}

		AnalyticsService.ReportEvent ("more_games_clicked");
		CrossPromotion.ShowMoreGames ();
	}

	public void MusicToggle()
	{
		if (debug) {
		}

		SoundManager.instance.ToggleSound ();
	}

	public void BgMusicToggle()
	{
		if (debug) {
		}

		SoundManager.instance.ToggleBgSound ();
	}

	public void Play()
	{
		if(debug)
		{
		}
		// The first Play without the tutorial key runs the tutorial. After that the key exists and
		// Play goes straight to GamePlay.
		if (!IsTutorialPlayed ()) {

			Tutorial ();
		} else {

			GameManager.instance.GamePlay ();
		}
	}

	public void PlayFromPurchaseScene()
	{
		if (debug) {
		}

		// The flags set here make Start call Play after the GAMEPLAY load, and they keep
		// AdServer's revival button hidden.
		GlobalData.isPurchaseScenePlayPressed = true;
		GlobalData.disableMenuUI = true;
		Navigation.instance.LoadLevel (Navigation.LEVEL.GAMEPLAY);
	}


	public void PlaySound()
	{
		if(debug)
		{
		}
		SoundManager.instance.PlaySound (SoundManager.instance.sound_Button);	
	}

	
	public void Purchase()
	{
		if(debug)
		{
		}
		Navigation.instance.LoadLevel (Navigation.LEVEL.PURCHASE);
	}


	public void Rate()
	{
		if(debug)
		{
		}
		RateApp.Rate ();
	}

	public void RemoveAd()
	{
		if(debug)
		{
		}
		IStore.Buy (".removead");
	}


	public void RestorePurchase()
	{
		if(debug)
		{
		}
		IStore.Restore ();
	}


	public void Resume()
	{
		if(debug)
		{
		}

		// Resume does nothing unless a periodic revival is pending.
		if (AdExpert.IsPeriodicVideoRevivalPending) {

			AnalyticsService.ReportEvent ("periodic_revival_took");
			GameManager.instance.Revival ();
		}
	}


	public void ResetGameData() {

		if (debug) {
		}

		// Deleting all prefs also removes the tutorial key, so the next Play runs the tutorial
		// again.
		PlayerPrefs.DeleteAll ();
		Navigation.instance.LoadLevel (Navigation.LEVEL.GAMEPLAY);
	}


	public void Share()
    {
		if(debug)
		{
		}			

		UIManager.instance.HideSettingsUI ();
		UIManager.instance.ShowMenuUI ();

		// DoShare is called by name 1.5 s later, after the panels have switched. Renaming the
		// method breaks this Invoke.
		Invoke ("DoShare", 1.5f);
	}

	void DoShare() {

		Permission.Instance.AskWritePermission ();
	}


	public void ShowSettings() {
		
		if (UIManager.instance.periodicRevival.activeInHierarchy) {

			UIManager.instance.periodicRevival.SetActive (false);
		}

		UIManager.instance.HideMenuUI ();
		UIManager.instance.ShowSettingsUI ();
	}


	public void CloseSettings() {

		UIManager.instance.HideSettingsUI ();
		UIManager.instance.ShowMenuUI ();
	}


	public void SignIn()
    {
        if (debug)
        {
        }
	}



    public void SignOut()
    {
        if (debug)
        {
        }
    }


	public void Tutorial()
	{
		if(debug)
		{
		}
		// The key is set before the tutorial starts, so later Play calls skip it even if the
		// tutorial is not finished.
		PlayerPrefs.SetInt (KEY_FIRST_TIME_TUTORIAL, 1);
		UIManager.instance.HideSettingsUI ();
		GameManager.instance.Tutorial ();
	}

	public void TutorialDone()
	{
		if(debug)
		{
		}
		GlobalData.ResetData ();
		// Menu UI is allowed again here, undoing the flag set in PlayFromPurchaseScene.
		GlobalData.disableMenuUI = false;
		Navigation.instance.LoadLevel (Navigation.LEVEL.GAMEPLAY);
	}


	public void WatchAd() {

		if (debug) {
		}

		AdExpert.instance.ShowVideoAd(null);
	}


	private bool IsTutorialPlayed() {

		if (PlayerPrefs.HasKey (KEY_FIRST_TIME_TUTORIAL)) {

			return true;
		}

		return false;
	}

	
	public void FbLike() {

		Application.OpenURL (CONSTANT.FB_PAGE_LINK);
	}
}
