// The start: plays the host's part that Unity plays for the game. It registers the garden scene
// (the game's classes on GameObjects, wired as the scene file wires them), loads it through the
// loading screen, and plays a player's press on the food bowl and drag onto the ground.
// Each run starts from a fresh save: a player with 90 fish.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("garden").FullName);
        PlayerData.Current.fish = 90;
        PlayerData.Save();

        EngineHost.RegisterScene(GameConsts.DEFAULT_SCENE_SIMULATION_NAME, BuildGarden);
        BuildLoadingScreen();
        NewLoadingScreenBehaviour.Instance.LoadScene(GameConsts.DEFAULT_SCENE_SIMULATION_NAME);
        EngineHost.Run(60);
        SimulationInstanceBehaviour garden = SimulationInstanceBehaviour.Instance;
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", fish in the bowl: " + garden.foodBowl.txtNum.text);

        // The player presses the bowl, drags the fish onto open ground and lets go.
        Vector3 ground = Camera.main.WorldToScreenPoint(new Vector3(1f, 4f, 0f));
        EngineHost.SetPointer(ground, true);
        garden.foodBowl.SendMessage("OnMouseDown");
        Console.WriteLine("Pressed the food bowl: a drag of " + garden.foodBowl.dragItem.numOfFood + " fish");
        EngineHost.Run(5);
        EngineHost.SetPointer(ground, false);
        EngineHost.Run(5);

        Console.WriteLine("Dropped on the ground: fish left " + PlayerData.Current.fish + ", bowls placed " + PlayerData.Current.fishBowls.Count
            + " (" + PlayerData.Current.fishBowls[0].NumOfFood + " fish at " + PlayerData.Current.fishBowls[0].PosX + ", " + PlayerData.Current.fishBowls[0].PosY + ")");
    }

    static Transform Node(string name, Transform parent = null)
    {
        Transform node = new GameObject(name).transform;
        node.SetParent(parent);
        return node;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Node(name, parent).gameObject.AddComponent<T>();
    }

    static void BuildLoadingScreen()
    {
        NewLoadingScreenBehaviour loading = Add<NewLoadingScreenBehaviour>("LoadingScreen");
        Transform root = loading.transform;
        loading.Canvas = Add<Canvas>("Canvas", root);
        loading.canvasGroup = loading.Canvas.gameObject.AddComponent<CanvasGroup>();
        loading.txtLoading = Add<Text>("Loading", root);
        loading.txtFunfact = Add<Text>("FunFact", root);
        loading.numOfFunfact = 14;
        loading.sticker = Add<Image>("Sticker", root);
        loading.listSticker = new Sprite[1];
        loading.tutorialObj = Node("Tutorial", root).gameObject;
        loading.tutorials = new[] { loading.tutorialObj };
        loading.tutorialForBakingMode = loading.tutorialObj;
        loading.background = Add<Image>("Background", root);
        loading.listColor = new[] { Color.white };
        loading.CrossPromo = Node("CrossPromo", root);
    }

    // The garden scene: camera, one garden (its drop line is child 3 of child 1), the food bowl with
    // its drag item and the bowl prefab, HUD, UI, tutorial and item panel.
    static void BuildGarden()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 3f, -10f);

        SimulationInstanceBehaviour garden = Add<SimulationInstanceBehaviour>("Simulation");
        garden.currentGarden = Add<GardenBehaviour>("Garden");
        garden.gardens = new[] { garden.currentGarden };
        Node("Back", garden.currentGarden.transform);
        Transform ground = Node("Ground", garden.currentGarden.transform);
        for (int i = 0; i < 4; i++)
        {
            Node("Line" + i, ground);
        }

        GameObject bowlPrefab = EngineHost.NewPrefab("FishBowl");
        bowlPrefab.AddComponent<CircleCollider2D>();
        FishBowlBehavior fishBowl = bowlPrefab.AddComponent<FishBowlBehavior>();
        fishBowl.spriteRenderer = bowlPrefab.AddComponent<SpriteRenderer>();
        fishBowl.prop = new FishBowlProp();

        garden.foodBowl = Add<FoodBowlBehaviour>("FoodBowl");
        garden.foodBowl.transform.position = new Vector3(-2f, -1f, 0f);
        garden.foodBowl.txtNum = garden.foodBowl.gameObject.AddComponent<TextMesh>();
        garden.foodBowl.col = garden.foodBowl.gameObject.AddComponent<CircleCollider2D>();
        garden.foodBowl.dragItem = Add<FoodDragBehaviour>("Drag", garden.foodBowl.transform);
        garden.foodBowl.dragItem.gameObject.SetActive(false);
        garden.foodBowl.dragItem.txtNum = garden.foodBowl.dragItem.gameObject.AddComponent<TextMesh>();
        garden.foodBowl.dragItem.foodBowl = garden.foodBowl;
        garden.foodBowl.dragItem.foodPrefab = bowlPrefab;

        garden.HUD = new GameObject("HUD");
        garden.HUD.AddComponent<CanvasGroup>();
        garden.txtCoin = Add<Text>("Coin", garden.HUD.transform);
        garden.txtDiamond = Add<Text>("Diamond", garden.HUD.transform);
        garden.UI = new GameObject("UI");
        garden.firstTimesTutorial = new GameObject("FirstTimesTutorial");
        garden.firstTimesTutorial.SetActive(false);
        Add<PanelItemBehaviour>("PanelItem").content = new GameObject("PanelContent");
    }
}
