/*
 * Posts game events through the shared dispatcher and reads them back from the mission tracker
 * with MissionValue.GetMissionTime, and from the prefs-backed star and piece counters. A Restart
 * between posts checks that counts survive a reload. OnResetSpecialMission then shows which
 * counters are special and which are not.
 */
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Builds a bare MissionItems with only the type set, so the count depends on the type alone.
    /// </summary>
    static int Count(MissionsType type)
    {
        return MissionValue.GetMissionTime(new MissionItems { misionType = type });
    }

    [Fact] // posted events reach the mission tracker and are read back by mission type.
    public void GetMissionTimeCountsPostedEventsByType()
    {
        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.SleepingCat);
        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.GiantCats);
        EvenDispatcherExtension.PostEvent(EventDispatcher.Instance, EventID.OnCollect, "12.0");

        Assert.Equal(2, Count(MissionsType.TookPhotos));
        Assert.Equal(1, Count(MissionsType.Collect));
        Assert.Equal(0, Count(MissionsType.Dress));
    }

    [Fact]
    public void CountsOutliveARestartAndTheSpecialOnesResetWithTheEvent()
    {
        EventDispatcher.Instance.PostEvent(EventID.OnEarnStars, 3);
        EventDispatcher.Instance.PostEvent(EventID.OnCollectPiece, 2);
        EventDispatcher.Instance.PostEvent(EventID.OnCollect, "10.0");
        // Stars posted before and after the restart add up: 3 + 2 gives the 5 checked in both
        // PlayerPrefs and MissionValue.
        Restart();
        EventDispatcher.Instance.PostEvent(EventID.OnEarnStars, 2);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentTimeEarnStars"));
        Assert.Equal(5, MissionValue.CurrentTimeEarnStars);

        MisionControl.control.OnResetSpecialMission();
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentTimeEarnStars"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentTimeCollectPiece"));
        // Collect is not one of the special counters: the single collect posted before the restart
        // still counts after the reset.
        Assert.Equal(1, Count(MissionsType.Collect));
    }
}
