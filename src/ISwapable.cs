using UnityEngine;

/// <summary>
/// A board piece that can trade cells with a neighbour.
/// </summary>
public interface ISwapable
{
    void swap(int col, int row, Vector3 position);
}
