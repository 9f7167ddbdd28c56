using UnityEngine;

/// <summary>
/// The scene's T, or a new GameObject with a T when there is none.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = Object.FindObjectOfType<T>();

            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();

            return instance;
        }
    }
}
