/*
 * One row in the visitor list. LoadInfo fills the name, level, comment and rating hearts and hides
 * the add-friend button for existing friends. On a visitor's first appearance it shows a badge,
 * records the id in listIdVisitorSeen, adds the rating to PlayerData's total and saves. The avatar
 * downloads in a coroutine, with the anonymous sprite used on errors. The add and visit buttons
 * update friend data, request the visitor's data from FirebaseManager and log analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VisitorReviewItemController : MonoBehaviour
{
    public VisitorReview review;
    [Space]
    [Header("UI")]
    public Image imgAvatar;
    public Text txtName;
    public Text txtLevel;
    public Text txtComment;
    public Image[] listHeart;
    public Button btnAdd;
    public Button btnVisit;
    public GameObject badge;


    private Sprite anynomousSprite;

    void Start()
    {
        // Any exception while setting the localized labels is swallowed, so the row still shows.
        try
        {
            btnAdd.GetComponentInChildren<Text>().text = Singleton<GameText>.Instance.TEXT_ADD_FRIEND;
            btnVisit.GetComponentInChildren<Text>().text = Singleton<GameText>.Instance.TEXT_VISIT;
        }
        catch (System.Exception)
        {

        }
    }

    public void LoadInfo(VisitorReview review, Sprite anynomousSprite)
    {
        this.review = review;
        this.anynomousSprite = anynomousSprite;
        txtName.text = review.displayName;
        txtLevel.text = review.level.ToString();
        txtComment.text = review.comment;
        // Hearts 0 to rating-1 are shown: rating 3 with five hearts shows the first three.
        for (int i = 0; i < listHeart.Length; i++)
        {
            if (i < review.rating)
            {
                listHeart[i].gameObject.SetActive(true);
            }
            else
            {
                listHeart[i].gameObject.SetActive(false);
            }
        }
        bool isNotFriend = !PlayerData.Current.listFriendId.Contains(review.getSocialId);
        btnAdd.gameObject.SetActive(isNotFriend);

        // The seen list makes each visitor's rating count toward the total once, however often the
        // list reloads.
        if (!PlayerData.Current.listIdVisitorSeen.Contains(review.getSocialId))
        {
            badge.SetActive(true);
            //save it to list
            PlayerData.Current.listIdVisitorSeen.Add(review.getSocialId);
            PlayerData.Current.totalRating += review.rating;
            PlayerData.Save();
        }
        else
        {
            badge.SetActive(false);
        }

        StartCoroutine(LoadAvatarFromUrl(review.avatarUrl));
    }

    public IEnumerator LoadAvatarFromUrl(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        if (www.error != null)
        {
            imgAvatar.sprite = anynomousSprite;
        }
        else
        {
            // The sprite covers the whole downloaded texture with its pivot at the bottom-left
            // corner.
            imgAvatar.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        }
        www.Dispose();
    }

    public void OnTouchAddFriend()
    {
        btnAdd.gameObject.SetActive(false);
        PlayerData.Current.listFriendId.Add(review.getSocialId);
        DialogVisitorAndFriendController.Instance.AddFriendFromVisitor(review);

        Singleton<AnalyticManager>.Instance.SetAddFriendEvent(PlayerData.Current.level, review.level, "VISITOR_LIST");
    }

    public void OnTouchVisit()
    {
        Singleton<FirebaseManager>.Instance.FetchPlayerDataGetsocialFromId(review.getSocialId, null);
        btnVisit.interactable = false;
        // Blocks repeat taps for 2 s while the loading overlay shows; Invoke names the method as a
        // string.
        Invoke("EnableButtonVisit", 2f);
        DialogVisitorAndFriendController.Instance.ShowLoadingOverlay();

        Singleton<AnalyticManager>.Instance.SetVisitHouseEvent(PlayerData.Current.level, review.level, "VISITOR_LIST");
    }

    void EnableButtonVisit()
    {
        btnVisit.interactable = true;
    }
}
