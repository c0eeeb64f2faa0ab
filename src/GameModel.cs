using UnityEngine;

/// <summary>
/// The round's settings: map, mode, candy skins, level scores, end-screen cat and ice-cube tile types.
/// </summary>
public class GameModel
{
    private static GameModel mInstance;

    public static GameModel Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameModel();
            }
            return mInstance;
        }
    }

    public string mapId = string.Empty;
    public int currentMode = (int)GameMode.Type.CLASSIC;
    /// <summary>
    /// Skin name per candy id 0 to 5.
    /// </summary>
    public string[] candynamelist = new string[] { "blue", "green", "orange", "red", "pink", "yellow" };
    /// <summary>
    /// Score that fills level 1 to 16; a star gives 5.
    /// </summary>
    public int[] levelConfig = new int[] { 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85 };
    public string[] catAnimName = new string[] { "idle", "happy" };
    public string[] catSkinName = new string[] { "cat1", "cat2", "cat3" };
    public float GlobalScale = 1f;
    public BakingModeConfig BakingConfig = new BakingModeConfig();
    /// <summary>
    /// Map tile types that put an ice cube of level 1 to 6 on a piece.
    /// </summary>
    public int TILE_TYPE_ICE_CUBE_LV1 = 21;
    public int TILE_TYPE_ICE_CUBE_LV2 = 22;
    public int TILE_TYPE_ICE_CUBE_LV3 = 23;
    public int TILE_TYPE_ICE_CUBE_LV4 = 24;
    public int TILE_TYPE_ICE_CUBE_LV5 = 25;
    public int TILE_TYPE_ICE_CUBE_LV6 = 26;

    /// <summary>
    /// Marks the picture tutorial of a special piece (0 line, 1 square, 2 colour bomb) as shown
    /// once one has shown; -1 (a plain piece) is ignored.
    /// </summary>
    public static void ReCheckTimesShowImageTutorial(int index)
    {
        if (index >= 0)
        {
            PlayerPrefs.SetInt("ImageTutorial" + index, 1);
        }
    }
}
