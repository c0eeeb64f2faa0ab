using System;

/// <summary>
/// One regular mission; MissionValue.GetMissionTime gives its progress by misionType.
/// </summary>
[Serializable]
public class MissionItems
{
    public MissionsType misionType;
}
