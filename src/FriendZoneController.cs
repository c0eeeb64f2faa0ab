using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A friend's garden scene: the garden in view, the food bowl, and the bowls the player places
/// there, listed as a donation to the friend.
/// </summary>
public class FriendZoneController : Singleton<FriendZoneController>
{
    public bool isCameraMoving;
    public GardenBehaviour currentGarden;
    public FoodBowlBehaviour foodBowl;
    public List<FishBowlProp> listFishbowlDonate = new List<FishBowlProp>();
    public GameObject UI;

    public void hideUI()
    {
        UI.SetActive(false);
    }

    public Vector3 GetCurrentCameraPosition()
    {
        return Camera.main.transform.position;
    }
}
