using UnityEngine;
using UnityEngine.UI;

public class eCardsTem : MonoBehaviour {

    [Tooltip("The image renderer from card!")]
    public Image UIImage;
    public Color CardColor;
    public bool IsHaveMission;
    public string DefaultText;

    private Animator _animator;

    private bool _isDragging;
    private float _timeCount;

    void Start()
    {
        _animator = GetComponent<Animator>();
    }

    public void ChangeImage(Sprite sprite, Color color)
    {
        UIImage.sprite = sprite;
        CardColor = color;
    }

    /// <summary>
    /// A release counts as a tap only if the drag before it lasted 0.2 s or less. Both counters
    /// reset on every press and every release.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        if (!_isDragging)
        {
            _animator.Play("Pressed");
            eCardsManager.Instance.DoSelectCard(this);
        }
        _timeCount = 0;
        _isDragging = false;
    }

    void OnMouseDown()
    {
        _timeCount = 0;
        _isDragging = false;
    }

    void OnMouseDrag()
    {
        _timeCount += Time.deltaTime;
        if (_timeCount > 0.2f)
        {
            _isDragging = true;
        }
    }
}
