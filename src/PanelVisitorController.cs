/*
 * Fills a scroll list with the visitor reviews held by FirebaseManager and shows the player's
 * total rating. ReloadVisitor clears the list, requests all reviews and starts a coroutine. That
 * coroutine waits for FirebaseManager to report completion, adds up to 30 rows and refreshes the
 * total. It then hands off to the visitor dialog for its badge and weekly reward checks.
 * LoadVisitor pages through the review list with currentIndex, which ClearAllReview resets to
 * zero. While the panel is enabled, connection state is polled each second to toggle the
 * discussion button and the offline notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelVisitorController : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject visitorItemPrefab;
    public Sprite anynomousSprite;

    [Space]
    [Header("UI")]
    public RectTransform contain;
    public Text txtTotalRating;
    public Text txtConnectionFailed;
    public Button btnDiscussion;

    private int currentIndex = 0;

    void Start()
    {
        ReloadVisitor();
    }
    void OnDisable()
    {
        CancelInvoke();
    }
    void OnEnable()
    {
        InvokeRepeating("CheckConnection", 0f, 1);
    }

    private void CheckConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            btnDiscussion.interactable = false;
            txtConnectionFailed.gameObject.SetActive(true);
        }
        else
        {
            btnDiscussion.interactable = true;
            txtConnectionFailed.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the next batch: with 75 reviews, currentIndex 30 and limit 30, length 45 is clamped to
    /// 30, rows 30 to 59 are added and currentIndex becomes 60; once all are shown, length is 0 and
    /// nothing is added.
    /// </summary>
    public void LoadVisitor(int limitNumber = 30)
    {
        var list = Singleton<FirebaseManager>.Instance.listVisitorReview;
        int length = list.Count - currentIndex;
        if (length > limitNumber)
        {
            length = limitNumber;
        }
        for (int i = currentIndex; i < currentIndex + length; i++)
        {
            AddVisitorToPanel(list[i]);
        }
        currentIndex += length;
    }

    void AddVisitorToPanel(VisitorReview review)
    {
        var item = Instantiate(visitorItemPrefab, contain);
        var controller = item.GetComponent<VisitorReviewItemController>();
        controller.LoadInfo(review, anynomousSprite);
        item.transform.localScale = Vector3.one;
        //add visitor to scroll
    }

    public void ClearAllReview()
    {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // stable through this loop.
        for (int i = 0; i < contain.childCount; i++)
        {
            Destroy(contain.GetChild(i).gameObject);
        }
        currentIndex = 0;
    }
    public void ReloadVisitor()
    {
        ClearAllReview();
        Singleton<FirebaseManager>.Instance.GetAllReview();

        StartCoroutine(_ReloadVisitor());
    }

    IEnumerator _ReloadVisitor()
    {
        // There is no timeout; if the flag never becomes true the coroutine keeps waiting.
        while (!Singleton<FirebaseManager>.Instance.isGetAllReviewDone)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        LoadVisitor(30);
        // Runs after LoadVisitor because each new row adds an unseen visitor's rating to
        // PlayerData's total as it loads.
        UpdateUI();

        yield return new WaitForSeconds(2f);

        //only disable when panel is closed, otherwise the user sees the panel changing
        if (DialogVisitorAndFriendController.Instance.state == DialogVisitorAndFriendController.State.Close)
        {
            DialogVisitorAndFriendController.Instance.DisablePanelVisitor();
        }

        //show new visitor badge
        if (Singleton<FirebaseManager>.Instance.numberOfNewVisitor > 0)
        {
            DialogVisitorAndFriendController.Instance.EnableNotyBadge();
        }

        // Holds the weekly reward check until no dialog is open and no unboxing is showing, so the
        // reward dialog does not appear over them.
        while (AppManager.mCurrentActiveDialog != null || MonoSingleton<SimulationInstanceBehaviour>.Instance.IsShowingUnbox)
        {
            yield return null;
        }
        //show what's weekend reward
        CheckWeekend();
    }

    void UpdateUI()
    {
        txtTotalRating.text = PlayerData.Current.totalRating.ToString();
    }

    void CheckWeekend()
    {
        DialogVisitorAndFriendController.Instance.ratingRewardController.Setup();

        if (DialogVisitorAndFriendController.Instance.IsEndOfWeeklyEvent())
        {
            DialogVisitorAndFriendController.Instance.OpenRatingRewardDialog();
        }
    }

    public void ShowDiscussion()
    {
        MonoSingleton<SocialController>.Instance.ShowDiscussionView();
    }

}
