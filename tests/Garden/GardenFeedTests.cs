using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GardenFeedTests : GardenTest
{
    [Fact] // a drag of 30 fish dropped on open ground places a bowl, saved with the fish left.
    public void FoodDroppedOnGroundPlacesABowl()
    {
        PlayerData.Current.fish = 70;
        LoadGarden();
        DragFood(1, 4);
        FishBowlBehavior placed = Object.FindObjectOfType<FishBowlBehavior>();
        Assert.Equal(new Vector3(1, 4, 5), placed.transform.position);
        Assert.Equal(Sim.currentGarden.transform, placed.transform.parent);
        Assert.False(Bowl.dragItem.gameObject.activeSelf);
        Assert.True(Bowl.col.enabled);
        Assert.Equal("40", Bowl.txtNum.text);
        EngineHost.Run(1);
        Assert.False(Sim.IsInFirstTimesTutorial);
        ReloadSave();
        Assert.Equal(40, PlayerData.Current.fish);
        Assert.Equal(1, PlayerData.Current.numOfTimesToFeed);
        Assert.Equal(30, Assert.Single(PlayerData.Current.fishBowls).NumOfFood);
    }

    [Theory] // Food goes back to the bowl when dropped too low, near an obstacle, or in a locked garden.
    [InlineData(1f, 0.5f, false, false)]
    [InlineData(1f, 4f, true, false)]
    [InlineData(1f, 4f, false, true)]
    public void FoodRefusedGoesBackToTheBowl(float x, float y, bool obstacle, bool locked)
    {
        PlayerData.Current.fish = 70;
        PlayerData.Current.gardens[0].isUnblock = !locked;
        LoadGarden();
        if (obstacle)
        {
            CircleCollider2D rock = Make<CircleCollider2D>();
            rock.tag = "obstacle";
            rock.transform.position = new Vector3(x + 0.5f, y, 0);
        }
        DragFood(x, y);
        Assert.Null(Object.FindObjectOfType<FishBowlBehavior>());
        Assert.Equal("70", Bowl.txtNum.text);
        ReloadSave();
        Assert.Equal(70, PlayerData.Current.fish);
        Assert.Empty(PlayerData.Current.fishBowls);
    }

    [Theory] // A press takes at most 30 fish; the save changes only when the drag ends.
    [InlineData(70, 30, "40")]
    [InlineData(10, 10, "+90")]
    public void APressTakesAtMost30Fish(int fish, int taken, string left)
    {
        PlayerData.Current.fish = fish;
        LoadGarden();
        Bowl.SendMessage("OnMouseDown");
        Assert.Equal(taken, Bowl.dragItem.numOfFood);
        Assert.Equal(taken.ToString(), Bowl.dragItem.txtNum.text);
        Assert.Equal(left, Bowl.txtNum.text);
        Assert.False(Bowl.col.enabled);
        Assert.Equal(fish, PlayerData.Current.fish);
    }

    [Fact] // An empty bowl asks for more food: the dialog opens over the HUD, which takes no touch.
    public void EmptyBowlAsksForMoreFood()
    {
        Prefab<Dialog>(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_FOOD);
        LoadGarden();
        DressingRoomBehaviour first = DressingRoomBehaviour.Instance;
        LoadGarden(); // a later garden scene: its own dressing room answers
        Assert.False(first);
        Bowl.SendMessage("OnMouseDown");
        Assert.True(AppManager.mCurrentActiveDialog);
        Assert.False(Bowl.dragItem.gameObject.activeSelf);
        Assert.True(Bowl.col.enabled);
        Assert.False(Sim.UI.activeSelf);
        Assert.True(Sim.HUD.activeSelf);
        Assert.False(Sim.HUD.GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(DressingRoomBehaviour.DressingRoomState.Disappear, DressingRoomBehaviour.Instance.state);
    }

    [Fact] // saved bowls come back with the scene; an eaten-up bowl leaves the save and the scene.
    public void SavedBowlsComeBackAndEmptyOnesGo()
    {
        PlayerData.Current.fishBowls.Add(new FishBowlProp { NumOfFood = 20, PosX = 1, PosY = 4, PosZ = 5, GardenIndex = 1 });
        LoadGarden();
        FishBowlBehavior bowl = Object.FindObjectOfType<FishBowlBehavior>();
        Assert.Equal(new Vector3(1, 4, 5), bowl.transform.position);
        Assert.Equal(Sim.gardens[1].transform, bowl.transform.parent);
        Assert.Single(PlayerData.Current.fishBowls);
        bowl.prop.NumOfFood = 0;
        RunSeconds(0.2f);
        Assert.Empty(PlayerData.Current.fishBowls);
        Assert.Null(Object.FindObjectOfType<FishBowlBehavior>());
    }

    [Theory] // Each garden scene keeps its bowls in its own list; other scenes keep none.
    [InlineData("State_Simulation", 1, 0, 0)]
    [InlineData("State_Simulation_Sky", 0, 1, 0)]
    [InlineData("State_Simulation_WonderLand", 0, 0, 1)]
    [InlineData("State_Other", 0, 0, 0)]
    public void BowlListIsNamedByScene(string scene, int earth, int sky, int wonderland)
    {
        LoadGarden(scene);
        Object.Instantiate(BowlPrefab).GetComponent<FishBowlBehavior>().prop.NumOfFood = 10;
        EngineHost.Run(1);
        Assert.Equal(earth, PlayerData.Current.fishBowls.Count);
        Assert.Equal(sky, PlayerData.Current.fishBowlsSkyGarden.Count);
        Assert.Equal(wonderland, PlayerData.Current.fishBowlsWonderLand.Count);
    }

    [Fact] // A bowl taken back flies to the food bowl, which gets its fish when it lands.
    public void BowlReturnedGivesItsFishBack()
    {
        PlayerData.Current.fish = 70;
        LoadGarden();
        FishBowlBehavior bowl = Object.Instantiate(BowlPrefab).GetComponent<FishBowlBehavior>();
        bowl.prop.NumOfFood = 20;
        EngineHost.Run(1);
        bowl.ReturnInventory();
        Assert.Empty(PlayerData.Current.fishBowls);
        Assert.Equal(70, Bowl.GetFoods());
        RunSeconds(1f);
        Assert.Equal(90, Bowl.GetFoods());
        Assert.Null(Object.FindObjectOfType<FishBowlBehavior>());
        ReloadSave();
        Assert.Equal(90, PlayerData.Current.fish);
    }

    [Fact] // In a friend's garden a dropped bowl is listed as a donation (a copy) and not saved as the player's.
    public void FriendsGardenListsTheBowlAsDonation()
    {
        PlayerData.Current.fish = 70;
        EngineHost.RegisterScene("State_FriendZone1", () =>
        {
            MakeCamera();
            FriendZoneController friend = Make<FriendZoneController>();
            friend.currentGarden = MakeGarden(3, 0f);
            friend.currentGarden.mInfo.isUnblock = true;
            friend.foodBowl = Bowl = MakeBowl();
            friend.UI = new GameObject("UI");
        });
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("State_FriendZone1");
        EngineHost.Run(2);
        DragFood(1, 4);
        EngineHost.Run(1);
        FishBowlProp donated = Assert.Single(FriendZoneController.Instance.listFishbowlDonate);
        Assert.Equal(3, donated.GardenIndex);
        Assert.Equal(30, donated.NumOfFood);
        Assert.NotSame(Object.FindObjectOfType<FishBowlBehavior>().prop, donated);
        Assert.Empty(PlayerData.Current.fishBowls);
        Assert.Equal(40, PlayerData.Current.fish);
    }
}
