using UnityEngine;

/// <summary>
/// The black overlay laid over a scene behind a popup or a tutorial step.
/// </summary>
public class BlackOverlayBehaviour : MonoBehaviour
{
    public void turnOff()
    {
        gameObject.SetActive(false);
    }
}
