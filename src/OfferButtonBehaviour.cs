using UnityEngine;

/// <summary>
/// The garden's offer button. IsEngaging is true while its offer is open.
/// </summary>
public class OfferButtonBehaviour : MonoBehaviour
{
    public bool IsEngaging;
}
