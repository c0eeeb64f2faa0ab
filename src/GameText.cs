/*
 * Loads every fixed UI string once into a public field, so callers read a plain field instead of
 * looking up a key. Awake calls ReloadText, which sets each field through GetText; GetText asks
 * LanguageManager.Instance for the key's text and passes it through FixText. A new string needs
 * both a field and a matching line in ReloadText.
 */
using SmartLocalization;

/// <summary>
/// The game's fixed texts in the loaded language. Each member is read from the language file under a
/// key of the same name; ReloadText reads them again after a language change.
/// </summary>
public class GameText : Singleton<GameText>
{
    public string TAP_ME;
    public string NEW_UPDATE_BUTTON_UPDATE_NOW;
    public string TEXT_DIALOG_OK;
    public string TEXT_ADD_FRIEND;
    public string TEXT_VISIT;
    public string TEXT_E_CARDS;
    public string TEXT_LOADING;
    public string TEXT_SORRY;
    public string TEXT_OFFER_NOT_AVAILABLE;
    public string TEXT_DIALOG_NOT_ENOUGH_COIN_TITLE;
    public string TEXT_DIALOG_NOT_ENOUGH_COIN_DESC;
    public string TEXT_DIALOG_NOT_ENOUGH_DIAMOND_TITLE;
    public string TEXT_DIALOG_NOT_ENOUGH_DIAMOND_DESC;
    public string TEXT_DIALOG_YES;
    public string TEXT_DIALOG_NOT_NOW;
    public string TEXT_TITLE_MORE_POWER_UPS;
    public string TEXT_TITLE_FEATURED;
    public string TEXT_TITLE_TOYS;
    public string TEXT_MERCH;
    public string TEXT_DAILY_REWARD_CLOSE;
    public string CATSHOP_RESFRESH_TIME;
    public string TEXT_XMAS_MISSION_REWARDS;
    public string TEXT_XMAS_MISSION_ULTIMATE;
    public string TEXT_XMAS_MISSION_DAYS_LEFT;
    public string TEXT_XMAS_MISSION_DAY_LEFT;
    public string TEXT_XMAS_MISSION_HOURS_LEFT;
    public string TEXT_XMAS_MISSION_HOUR_LEFT;
    public string TEXT_XMAS_MISSION_MINUTES_LEFT;
    public string TEXT_XMAS_MISSION_MINUTE_LEFT;
    public string TEXT_XMAS_MISSION_SECOND_LEFT;

    /// <summary>
    /// In Unity the order of Awake calls across objects is not fixed, so a script that reads these
    /// fields in its own Awake may find them still null; from Start on they are filled.
    /// </summary>
    void Awake()
    {
        ReloadText();
    }

    public void ReloadText()
    {
        // If any lookup gives null, FixText throws at that line, and the fields after it keep
        // their old values, or stay null on the first load.
        TAP_ME = GetText("TAP_ME");
        NEW_UPDATE_BUTTON_UPDATE_NOW = GetText("NEW_UPDATE_BUTTON_UPDATE_NOW");
        TEXT_DIALOG_OK = GetText("TEXT_DIALOG_OK");
        TEXT_ADD_FRIEND = GetText("TEXT_ADD_FRIEND");
        TEXT_VISIT = GetText("TEXT_VISIT");
        TEXT_E_CARDS = GetText("TEXT_E_CARDS");
        TEXT_LOADING = GetText("TEXT_LOADING");
        TEXT_SORRY = GetText("TEXT_SORRY");
        TEXT_OFFER_NOT_AVAILABLE = GetText("TEXT_OFFER_NOT_AVAILABLE");
        TEXT_DIALOG_NOT_ENOUGH_COIN_TITLE = GetText("TEXT_DIALOG_NOT_ENOUGH_COIN_TITLE");
        TEXT_DIALOG_NOT_ENOUGH_COIN_DESC = GetText("TEXT_DIALOG_NOT_ENOUGH_COIN_DESC");
        TEXT_DIALOG_NOT_ENOUGH_DIAMOND_TITLE = GetText("TEXT_DIALOG_NOT_ENOUGH_DIAMOND_TITLE");
        TEXT_DIALOG_NOT_ENOUGH_DIAMOND_DESC = GetText("TEXT_DIALOG_NOT_ENOUGH_DIAMOND_DESC");
        TEXT_DIALOG_YES = GetText("TEXT_DIALOG_YES");
        TEXT_DIALOG_NOT_NOW = GetText("TEXT_DIALOG_NOT_NOW");
        TEXT_TITLE_MORE_POWER_UPS = GetText("TEXT_TITLE_MORE_POWER_UPS");
        TEXT_TITLE_FEATURED = GetText("TEXT_TITLE_FEATURED");
        TEXT_TITLE_TOYS = GetText("TEXT_TITLE_TOYS");
        TEXT_MERCH = GetText("TEXT_MERCH");
        TEXT_DAILY_REWARD_CLOSE = GetText("TEXT_DAILY_REWARD_CLOSE");
        CATSHOP_RESFRESH_TIME = GetText("CATSHOP_RESFRESH_TIME");
        TEXT_XMAS_MISSION_REWARDS = GetText("TEXT_XMAS_MISSION_REWARDS");
        TEXT_XMAS_MISSION_ULTIMATE = GetText("TEXT_XMAS_MISSION_ULTIMATE");
        TEXT_XMAS_MISSION_DAYS_LEFT = GetText("TEXT_XMAS_MISSION_DAYS_LEFT");
        TEXT_XMAS_MISSION_DAY_LEFT = GetText("TEXT_XMAS_MISSION_DAY_LEFT");
        TEXT_XMAS_MISSION_HOURS_LEFT = GetText("TEXT_XMAS_MISSION_HOURS_LEFT");
        TEXT_XMAS_MISSION_HOUR_LEFT = GetText("TEXT_XMAS_MISSION_HOUR_LEFT");
        TEXT_XMAS_MISSION_MINUTES_LEFT = GetText("TEXT_XMAS_MISSION_MINUTES_LEFT");
        TEXT_XMAS_MISSION_MINUTE_LEFT = GetText("TEXT_XMAS_MISSION_MINUTE_LEFT");
        TEXT_XMAS_MISSION_SECOND_LEFT = GetText("TEXT_XMAS_MISSION_SECOND_LEFT");
    }

    /// <summary>
    /// The language files write a line break as the two characters \n; this turns them into real
    /// line breaks.
    /// </summary>
    public string FixText(string text)
    {
        // Example: a stored text with a backslash and an n between two words comes back with a
        // newline there; a real line break already in the text is left as it is. A null text
        // throws NullReferenceException.
        return text.Replace("\\n", "\n");
    }

    private string GetText(string key)
    {
        // Reads whatever language LanguageManager.Instance holds at the moment of the call, so the
        // result follows the language loaded before ReloadText runs.
        return FixText(LanguageManager.Instance.GetTextValue(key));
    }
}
