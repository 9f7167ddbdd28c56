/*
 * Shows a one-time celebration when the last game's score equals the stored best score. Start
 * hides the badge, text and particles, then checks Stats unless GlobalData.disableMenuUI is set.
 * For a qualifying score it zooms the badge in, plays the particles and plays the high-score
 * sound. Each celebrated score value is remembered as its own PlayerPrefs key, and the very first
 * qualifying best is only recorded, never shown. OnGamePlay hides everything again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BestScoreManager : MonoBehaviour
{
    public GameObject bestScoreParent;

    public ParticleSystem[] bestScoreParticlesHighEnd;

    public GameObject bestScoreBadgeGO;
    public UnityEngine.UI.Image bestScoreBadgeImage;
    public RectTransform bestScoreBadgeRect;

    public GameObject bestScoreText;

    private const string KEY_SKIP_FIRST_BEST = "KeySkipFirstBest";

    private Vector3 zoomedScale = new Vector3(8f, 8f, 1.0f);
    private Vector3 normalScale = new Vector3(0.8f, 0.8f, 1.0f);

    void OnEnable()
    {
        GameManager.OnGamePlay += this.OnGamePlay;
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= this.OnGamePlay;
    }

    private void OnGamePlay()
    {
        this.DisableAll();
    }

    void Start()
    {
        this.DisableAll();

        if (GlobalData.disableMenuUI == false)
        {
            this.CheckToShowBestScoreCelebration();
        }
    }

    private void DisableAll()
    {
        this.bestScoreParent.SetActive(false);
        this.bestScoreBadgeGO.SetActive(false);
        this.bestScoreText.SetActive(false);
        for (int i = 0; i < this.bestScoreParticlesHighEnd.Length; i++)
        {
            this.bestScoreParticlesHighEnd[i].Stop();
            this.bestScoreParticlesHighEnd[i].gameObject.SetActive(false);
        }
    }

    private void CheckToShowBestScoreCelebration()
    {
        // A score of 0 is excluded, so a game that scored nothing is not treated as a best score.
        if (Stats.GetLastGamePlayScore() != 0 && Stats.GetLastGamePlayScore() == Stats.GetBestScore("Default"))
        {
            if (PlayerPrefs.HasKey(KEY_SKIP_FIRST_BEST) == true)
            {
                // The score as a string, for example "42", is the key. Each distinct best value
                // therefore celebrates once, and reaching the same best again stays silent.
                if (PlayerPrefs.HasKey(Stats.GetLastGamePlayScore().ToString()) == false)
                {
                    PlayerPrefs.SetInt(Stats.GetLastGamePlayScore().ToString(), 1);
                    this.ZoomOut();

                    for (int i = 0; i < this.bestScoreParticlesHighEnd.Length; i++)
                    {
                        this.bestScoreParticlesHighEnd[i].gameObject.SetActive(true);
                        this.bestScoreParticlesHighEnd[i].Stop();
                        this.bestScoreParticlesHighEnd[i].Play();
                    }

                    SoundManager.instance.PlaySound(SoundManager.instance.sound_HighScore);
                }
            }
            else
            {
                // The first qualifying best only sets the skip flag and marks its score, with no
                // animation or sound.
                PlayerPrefs.SetInt(KEY_SKIP_FIRST_BEST, 1);
                PlayerPrefs.SetInt(Stats.GetLastGamePlayScore().ToString(), 1);
            }
        }
    }

    void ZoomOut()
    {
        this.bestScoreBadgeRect.localScale = this.zoomedScale;
        this.bestScoreBadgeGO.SetActive(true);

        StartCoroutine(this.ZoomingOut());
    }

    IEnumerator ZoomingOut()
    {
        float time = 0.2f;
        // For example, at t = 0.1 of 0.2 seconds the percentage is 0.5, and the x and y scale is
        // halfway from 8 to 0.8, which is 4.4.
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            float percentage = t / time;

            this.bestScoreBadgeRect.localScale = Vector3.Lerp(zoomedScale, this.normalScale, percentage);

            yield return null;
        }

        // The loop exits once t passes 0.2 without the percentage reaching exactly 1, so the final
        // scale is set explicitly before the text appears.
        this.bestScoreBadgeRect.localScale = this.normalScale;

        this.bestScoreText.SetActive(true);
    }
}
