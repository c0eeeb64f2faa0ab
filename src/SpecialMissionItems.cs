using System;

/// <summary>
/// One mission of a seasonal event (MissionValue's and PlayerData's special lists).
/// </summary>
[Serializable]
public class SpecialMissionItems
{
}
