using UnityEngine;

/// <summary>
/// One garden of a garden scene. mIndex is its place in PlayerData.gardens, mInfo its saved state.
/// The ground's drop line is child 3 of child 1 (FoodDragBehaviour reads it).
/// </summary>
public class GardenBehaviour : MonoBehaviour
{
    public GardenInfo mInfo;
    public int mIndex;
}
