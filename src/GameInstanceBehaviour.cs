using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match-3 scene: turns, the round's state and the scene objects the pieces fly to.
/// READY and RUN wait for the board to settle, with no line of three left; then the round is won
/// when every counter is at 0, or it ENDs when the turns are spent and the more-turns popup opens,
/// or the turn STARTs.
/// </summary>
public class GameInstanceBehaviour : MonoSingleton<GameInstanceBehaviour>
{
    public enum State
    {
        READY, START, RUN, END
    }

    public State state;
    public int maxTurn = GameConsts.DEFAULT_GAME_TURN;
    public Camera GamePlayCamera;
    public Camera ShopCamera;
    public BlackOverlayBehaviour black;
    public GameObject resourceHUD;
    public ShopManager shop;
    public Text txtCoin;
    public Text txtDiamond;
    public Transform fishTransform;
    public Transform gift1Transform;
    public Transform gift2Transform;
    public Transform gift3Transform;
    public Material[] giftMaterialList;
    public List<GummyBearBehaviour> GummyBearsOnTop = new List<GummyBearBehaviour>();
    public List<FireworksBehaviour> FireworksFlying = new List<FireworksBehaviour>();
    public Coroutine showMoreTurnCoroutine;
    public EndProgressBehaviour endProgress;

    private int currentTurn;

    private void Update()
    {
        var board = BoardBehaviours.Instance;
        if ((state == State.READY || state == State.RUN) && board.IsBoardStable() && !board.hitLines())
        {
            if (board.listCollect.Count > 0 && board.listCollect.TrueForAll(p => p.CollectNum == 0))
            {
                winRound();
            }
            else if (state == State.RUN && currentTurn >= maxTurn)
            {
                showMoreTurnPopUp();
            }
            else
            {
                state = State.START;
            }
        }
    }

    /// <summary>
    /// Every counter reached 0: the round ENDs as a win and the end bar shows the player's level and
    /// experience with a star per turn left (at least one); its end takes the player back to the garden.
    /// </summary>
    private void winRound()
    {
        state = State.END;
        BoardBehaviours.Instance.isTouchEnable = false;
        GameConsts.NumOfPuzzle++;
        endProgress.gameObject.SetActive(true);
        endProgress.Init(PlayerData.Current.level, PlayerData.Current.exp, Mathf.Max(1, maxTurn - currentTurn),
            () => NewLoadingScreenBehaviour.Instance.LoadScene(GameConsts.DEFAULT_SCENE_SIMULATION_NAME));
    }

    public int getCurrentTurn()
    {
        return currentTurn;
    }

    /// <summary>
    /// A move was made: one turn is spent and the board runs.
    /// </summary>
    public void nextTurn()
    {
        currentTurn++;
        switchToRunState();
    }

    public void switchToRunState()
    {
        state = State.RUN;
    }

    public void switchReadyState()
    {
        state = State.READY;
    }

    /// <summary>
    /// A bear out at the top ends the round once the board has settled.
    /// </summary>
    public IEnumerator WaitToShowMoreTurnPopup()
    {
        yield return new WaitUntil(() => BoardBehaviours.Instance.IsBoardStable());
        showMoreTurnCoroutine = null;
        showMoreTurnPopUp();
    }

    public void showMoreTurnPopUp()
    {
        state = State.END;
        BoardBehaviours.Instance.isTouchEnable = false;
        AppManager.ShowDialog(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_TURN);
    }

    public void UpdateQuality()
    {
        foreach (var powerUp in PowerUpManager.Instance.listPowerUp)
        {
            powerUp.updateQuality();
        }
    }

    public void UpdateCoinAndDiamond(bool isAnimation = false)
    {
        txtCoin.text = PlayerData.Current.coin.ToString();
        txtDiamond.text = PlayerData.Current.diamond.ToString();
        if (ShopManager.Instance != null)
        {
            ShopManager.Instance.UpdateCoinsAndDiamonds(isAnimation);
        }
    }

    public void DoItemFadeFly(Vector3 position, Sprite sprite, Vector3 localScale, Vector3 rotation, float duration, FlyAndFade.Direction direction, int strength)
    {
        var item = Singleton<GlobalObjectPool>.Instance.getFromPoolFade(GlobalObjectPool.objectFade.items);
        item.GetComponent<FlyAndFade>().Init(position, sprite, localScale, rotation, duration, direction, strength);
    }

    /// <summary>
    /// Opens the shop over the board: the shop camera takes over, the coin and diamond HUD and the
    /// black overlay show and the board takes no touch. onClose, run once the shop closes, gives the
    /// board back.
    /// </summary>
    public void OpenShop(OpenShopTo openShopTo, System.Action onClose)
    {
        GamePlayCamera.enabled = false;
        ShopCamera.enabled = true;
        resourceHUD.SetActive(true);
        black.gameObject.SetActive(true);
        BoardBehaviours.Instance.isTouchEnable = false;
        shop.OpenShop(openShopTo, null, onClose);
    }
}
