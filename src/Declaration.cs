/*
 * Holds the game's shared settings. Declaration keeps tuning numbers, a parking position, language
 * labels and achievement identifiers as static fields. DeclarationGMS keeps string keys as
 * constants, grouped into surface points, user attributes and remote variables. Neither class has
 * instance members, so callers read every value through the class name. In the shown code,
 * CloudManager.ResetPool reads TRASH from here.
 */
using UnityEngine;

/// <summary>
/// Members are static fields rather than const, so any code can reassign them at run time, and
/// every later reader sees the new value. Unlike the constants in DeclarationGMS, they cannot serve
/// as switch case labels or attribute arguments.
/// </summary>
public class Declaration
{
	#region - RANKING / CHALLENGES -

	public static int RANKING_TOUR_LIMIT = 3;
	public static int CHALLENGE_TOUR_LIMIT = 5;
	public static int SEASON_TIP_SHOW_SESSIONS = 2;

	public static int FB_MIN_FRIENDS_TO_CHALLENGE = 3;

	#endregion
	#region - ADS -
	/// <summary>
	/// ADS_GAMEPLAY_LIMIT is a float while the two counts below it are ints, so code compared
	/// against it keeps fractional values.
	/// </summary>
	public static float ADS_GAMEPLAY_LIMIT = 50f;
	public static int ADS_MATCH_LIMIT = 1;
	public static int DLC_ADS_WATCHED_LIMIT = 2;
	#endregion
	#region - CONTROLLER CONSTANTS -
	// BALL
	public static float SPD_TO_BALL = 5f;
	public static float SPD_AFTER_STRIKE = 3f;
	public static float STRIKE_WINFIRE_SPEED = 20f;
	public static float RECORD_H = 0.2f;
	/// <summary>
	/// A point 1000 units out on every axis, with negative x and positive y and z.
	/// CloudManager.ResetPool moves clouds here before stopping them. Vector3 is a struct, so the
	/// value is copied into each transform: moving a cloud later never changes this field.
	/// Reassigning the field does change where the next reset parks clouds.
	/// </summary>
	public static Vector3 TRASH = new Vector3(-1000f, 1000f, 1000f);
	// POINTS
	public static float STRIKE_FLAT_POINT_Y 		= 0.9f;
	/// <summary>
	/// The _Y values in this group range from 0.5 to 2.75. STRIKE_SMASH_POINT_Y and
	/// STRIKE_MACHINE_SERVE_POINT_Y both hold 0.5 but are separate fields, so changing one leaves
	/// the other as it is.
	/// </summary>
	public static float STRIKE_SERVE_POINT_Y 		= 0.65f;
	public static float STRIKE_LOB_SMASH_POINT_Y 	= 1.2f;
	public static float STRIKE_SMASH_POINT_Y 		= 0.5f;
	public static float STRIKE_MACHINE_SERVE_POINT_Y = 0.5f;    
	public static float STRIKE_SERVE_BALL_POINT_Y = 2.75f;

	#endregion

	#region - LANGUAGE -
	/// <summary>
	/// Each label pairs a language name with a tag in square brackets. All twelve strings differ
	/// from one another, so any of them can stand as a unique key for its language.
	/// </summary>
	public static string LANGUAGE_ENGLISH = "English [EN]";
	public static string LANGUAGE_SPANISH = "Spanish [ES]";
	public static string LANGUAGE_GERMAN = "German [DE]";
	public static string LANGUAGE_FRENCH = "French [FR]";
	public static string LANGUAGE_ITALIANO = "Italian [IT]";
	public static string LANGUAGE_POLISH = "Polski [PL]";
	public static string LANGUAGE_PORTUGAL = "Brazilian Portuguese [PT-BR]";
	public static string LANGUAGE_RUSSIAN = "Russian [RU]";
	public static string LANGUAGE_CHINESE_S = "Chinese Simplified [ZH-HANS]";
	public static string LANGUAGE_CHINESE_T = "Chinese Traditional [ZH-HANT]";
	public static string LANGUAGE_KOREAN = "Korean [KO]";
	public static string LANGUAGE_JAPAN = "Japanese [JA]";


	#endregion

	#region - GOOGLE PLAY SIGN IN -
	/// <summary>
	/// The values are the literal strings written here. Each differs from every other in this
	/// group, so no two leaderboard or achievement fields share an identifier.
	/// </summary>
	public static string GC_LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public static string GC_ACHIV_T_WARSAW = "YOUR_ACHIEVEMENT_ID_T_WARSAW";
	public static string GC_ACHIV_T_TOKIO = "YOUR_ACHIEVEMENT_ID_T_TOKIO";
	public static string GC_ACHIV_T_BERLIN = "YOUR_ACHIEVEMENT_ID_T_BERLIN";
	public static string GC_ACHIV_T_PARIS = "YOUR_ACHIEVEMENT_ID_T_PARIS";
	public static string GC_ACHIV_T_NEWYORK = "YOUR_ACHIEVEMENT_ID_T_NEWYORK";
	public static string GC_ACHIV_T_MOSCOW = "YOUR_ACHIEVEMENT_ID_T_MOSCOW";
	/// <summary>
	/// GC_ACHIV_T_LONDON and GC_ACHIV_TS2_LONDON hold different strings, so the two London entries
	/// map to separate identifiers.
	/// </summary>
	public static string GC_ACHIV_T_LONDON = "YOUR_ACHIEVEMENT_ID_T_LONDON";
	public static string GC_ACHIV_T_TORONTO = "YOUR_ACHIEVEMENT_ID_T_TORONTO";
	public static string GC_ACHIV_T_SYDNEY = "YOUR_ACHIEVEMENT_ID_T_SYDNEY";
	public static string GC_ACHIV_T_LOSANGELES = "YOUR_ACHIEVEMENT_ID_T_LOSANGELES";
	public static string GC_ACHIV_T_BEIJING = "YOUR_ACHIEVEMENT_ID_T_BEIJING";
	public static string GC_ACHIV_T_DUBAI = "YOUR_ACHIEVEMENT_ID_T_DUBAI";
	public static string GC_ACHIV_ADVANCE_PLY = "YOUR_ACHIEVEMENT_ID_ADVANCE_PLY";
	public static string GC_ACHIV_PURE_PERFECTION = "YOUR_ACHIEVEMENT_ID_PURE_PERFECTION";
	public static string GC_ACHIV_FRIENDS_OPEN = "YOUR_ACHIEVEMENT_ID_FRIENDS_OPEN";
	public static string GC_ACHIV_WORLD_COMPETITION = "YOUR_ACHIEVEMENT_ID_WORLD_COMPETITION";

	// S2
	public static string GC_ACHIV_TS2_LIVERPOOL = "YOUR_ACHIEVEMENT_ID_TS2_LIVERPOOL";
	public static string GC_ACHIV_TS2_NEWCASTLE = "YOUR_ACHIEVEMENT_ID_TS2_NEWCASTLE";
	public static string GC_ACHIV_TS2_MANCHESTER = "YOUR_ACHIEVEMENT_ID_TS2_MANCHESTER";
	public static string GC_ACHIV_TS2_YORK = "YOUR_ACHIEVEMENT_ID_TS2_YORK";
	public static string GC_ACHIV_TS2_GLASGOW = "YOUR_ACHIEVEMENT_ID_TS2_GLASGOW";
	public static string GC_ACHIV_TS2_BIRMINGHAM = "YOUR_ACHIEVEMENT_ID_TS2_BIRMINGHAM";
	public static string GC_ACHIV_TS2_OXFORD = "YOUR_ACHIEVEMENT_ID_TS2_OXFORD";
	public static string GC_ACHIV_TS2_CAMBRIDGE = "YOUR_ACHIEVEMENT_ID_TS2_CAMBRIDGE";
	public static string GC_ACHIV_TS2_BRISTOL = "YOUR_ACHIEVEMENT_ID_TS2_BRISTOL";
	public static string GC_ACHIV_TS2_CARDIFF = "YOUR_ACHIEVEMENT_ID_TS2_CARDIFF";
	public static string GC_ACHIV_TS2_EDINBURG = "YOUR_ACHIEVEMENT_ID_TS2_EDINBURG";
	public static string GC_ACHIV_TS2_LONDON = "YOUR_ACHIEVEMENT_ID_TS2_LONDON";
	/// <summary>
	/// The three entries from here to the end of the S2 group are not named after a city. Together
	/// with the twelve city entries above, they make fifteen S2 identifiers.
	/// </summary>
	public static string GC_ACHIV_S2_WATERPROOF = "YOUR_ACHIEVEMENT_ID_S2_WATERPROOF";
	public static string GC_ACHIV_S2_BLINDLUCK = "YOUR_ACHIEVEMENT_ID_S2_BLINDLUCK";
	public static string GC_ACHIV_S2_RANINGCHAMPION = "YOUR_ACHIEVEMENT_ID_S2_RANINGCHAMPION";

	// S3
	public static string GC_ACHIV_TS3_LOSANGELES = "YOUR_ACHIEVEMENT_ID_TS3_LOSANGELES";
	public static string GC_ACHIV_TS3_ALASKA = "YOUR_ACHIEVEMENT_ID_TS3_ALASKA";
	public static string GC_ACHIV_TS3_CANYON = "YOUR_ACHIEVEMENT_ID_TS3_CANYON";
	public static string GC_ACHIV_TS3_SANFRANCISCO = "YOUR_ACHIEVEMENT_ID_TS3_SANFRANCISCO";
	public static string GC_ACHIV_TS3_FARM = "YOUR_ACHIEVEMENT_ID_TS3_FARM";
	public static string GC_ACHIV_TS3_TEXAS = "YOUR_ACHIEVEMENT_ID_TS3_TEXAS";
	public static string GC_ACHIV_TS3_CARRIER = "YOUR_ACHIEVEMENT_ID_TS3_CARRIER";
	public static string GC_ACHIV_TS3_BBQ = "YOUR_ACHIEVEMENT_ID_TS3_BBQ";
	public static string GC_ACHIV_TS3_CHINATOWN = "YOUR_ACHIEVEMENT_ID_TS3_CHINATOWN";
	public static string GC_ACHIV_TS3_YELLOWSTONE = "YOUR_ACHIEVEMENT_ID_TS3_YELLOWSTONE";
	public static string GC_ACHIV_TS3_51 = "YOUR_ACHIEVEMENT_ID_TS3_51";
	/// <summary>
	/// GC_ACHIV_T_NEWYORK and this field hold different strings, so the two New York entries map to
	/// separate identifiers. The same holds for GC_ACHIV_T_LOSANGELES and GC_ACHIV_TS3_LOSANGELES.
	/// </summary>
	public static string GC_ACHIV_TS3_NEWYORK = "YOUR_ACHIEVEMENT_ID_TS3_NEWYORK";


	/// <summary>
	/// The last three S3 entries are not named after a city, which gives S3 fifteen identifiers
	/// like S2.
	/// </summary>
	public static string GC_ACHIV_TS3_MULTI_FRIENDLY = "YOUR_ACHIEVEMENT_ID_TS3_MULTI_FRIENDLY";
	public static string GC_ACHIV_TS3_MULTITOURNAMENT = "YOUR_ACHIEVEMENT_ID_TS3_MULTITOURNAMENT";
	public static string GC_ACHIV_TS3_6_PERFECT = "YOUR_ACHIEVEMENT_ID_TS3_6_PERFECT";
	#endregion
}


/// <summary>
/// Every member is a const string, so its value is fixed at compile time and copied into each place
/// that uses it. Whatever receives one of these gets only the string. Renaming a field therefore
/// changes nothing at run time, while editing a value changes the key that is passed on.
/// </summary>
public class DeclarationGMS
{
	#region - SURFACEPOINTS -
	public const string SURFACEPOINT_MAIN_MENU = "surfacepoint_main_menu";

	public const string SURFACEPOINT_WIN_SP = "surfacepoint_win_sp";
	public const string SURFACEPOINT_LOSE_SP = "surfacepoint_lose_sp";
	/// <summary>
	/// The key values do not always echo the field names. For example, SURFACEPOINT_SP_AUTOSAVE
	/// carries "surfacepoint_autosave", and the MULTI fields carry keys containing "realtime".
	/// </summary>
	public const string SURFACEPOINT_START_MP = "surfacepoint_start_mp";
	public const string SURFACEPOINT_FINISH_MP = "surfacepoint_finish_mp";
	public const string SURFACEPOINT_SP_AUTOSAVE = "surfacepoint_autosave";

	public const string SURFACEPOINT_CHALLENGE_EXTRA_PLAY = "surfacepoint_specialchallenge_extraplay";

	public const string SURFACEPOINT_START_MULTI = "surfacepoint_start_realtime";
    public const string SURFACEPOINT_MULTI_WIN = "surfacepoint_win_realtime";
	public const string SURFACEPOINT_MULTI_LOSE = "surfacepoint_lose_realtime";
	public const string SURFACEPOINT_MULTI_SAVE = "surfacepoint_realtime_autosave";
	#endregion
    #region - USER ATTRIBUTES -
	/// <summary>
	/// Every attribute key in this region is lowercase with underscores and begins with one of four
	/// words: gameplay, progress, social or reward.
	/// </summary>
	public const string ATTR_USER_MP_LEVELS = "gameplay_mp_levels";

	public const string ATTR_USER_PROGRESS_CHARACTERS_UNLOCKED_S1 = "progress_char_unlocked_sone"; 
	public const string ATTR_USER_PROGRESS_CHARACTERS_UNLOCKED_S2 = "progress_charact_unlock_stwo"; 
	public const string ATTR_USER_PROGRESS_CHARACTERS_UNLOCKED_S3 = "progress_char_unlocked_sthree";

	/// <summary>
	/// Season one win keys spell the season as s_one, while the season two and three keys below use
	/// stwo and sthree.
	/// </summary>
	public const string ATTR_USER_SP_WIN_S1_WARSAW = "progress_sp_win_s_one_war_saw"; 
	public const string ATTR_USER_SP_WIN_S1_TOKYO = "progress_sp_win_s_one_tokyo";
	public const string ATTR_USER_SP_WIN_S1_BERLIN = "progress_sp_win_s_one_berlin";
	public const string ATTR_USER_SP_WIN_S1_PARIS = "progress_sp_win_s_one_paris";
	public const string ATTR_USER_SP_WIN_S1_NEWYORK = "progress_sp_win_s_one_newyork";
	public const string ATTR_USER_SP_WIN_S1_MOSCOW = "progress_sp_win_s_one_moscow";
	public const string ATTR_USER_SP_WIN_S1_LONDON = "progress_sp_win_s_one_london";
	public const string ATTR_USER_SP_WIN_S1_TORONTO = "progress_sp_win_s_one_toronto";
	public const string ATTR_USER_SP_WIN_S1_SYDNEY = "progress_sp_win_s_one_sydney";
	public const string ATTR_USER_SP_WIN_S1_LOSANGELES = "progress_sp_win_s_one_la";
	public const string ATTR_USER_SP_WIN_S1_BEIJING = "progress_sp_win_s_one_beijing";
	public const string ATTR_USER_SP_WIN_S1_DUBAI = "progress_sp_win_s_one_dubai";

	public const string ATTR_USER_MP_WIN_FRIENDSOPEN = "gameplay_mp_win_friendsopen"; 
	public const string ATTR_USER_FACEBOOK_SIGNEDIN = "social_facebook_signedin"; 
	public const string ATTR_USER_GAMECENTER_SIGNEDIN = "social_gamecenter_signedin"; 

	public const string ATTR_USER_ADS_REWARD_WATCHED = "reward_views_lifetime";
    public const string ATTR_USER_ADS_REWARD_WATCHED_LAST_7DAYS = "reward_views_last_seven";
	public const string ATTR_USER_FIRST_ACT_REWARDED_VIDEO = "reward_views_firsttimedate";

	public const string ATTR_USER_RATEAPP_FOLLOWS = "social_rateapp_used";
	public const string ATTR_USER_HOTOFFER_DISPLAYED = "gameplay_hotoffers_displayed";
	public const string ATTR_USER_RATEUS_DISPLAYED = "gameplay_rateus_displayed";

	public const string ATTR_USER_ALL_PLAYS = "gameplay_total_matches";
	public const string ATTR_USER_ALL_SESSIONS = "gameplay_total_sessions";

	// season_2
	public const string ATTR_USER_SP_WIN_S2_LIVERPOOL = "progress_sp_win_stwo_liverpool";
	public const string ATTR_USER_SP_WIN_S2_NEWCASTLE = "progress_sp_win_stwo_newcastle";
	public const string ATTR_USER_SP_WIN_S2_MANCHESTER = "progress_sp_win_stwo_manchest";
	public const string ATTR_USER_SP_WIN_S2_YORK = "progress_sp_win_stwo_york";
	public const string ATTR_USER_SP_WIN_S2_GLASGOW = "progress_sp_win_stwo_glasgow";
	public const string ATTR_USER_SP_WIN_S2_BIRMING = "progress_sp_win_stwo_birming";
	public const string ATTR_USER_SP_WIN_S2_OXFORD = "progress_sp_win_stwo_oxford";
	public const string ATTR_USER_SP_WIN_S2_CAMBRIGE = "progress_sp_win_stwo_cambridge";
	public const string ATTR_USER_SP_WIN_S2_BISTOL = "progress_sp_win_stwo_bristol";
	public const string ATTR_USER_SP_WIN_S2_CARDIFF = "progress_sp_win_stwo_cardiff";
	public const string ATTR_USER_SP_WIN_S2_EDINBURG = "progress_sp_win_stwo_edinburgh";
	public const string ATTR_USER_SP_WIN_S2_LONDON = "progress_sp_win_stwo_london";

	// season_3
	public const string ATTR_USER_SP_WIN_S3_LOSANGELES = "progress_sp_win_sthree_losang";
	public const string ATTR_USER_SP_WIN_S3_ALASKA = "progress_sp_win_sthree_alaska";
	public const string ATTR_USER_SP_WIN_S3_CANYON = "progress_sp_win_sthree_canyon";
	public const string ATTR_USER_SP_WIN_S3_SANFRANCISCO = "progress_sp_win_sthree_sanfran";
	public const string ATTR_USER_SP_WIN_S3_FARM = "progress_sp_win_sthree_farm";
	public const string ATTR_USER_SP_WIN_S3_TEXAS = "progress_sp_win_sthree_texas";
	public const string ATTR_USER_SP_WIN_S3_CARRIER = "progress_sp_win_sthree_carrier";
	public const string ATTR_USER_SP_WIN_S3_BBQ = "progress_sp_win_sthree_bbq";
	public const string ATTR_USER_SP_WIN_S3_CHINATOWN = "progress_sp_win_sthree_chinato";
	public const string ATTR_USER_SP_WIN_S3_YELLOWSTONE = "progress_sp_win_sthree_yellows";
	public const string ATTR_USER_SP_WIN_S3_AREA51 = "progress_sp_win_sthree_area";
	public const string ATTR_USER_SP_WIN_S3_NEWYORK = "progress_sp_win_sthree_newyor";

	public const string ATTR_USER_REALTIME_FRIENDLY = "gameplay_realtime_frie_played";

	public const string ATTR_USER_REALTIME_TOUR_HIGHEST = "gameplay_realtime_tour_highest";
	#endregion

	#region - REMOTE VARIABLES -

	/// <summary>
	/// Keys for remotely set values. Feature switches end in _enabled, and the other keys name
	/// counts of levels or sessions before or between displays, or time between displays. The
	/// bubble offer keys share the word poptheoffer, and the challenge keys share specialchallenge.
	/// </summary>
	public const string MV_BUBBLE_OFFER_ENABLED = "poptheoffer_enabled";
	public const string MV_LVL_COUNT_DISPLAY_BUBBLE_OFFER = "level_count_before_displaying_ads_poptheoffer";
	public const string MV_SESSION_COUNT_DISPLAY_BUBBLE_OFFER = "session_count_before_displaying_ads_poptheoffer";
	public const string MV_PLAYS_SHOWN_BUBBLE_OFFER = "levels_between_ads_poptheoffer";

	public const string MV_CHALLENGE_ENABLED = "specialchallenge_enabled";
	public const string MV_DURATION_CHALLENGE = "duration_feature_specialchallenge";
	public const string MV_NEXT_CHALLENGE = "time_between_feature_specialchallenge";
	public const string MV_LIVES_PER_DAY_CHALLENGE = "attempts_per_day_feature_specialchallenge";
	public const string MV_TIME_LIVES_PER_DAY_CHALLENGE = "time_between_attempts_feature_specialchallenge";


	public const string MV_HOT_OFFER_ENABLED = "hotoffers_enabled";
	public const string MV_PLAYS_HOT_OFFER_DISPLAY = "levels_between_feature_hotoffer";

	public const string MV_RATEUS_SESSION_AGAIN = "sessions_between_feature_rateapp";
	public const string MV_RATEUS_PLAYS_FIRST_TIME = "level_count_before_first_feature_rateapp";
	public const string MV_RATEUS_TOURNAMENT_FIRST_TIME = "tournaments_complete_before_first_feature_rateapp";
	public const string MV_RATEUS_PLAYS_AGAIN = "level_count_between_feature_rateapp";
	public const string MV_RATEUS_SINGLE_MATCH_WIN = "last_match_win_required_sp_between_feature_rateapp";
    public const string MV_RATEUS_RANKING_MATCH_MIN_SCORE = "last_match_within_best_score_required_between_feature_rateapp";
    /// <summary>
    /// The rate-app text keys differ only in their language suffix. The two Chinese keys end in
    /// zh-Hans and zh-Hant, with capitals and a hyphen, unlike every other key in this class.
    /// </summary>
    public const string MV_RATEUS_TEXT_EN = "text_to_be_displayed_feature_rateapp_en";
	public const string MV_RATEUS_TEXT_FR = "text_to_be_displayed_feature_rateapp_fr";
	public const string MV_RATEUS_TEXT_IT = "text_to_be_displayed_feature_rateapp_it";
	public const string MV_RATEUS_TEXT_DE = "text_to_be_displayed_feature_rateapp_de";
	public const string MV_RATEUS_TEXT_ES = "text_to_be_displayed_feature_rateapp_es";
	public const string MV_RATEUS_TEXT_JA = "text_to_be_displayed_feature_rateapp_ja";
	public const string MV_RATEUS_TEXT_KO = "text_to_be_displayed_feature_rateapp_ko";
	public const string MV_RATEUS_TEXT_PT = "text_to_be_displayed_feature_rateapp_pt";
	public const string MV_RATEUS_TEXT_PL = "text_to_be_displayed_feature_rateapp_pl";
	public const string MV_RATEUS_TEXT_RU = "text_to_be_displayed_feature_rateapp_ru";
	public const string MV_RATEUS_TEXT_ZH_HASN = "text_to_be_displayed_feature_rateapp_zh-Hans";
	public const string MV_RATEUS_TEXT_ZH_HANT = "text_to_be_displayed_feature_rateapp_zh-Hant";

	/// <summary>
	/// These two switches carry the rewarded and nonrewarded ad keys respectively. The interval
	/// keys below split the same way: nonrewarded video, nonrewarded static and rewarded.
	/// </summary>
	public const string SUPERSONIC_ADS_ENABLED = "rewarded_ads_enabled";
	public const string GOOGLE_ADS_ENABLED = "nonrewarded_ads_enabled";

	public const string MV_LVL_COUNT_DISPLAY_NOT_REWARD_VIDEO = "level_count_before_displaying_ads_nonrewarded";
	public const string MV_SESSION_COUNT_DISPLAY_NOT_REWARD_VIDEO = "session_count_before_displaying_ads_nonrewarded";

	public const string TIME_BETWEEN_NONREWARDED_VIDEO = "time_between_ads_nonrewarded_video";
	public const string TIME_BETWEEN_NONREWARDED_STATIC = "time_between_ads_nonrewarded_static";
	public const string TIME_BETWEEN_REWARDED_VIDEO = "time_between_ads_rewarded";


	public const string REMOVE_ADS_IAP_AVAILABLE = "remove_ads_iap_available";
	#endregion

}
