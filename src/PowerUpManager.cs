using UnityEngine;

/// <summary>
/// The round's power-up buttons and the one the player has selected; with one selected, a press on
/// the board uses it on the piece under the pointer.
/// </summary>
public class PowerUpManager : MonoBehaviour
{
    public static PowerUpManager Instance { get; private set; }

    public PowerUpBehaviour[] listPowerUp;
    public PowerUpBehaviour mPowerUpInSelect;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Makes power-up index touchable, or all of them for -1, and drops the selection.
    /// </summary>
    public void enableTouchPowerUp(int index)
    {
        mPowerUpInSelect = null;
        for (int i = 0; i < listPowerUp.Length; i++)
        {
            listPowerUp[i].isTouchEnable = index < 0 || index == i;
        }
    }

    /// <summary>
    /// A press selects a power-up the player has, or unselects the one selected.
    /// </summary>
    public void selectPowerUp(PowerUpBehaviour powerUp)
    {
        if (mPowerUpInSelect == powerUp)
        {
            mPowerUpInSelect = null;
        }
        else if (powerUp.isTouchEnable && powerUp.getQuality() > 0)
        {
            mPowerUpInSelect = powerUp;
        }
    }
}
