using UnityEngine;

/// <summary>
/// Gives the scene's instance of T; after a level load, Get finds the new scene's instance.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Get()
    {
        // A destroyed instance equals null, so the old scene's instance is never returned.
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
        }
        return instance;
    }
}
