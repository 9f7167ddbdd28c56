/*
 * Keeps the game's audio on/off choices in PlayerPrefs and applies them. A master sound key mutes
 * or unmutes everything through AudioListener.volume, and a separate music key controls only the
 * background AudioSource. For both keys, 0 means on, so with no saved keys sound and music start
 * on. The toggle methods flip a key, apply it, then raise a static event so UI listeners can
 * redraw their icons.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first SoundManager to wake; later instances leave it pointing at that
    /// first one.
    /// </summary>
    public static SoundManager instance;

    public const string SOUND_KEY = "soundKey";
    public const string BG_SOUND_KEY = "bgSoundKey";
    /// <summary>
    /// Initialised with an empty delegate so raising the event needs no null check even when no
    /// listener is subscribed.
    /// </summary>
    public static System.Action OnSoundToggled = delegate { };
    public static System.Action OnBgSoundToggled = delegate { };

    [SerializeField]
    public AudioSource sound_Bg; //0
    public AudioSource sound_Button; //1
    public AudioSource sound_Celebration; //2
    public AudioSource sound_RubyGet; //3
    public AudioSource sound_HighScore; //4
    public AudioSource sound_NotEnoughRuby; //5
    public AudioSource sound_GameOver; //6

    public AudioSource sound_spin_running; //7
    public AudioSource sound_spin_stop; //8
    public AudioSource sound_spin_youWin; //9
    public AudioSource sound_spin_tick; //10

    public AudioSource sound_jump; //11
    public AudioSource sound_clone; //12
    public AudioSource sound_power; //13

    public static int index = 0;

    private void Awake()
    {
        instance = (instance == null) ? this : instance;
    }

    void Start()
    {
        // Applies the saved state once at startup; while master sound is off, music stays stopped
        // whatever the music key says.
        CheckSound();
    }

    void CheckSound()
    {
        int soundKey = PlayerPrefs.GetInt(SOUND_KEY);

        if (soundKey == 0)
        {
            AudioListener.volume = 1;

            int bgSoundKey = PlayerPrefs.GetInt(BG_SOUND_KEY);
            if (bgSoundKey == 0)
            {
                // Stopping before Play restarts the music from its beginning rather than resuming
                // it.
                sound_Bg.Stop();
                sound_Bg.Play();
            }
            else
            {
                sound_Bg.Stop();
            }
        }
        else
        {
            AudioListener.volume = 0;
            sound_Bg.Stop();
        }
    }

    public void ToggleSound()
    {
        int soundKey = PlayerPrefs.GetInt(SOUND_KEY);

        // Toggle between sound on and off state
        if (soundKey == 0)
        {
            // Master off mutes every source through the listener and also stops the music, so
            // turning it back on decides afresh whether music should play.
            PlayerPrefs.SetInt(SOUND_KEY, 1);
            AudioListener.volume = 0;
            sound_Bg.Stop();
        }
        else
        {
            // Turning sound back on restarts music only when the music key is 0.
            PlayerPrefs.SetInt(SOUND_KEY, 0);
            AudioListener.volume = 1;

            sound_Bg.Stop();
            if (PlayerPrefs.GetInt(BG_SOUND_KEY) == 0)
                sound_Bg.Play();
        }

        OnSoundToggled(); // toggle on state image
    }

    public void ToggleBgSound()
    {
        int bgSoundKey = PlayerPrefs.GetInt(BG_SOUND_KEY);
        // Toggle between background sound on and off state
        if (bgSoundKey == 0)
        {
            // Only the music source is affected and master volume is left alone, so turning music
            // on while master sound is muted plays it silently.
            PlayerPrefs.SetInt(BG_SOUND_KEY, 1);

            sound_Bg.Stop();
        }
        else
        {
            PlayerPrefs.SetInt(BG_SOUND_KEY, 0);

            sound_Bg.Stop();
            sound_Bg.Play();
        }

        OnBgSoundToggled(); // toggle on state image for bg sound
    }

    // ================= Play ===================

    public void PlaySound(AudioSource audioSource)
    {
        audioSource.Play();
    }

    public void StopSound(AudioSource audioSource)
    {
        if (audioSource == null)
            return;

        audioSource.Stop();
    }
}
