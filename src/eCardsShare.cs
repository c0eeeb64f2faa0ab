/*
 * Shows the share panel for one e-card and shares a screenshot of it. Init pops the panel in; if
 * the panel is already open, it scales out and back in with the new card's image. DoClose scales
 * the panel out and runs the close callback once. DOShare logs the card index, sets the caption
 * through eCardsManager and calls Share. Share captures the area bounded by Origin, Right and Top,
 * saves it to a file, then opens the native share sheet with that file.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class eCardsShare : MonoBehaviour
{

    [Header("UI")]
    public Image UIImage;
    public Image UIBackground;
    public Image UIIconButton;
    System.Action OnClose;

    [Header("Border")]
    public Transform Origin;
    public Transform Right;
    public Transform Top;

    protected bool IsTakingScreenShot;
    private Texture2D mCurrentTexture;
    private Texture2D mShareTexture;
    private string mPathTexture;

    public InputField TextInput;

    private eCardsTem currentCard;

    public Sprite[] iconButton;  

    private bool _isClosing = false;

    public void Init(eCardsTem card, System.Action OnClose = null)
    {
        if (card.IsHaveMission)
        {
            // iconButton needs two sprites: index 0 for mission cards and index 1 for the rest.
            UIIconButton.sprite = iconButton[0];
        }
        else
        {
            UIIconButton.sprite = iconButton[1];
        }
        TextInput.text = string.Empty;

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            UIBackground.transform.localScale = Vector3.zero;
            UIBackground.transform.DOKill();
            UIBackground.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);

            UIImage.sprite = card.UIImage.sprite;
        }
        else
        {
            // The image swap waits until the scale-out finishes, while currentCard and OnClose
            // below are set at once. DOKill stops any running scale tween so that two tweens do
            // not fight.
            UIBackground.transform.DOKill();
            UIBackground.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(true);
                UIBackground.transform.DOKill();
                UIBackground.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);

                UIImage.sprite = card.UIImage.sprite;
            });
        }          

        currentCard = card;
        this.OnClose = OnClose;
    }

    public void DoClose()
    {
        
        if (!_isClosing)
        {
            _isClosing = true;
            UIBackground.transform.DOKill();
            UIBackground.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                if (OnClose != null)
                {
                    OnClose();
                    // Cleared after the call so a later close cannot run the same callback again.
                    OnClose = null;
                }
                _isClosing = false;
            });
        }
    }

    public void DOShare()
    {        
        int ecardIndex = 0;
        // The sprite name is read as a card index; a non-numeric name leaves 0.
        int.TryParse(UIImage.sprite.name, out ecardIndex);
        AnalyticManager.Instance.SetECardEvent(ecardIndex);

        Singleton<eCardsManager>.Instance.DoShare(!string.IsNullOrEmpty(TextInput.text) ? TextInput.text : string.Empty);
        Share(() =>
        {
            ShareApp.Share(ShareApp.ShareAppProvider.NATIVE, string.Empty, string.Empty, mPathTexture, string.Empty, shareWithLink: false, showResult: true);
        });
       
    }


  

    public void Share(System.Action action, bool needToSaveFile = true)
    {
        // Blocks a second capture until the first has finished saving; the flag is cleared only in
        // the completion callbacks.
        if (IsTakingScreenShot)
        {
            return;
        }
        if (currentCard.IsHaveMission)
        {
            EventDispatcher.Instance.PostEvent(EventID.OnCollect, "12.0");
        }
        IsTakingScreenShot = true;
        Rect textureRect = AppManager.getTextureRect(Origin, Right, Top, 1, false);
        AppManager.Instance.TakeScreenshotRectWithReadPixel(delegate (Texture2D result)
        {
            // Frees the previous capture before keeping the new one.
            DestroyImmediate(mShareTexture, true);
            mShareTexture = null;
            mShareTexture = result;
            mPathTexture = getSharePath();
            if (needToSaveFile)
            {
                AppManager.Instance.SaveFile(mShareTexture, mPathTexture, delegate
                {
                    IsTakingScreenShot = false;
                    AppManager.SafeCall(action);
                });
            }
            else
            {
                IsTakingScreenShot = false;
                AppManager.SafeCall(action);
            }
        }, 1, textureRect);
    }

    private string getSharePath()
    {
        // The file name depends on PlayerData.Current.numofshare, so shares made with the same
        // count overwrite the same file.
        return GameUtils.SavePath + "/share" + PlayerData.Current.numofshare + ".png";
    }
}
