/*
 * Controls a button that offers currency for watching a video. A check repeated every four seconds
 * enables the button only when a video is available, the purchase checked in IsVideoAvailable has
 * not been made, and the balance read from IStore is under 100. Pressing the button disables it,
 * shows the ad and, one second later, grants 25 currency with a particle effect and a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class RubyForVideo : MonoBehaviour
{
    public static RubyForVideo instance;

    public GameObject disableImage;
    public Button button;
    public ButtonAnimation buttonAnimation;
    public ParticleSystem particle;

    private void Awake()
    {
        instance = instance ? instance : this;
    }

    private void OnEnable()
    {
        // Starts disabled each time the object is enabled, until the next check runs.
        disableImage.SetActive(true);
        button.enabled = false;
        buttonAnimation.enabled = false;
    }

    private void Start()
    {
        InvokeRepeating("CheckToShowRubyForVideo", 0.1f, 4.0f);
    }

    private void CheckToShowRubyForVideo()
    {
        if (IsVideoAvailable() && IStore.GetBalance("vc") < 100)
        {
            disableImage.SetActive(false);
            button.enabled = true;
            buttonAnimation.enabled = true;
        }
        else
        {
            disableImage.SetActive(true);
            button.enabled = false;
            buttonAnimation.enabled = false;
        }
    }

    private bool IsVideoAvailable()
    {
        return AdExpert.instance.IsVideoAvailable() && !IStore.IsPurchased(".removead");
    }

    public void ShowVideo()
    {
        disableImage.SetActive(true);
        button.enabled = false;
        buttonAnimation.enabled = false;

        AnalyticsService.ReportEvent("fortune_wheel_video_ad_clicked");
        AdExpert.instance.ShowVideoAd(null);

        // The reward runs on this timer; ShowVideoAd is given no callback.
        Invoke("DoCelebration", 1f);
    }

    public void DoCelebration()
    {
        CurrencyManager.instance.GiveVirtualCurrency(25);

        PlayParticle();
        PlaySound();
    }

    private void PlayParticle()
    {
        // Stopping first makes the effect restart from the beginning if it is still playing.
        particle.Stop();
        particle.Play();
    }

    private void PlaySound()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
    }
}
