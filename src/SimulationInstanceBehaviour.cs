using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The garden scene's controller: its gardens, the food bowl, the UI around the gardens and the HUD
/// (coin and diamond counters), the effects that fly to them, the night fade, the first-time
/// tutorial and the opening of the boxes the player has won.
/// </summary>
public class SimulationInstanceBehaviour : MonoSingleton<SimulationInstanceBehaviour>
{
    public bool IsInFirstTimesTutorial;
    // True while the camera slides from one garden to another.
    public bool isStartMoving;
    public bool IsShowingUnbox;

    public BlackOverlayBehaviour black;
    // The coin and diamond counters; a CanvasGroup on it takes the touches.
    public GameObject HUD;
    // The buttons around the gardens.
    public GameObject UI;
    public GameObject offerButton;
    public GameObject firstTimesTutorial;
    public GardenBehaviour[] gardens;
    public GardenBehaviour currentGarden;
    public FoodBowlBehaviour foodBowl;
    public Camera MainCamera;
    public Camera ShopCamera;
    public ShopManager shop;
    public Text txtCoin;
    public Text txtDiamond;
    public Text txtCatBook;
    public SpriteRenderer nightFade;
    // Texts of the scene and the language keys they show.
    public Text[] langTexts;
    public string[] langKeys;

    void Start()
    {
        foreach (GardenBehaviour garden in gardens)
        {
            garden.mInfo = PlayerData.Current.gardens[garden.mIndex];
        }
        LoadFishBowls();
        UpdateCoinAndDiamond();
        LoadLanguage();
        // The first-time tutorial teaches feeding; it runs until the first bowl is placed.
        if (PlayerData.Current.numOfTimesToFeed == 0)
        {
            ShowFirstTimesTutorial();
        }
    }

    void Update()
    {
        if (IsInFirstTimesTutorial && PlayerData.Current.numOfTimesToFeed > 0)
        {
            IsInFirstTimesTutorial = false;
            firstTimesTutorial.SetActive(false);
        }
    }

    /// <summary>
    /// Puts back the bowls saved for this scene, each in its garden.
    /// </summary>
    void LoadFishBowls()
    {
        List<FishBowlProp> bowls = PlayerData.Current.fishBowls;
        if (SceneManager.GetActiveScene().name == GameConsts.DEFAULT_SCENE_SIMULATION_SKY_NAME)
        {
            bowls = PlayerData.Current.fishBowlsSkyGarden;
        }
        else if (SceneManager.GetActiveScene().name == GameConsts.DEFAULT_SCENE_SIMULATION_WONDERLAND_NAME)
        {
            bowls = PlayerData.Current.fishBowlsWonderLand;
        }
        foreach (FishBowlProp prop in bowls)
        {
            Transform parent = currentGarden.transform;
            foreach (GardenBehaviour garden in gardens)
            {
                if (garden.mIndex == prop.GardenIndex)
                {
                    parent = garden.transform;
                }
            }
            Instantiate(foodBowl.dragItem.foodPrefab, parent).GetComponent<FishBowlBehavior>().Load(prop);
        }
    }

    public void ShowFirstTimesTutorial()
    {
        IsInFirstTimesTutorial = true;
        firstTimesTutorial.SetActive(true);
    }

    public void LoadLanguage()
    {
        for (int i = 0; i < langTexts.Length; i++)
        {
            langTexts[i].text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue(langKeys[i]));
        }
    }

    public void hideUI(bool isHideFoodBowl, bool isHideHUD)
    {
        UI.SetActive(false);
        if (isHideFoodBowl)
        {
            foodBowl.gameObject.SetActive(false);
        }
        if (isHideHUD)
        {
            HUD.SetActive(false);
        }
    }

    public void showUI(bool isShowHUD)
    {
        UI.SetActive(true);
        foodBowl.gameObject.SetActive(true);
        if (isShowHUD)
        {
            HUD.SetActive(true);
            HUD.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    /// <summary>
    /// The HUD stays in sight but takes no touch, until showUI(true).
    /// </summary>
    public void DisableTouchHUD()
    {
        HUD.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void closePanelItem()
    {
        PanelItemBehaviour.Instance.Hide();
    }

    /// <summary>
    /// The cat book's button counts the cats collected.
    /// </summary>
    public void ReloadCatbook()
    {
        txtCatBook.text = PlayerData.Current.catsInPanel.Count + "/" + GameConsts.MAX_MEOW;
    }

    public void UpdateCoinAndDiamond()
    {
        txtCoin.text = PlayerData.Current.coin.ToString();
        txtDiamond.text = PlayerData.Current.diamond.ToString();
    }

    public void ShowCoinFlyEffect(Vector3 position, int count, float duration, string sortingLayer, int sortingOrder)
    {
        ShowFlyEffect(GlobalObjectPool.objectsIndex.coinFly, TypeEffect.Coin, txtCoin.transform.position, position, count, duration, sortingLayer, sortingOrder);
    }

    public void ShowDiamondFlyEffect(Vector3 position, int count, float duration, string sortingLayer, int sortingOrder)
    {
        ShowFlyEffect(GlobalObjectPool.objectsIndex.diamondFly, TypeEffect.Diamonds, txtDiamond.transform.position, position, count, duration, sortingLayer, sortingOrder);
    }

    public void ShowFishFlyEffect(Vector3 position, int count, float duration, string sortingLayer, int sortingOrder)
    {
        ShowFlyEffect(GlobalObjectPool.objectsIndex.fish, TypeEffect.Fish, foodBowl.transform.position, position, count, duration, sortingLayer, sortingOrder);
    }

    /// <summary>
    /// count objects from the pool fly from position to target, each flight lasting duration.
    /// </summary>
    void ShowFlyEffect(GlobalObjectPool.objectsIndex index, TypeEffect type, Vector3 target, Vector3 position, int count, float duration, string sortingLayer, int sortingOrder)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Singleton<GlobalObjectPool>.Instance.getFromPool(index);
            obj.transform.position = position;
            SpriteRenderer sprite = obj.GetComponentInChildren<SpriteRenderer>();
            sprite.sortingLayerName = sortingLayer;
            sprite.sortingOrder = sortingOrder;
            FlyToTargetBehaviour fly = obj.GetComponent<FlyToTargetBehaviour>();
            fly.typeEffect = type;
            // A flight at multipleSpeed 1 lasts 1 / 1.5 s.
            fly.multipleSpeed = 1f / (1.5f * duration);
            fly.SetFlyTo(target);
        }
    }

    public void ShowParticleStar(Vector3 position)
    {
        GameObject star = Singleton<GlobalObjectPool>.Instance.getFromPool(GlobalObjectPool.objectsIndex.starFire);
        star.transform.position = position;
        star.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Night falls over the garden for duration seconds, fading in and out over a second.
    /// </summary>
    public void EnableFadeNight(float duration)
    {
        StartCoroutine(FadeNight(duration));
    }

    IEnumerator FadeNight(float duration)
    {
        nightFade.gameObject.SetActive(true);
        nightFade.DOFade(0.6f, 1f);
        yield return new WaitForSeconds(duration);
        nightFade.DOFade(0f, 1f).OnComplete(() =>
        {
            nightFade.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// After delay, opens the boxes waiting in PlayerData.rewardAcquired, with the UI hidden.
    /// </summary>
    public void DoUnboxReward(float delay)
    {
        StartCoroutine(UnboxRewards(delay));
    }

    IEnumerator UnboxRewards(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (IsShowingUnbox || PlayerData.Current.rewardAcquired == null || PlayerData.Current.rewardAcquired.Count == 0)
        {
            yield break;
        }
        IsShowingUnbox = true;
        hideUI(false, true);
        yield return StartCoroutine(UnboxReward.Instance.Unbox(PlayerData.Current.rewardAcquired));
        IsShowingUnbox = false;
        showUI(true);
    }

    /// <summary>
    /// Opens the garden's shop at openShopTo; onClose runs once the shop closes.
    /// </summary>
    public void OpenShop(OpenShopTo openShopTo, System.Action onClose)
    {
        shop.OpenShop(openShopTo, null, onClose);
    }
}
