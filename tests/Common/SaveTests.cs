/*
 * Sets player data and a prefs-backed constant, reloads through Restart, and checks the values
 * come back: a plain field, a garden entry and a nested clothing dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void PlayerDataIsSavedAndReadBack()
    {
        PlayerData.Current.coin = 120;
        PlayerData.Current.gardens[4].isUnblock = true;
        PlayerData.Current.cloths["hat"] = new Dictionary<string, int> { { "h1", 2 } };
        PlayerData.Save();

        Restart();
        Assert.Equal(120, PlayerData.Current.coin);
        Assert.True(PlayerData.Current.gardens[4].isUnblock);
        Assert.Equal(2, PlayerData.Current.cloths["hat"]["h1"]);
    }

    [Fact]
    public void PlayerPrefsAreKeptAcrossAReload()
    {
        // The check after Restart passes only if setting NumOfPuzzle writes through to
        // PlayerPrefs, which the next line then saves.
        GameConsts.NumOfPuzzle = 7;
        PlayerPrefs.Save(); // as Unity does on quit
        Restart();
        Assert.Equal(7, GameConsts.NumOfPuzzle);
    }
}
