/*
 * Switches the game's language when its button is pressed: it applies the culture, reloads game
 * text, stores the language code in PlayerPrefs and passes a matching code to GetSocial.
 */
using UnityEngine;
using SmartLocalization;
using GetSocialSdk.Core;


public class ButtonLanguageBehaviour : MonoBehaviour
{
	public SmartCultureInfo langInfo;

	#region Public
	public void OnChangeLanguage()
	{
		LanguageManager.Instance.ChangeLanguage(langInfo);
		Singleton<GameText>.Instance.ReloadText();
		PlayerPrefs.SetString("LANG_CODE", langInfo.languageCode);
		PlayerPrefs.Save();
		if (MonoSingleton<SimulationInstanceBehaviour>.Instance.IsInFirstTimesTutorial)
        {
			MonoSingleton<SimulationInstanceBehaviour>.Instance.black.turnOff ();
			MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowFirstTimesTutorial();
        }

		MonoSingleton<SimulationInstanceBehaviour>.Instance.LoadLanguage ();

		// Arabic and Vietnamese fall back to "en" for GetSocial. The two Chinese codes are
		// rewritten, e.g. "zh-CHT" becomes "zh-Hant", and any other code is passed through
		// unchanged.
		if (langInfo.languageCode != "ar" && langInfo.languageCode != "vi") {
			if (langInfo.languageCode == "zh-CHT") {
				GetSocial.SetLanguage ("zh-Hant");
			} else if (langInfo.languageCode == "zh-CHS") {
				GetSocial.SetLanguage ("zh-Hans");
			} else {
				GetSocial.SetLanguage (langInfo.languageCode);
			}
		} else {
			GetSocial.SetLanguage ("en");
		}
	}
	#endregion
}
