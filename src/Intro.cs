/*
 * Picks the UI language at startup: on first run it maps the device's system language to a saved
 * index and saves, then every run sets the localization language from that saved index.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	void Awake()
    {
        choseLanguage();
	}

    private void choseLanguage()
    {
        // The Language field is a flag marking that the device language was already taken over, so
        // later runs keep the saved index.
        if (PersistenceData.Instance.SaveData.Language == false)
        {
            PersistenceData.Instance.SaveData.Language = true;
            // System languages not listed here leave LanguageIndex unchanged.
            switch (Application.systemLanguage)
            { 
                case SystemLanguage.English:
                    PersistenceData.Instance.SaveData.LanguageIndex = 0;
                    break;
                case SystemLanguage.Spanish:
                    PersistenceData.Instance.SaveData.LanguageIndex = 1;
                    break;
                case SystemLanguage.German:
                    PersistenceData.Instance.SaveData.LanguageIndex = 2;
                    break;
                case SystemLanguage.French:
                    PersistenceData.Instance.SaveData.LanguageIndex = 3;
                    break;
                case SystemLanguage.Polish:
                    PersistenceData.Instance.SaveData.LanguageIndex = 4;
                    break;
                case SystemLanguage.Portuguese:
                    PersistenceData.Instance.SaveData.LanguageIndex = 5;
                    break;
                case SystemLanguage.Russian:
                    PersistenceData.Instance.SaveData.LanguageIndex = 6;
                    break;
                // Both Chinese and Chinese Simplified map to 7 while Traditional Chinese gets 10;
                // the indices do not follow case order, so 8 is Korean and 9 Japanese.
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.Chinese:
                    PersistenceData.Instance.SaveData.LanguageIndex = 7;
                    break;
                case SystemLanguage.ChineseTraditional:
                    PersistenceData.Instance.SaveData.LanguageIndex = 10;
                    break;
                case SystemLanguage.Korean:
                    PersistenceData.Instance.SaveData.LanguageIndex = 8;
                    break;
                case SystemLanguage.Japanese:
                    PersistenceData.Instance.SaveData.LanguageIndex = 9;
                    break;
                case SystemLanguage.Italian:
                    PersistenceData.Instance.SaveData.LanguageIndex = 11;
                    break;
            }
            // Saving here stores the flag, so detection happens only once.
            PersistenceData.Instance.Save();
        }
        int saveLang = PersistenceData.Instance.SaveData.LanguageIndex;
        // Each index set by the switch selects its matching constant here, e.g. a German device
        // stores 2 and gets LANGUAGE_GERMAN; values outside 0 to 11 leave Localization.language
        // unchanged.
        if (saveLang == 0)
        {
            Localization.language = Declaration.LANGUAGE_ENGLISH;
        }
        else if (saveLang == 1)
        {
            Localization.language = Declaration.LANGUAGE_SPANISH;
        }
        else if (saveLang == 2)
        {
            Localization.language = Declaration.LANGUAGE_GERMAN;
        }
        else if (saveLang == 3)
        {
            Localization.language = Declaration.LANGUAGE_FRENCH;
        }
        else if (saveLang == 4)
        {
            Localization.language = Declaration.LANGUAGE_POLISH;
        }
        else if (saveLang == 5)
        {
            Localization.language = Declaration.LANGUAGE_PORTUGAL;
        }
        else if (saveLang == 6)
        {
            Localization.language = Declaration.LANGUAGE_RUSSIAN;
        }
        else if (saveLang == 7)
        {
            Localization.language = Declaration.LANGUAGE_CHINESE_S;
        }
        else if (saveLang == 8)
        {
            Localization.language = Declaration.LANGUAGE_KOREAN;
        }
        else if (saveLang == 9)
        {
            Localization.language = Declaration.LANGUAGE_JAPAN;
        }
        else if (saveLang == 10)
        {
            Localization.language = Declaration.LANGUAGE_CHINESE_T;
        }
        else if (saveLang == 11)
        {
            Localization.language = Declaration.LANGUAGE_ITALIANO;
        }
    }
}
