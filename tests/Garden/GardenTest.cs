using System;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Base of the garden tests: the garden scene as its scene file holds it (two gardens, the food bowl
/// and its drag item, HUD, UI, panels, the effect pool), loaded as the game loads a scene.
/// </summary>
public abstract class GardenTest : GameTest
{
    protected SimulationInstanceBehaviour Sim;
    protected FoodBowlBehaviour Bowl;
    protected GameObject BowlPrefab;

    // Registers the garden scene under name (with what extra adds) and loads it.
    protected void LoadGarden(string name = "State_Simulation", Action extra = null)
    {
        EngineHost.RegisterScene(name, () =>
        {
            BuildGarden();
            extra?.Invoke();
        });
        SceneManager.LoadSceneAsync(name);
        EngineHost.Run(2);
    }

    void BuildGarden()
    {
        MakeCamera();
        Sim = Make<SimulationInstanceBehaviour>();
        Sim.gardens = new[] { MakeGarden(0, 0f), MakeGarden(1, 20f) };
        Sim.currentGarden = Sim.gardens[0];
        Sim.foodBowl = Bowl = MakeBowl();
        Sim.HUD = Child(Sim, "HUD");
        Sim.HUD.AddComponent<CanvasGroup>();
        Sim.txtCoin = Part<Text>(Sim.HUD.transform, "coin");
        Sim.txtDiamond = Part<Text>(Sim.HUD.transform, "diamond");
        Sim.txtCatBook = Part<Text>(Sim, "catbook");
        Sim.UI = Child(Sim, "UI");
        Sim.firstTimesTutorial = Child(Sim, "tutorial");
        Sim.firstTimesTutorial.SetActive(false);
        Sim.nightFade = Part<SpriteRenderer>(Sim, "night");
        Sim.nightFade.gameObject.SetActive(false);
        Sim.black = Part<BlackOverlayBehaviour>(Sim, "black");
        Sim.langTexts = new[] { Part<Text>(Sim.UI.transform, "tap") };
        Sim.langKeys = new[] { "TAP_ME" };
        PanelItemBehaviour panel = Make<PanelItemBehaviour>();
        panel.content = Child(panel, "content");
        panel.notice = Child(panel, "notice");
        panel.notice.SetActive(false);
        Make<DressingRoomBehaviour>().panel = new GameObject("dressing");
        Make<UnboxReward>().box = new GameObject("box");
        MakePool();
    }

    protected static void MakeCamera()
    {
        Camera cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 3, -10);
    }

    // A garden at x whose drop line (child 3 of child 1) lies at y 0.
    protected static GardenBehaviour MakeGarden(int index, float x)
    {
        GardenBehaviour garden = Make<GardenBehaviour>("Garden" + index);
        garden.mIndex = index;
        garden.transform.position = new Vector3(x, 0, 0);
        Child(garden, "back");
        GameObject ground = Child(garden, "ground");
        for (int i = 0; i < 4; i++)
        {
            Child(ground.transform, "line" + i);
        }
        return garden;
    }

    protected FoodBowlBehaviour MakeBowl()
    {
        BowlPrefab = EngineHost.NewPrefab("FishBowl");
        BowlPrefab.AddComponent<CircleCollider2D>();
        FishBowlBehavior fishBowl = BowlPrefab.AddComponent<FishBowlBehavior>();
        fishBowl.spriteRenderer = BowlPrefab.AddComponent<SpriteRenderer>();
        fishBowl.animator = BowlPrefab.AddComponent<Animator>();
        fishBowl.prop = new FishBowlProp();

        FoodBowlBehaviour bowl = Make<FoodBowlBehaviour>("FoodBowl");
        bowl.transform.position = new Vector3(-2, -1, 0);
        bowl.txtNum = bowl.gameObject.AddComponent<TextMesh>();
        bowl.col = bowl.gameObject.AddComponent<CircleCollider2D>();
        bowl.dragItem = Part<FoodDragBehaviour>(bowl, "drag");
        bowl.dragItem.gameObject.SetActive(false);
        bowl.dragItem.txtNum = bowl.dragItem.gameObject.AddComponent<TextMesh>();
        bowl.dragItem.foodBowl = bowl;
        bowl.dragItem.foodPrefab = BowlPrefab;
        return bowl;
    }

    // The effect pool: a prefab per objectsIndex (particles, flying sprites, the firework shooter).
    protected static GlobalObjectPool MakePool()
    {
        GlobalObjectPool pool = Make<GlobalObjectPool>();
        string[] names = Enum.GetNames(typeof(GlobalObjectPool.objectsIndex));
        pool.objectPrefabs = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject prefab = pool.objectPrefabs[i] = EngineHost.NewPrefab(names[i]);
            prefab.AddComponent<ParticleSystem>();
            prefab.AddComponent<SpriteRenderer>();
            if (i >= (int)GlobalObjectPool.objectsIndex.coinFly)
            {
                Set(prefab.AddComponent<FlyToTargetBehaviour>(), "trailChil", prefab.AddComponent<TrailRenderer>());
            }
        }
        GameObject shooter = pool.objectPrefabs[(int)GlobalObjectPool.objectsIndex.fireworkShooter];
        FireworkShooter fireworks = shooter.AddComponent<FireworkShooter>();
        fireworks.fireworkShooter = shooter.AddComponent<SpineAnimationBehaviour>();
        shooter.AddComponent<SkeletonAnimation>();
        fireworks.sound = shooter.AddComponent<AudioSource>();
        fireworks.soundPlay = new[] { new AudioClip() };
        return pool;
    }

    // A new GameObject carrying a T, as a child of parent.
    protected static T Part<T>(Component parent, string name) where T : Component
    {
        T c = Make<T>(name);
        c.transform.SetParent(parent.transform);
        return c;
    }

    // A T on an inactive object, wired by wire, then switched on (as a scene wakes it).
    protected static T Wired<T>(Action<T> wire) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        wire(c);
        go.SetActive(true);
        return c;
    }

    protected static void ReloadSave()
    {
        typeof(PlayerData).GetField("mCurrent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static GameObject Prefab<T>(string path) where T : Component
    {
        GameObject prefab = EngineHost.NewPrefab(path);
        prefab.AddComponent<T>();
        EngineHost.RegisterResource(path, prefab);
        return prefab;
    }

    // A press on the bowl with the pointer at world (x, y), held for some frames, then released.
    protected void DragFood(float x, float y)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        EngineHost.SetPointer(screen, true);
        Bowl.SendMessage("OnMouseDown");
        EngineHost.Run(3);
        EngineHost.SetPointer(screen, false);
        EngineHost.Run(2);
    }
}
