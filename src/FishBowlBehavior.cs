/*
 * Food bowls placed in a garden. FishBowlProp holds a bowl's saved state, and FishBowlBehavior
 * drives its scene object. On Start the bowl records its live position. In the player's own garden
 * it adds its prop to the PlayerData list picked by the active scene name; otherwise it adds a
 * copy to FriendZoneController's donate list. Once NumOfFood falls to zero, Update hides the bowl,
 * removes its record and destroys it. ReturnInventory instead flies the bowl to the food bowl and
 * credits its remaining food there on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

[System.Serializable]
public class FishBowlProp
{
    public int NumOfFood;
    public float PosX;
    public float PosY;
    public float PosZ;
    public int GardenIndex;

    public FishBowlProp()
    {

    }

    /// <summary>
    /// Copies every field, so the friend-garden donate list gets its own record rather than sharing
    /// this bowl's prop.
    /// </summary>
    public FishBowlProp(FishBowlProp clone)
    {
        NumOfFood = clone.NumOfFood;
        PosX = clone.PosX;
        PosY = clone.PosY;
        PosZ = clone.PosZ;
        GardenIndex = clone.GardenIndex;
    }

    /// <summary>
    /// Each value is turned to text and then parsed, so boxed numbers and numeric strings both
    /// work. A missing key throws KeyNotFoundException and non-numeric text throws FormatException;
    /// floats parse with the current culture.
    /// </summary>
    public FishBowlProp(Dictionary<string, object> dict)
    {
        NumOfFood = int.Parse(dict["NumOfFood"].ToString());
        GardenIndex = int.Parse(dict["GardenIndex"].ToString());
        PosX = float.Parse(dict["PosX"].ToString());
        PosY = float.Parse(dict["PosY"].ToString());
        PosZ = float.Parse(dict["PosZ"].ToString());
    }
}
[System.Serializable]
public class FishBowlDonate
{
    public List<FishBowlProp> listProp;
}
public class FishBowlBehavior : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public Animator animator;

    /// <summary>
    /// Held by reference: Save puts this same object into PlayerData, so later changes to NumOfFood
    /// or position show in the saved list too. FishBowlProp does not override Equals, so Contains
    /// and Remove match this exact instance.
    /// </summary>
    public FishBowlProp prop;

    private Collider2D collision;

    public bool canEat = true;
    /// <summary>
    /// Cleared by ReturnInventory so that Update does not also remove and destroy a bowl that is
    /// flying back, and so a second ReturnInventory call does nothing.
    /// </summary>
    bool canDestroy = true;

    private void Awake()
    {
        collision = GetComponent<Collider2D>();
        // The collider stays off until Start has filled in position and garden index, so the bowl
        // cannot be clicked before its record exists.
        collision.enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        // Lower bowls draw on top: y = 2.5 gives (10 - 2.5) * 100 = 750, while y = 4 gives 600.
        spriteRenderer.sortingOrder = (int)((10f - transform.position.y) * 100);
        // Overwrites the stored position with the live one, so a donated bowl shifted in Load
        // keeps the shifted X from here on.
        prop.PosX = transform.position.x;
        prop.PosY = transform.position.y;
        prop.PosZ = transform.position.z;
        canDestroy = true;
        // For not friend garden
        if (SimulationInstanceBehaviour.Instance != null)
        {
            if (SimulationInstanceBehaviour.Instance.currentGarden != null)
            {
                prop.GardenIndex = SimulationInstanceBehaviour.Instance.currentGarden.mIndex;
            }
            Save();
        }
        // For friend garden
        else
        {
            // This branch relies on FriendZoneController.Instance being set whenever
            // SimulationInstanceBehaviour.Instance is not. A garden index above zero that was
            // already loaded is kept.
            if (FriendZoneController.Instance.currentGarden != null && prop.GardenIndex <= 0)
            {
                prop.GardenIndex = FriendZoneController.Instance.currentGarden.mIndex;
            }
            // A copy is added, so later changes to prop do not alter the donate record.
            FriendZoneController.Instance.listFishbowlDonate.Add(new FishBowlProp(prop));
        }
        collision.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The bowl is dropped once its food is used up, unless ReturnInventory has already taken
        // over.
        if (prop.NumOfFood <= 0 && canDestroy)
        {
            gameObject.SetActive(false);

            // The active scene name picks which garden list holds the record; any other scene
            // removes nothing.
            switch (SceneManager.GetActiveScene().name)
            {
                case "State_Simulation":
                    if (PlayerData.Current.fishBowls.Contains(prop))
                    {
                        PlayerData.Current.fishBowls.Remove(prop);
                    }
                    break;
                case "State_Simulation_Sky":
                    if (PlayerData.Current.fishBowlsSkyGarden.Contains(prop))
                    {
                        PlayerData.Current.fishBowlsSkyGarden.Remove(prop);
                    }
                    break;
                case "State_Simulation_WonderLand":
                    if (PlayerData.Current.fishBowlsWonderLand.Contains(prop))
                    {
                        PlayerData.Current.fishBowlsWonderLand.Remove(prop);
                    }
                    break;
                default:
                    break;
            }
            Destroy();
        }
    }

    private void Destroy()
    {
        // The object is removed after 0.1 s; it is already inactive, so Update no longer runs on
        // it in the meantime.
        UnityEngine.Object.Destroy(gameObject, 0.1f);
    }

    /// <summary>
    /// Keeps the given prop by reference rather than copying it, so Start later writes position and
    /// garden index back into the caller's object. Donated bowls are placed 15.3 units right of the
    /// stored X.
    /// </summary>
    public void Load(FishBowlProp fishBowlProp, bool isDonated = false)
    {
        prop = fishBowlProp;
        if (isDonated)
        {
            transform.position = new Vector3(prop.PosX + 15.3f, prop.PosY, prop.PosZ);
        }
        else
        {
            transform.position = new Vector3(prop.PosX, prop.PosY, prop.PosZ);
        }
    }

    /// <summary>
    /// Adds prop to the active scene's list unless it is already there, so repeated calls add no
    /// duplicates. Outside the player's own garden it does nothing.
    /// </summary>
    public void Save()
    {
        if (SimulationInstanceBehaviour.Instance == null)
        {
            return;
        }
        switch (SceneManager.GetActiveScene().name)
        {
            case "State_Simulation":
                if (!PlayerData.Current.fishBowls.Contains(prop))
                {
                    PlayerData.Current.fishBowls.Add(prop);
                }
                break;
            case "State_Simulation_Sky":
                if (!PlayerData.Current.fishBowlsSkyGarden.Contains(prop))
                {
                    PlayerData.Current.fishBowlsSkyGarden.Add(prop);
                }
                break;
            case "State_Simulation_WonderLand":
                if (!PlayerData.Current.fishBowlsWonderLand.Contains(prop))
                {
                    PlayerData.Current.fishBowlsWonderLand.Add(prop);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends the bowl into the garden's food bowl and gives back its remaining food. The record is
    /// removed at once, before the 0.8 s move, and the food is credited later in OnReturnComplete.
    /// </summary>
    public void ReturnInventory()
    {
        if (!canDestroy || SimulationInstanceBehaviour.Instance == null)
        {
            return;
        }

        // Eating and the collider are switched off at once, so nothing eats from or clicks the
        // bowl during the flight.
        canEat = false;
        canDestroy = false;
        collision.enabled = false;
        Vector3 foodBowlPosition = Vector3.zero;

        // For not friend
        if (SimulationInstanceBehaviour.Instance != null)
        {
            foodBowlPosition = SimulationInstanceBehaviour.Instance.foodBowl.transform.position;
            // Remove in data player
            switch (SceneManager.GetActiveScene().name)
            {
                case "State_Simulation":
                    if (PlayerData.Current.fishBowls.Contains(prop))
                    {
                        PlayerData.Current.fishBowls.Remove(prop);
                    }
                    break;
                case "State_Simulation_Sky":
                    if (PlayerData.Current.fishBowlsSkyGarden.Contains(prop))
                    {
                        PlayerData.Current.fishBowlsSkyGarden.Remove(prop);
                    }
                    break;
                case "State_Simulation_WonderLand":
                    if (PlayerData.Current.fishBowlsWonderLand.Contains(prop))
                    {
                        PlayerData.Current.fishBowlsWonderLand.Remove(prop);
                    }
                    break;
                default:
                    break;
            }
        }
        // For friend
        else
        {
            foodBowlPosition = FriendZoneController.Instance.foodBowl.transform.position;
            for (int i = 0; i < FriendZoneController.Instance.listFishbowlDonate.Count; i++)
            {
                var item = FriendZoneController.Instance.listFishbowlDonate[i];
                if (item.GardenIndex == prop.GardenIndex &&
                    item.PosX == prop.PosX && item.PosY == prop.PosY)
                {
                    item.NumOfFood = Mathf.Clamp(item.NumOfFood - prop.NumOfFood, 0, 30);
                    if (item.NumOfFood == 0)
                    {
                        FriendZoneController.Instance.listFishbowlDonate.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        spriteRenderer.transform.localPosition = Vector3.zero;
        spriteRenderer.sortingLayerName = "items";
        // The 0.5 s scale-up to 1.4 ends before the 0.8 s move finishes.
        transform.DOMove(foodBowlPosition, 0.8f).SetEase(Ease.InBack).OnComplete(OnReturnComplete);

        transform.DOScale(1.4f, 0.5f);
    }

    void OnReturnComplete()
    {       
        if (SimulationInstanceBehaviour.Instance != null)
        {
            // Credits whatever food is left, which is less than the bowl started with if some of
            // it was eaten.
            MonoSingleton<SimulationInstanceBehaviour>.Instance.foodBowl.AddFood(prop.NumOfFood);
        }
        else
        {
            FriendZoneController.Instance.foodBowl.AddFood(prop.NumOfFood);
        }

        Destroy(gameObject);
    }
}
