/*
 * Stand-in for SmartLocalization: reads the game's language files, JSON objects of key and text at
 * Resources/Localization/Language.<code>, English first; GetSupportedSystemLanguage gives the
 * system's UI language when a file for it ships, and ChangeLanguage switches to it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }

        public string languageCode { get; private set; }
    }

    public class LanguageManager
    {
        private const string DefaultLanguage = "en";
        private static LanguageManager instance;
        private Dictionary<string, string> texts;

        private LanguageManager()
        {
            ChangeLanguage(new SmartCultureInfo(DefaultLanguage));
        }

        public static LanguageManager Instance
        {
            get { return instance ?? (instance = new LanguageManager()); }
        }

        public string LoadedLanguage { get; private set; }

        /// <summary>The text for the key in the loaded language, or null when it has none.</summary>
        public string GetTextValue(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : null;
        }

        public SmartCultureInfo GetSupportedSystemLanguage()
        {
            var code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return ReadLanguageFile(code) != null ? new SmartCultureInfo(code) : null;
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo)
        {
            var file = ReadLanguageFile(cultureInfo.languageCode);
            if (file != null)
            {
                texts = JsonSerializer.Deserialize<Dictionary<string, string>>(file);
                LoadedLanguage = cultureInfo.languageCode;
            }
        }

        private static string ReadLanguageFile(string languageCode)
        {
            var asset = Resources.Load("Localization/Language." + languageCode, typeof(TextAsset)) as TextAsset;
            return asset == null || string.IsNullOrEmpty(asset.text) ? null : asset.text;
        }
    }
}
