using System.Collections;
using System.Collections.Generic;
using Simulation;
using UnityEngine;

/// <summary>
/// The box opening of the garden scene: opens the waiting boxes one a second and gives the player
/// what each holds. Complete while no opening runs.
/// </summary>
public class UnboxReward : MonoBehaviour
{
    public static UnboxReward Instance;
    public GameObject box;
    bool isComplete = true;

    void Awake()
    {
        Instance = this;
    }

    public bool IsCompleteUnboxReward()
    {
        return isComplete;
    }

    /// <summary>
    /// Takes the boxes out of the list as it opens them; each opened box is saved at once.
    /// </summary>
    public IEnumerator Unbox(List<int> boxes)
    {
        isComplete = false;
        box.SetActive(true);
        while (boxes.Count > 0)
        {
            int type = boxes[0];
            boxes.RemoveAt(0);
            PlayerData.Current.coin += UnboxableDataBase.COINS[type];
            PlayerData.Current.diamond += UnboxableDataBase.DIAMONDS[type];
            // AddFood writes the fish to PlayerData and saves.
            MonoSingleton<SimulationInstanceBehaviour>.Instance.foodBowl.AddFood(UnboxableDataBase.FISH[type]);
            MonoSingleton<SimulationInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
            yield return new WaitForSeconds(1f);
        }
        box.SetActive(false);
        isComplete = true;
    }
}
