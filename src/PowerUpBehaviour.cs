using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A power-up button: its count is the player's PowerUpShop credits (CatPaw powerupbreak, CatGallob
/// powerupclear, CatAngle powerupdestroy); one is spent on each use.
/// </summary>
public class PowerUpBehaviour : MonoBehaviour
{
    public TypeOfPowerUps type;
    public Text txtQuality;
    public bool isTouchEnable = true;

    public int getQuality()
    {
        switch (type)
        {
            case TypeOfPowerUps.CatPaw:
                return PlayerData.Current.powerupbreak;
            case TypeOfPowerUps.CatGallob:
                return PlayerData.Current.powerupclear;
            default:
                return PlayerData.Current.powerupdestroy;
        }
    }

    public void updateQuality()
    {
        txtQuality.text = getQuality().ToString();
    }

    private void OnMouseUpAsButton()
    {
        PowerUpManager.Instance.selectPowerUp(this);
    }

    /// <summary>
    /// Spends one and hits the target; the board then runs.
    /// </summary>
    public void Activate(BoardObject target)
    {
        switch (type)
        {
            case TypeOfPowerUps.CatPaw:
                PlayerData.Current.powerupbreak--;
                break;
            case TypeOfPowerUps.CatGallob:
                PlayerData.Current.powerupclear--;
                break;
            default:
                PlayerData.Current.powerupdestroy--;
                break;
        }
        PlayerData.Save();
        PowerUpManager.Instance.mPowerUpInSelect = null;
        updateQuality();
        Singleton<SoundController>.Instance.playSound(GameConsts.DEFAULT_SOUND_POWERUP_HIT);
        target.GetComponent<IHitable>().hit();
        MonoSingleton<GameInstanceBehaviour>.Instance.switchToRunState();
    }
}
