// Stands in for the SmartLocalization plug-in's LanguageManager: the key=value texts of the loaded language.
// Each language is a plain file Languages/<code>.txt that ships next to the game's assembly (one "KEY=value"
// a line; blank lines and lines starting with # are skipped). English ("en") is the default; a key the loaded
// language lacks (or a language with no file) gives the English text; a key English lacks gives null.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        public const string DefaultLanguage = "en";
        static LanguageManager instance;

        Dictionary<string, string> defaultTexts;
        Dictionary<string, string> texts;

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<LanguageManager>();
                    instance.defaultTexts = Load(DefaultLanguage);
                    instance.ChangeLanguage(new SmartCultureInfo(DefaultLanguage));
                }
                return instance;
            }
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo)
        {
            texts = Load(cultureInfo.languageCode);
            CurrentlyLoadedCulture = cultureInfo;
        }

        public string GetTextValue(string key)
        {
            string value;
            if (texts.TryGetValue(key, out value) || defaultTexts.TryGetValue(key, out value))
                return value;
            return null;
        }

        static Dictionary<string, string> Load(string languageCode)
        {
            var result = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt");
            if (!File.Exists(path))
                return result;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith("#") || eq < 0)
                    continue;
                result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
            return result;
        }
    }
}
