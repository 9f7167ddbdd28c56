/*
 * Runs the menu's reward offers: a one-time free currency gift after enough games, a gift that
 * repeats every six hours, currency for watching a video ad, and unlocking a random character.
 * Start hides every offer and then shows each one whose condition holds. The public methods grant
 * a reward, swap the offer button for its success button and play a celebration. The currency
 * label is refreshed at start and on each balance change while the component is enabled. The daily
 * timestamp and the one-time flag persist in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IncentiveService : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the first instance created; later instances leave it unchanged.
    /// </summary>
    public static IncentiveService instance;
    const string KEY_FIRST_TIME_RUBY = "keyFirstTimeRubyOffer";
    const string KEY_DAILY_OFFER_TIME = "keyDailyOfferTime";

    const int FIRST_TIME_FREE_RUBY_AFTER_GAME = 3;
    const int HOURS_TO_SHOW_DAILY_OFFER = 6;

    public ParticleSystem starParticle;
    public ParticleSystem starParticleCharacter;
    public ParticleSystem starParticleRubyForVideo;

    public GameObject firstTimeFreeRubyButton;
    public GameObject firstTimeFreeRubySuccessButton;
    public GameObject dailyRubyOfferButton;
    public GameObject dailyRubyOfferSuccessButton;
    public GameObject rubyForVideoButton;
    public GameObject rubyForVideoSuccessButton;
    public GameObject characterPurchaseButton;
    public GameObject characterPurchaseSuccessButton;
    public GameObject characterHolder;
    public Text UIRubyCount;

    void OnEnable() {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
    }

    void OnDisable() {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        // Also cancels a GiveRubyForVideo call still pending from ShowVideoForRuby.
        CancelInvoke();
    }

    void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency vc, int a, int b) {
        // Reads the current total from the store instead of using the event arguments.
        UIRubyCount.text = IStore.GetBalance("vc").ToString();
    }

    void Awake() {
        instance = instance != null ? instance : this;
    }

    void Start() {
        UIRubyCount.text = IStore.GetBalance("vc").ToString();
        GiveIncentiveOffers();
    }

    void GiveIncentiveOffers() {
        // Hiding everything first means only the offers whose checks pass end up visible.
        HideAllIncentives();
        OfferFirstTimeRuby();
        OfferDailyRuby();
        OfferRubyForVideo();
        OfferCharacterPurchase();
    }

    void CheckToShowOfferRealTime() {
        OfferRubyForVideo();
    }

    void HideAllIncentives() {
        starParticle.Stop();
        starParticleCharacter.Stop();
        starParticleRubyForVideo.Stop();

        firstTimeFreeRubyButton.SetActive(false);
        firstTimeFreeRubySuccessButton.SetActive(false);

        dailyRubyOfferButton.SetActive(false);
        dailyRubyOfferSuccessButton.SetActive(false);

        rubyForVideoButton.SetActive(false);
        rubyForVideoSuccessButton.SetActive(false);

        characterPurchaseButton.SetActive(false);
        characterPurchaseSuccessButton.SetActive(false);
    }

    void OfferFirstTimeRuby() {
        if (IsToOfferFirstTimeRuby())
            firstTimeFreeRubyButton.SetActive(true);
    }

    bool IsToOfferFirstTimeRuby() {
        // Once the gift is claimed the key exists and this offer never returns. Before that, it
        // appears from the third game played in "Default" onward.
        if (PlayerPrefs.HasKey(KEY_FIRST_TIME_RUBY))
            return false;
        if (Stats.GetGamePlayed("Default") >= FIRST_TIME_FREE_RUBY_AFTER_GAME)
            return true;
        return false;
    }

    public void GiveFirstTimeFreeRuby() {
        PlayerPrefs.SetInt(KEY_FIRST_TIME_RUBY, 1);
        CurrencyManager.instance.GiveVirtualCurrency(80);
        firstTimeFreeRubyButton.SetActive(false);
        firstTimeFreeRubySuccessButton.SetActive(true);
        PlayParticleSystem(starParticle);
    }

    void OfferDailyRuby() {
        if (IsToShowDailyRubyOffer())
            dailyRubyOfferButton.SetActive(true);
    }

    bool IsToShowDailyRubyOffer() {
        string timeString = PlayerPrefs.GetString(KEY_DAILY_OFFER_TIME);

        // On the first check there is no timestamp, so the current time is saved and nothing is
        // offered. The first daily gift therefore appears six hours later.
        if (timeString == string.Empty) {
            SaveCurrentTime(KEY_DAILY_OFFER_TIME);
        }
        else {
            DateTime previousTime = GetTime(timeString);
            DateTime currentTime = DateTime.Now;
            // Example: saved at 10:00 and checked at 16:30 gives TotalHours 6.5, which is at least
            // 6, so the offer shows. Checked at 15:00 it gives 5 and the offer stays hidden.
            double hours = (currentTime - previousTime).TotalHours;
            if (hours >= HOURS_TO_SHOW_DAILY_OFFER) return true;
        }
        return false;
    }

    void SaveCurrentTime(string key) {
        DateTime now = DateTime.Now;
        // Local time is stored as six numbers joined by '_', without zero padding. That works
        // because GetTime splits on '_' rather than reading fixed positions.
        string timeString = now.Year + "_" + now.Month + "_" + now.Day + "_" + now.Hour + "_" + now.Minute + "_" + now.Second;
        PlayerPrefs.SetString(key, timeString);
    }

    DateTime GetTime(string timeString) {
        string[] timeStringParts = timeString.Split('_');
        // Reads fields in the order year, month, day, hour, minute, second. Fewer than six fields,
        // or a non-numeric one, makes this throw.
        return new DateTime(int.Parse(timeStringParts[0]), int.Parse(timeStringParts[1]), int.Parse(timeStringParts[2]), int.Parse(timeStringParts[3]), int.Parse(timeStringParts[4]), int.Parse(timeStringParts[5]));
    }

    public void GiveDailyFreeRuby() {
        CurrencyManager.instance.GiveVirtualCurrency(25);
        // Restarts the six-hour wait from the moment the gift is claimed.
        SaveCurrentTime(KEY_DAILY_OFFER_TIME);
        dailyRubyOfferButton.SetActive(false);
        dailyRubyOfferSuccessButton.SetActive(true);
        PlayParticleSystem(starParticle);
    }

    void OfferRubyForVideo() {
        if (IsToOfferRubyForVideo()) {
            rubyForVideoButton.SetActive(true);
        }
        else {
            rubyForVideoButton.SetActive(false);
        }
    }

    public void ShowVideoForRuby() {
        rubyForVideoButton.SetActive(false);
        AdExpert.instance.ShowVideoAd(null);
        // The reward is scheduled by method name one second after the ad is requested, independent
        // of the ad call, which gets a null callback.
        Invoke("GiveRubyForVideo", 1f);
    }

    public void GiveRubyForVideo() {
        AnalyticsService.ReportEvent("menu_video_ad_clicked");
        rubyForVideoButton.SetActive(false);
        rubyForVideoSuccessButton.SetActive(true);
        PlayParticleSystem(starParticleRubyForVideo);
        CurrencyManager.instance.GiveVirtualCurrency(25);
    }

    bool IsToOfferRubyForVideo() {
        // Offered only while a video ad is available and the no-ads item has not been bought.
        return (AdExpert.instance.IsVideoAvailable() && (!IStore.IsPurchased(IStoreIDS.REMOVE_AD)));
    }

    void PlayParticleSystem(ParticleSystem ps) {
        // Stopping first restarts the effect from its beginning even if it is still playing.
        ps.Stop();
        ps.Play();
        SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
    }

    void OfferCharacterPurchase() {
        if (IsToOfferCharacterPurchase()) {
            characterPurchaseButton.SetActive(true);
        }
        else {
            characterPurchaseButton.SetActive(false);
        }
    }

    public void GiveRandomCharacter() {
        // The balance must reach GlobalData.playerPrice before anything is unlocked. Otherwise the
        // button is hidden and a shake and a sound give feedback.
        if (IStore.GetBalance("vc") >= GlobalData.playerPrice) {
            // Removes the model currently shown, found as the holder's child named "Character",
            // before the unlocked one is placed there.
            DestroyImmediate(characterHolder.transform.Find("Character").gameObject);
            GameObject characterPrefab = PurchaseManager.instance.UnlockRandomUniquePlayer();
            GameObject givenCharacter = Instantiate(characterPrefab, characterHolder.transform);
            // Zeroed local position and rotation put the new model exactly at the holder's origin.
            givenCharacter.transform.localPosition = Vector3.zero;
            givenCharacter.transform.localRotation = Quaternion.identity;
            characterPurchaseButton.SetActive(false);
            characterPurchaseSuccessButton.SetActive(true);
            PlayParticleSystem(starParticleCharacter);
            // Lets the ball manager pick up the newly unlocked character.
            BallManager.instance.UpdateCharacters();
        }
        else {
            characterPurchaseButton.SetActive(false);
            Shaker.instance.Shake();
            SoundManager.instance.PlaySound(SoundManager.instance.sound_NotEnoughRuby);
        }
    }

    bool IsToOfferCharacterPurchase() {
        return PurchaseManager.instance.IsToShowPlayer();
    }
}
