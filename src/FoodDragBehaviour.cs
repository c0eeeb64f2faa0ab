/*
 * Drag item carrying fish taken from the bowl. While the mouse button is held, it follows the
 * pointer within the garden bounds. On release it either drops a food object on the ground or
 * returns the fish to the bowl, then moves back to its start position, hides itself and re-enables
 * the bowl's collider.
 */
using UnityEngine;

public class FoodDragBehaviour : MonoBehaviour
{
	public FoodBowlBehaviour foodBowl;
	public GameObject foodPrefab;
	public int numOfFood;
	public TextMesh txtNum;
	private Vector3 startPos;
	private Vector3 currentGardenPos;
	private bool canDrag;

	// Use this for initialization
	void Start()
	{
		startPos = transform.position;
		if (MonoSingleton<SimulationInstanceBehaviour>.Instance != null) {
			currentGardenPos = MonoSingleton<SimulationInstanceBehaviour>.Instance.currentGarden.transform.position;
		} else {
			currentGardenPos = Singleton<FriendZoneController>.Instance.GetCurrentCameraPosition ();
		}
	}

	void Update()
	{
		// Release handling runs on the first frame the button is up. EndDrag then deactivates the
		// object, so Update stops.
		if (Input.GetMouseButton(0) && canDrag)
		{
			UpdateDrag();
		}
		else
		{
			OnMouseRelease();
		}
	}

	public void UpdateDrag()
	{
		// Position is clamped to a y of at most 7.5 and to within 4.6 either side of the garden,
		// e.g. garden x 10 and pointer x 16 give x 14.6.
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		//trying to drag under garden ground
		if (pos.y > 7.5f)
		{
			pos.y = 7.5f;
		}
		//left edge
		if (pos.x - currentGardenPos.x < -4.6f)
		{
			pos.x = currentGardenPos.x - 4.6f;
		}
		//right edge
		if (pos.x - currentGardenPos.x > 4.6f)
		{
			pos.x = currentGardenPos.x + 4.6f;
		}
		transform.position = new Vector3(pos.x, pos.y, 0);
	}

	public void Reset()
	{
		if (MonoSingleton<SimulationInstanceBehaviour>.Instance != null) {
			currentGardenPos = MonoSingleton<SimulationInstanceBehaviour>.Instance.currentGarden.transform.position;
		} else {
			currentGardenPos = Singleton<FriendZoneController>.Instance.GetCurrentCameraPosition ();
		}
		// The bowl calls this before activating the drag, so the garden position is current for
		// the clamping.
		canDrag = true;
	}

	public void OnMouseRelease()
	{
		Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 1.0f);
		bool isObstacle = false;
		for (int i = 0; i < cols.Length; i++)
		{
			if (cols[i].tag == "obstacle")
			{
				isObstacle = true;
				break;
			}
		}
		float lmtHeight = transform.position.y;
		GardenInfo info;
		if (MonoSingleton<SimulationInstanceBehaviour>.Instance != null) {
			lmtHeight = MonoSingleton<SimulationInstanceBehaviour>.Instance.currentGarden.transform.GetChild (1).GetChild (3).position.y;
			info = MonoSingleton<SimulationInstanceBehaviour>.Instance.currentGarden.mInfo;
		} else {
			lmtHeight = Singleton<FriendZoneController>.Instance.currentGarden.transform.GetChild (1).GetChild (3).position.y;
			info = Singleton<FriendZoneController>.Instance.currentGarden.mInfo;
		}

		// Food is placed only above the garden's limit height plus 1, with no collider tagged
		// "obstacle" within radius 1, and in an unblocked garden; otherwise it goes back to the
		// bowl.
		if (transform.position.y > (lmtHeight+1) && !isObstacle && info.isUnblock)
		{
			OnDragOnGround();
		}
		else
		{
			OnDragOnFoodBowl();
		}
		
		EndDrag();
		canDrag = false;
	}

	public void OnDragOnFoodBowl()
	{
		foodBowl.AddFood(numOfFood);
	}

	public void OnDragOnGround()
	{
		GameObject food = Instantiate(foodPrefab);
		if (MonoSingleton<SimulationInstanceBehaviour>.Instance != null) {
			food.transform.SetParent (MonoSingleton<SimulationInstanceBehaviour>.Instance.currentGarden.transform);
		} else {
			food.transform.SetParent (Singleton<FriendZoneController>.Instance.currentGarden.transform);
		}
		Vector3 pos = transform.position;
		pos.z = 5f;
		food.transform.position = pos;
		FishBowlBehavior bowl = food.GetComponent<FishBowlBehavior>();
		bowl.prop.NumOfFood = numOfFood;
		bowl.Save();
		// The bowl's count already excludes this portion, so storing it here persists the
		// deduction made on tap.
		PlayerData.Current.fish = this.foodBowl.GetFoods();
		PlayerData.Current.numOfTimesToFeed++;
		PlayerData.Save();
	}

	public void EndDrag()
	{
		transform.position = startPos;
		gameObject.SetActive(false);
		foodBowl.EnableRaycast();
	}
}
