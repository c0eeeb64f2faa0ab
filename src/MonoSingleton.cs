using UnityEngine;

/// <summary>
/// Base of the scene's own managers. Instance is the live T in the scene, or null when the scene
/// has none (SimulationInstanceBehaviour.Instance != null tells the player's garden from a friend's).
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
            }
            return mInstance;
        }
    }
}
