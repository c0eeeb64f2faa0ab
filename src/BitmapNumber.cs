using UnityEngine;

/// <summary>
/// Shows a whole number in the TextMesh on this object (its font is the digit bitmap).
/// </summary>
public class BitmapNumber : MonoBehaviour
{
    private TextMesh mText;

    public void InitDefault()
    {
        mText = GetComponent<TextMesh>();
        setValue(0);
    }

    public void setValue(int value)
    {
        mText.text = value.ToString();
    }
}
