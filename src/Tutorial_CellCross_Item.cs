/*
 * Plain data holders for level goals and a booster's settings; none of these classes has behavior.
 */
using System.Collections.Generic;

/// <summary>
/// The two lists are kept separately, and nothing here ties their lengths together.
/// </summary>
public class NormalCollect {
	public List<int> CollectID;
	public List<int> CollectNum;

}

public class CreamCollect {
	public int CollectNum;
	public int SpawnNum;
	public int SpawnRate;

}

public class CupcakeCollect {
	public int CollectNum;
}

public class CookieCollect {
	public int CollectNum;
	public int SpawnLevel;
	public int SpawnNum;
	public int SpawnRate;

}

public class FireworksBooster {
    public int MaxNumInBoard;
    public bool IsPack;
}



public class JamJarCollect {
	public int CollectNum;
	public int InBoardJamCount;
    /// <summary>
    /// A list of lists, so each wave may hold a different number of entries.
    /// </summary>
    public List<List<int>> Waves;
}

public class GummyBearCollect {
    public int SpawnNum;
    public int MaxNum;
    public List<int> Columns;
}

public class ChocolateCatCollect 
{
    public enum Direction
    {
        UP,
        DOWN, 
        LEFT,
        RIGHT
    }

    public UnityEngine.Vector2[] CatPositions;
    public int[] CatTypes;
    public Direction[] CatDirection;
    /// <summary>
    /// A jagged array: each row is its own array and may differ in length.
    /// </summary>
    public int[][] JellyTiles;
}
