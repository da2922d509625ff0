/// <summary>
/// Defines string keys for screens (prefix SCR_) and events (prefix EVENT_). Each value repeats its
/// field name except EVENT_BTN_NAME. Callers read these shared static fields so that every report
/// of a screen or event uses the same text.
/// </summary>
public class AnalyticsDeclaration
{
    public static string SCR_INTRO = "SCR_INTRO";
    public static string SCR_MAIN_SCREEN = "SCR_MAIN_SCREEN";
    public static string SCR_GAMEPLAY = "SCR_GAMEPLAY";
    public static string SCR_SUMMARY = "SCR_SUMMARY";
    public static string SCR_OPTIONS = "SCR_OPTIONS";
    public static string SCR_FRIDGE = "SCR_FRIDGE";
    public static string SCR_IAP = "SCR_IAP";
    public static string SCR_UPGRADES = "SCR_UPGRADES";
    public static string SCR_CHARACTER = "SCR_CHARACTER";
    public static string SCR_TUTORIAL = "SCR_TUTORIAL";
    
    public static string EVENT_LIKE_GAME = "EVENT_LIKE_GAME";
    public static string EVENT_NOTIFY_ASK = "EVENT_NOTIFY_ASK";
    public static string EVENT_TEASER = "EVENT_TEASER";
    public static string EVENT_SCRATCH = "EVENT_SCRATCH";
    /// <summary>
    /// This field's value is EVENT_BUTTON_CLICK, which differs from the field's own name.
    /// </summary>
    public static string EVENT_BTN_NAME = "EVENT_BUTTON_CLICK";   // +Name

    public static string EVENT_START_GAMEPLAY = "EVENT_START_GAMEPLAY";
    public static string EVENT_SHOW_SUMMARY = "EVENT_SHOW_SUMMARY";
    public static string EVENT_AD_WATCHED = "EVENT_AD_WATCHED";
    public static string EVENT_UNLOCK_PET = "EVENT_UNLOCK_PET";
}
