/*
 * Runs the e-card screen. It builds one tile per card sprite, opens the share panel for a tapped
 * card, shows the chosen caption and leaves for the garden scene. _isSharing blocks picking
 * another card until the panel's close callback clears it. IsbackMenu makes leaving a one-time
 * action and also stops Escape handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class eCardsManager : Singleton<eCardsManager>
{
    [Header("Effect")]
    public Behaviour Blur;

    [Header("UI")]
    public GridLayoutGroup UIGridLayout;
    public Image UISelect;

    public Sprite[] eCardsImage;
    public Color[] color;
    public string[] DefaultText;

    [Header("Board")]
    public eCardsShare cardShare;

    [Header("UI share")]
    public InputField UIInputField;
    public Text UIShowText;

    private bool _isSharing = false;

    public eCardsTem Card;
    public Text txtTitle;
    protected eCardsTem defaultCard;

    // Use this for initialization
    void Start ()
    {
        // eCardsImage, color and DefaultText are read by the same index, so the other two must be
        // at least as long as eCardsImage. Every generated tile is marked as having no mission.
        for (int i = 0; i < eCardsImage.Length; i++)
        {
            var obj = Instantiate<GameObject>(Card.gameObject);
            obj.transform.SetParent(UIGridLayout.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.GetComponent<eCardsTem>().ChangeImage(eCardsImage[i], color[i]);
            obj.GetComponent<eCardsTem>().IsHaveMission = false;
            obj.GetComponent<eCardsTem>().DefaultText = DefaultText[i];
            obj.SetActive(true);
        }

        txtTitle.text = Singleton<GameText>.Instance.TEXT_E_CARDS;

    }

    private void Update()
    {
        // Escape first closes an open share panel, and only leaves the screen when no panel is
        // open.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(IsbackMenu)
            {
                return;
            }
            if (cardShare.gameObject.activeSelf)
            {
                cardShare.DoClose();
            }
            else
            {
                BackToMenu();
            }
        }
    }

    public void DoSelectCard(eCardsTem card)
    {
        Debug.Log("isSharing " + _isSharing.ToString());

        if (!_isSharing)
        {
            SoundController.Instance.playButtonSound();

            Blur.enabled = true;

            UISelect.gameObject.SetActive(true);
            // The selection frame is reparented onto the tapped card so it follows that tile's
            // position.
            UISelect.transform.SetParent(card.transform);
            UISelect.transform.localPosition = Vector3.zero;
            UISelect.transform.localScale = Vector3.one;

            //open input text cpature
            UIInputField.gameObject.SetActive(true);
            UIShowText.gameObject.SetActive(false);

            UIShowText.color = card.CardColor;
            UIInputField.placeholder.color = card.CardColor;
            UIInputField.textComponent.color = card.CardColor;

            // Kept for DoShare, which falls back to this card's DefaultText when the caption is
            // empty.
            defaultCard = card;
            _isSharing = true;
            cardShare.Init(card, () => {
                Blur.enabled = false;
                _isSharing = false;
            });
        }
    }

    public void DoShare(string TextCaption)
    {
        SoundController.Instance.playButtonSound();
        UIInputField.gameObject.SetActive(false);
        UIShowText.gameObject.SetActive(true);

        if (!string.IsNullOrEmpty(TextCaption))
        {
            UIShowText.text = TextCaption;
        }
        else
        {
            // Requires an earlier DoSelectCard; until then defaultCard is null.
            UIShowText.text = defaultCard.DefaultText;
        }
    }

    protected bool IsbackMenu;
    public void BackToMenu()
    {
        if(IsbackMenu)
        {
            return;
        }
        IsbackMenu = true;
        // Garden types 0, 1 and 2 pick the scene to return to; any other value loads no scene.
        switch(PlayerData.Current.GardenTypeId)
        {
            case 0:
                NewLoadingScreenBehaviour.Instance.LoadScene("State_Simulation",50);
                break;
            case 1:
                NewLoadingScreenBehaviour.Instance.LoadScene("State_Simulation_Sky", 50);
                break;
            case 2:
                NewLoadingScreenBehaviour.Instance.LoadScene("State_Simulation_WonderLand", 65);
                break;
        }
    }
}
