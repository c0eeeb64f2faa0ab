using UnityEngine;

/// <summary>
/// The tile under a board cell. A jelly tile loses its jelly when hit; a chocolate cat may sit on it.
/// </summary>
public class BoardTileBehaviour : MonoBehaviour
{
    public bool HasJelly;
    public GameObject ChocolateCat;

    public void hit()
    {
        HasJelly = false;
    }
}
