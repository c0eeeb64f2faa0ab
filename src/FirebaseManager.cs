using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's link to its server: the reviews that visitors left on the player's garden, and the data
/// of a player whose garden is visited.
/// </summary>
public class FirebaseManager : Singleton<FirebaseManager>
{
    public List<VisitorReview> listVisitorReview = new List<VisitorReview>();
    public bool isGetAllReviewDone;
    // Reviews whose visitor is not yet in PlayerData.listIdVisitorSeen.
    public int numberOfNewVisitor;
    // The player fetched last by FetchPlayerDataGetsocialFromId.
    public PlayerData friendPlayerData;

    public void GetAllReview()
    {
        isGetAllReviewDone = false;
        GameServer.GetValue("reviews", delegate (object value)
        {
            listVisitorReview.Clear();
            numberOfNewVisitor = 0;
            if (value != null)
            {
                foreach (IDictionary<string, object> dict in (IEnumerable)value)
                {
                    var review = new VisitorReview(dict);
                    listVisitorReview.Add(review);
                    if (!PlayerData.Current.listIdVisitorSeen.Contains(review.getSocialId))
                    {
                        numberOfNewVisitor++;
                    }
                }
            }
            isGetAllReviewDone = true;
        });
    }

    /// <summary>
    /// Fetches the player's data, then runs callback, or with none visits the player's garden: the
    /// friend zone scene of the player's garden type.
    /// </summary>
    public void FetchPlayerDataGetsocialFromId(string getSocialId, Action callback)
    {
        GameServer.GetValue("players/" + getSocialId, delegate (object value)
        {
            friendPlayerData = value as PlayerData;
            if (friendPlayerData == null)
            {
                DialogVisitorAndFriendController.Instance.HideLoadingOverlay();
            }
            else if (callback != null)
            {
                callback();
            }
            else
            {
                switch (friendPlayerData.GardenTypeId)
                {
                    case 0:
                        NewLoadingScreenBehaviour.Instance.LoadScene(GameConsts.DEFAULT_SCENE_FRIENDZONE_NAME);
                        break;
                    case 1:
                        NewLoadingScreenBehaviour.Instance.LoadScene(GameConsts.DEFAULT_SCENE_FRIENDZONE2_NAME);
                        break;
                    case 2:
                        NewLoadingScreenBehaviour.Instance.LoadScene(GameConsts.DEFAULT_SCENE_FRIENDZONE3_NAME);
                        break;
                }
            }
        });
    }
}
