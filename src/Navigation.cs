/*
 * Loads the scene tied to each LEVEL in place of the open scene; the first Navigation to wake
 * stays the shared instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene of each level by name.
/// </summary>
public class Navigation : MonoBehaviour
{
    public static Navigation instance;

    public enum LEVEL { GAMEPLAY, PURCHASE, FORTUNEWHEEL, LANGUAGE }

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    public void LoadLevel(LEVEL level)
    {
        // Scene names must match scenes in the build exactly; a LEVEL value outside these cases
        // loads nothing.
        switch (level)
        {
            case LEVEL.GAMEPLAY:
                SceneManager.LoadScene("Gameplay");
                break;
            case LEVEL.PURCHASE:
                SceneManager.LoadScene("Purchase");
                break;
            case LEVEL.FORTUNEWHEEL:
                SceneManager.LoadScene("FortuneWheel");
                break;
            case LEVEL.LANGUAGE:
                SceneManager.LoadScene("Language");
                break;
        }
    }
}
