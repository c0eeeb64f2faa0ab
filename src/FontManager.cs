using UnityEngine;

/// <summary>
/// Holds the game's fonts, set in the scene, and hands out the one of a type.
/// </summary>
public class FontManager : Singleton<FontManager>
{
    public Font chaleOne;
    public Font poesenOne;

    public Font GetFont(FontType type)
    {
        switch (type)
        {
            case FontType.ChaleOne:
                return chaleOne;
            case FontType.PoesenOne:
                return poesenOne;
        }
        return null;
    }
}
