using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameUtils
{
    /// <summary>
    /// True on percent of 100 draws: randomPercent(65) is true for Range(0, 100) below 65.
    /// </summary>
    public static bool randomPercent(int percent = 50)
    {
        return UnityEngine.Random.Range(0, 100) < percent;
    }

    /// <summary>
    /// True in any of the three garden scenes (earth, sky, wonderland).
    /// </summary>
    public static bool IsInSimulationScene()
    {
        string scene = SceneManager.GetActiveScene().name;
        return scene == GameConsts.DEFAULT_SCENE_SIMULATION_NAME || scene == GameConsts.DEFAULT_SCENE_SIMULATION_SKY_NAME || scene == GameConsts.DEFAULT_SCENE_SIMULATION_WONDERLAND_NAME;
    }

    public static bool IsInMatch3Scene()
    {
        return SceneManager.GetActiveScene().name == GameConsts.DEFAULT_SCENE_GAME_NAME;
    }
}
