using UnityEngine;

/// <summary>
/// Turns the character shown in the shop slowly about y.
/// </summary>
public class CharacterRotation : MonoBehaviour
{
    public static CharacterRotation Instance;

    public Transform characterTransform;
    public float speed = 30f;

    void Awake()
    {
        Instance = Instance == null ? this : Instance;
    }

    void Update()
    {
        if (characterTransform == null)
            return;

        characterTransform.localRotation = characterTransform.localRotation * Quaternion.AngleAxis(speed * Time.deltaTime, Vectors.v3_up);
    }
}
