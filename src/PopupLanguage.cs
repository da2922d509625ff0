/*
 * Language-picker popup: each ClickX handler sets Localization.language, stores a matching index
 * in the PersistenceData save data, saves, switches the font set and then closes through
 * ClickExit. Show moves the panel to the origin, activates it and registers ClickExit with
 * HardwareButtonService, so the hardware button closes the popup; ClickExit removes that listener
 * again. The stored LanguageIndex values do not follow the button order: simplified Chinese is 7,
 * Korean 8, Japanese 9, traditional Chinese 10 and Italian 11. Changing a number here changes what
 * is saved for that language.
 */
using UnityEngine;

public class PopupLanguage : MonoBehaviour {
    public PadButton BtnExit;
    public PadButton BtnEnglish;
    public PadButton BtnSpanish;
    public PadButton BtnGerman;
    public PadButton BtnFranch;
    public PadButton BtnPolish;
    public PadButton BtnPortugal;
    public PadButton BtnRussia;
    public PadButton BtnChina;
    public PadButton BtnKorean;
    public PadButton BtnJapan;
    public PadButton BtnIndonesian;

    /// <summary>
    /// Parks the panel off-screen at x = -1000 and hides it until Show is called; ClickExit returns
    /// it to that same position.
    /// </summary>
    private void Start() {
        transform.localPosition = new Vector3(-1000f, 0f, 0f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// ClickExit is registered after the panel is activated, so the hardware button closes the
    /// popup while it is visible.
    /// </summary>
    public void Show() {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

        HardwareButtonService.AddListener(ClickExit);
    }

    /// <summary>
    /// The language is set and saved before the fonts are switched, and ClickExit comes last, so
    /// the settings menu refresh in ClickExit runs after the change. Latin-script handlers call
    /// RestorePixelFonts, while the Chinese, Korean and Japanese handlers call SetChinaStyleFonts.
    /// </summary>
    public void ClickEnglish() {
        Localization.language = Declaration.LANGUAGE_ENGLISH;

        PersistenceData.Instance.SaveData.LanguageIndex = 0;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    public void ClickSpanish() {
        Localization.language = Declaration.LANGUAGE_SPANISH;

        PersistenceData.Instance.SaveData.LanguageIndex = 1;
        PersistenceData.Instance.Save();

        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    public void ClickGerman() {
        Localization.language = Declaration.LANGUAGE_GERMAN;

        PersistenceData.Instance.SaveData.LanguageIndex = 2;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    public void ClickFranch() {
        Localization.language = Declaration.LANGUAGE_FRENCH;

        PersistenceData.Instance.SaveData.LanguageIndex = 3;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    public void ClickPolish() {
        Localization.language = Declaration.LANGUAGE_POLISH;

        PersistenceData.Instance.SaveData.LanguageIndex = 4;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    public void ClickPortugal() {
        Localization.language = Declaration.LANGUAGE_PORTUGAL;

        PersistenceData.Instance.SaveData.LanguageIndex = 5;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    public void ClickRussia() {
        Localization.language = Declaration.LANGUAGE_RUSSIAN;

        PersistenceData.Instance.SaveData.LanguageIndex = 6;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    /// <summary>
    /// Simplified Chinese saves index 7 and traditional Chinese saves 10; both switch to the
    /// China-style font set.
    /// </summary>
    public void ClickChinaS() {
        Localization.language = Declaration.LANGUAGE_CHINESE_S;

        PersistenceData.Instance.SaveData.LanguageIndex = 7;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.SetChinaStyleFonts();

        ClickExit();
    }

    public void ClickChinaT() {
        Localization.language = Declaration.LANGUAGE_CHINESE_T;

        PersistenceData.Instance.SaveData.LanguageIndex = 10;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.SetChinaStyleFonts();
        ClickExit();
    }

    /// <summary>
    /// Korean shares the China-style fonts with the Chinese and Japanese handlers but keeps its own
    /// index, 8.
    /// </summary>
    public void ClickKorean() {
        Localization.language = Declaration.LANGUAGE_KOREAN;

        PersistenceData.Instance.SaveData.LanguageIndex = 8;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.SetChinaStyleFonts();
        ClickExit();
    }

    public void ClickJapan() {
        Localization.language = Declaration.LANGUAGE_JAPAN;

        PersistenceData.Instance.SaveData.LanguageIndex = 9;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.SetChinaStyleFonts();

        ClickExit();
    }

    /// <summary>
    /// Index 11 is the highest value stored here; Italian goes back to the pixel fonts.
    /// </summary>
    public void ClickItaliano() {
        Localization.language = Declaration.LANGUAGE_ITALIANO;

        PersistenceData.Instance.SaveData.LanguageIndex = 11;
        PersistenceData.Instance.Save();
        MonoBehaviourSingleton<FontFinder>.Instance.RestorePixelFonts();

        ClickExit();
    }

    /// <summary>
    /// This is the close path shared by the exit button, the hardware button and every language
    /// handler. It drops the hardware listener first, plays the tap sound, hides the panel and
    /// re-parks it at x = -1000, then asks the MenuLogic settings menu to ForceRefresh so it shows
    /// the current choice.
    /// </summary>
    public void ClickExit() {
        HardwareButtonService.RemoveListener(ClickExit);

        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        gameObject.SetActive(false);
        transform.localPosition = new Vector3(-1000f, 0f, 0f);
        MonoBehaviourSingleton<MenuLogic>.Instance.MenuSettings.ForceRefresh();
    }
}
