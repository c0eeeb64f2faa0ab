/*
 * Holds the player's fish count and hands out portions to a drag item when tapped. The local count
 * mirrors PlayerData.Current.fish. A tap moves up to 30 fish from the bowl to the drag item, which
 * later either drops them on the ground or returns them through AddFood.
 */
using UnityEngine;

public class FoodBowlBehaviour : MonoBehaviour
{
	public FoodDragBehaviour dragItem;
	public TextMesh txtNum;

	private int foods;
	public CircleCollider2D col;

	private int maxPerDrag = 30;


	// Use this for initialization
	void Start()
	{
		foods = PlayerData.Current.fish;
		if (foods <= 0)
		{
			txtNum.text = "+90";
		}
		else
		{
			txtNum.text = foods.ToString();
		}
	}

	public void DisableRaycast()
	{
		col.enabled = false;
	}

	public void EnableRaycast()
	{
		col.enabled = true;
	}

	public void OnMouseDown()
	{
		//Check is touch
		if (MonoSingleton<SimulationInstanceBehaviour>.Instance != null) {
			if (PanelItemBehaviour.Instance.state == Panel.State.APPEAR) {
				return;
			}
			if ((MonoSingleton<SimulationInstanceBehaviour>.Instance.isStartMoving)) {
				return;
			}
		} else if (Singleton<FriendZoneController>.Instance.isCameraMoving) {
			return;
		}
		DisableRaycast();
		dragItem.Reset();
	
		// For example, 45 fish give a drag of 30 and leave 15, while 12 fish give a drag of 12 and
		// leave 0.
		if (foods >= maxPerDrag)
		{
			dragItem.gameObject.SetActive(true);
			dragItem.numOfFood = maxPerDrag;
			foods -= maxPerDrag;
			dragItem.txtNum.text = dragItem.numOfFood.ToString();
		}
		else if (foods > 0)
		{
			dragItem.gameObject.SetActive(true);
			dragItem.numOfFood = foods;
			foods = 0;
			dragItem.txtNum.text = dragItem.numOfFood.ToString();
		}
		else
		{
			// An empty bowl opens the more-food dialog instead. The collider is re-enabled here
			// because no drag item will do it.
			if (MonoSingleton<SimulationInstanceBehaviour>.Instance != null) {
				Singleton<DressingRoomBehaviour>.Instance.HidePanel ();
				MonoSingleton<SimulationInstanceBehaviour>.Instance.hideUI (false,true);
				MonoSingleton<SimulationInstanceBehaviour>.Instance.HUD.SetActive (true);
				MonoSingleton<SimulationInstanceBehaviour>.Instance.DisableTouchHUD ();
			} else {
				Singleton<FriendZoneController>.Instance.hideUI ();
			}
			AppManager.ShowDialog("prefabs/simulation/DialogMoreFood");
			EnableRaycast();
		}
		UpdateFoodNumber();
	}

	public void UpdateFoodNumber()
	{
		// Only zero shows "+90"; the overload below also treats negative counts that way.
		if (foods == 0)
		{
			txtNum.text = "+90";
		}
		else
		{
			txtNum.text = foods.ToString();
		}
	}

	public void UpdateFoodNumber(int value)
	{
		foods = value;
		if (foods <= 0)
		{
			txtNum.text = "+90";
		}
		else
		{
			txtNum.text = foods.ToString();
		}
		// Updates the stored count without saving it, whereas AddFood also saves.
		PlayerData.Current.fish = foods;
	}



	public void AddFood(int num)
	{
		foods += num;
		UpdateFoodNumber();
		PlayerData.Current.fish = foods;
		PlayerData.Save();
	}

	public int GetFoods()
	{
		return foods;
	}
}
