/*
 * Keeps the sound and music button icons in step with the saved settings: it listens to
 * SoundManager's toggle events while enabled and re-reads each PlayerPrefs key to pick the on or
 * off sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    public Sprite soundOn;
    public Sprite soundOff;
    public Image soundImage;

    public Sprite musicOn;
    public Sprite musicOff;
    public Image musicImage;

    void OnEnable()
    {
        SoundManager.OnSoundToggled += OnSoundToggled;
        SoundManager.OnBgSoundToggled += OnBgSoundToggled;
    }

    void OnDisable()
    {
        SoundManager.OnSoundToggled -= OnSoundToggled;
        SoundManager.OnBgSoundToggled -= OnBgSoundToggled;
    }

    void Start()
    {
        // The events fire only on a toggle, so the icons are set once here from the values already
        // saved.
        OnSoundToggled();
        OnBgSoundToggled();
    }

    private void OnSoundToggled()
    {
        // A missing key reads as 0, which shows the on sprite.
        int soundKey = PlayerPrefs.GetInt(SoundManager.SOUND_KEY);
        // Toggling between sound on / off
        if (soundKey == 0)
        {
            soundImage.sprite = soundOn;
        }
        else
        {
            soundImage.sprite = soundOff;
        }
    }

    private void OnBgSoundToggled()
    {
        int bgSoundKey = PlayerPrefs.GetInt(SoundManager.BG_SOUND_KEY);
        // Toggling between bg sound on / off
        if (bgSoundKey == 0)
        {
            musicImage.sprite = musicOn;
        }
        else
        {
            musicImage.sprite = musicOff;
        }
    }
}
