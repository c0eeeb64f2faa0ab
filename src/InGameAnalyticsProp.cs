/*
 * Holds per-match power-up use, moves left and win/loss figures, and turns them into a
 * string-keyed parameter map for analytics, with the map id taken from the game model.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class InGameAnalyticsProp
{
    public string MapId { get; set; }

    public int CatPawUsed { get; set; }
    public int CatGallopUsed { get; set; }
    public int CatAngelUsed { get; set; }
    public int MoreTurnUsed { get; set; }

    public int MoveLeft { get; set; }

    public int WinMatch3 { get; set; }
    public int LoseMatch3 { get; set; }
    public float WinLoseRatio { get; set; }

    public InGameAnalyticsProp()
    {
        // The map id is read once, when the object is created.
        MapId = GameModel.Instance.mapId;
    }

    public IDictionary<string, object> ToDictionary()
    {
        // Each call builds a new dictionary; these keys are the names the values are reported
        // under.
        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
            { "match3MapID", MapId },

            { "catPawUsed", CatPawUsed },
            { "catGallopUsed", CatGallopUsed },
            { "catAngelUsed", CatAngelUsed },
            { "moreTurnUsed", MoreTurnUsed },

            { "movesLeft", MoveLeft },

            { "winMatch3", WinMatch3 },
            { "loseMatch3", LoseMatch3 },
            { "winLoseRatio", WinLoseRatio }
        };

        return parameters;
    }
}
