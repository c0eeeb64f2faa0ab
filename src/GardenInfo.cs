using System;

/// <summary>
/// Saved state of one garden (PlayerData.gardens).
/// </summary>
[Serializable]
public class GardenInfo
{
    public bool isUnblock;
}
