using UnityEngine;

/// <summary>
/// A cat in the garden: what it is doing, and whether a big effect (giant toy) has made it giant.
/// </summary>
public class MeowBehaviour : MonoBehaviour
{
    public MeowState meowState;
    public bool underBigEffect;
}
