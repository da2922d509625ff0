/*
 * Holds the in-app purchase product identifiers as public static strings, one per unlockable item,
 * grouped into four sets by the block comments. Nothing is computed here: callers read a field by
 * name and use its string, so each value has to match, character for character, the product
 * registered with the store. The fields are neither const nor readonly, so any code can reassign
 * one at runtime and every later reader then sees the new value. Field names and identifier
 * strings follow separate patterns from set to set, so the number or word in a name is not a
 * reliable guide to the string it holds.
 */
using UnityEngine; 

/// <summary>
/// A plain, non-static class whose members are all static, so an instance adds nothing; reach the
/// values through the class name, as in DeclarationsInApp.IAP_05_UNLOCK_COWBOY.
/// </summary>
public class DeclarationsInApp{
	/*I Am IAP Product Id*/

	/*===== Set_1 =====*/
	public static string IAP_01_UNLOCK_NINJA = "com.renridex.superonetaptennis.s1.ninja_shadow";
	/// <summary>
	/// Set_1 numbers its twelve fields 01 to 12 in the order they are declared, and the first
	/// eleven identifiers share the .s1. segment.
	/// </summary>
	public static string IAP_02_UNLOCK_REDNOSE  =  "com.renridex.superonetaptennis.s1.red_nose";
	public static string IAP_03_UNLOCK_BASKETSHOT = "com.renridex.superonetaptennis.s1.basket_shot";
	public static string IAP_04_UNLOCK_ZOMBIE = "com.renridex.superonetaptennis.s1.zombie_boy";
	/// <summary>
	/// In Set_1 the word after UNLOCK_ and the tail of the identifier are not the same word:
	/// IAP_05_UNLOCK_COWBOY holds an identifier ending in s1.fast_bullet, so search by the string,
	/// not the field name, when matching a store product.
	/// </summary>
	public static string IAP_05_UNLOCK_COWBOY = "com.renridex.superonetaptennis.s1.fast_bullet";
	public static string IAP_06_UNLOCK_SIRTIE = "com.renridex.superonetaptennis.s1.sir_tie";
	public static string IAP_07_UNLOCK_FOOTBALL = "com.renridex.superonetaptennis.s1.ball_kicker";
	public static string IAP_08_UNLOCK_BLINK = "com.renridex.superonetaptennis.s1.blinky_blink";
	public static string IAP_09_UNLOCK_CLOWN = "com.renridex.superonetaptennis.s1.amusing_mike";
	public static string IAP_10_UNLOCK_PIRATE = "com.renridex.superonetaptennis.s1.sea_rover";
	public static string IAP_11_UNLOCK_ROBOT = "com.renridex.superonetaptennis.s1.silver_steel";
	/// <summary>
	/// The one Set_1 identifier without the .s1. segment: it ends directly in removeads after the
	/// shared prefix, so code that picks out Set_1 entries by looking for .s1. in the string would
	/// miss this one.
	/// </summary>
	public static string IAP_12_UNLOCK_ALIEN_REM_ADS = "com.renridex.superonetaptennis.removeads";

	/*===== Set_2 =====*/
	public static string IAP_13_UNLOCK_FRANKY = "com.renridex.superonetaptennis.s1.frankie_stein";
	/// <summary>
	/// Set_2 starts at 13, continuing Set_1's numbering, yet its first eighteen fields, 13 to 30,
	/// still carry the .s1. segment in their strings, so the set named in the block comment and the
	/// set marker inside the identifier disagree here.
	/// </summary>
	public static string IAP_14_UNLOCK_DJ  =  "com.renridex.superonetaptennis.s1.tele_grapher";
	public static string IAP_15_UNLOCK_FLYMAN = "com.renridex.superonetaptennis.s1.terry_mcfly";
	public static string IAP_16_UNLOCK_KNIGHT = "com.renridex.superonetaptennis.s1.axe_warrior";
	public static string IAP_17_UNLOCK_MEXICAN = "com.renridex.superonetaptennis.s1.joe_tacco";
	public static string IAP_18_UNLOCK_PLANEMAN = "com.renridex.superonetaptennis.s1.blue_rocket";
	public static string IAP_19_UNLOCK_PUMPKIN = "com.renridex.superonetaptennis.s1.pumpkin_hollow";
	public static string IAP_20_UNLOCK_TURIST = "com.renridex.superonetaptennis.s1.day_tripper";
	/// <summary>
	/// Like Set_1, these names and the identifier tails use different words, e.g.
	/// IAP_21_UNLOCK_ANGELO ends in s1.angelo_sky while IAP_22_UNLOCK_ASTRONOUT ends in
	/// s1.major_tom.
	/// </summary>
	public static string IAP_21_UNLOCK_ANGELO = "com.renridex.superonetaptennis.s1.angelo_sky";
	public static string IAP_22_UNLOCK_ASTRONOUT = "com.renridex.superonetaptennis.s1.major_tom";
	public static string IAP_23_UNLOCK_BEAR = "com.renridex.superonetaptennis.s1.teddy_plush";
	public static string IAP_24_UNLOCK_DEVIL = "com.renridex.superonetaptennis.s1.damien_temp";
	public static string IAP_25_UNLOCK_GOLFER = "com.renridex.superonetaptennis.s1.eye_hole";
	public static string IAP_26_UNLOCK_INDIAN = "com.renridex.superonetaptennis.s1.brave_arrow";
	public static string IAP_27_UNLOCK_REAPER = "com.renridex.superonetaptennis.s1.dark_reaper";
	public static string IAP_28_UNLOCK_SIR = "com.renridex.superonetaptennis.s1.magic_hat";
	public static string IAP_29_UNLOCK_SOLDIER = "com.renridex.superonetaptennis.s1.jar_head";
	public static string IAP_30_UNLOCK_THING = "com.renridex.superonetaptennis.s1.mystery_man";
	/// <summary>
	/// From here to the end of Set_2 every field carries the number 31 and the identifiers switch
	/// to the .s2. segment, so for these twenty fields the number tells nothing apart and only the
	/// word after UNLOCK_ distinguishes them.
	/// </summary>
	public static string IAP_31_UNLOCK_GUARD = "com.renridex.superonetaptennis.s2.james_guard";
	public static string IAP_31_UNLOCK_BULLDOG  = "com.renridex.superonetaptennis.s2.bull_dog";
	public static string IAP_31_UNLOCK_SOCCER = "com.renridex.superonetaptennis.s2.sniper_goal";
	public static string IAP_31_UNLOCK_JOKER = "com.renridex.superonetaptennis.s2.clever_joke";
	public static string IAP_31_UNLOCK_PIG = "com.renridex.superonetaptennis.s2.betty_beacon";
	public static string IAP_31_UNLOCK_PUNK = "com.renridex.superonetaptennis.s2.blake_hooligan";
	public static string IAP_31_UNLOCK_SHERLOCK = "com.renridex.superonetaptennis.s2.bright_clue";
	public static string IAP_31_UNLOCK_ENGLISHMAN = "com.renridex.superonetaptennis.s2.english_tea";
	public static string IAP_31_UNLOCK_POLICEMAN = "com.renridex.superonetaptennis.s2.cop_shop";
	/// <summary>
	/// IAP_31_UNLOCK_FARMER here and IAP_3_UNLOCK_FARMER in Set_3 differ only in their digits yet
	/// hold different identifiers; confirm the set prefix before using either.
	/// </summary>
	public static string IAP_31_UNLOCK_FARMER = "com.renridex.superonetaptennis.s2.benny_planter";
	public static string IAP_31_UNLOCK_BLUEJACKET = "com.renridex.superonetaptennis.s2.blue_jacket";
	public static string IAP_31_UNLOCK_QUEEN = "com.renridex.superonetaptennis.s2.elly_crown";
	public static string IAP_31_UNLOCK_CAT = "com.renridex.superonetaptennis.s2.katy_black";
	public static string IAP_31_UNLOCK_CHINESE = "com.renridex.superonetaptennis.s2.hai_chang";
	public static string IAP_31_UNLOCK_CLEOPATRA = "com.renridex.superonetaptennis.s2.cloe_jewel";
	public static string IAP_31_UNLOCK_FAIR = "com.renridex.superonetaptennis.s2.jingle_dust";
	public static string IAP_31_UNLOCK_KARATEMAN = "com.renridex.superonetaptennis.s2.miyagi_san";
	public static string IAP_31_UNLOCK_NURSE = "com.renridex.superonetaptennis.s2.lisa_care";
	public static string IAP_31_UNLOCK_PRISONER = "com.renridex.superonetaptennis.s2.fast_lock";
	public static string IAP_31_UNLOCK_SHE = "com.renridex.superonetaptennis.s2.vicky_blade";

	/*===== Set_3 =====*/
	public static string IAP_3_UNLOCK_PAMELA     = "com.renridex.superonetaptennis.s3.paloma_anders1";
	/// <summary>
	/// Set_3 drops the running number and uses 3 in every name; all thirty identifiers use the .s3.
	/// segment and end in the digit 1, which is part of the product identifier and has to stay when
	/// a value is edited.
	/// </summary>
	public static string IAP_3_UNLOCK_TDRIVER    = "com.renridex.superonetaptennis.s3.truck_driver1";
	public static string IAP_3_UNLOCK_EAGLE      = "com.renridex.superonetaptennis.s3.proud_eagle1";
	public static string IAP_3_UNLOCK_HIPIS      = "com.renridex.superonetaptennis.s3.flower_kid1";
	public static string IAP_3_UNLOCK_FARMER     = "com.renridex.superonetaptennis.s3.donald_farmer1";
	public static string IAP_3_UNLOCK_SALOONGIRL = "com.renridex.superonetaptennis.s3.saloon_dancer1";
	/// <summary>
	/// IAP_3_UNLOCK_PILOT and IAP_3_UNLOCK_GINGER have namesakes in Set_4, IAP_4_UNLOCK_PILOT and
	/// IAP_4_UNLOCK_GINGER, with unrelated identifiers.
	/// </summary>
	public static string IAP_3_UNLOCK_PILOT      = "com.renridex.superonetaptennis.s3.dean_pilot1";
	public static string IAP_3_UNLOCK_GIRIL      = "com.renridex.superonetaptennis.s3.grill_burger1";
	public static string IAP_3_UNLOCK_FBI        = "com.renridex.superonetaptennis.s3.agent_roger1";
	public static string IAP_3_UNLOCK_FORESTGUARD = "com.renridex.superonetaptennis.s3.george_forester1";
	public static string IAP_3_UNLOCK_DRAGON     = "com.renridex.superonetaptennis.s3.dragon_chin1";
	public static string IAP_3_UNLOCK_STATUE     = "com.renridex.superonetaptennis.s3.lady_liberty1";
	/// <summary>
	/// As in the earlier sets, the name and the identifier tail differ, e.g. IAP_3_UNLOCK_LINCOLN
	/// holds s3.president_coln1.
	/// </summary>
	public static string IAP_3_UNLOCK_LINCOLN    = "com.renridex.superonetaptennis.s3.president_coln1";
	public static string IAP_3_UNLOCK_ELVIS      = "com.renridex.superonetaptennis.s3.rock_roll1";
	public static string IAP_3_UNLOCK_MARLIN     = "com.renridex.superonetaptennis.s3.mary_lin1";
	public static string IAP_3_UNLOCK_RAMBO      = "com.renridex.superonetaptennis.s3.john_invincible1";
	public static string IAP_3_UNLOCK_WONDER     = "com.renridex.superonetaptennis.s3.fantastic_jenny1";
	public static string IAP_3_UNLOCK_HARLEY     = "com.renridex.superonetaptennis.s3.moto_harry1";
	public static string IAP_3_UNLOCK_TERMINATOR = "com.renridex.superonetaptennis.s3.rob_cope1";
	public static string IAP_3_UNLOCK_BASEBALL   = "com.renridex.superonetaptennis.s3.kenny_strike1";
	public static string IAP_3_UNLOCK_TURKEY     = "com.renridex.superonetaptennis.s3.amrit_wilson1";
	public static string IAP_3_UNLOCK_VIKING     = "com.renridex.superonetaptennis.s3.guthor_conquerer1";
	public static string IAP_3_UNLOCK_ELF        = "com.renridex.superonetaptennis.s3.elfen_myth1";
	public static string IAP_3_UNLOCK_MERLIN_WIZ = "com.renridex.superonetaptennis.s3.melvin_spell1";
	public static string IAP_3_UNLOCK_GINGER     = "com.renridex.superonetaptennis.s3.anny_ginger1";
	public static string IAP_3_UNLOCK_DOC    	 = "com.renridex.superonetaptennis.s3.albert_mcsquare1";
	/// <summary>
	/// These four Set_3 lines carry trailing spaces after the semicolon; they sit outside the
	/// string literal and do not change the stored value.
	/// </summary>
	public static string IAP_3_UNLOCK_WATER      = "com.renridex.superonetaptennis.s3.water_flow1";     
	public static string IAP_3_UNLOCK_FIRE       = "com.renridex.superonetaptennis.s3.fire_mistress1";  
	public static string IAP_3_UNLOCK_NATURE     = "com.renridex.superonetaptennis.s3.wild_nature1";    
	public static string IAP_3_UNLOCK_ELECTRO    = "com.renridex.superonetaptennis.s3.electric_caster1";

	/*===== Set_4 (Superpack) =====*/

	public static string IAP_4_UNLOCK_EMPEROR			=	"com.belnevel.superonetaptennis.s4.emperor";
	/// <summary>
	/// Set_4 uses a different reverse-domain prefix from the other sets, with the .s4. segment, and
	/// here every identifier ends in the lowercase form of the word after UNLOCK_, e.g.
	/// IAP_4_UNLOCK_GRANDMA holds an identifier ending in s4.grandma, so for this set the name does
	/// predict the string.
	/// </summary>
	public static string IAP_4_UNLOCK_GRANDMA			=	"com.belnevel.superonetaptennis.s4.grandma";
	public static string IAP_4_UNLOCK_KIMONO			=	"com.belnevel.superonetaptennis.s4.kimono";
	public static string IAP_4_UNLOCK_KUNGFU			=	"com.belnevel.superonetaptennis.s4.kungfu";
	public static string IAP_4_UNLOCK_LATEX				=	"com.belnevel.superonetaptennis.s4.latex";
	public static string IAP_4_UNLOCK_OLDMAN			=	"com.belnevel.superonetaptennis.s4.oldman";
	public static string IAP_4_UNLOCK_PANDA				=	"com.belnevel.superonetaptennis.s4.panda";
	public static string IAP_4_UNLOCK_SUIT				=	"com.belnevel.superonetaptennis.s4.suit";
	public static string IAP_4_UNLOCK_UMBRELLA			=	"com.belnevel.superonetaptennis.s4.umbrella";
	public static string IAP_4_UNLOCK_WARRIOR			=	"com.belnevel.superonetaptennis.s4.warrior";
	public static string IAP_4_UNLOCK_BLOB				=	"com.belnevel.superonetaptennis.s4.blob";
	public static string IAP_4_UNLOCK_CYCLOPS			=	"com.belnevel.superonetaptennis.s4.cyclops";
	public static string IAP_4_UNLOCK_DRACULA			=	"com.belnevel.superonetaptennis.s4.dracula";
	public static string IAP_4_UNLOCK_EVILQUEEN			=	"com.belnevel.superonetaptennis.s4.evilqueen";
	public static string IAP_4_UNLOCK_FRANKENBRIDE		=	"com.belnevel.superonetaptennis.s4.frankenbride";
	public static string IAP_4_UNLOCK_GHOST				=	"com.belnevel.superonetaptennis.s4.ghost";
	public static string IAP_4_UNLOCK_GNOME				=	"com.belnevel.superonetaptennis.s4.gnome";
	public static string IAP_4_UNLOCK_GHOTIC			=	"com.belnevel.superonetaptennis.s4.ghotic";
	public static string IAP_4_UNLOCK_INVISIBLE			=	"com.belnevel.superonetaptennis.s4.invisible";
	public static string IAP_4_UNLOCK_MEDUSA			=	"com.belnevel.superonetaptennis.s4.medusa";
	public static string IAP_4_UNLOCK_MINOTAOUR			=	"com.belnevel.superonetaptennis.s4.minotaour";
	public static string IAP_4_UNLOCK_MUMMY				=	"com.belnevel.superonetaptennis.s4.mummy";
	public static string IAP_4_UNLOCK_REPTILAN			=	"com.belnevel.superonetaptennis.s4.reptilan";
	public static string IAP_4_UNLOCK_RINGGIRL			=	"com.belnevel.superonetaptennis.s4.ringgirl";
	public static string IAP_4_UNLOCK_SKELETON			=	"com.belnevel.superonetaptennis.s4.skeleton";
	public static string IAP_4_UNLOCK_SLENDERMAN		=	"com.belnevel.superonetaptennis.s4.slenderman";
	public static string IAP_4_UNLOCK_SPIDER			=	"com.belnevel.superonetaptennis.s4.spider";
	public static string IAP_4_UNLOCK_VAMPIRE			=	"com.belnevel.superonetaptennis.s4.vampire";
	public static string IAP_4_UNLOCK_WOLF				=	"com.belnevel.superonetaptennis.s4.wolf";
	public static string IAP_4_UNLOCK_WITCH				=	"com.belnevel.superonetaptennis.s4.witch";
	public static string IAP_4_UNLOCK_YETI				=	"com.belnevel.superonetaptennis.s4.yeti";
	/// <summary>
	/// IAP_4_UNLOCK_ZOMBIE and Set_1's IAP_04_UNLOCK_ZOMBIE differ by one zero in the name but hold
	/// unrelated identifiers.
	/// </summary>
	public static string IAP_4_UNLOCK_ZOMBIE			=	"com.belnevel.superonetaptennis.s4.zombie";
	public static string IAP_4_UNLOCK_ARTIST			=	"com.belnevel.superonetaptennis.s4.artist";
	public static string IAP_4_UNLOCK_BUILDER			=	"com.belnevel.superonetaptennis.s4.builder";
	public static string IAP_4_UNLOCK_BISNESWOMAN		=	"com.belnevel.superonetaptennis.s4.bisneswoman";
	public static string IAP_4_UNLOCK_CHIMNEYSWEAP		=	"com.belnevel.superonetaptennis.s4.chimneysweap";
	public static string IAP_4_UNLOCK_FIREMAN			=	"com.belnevel.superonetaptennis.s4.fireman";
	public static string IAP_4_UNLOCK_HANDYMAN			=	"com.belnevel.superonetaptennis.s4.handyman";
	public static string IAP_4_UNLOCK_JUDGE				=	"com.belnevel.superonetaptennis.s4.judge";
	public static string IAP_4_UNLOCK_LUMBERJACK		=	"com.belnevel.superonetaptennis.s4.lumberjack";
	public static string IAP_4_UNLOCK_MAID				=	"com.belnevel.superonetaptennis.s4.maid";
	public static string IAP_4_UNLOCK_MIME				=	"com.belnevel.superonetaptennis.s4.mime";
	public static string IAP_4_UNLOCK_MINER				=	"com.belnevel.superonetaptennis.s4.miner";
	public static string IAP_4_UNLOCK_NERD				=	"com.belnevel.superonetaptennis.s4.nerd";
	public static string IAP_4_UNLOCK_PIZZABOY			=	"com.belnevel.superonetaptennis.s4.pizzaboy";
	public static string IAP_4_UNLOCK_PILOT				=	"com.belnevel.superonetaptennis.s4.pilot";
	public static string IAP_4_UNLOCK_DIVER				=	"com.belnevel.superonetaptennis.s4.diver";
	public static string IAP_4_UNLOCK_SINGER			=	"com.belnevel.superonetaptennis.s4.singer";
	/// <summary>
	/// IAP_4_UNLOCK_SOLDIER is distinct from Set_2's IAP_29_UNLOCK_SOLDIER; the two point at
	/// different products.
	/// </summary>
	public static string IAP_4_UNLOCK_SOLDIER			=	"com.belnevel.superonetaptennis.s4.soldier";
	public static string IAP_4_UNLOCK_FLIGHTATEND		=	"com.belnevel.superonetaptennis.s4.flightatend";
	public static string IAP_4_UNLOCK_SURGEON			=	"com.belnevel.superonetaptennis.s4.surgeon";
	public static string IAP_4_UNLOCK_USCOP				=	"com.belnevel.superonetaptennis.s4.uscop";

	/// <summary>
	/// Blank lines split Set_4 into runs of 52, 38, 20 and 10 fields; the split is only layout,
	/// since all 120 share the same prefix and .s4. segment.
	/// </summary>
	public static string IAP_4_UNLOCK_ALPINIST			=	"com.belnevel.superonetaptennis.s4.alpinist";
	public static string IAP_4_UNLOCK_ARCHEOLOG			=	"com.belnevel.superonetaptennis.s4.archeolog";
	public static string IAP_4_UNLOCK_BABY				=	"com.belnevel.superonetaptennis.s4.baby";
	public static string IAP_4_UNLOCK_BETTLEJUICE		=	"com.belnevel.superonetaptennis.s4.bettlejuice";
	public static string IAP_4_UNLOCK_CHARLIE			=	"com.belnevel.superonetaptennis.s4.charlie";
	public static string IAP_4_UNLOCK_COWGIRL			=	"com.belnevel.superonetaptennis.s4.cowgirl";
	public static string IAP_4_UNLOCK_CTHULU			=	"com.belnevel.superonetaptennis.s4.cthulu";
	public static string IAP_4_UNLOCK_FISHERMAN			=	"com.belnevel.superonetaptennis.s4.fisherman";
	public static string IAP_4_UNLOCK_FROGMAN			=	"com.belnevel.superonetaptennis.s4.frogman";
	public static string IAP_4_UNLOCK_FUTURESOLDIER		=	"com.belnevel.superonetaptennis.s4.futuresoldier";
	public static string IAP_4_UNLOCK_GLADIOATOR		=	"com.belnevel.superonetaptennis.s4.gladioator";
	public static string IAP_4_UNLOCK_GREENMILE			=	"com.belnevel.superonetaptennis.s4.greenmile";
	public static string IAP_4_UNLOCK_HARPY				=	"com.belnevel.superonetaptennis.s4.harpy";
	public static string IAP_4_UNLOCK_HEADLESS			=	"com.belnevel.superonetaptennis.s4.headless";
	public static string IAP_4_UNLOCK_HORSE				=	"com.belnevel.superonetaptennis.s4.horse";
	public static string IAP_4_UNLOCK_HOUSEWIFE			=	"com.belnevel.superonetaptennis.s4.housewife";
	public static string IAP_4_UNLOCK_JANE				=	"com.belnevel.superonetaptennis.s4.jane";
	public static string IAP_4_UNLOCK_JIN				=	"com.belnevel.superonetaptennis.s4.jin";
	public static string IAP_4_UNLOCK_KABUKI			=	"com.belnevel.superonetaptennis.s4.kabuki";
	public static string IAP_4_UNLOCK_KAYAN				=	"com.belnevel.superonetaptennis.s4.kayan";
	public static string IAP_4_UNLOCK_MAGIC				=	"com.belnevel.superonetaptennis.s4.magic";
	public static string IAP_4_UNLOCK_MARIACHI			=	"com.belnevel.superonetaptennis.s4.mariachi";
	public static string IAP_4_UNLOCK_MASK				=	"com.belnevel.superonetaptennis.s4.mask";
	public static string IAP_4_UNLOCK_MECH				=	"com.belnevel.superonetaptennis.s4.mech";
	public static string IAP_4_UNLOCK_MUCHALUCHA		=	"com.belnevel.superonetaptennis.s4.muchalucha";
	public static string IAP_4_UNLOCK_NAPOLEON			=	"com.belnevel.superonetaptennis.s4.napoleon";
	public static string IAP_4_UNLOCK_ORC				=	"com.belnevel.superonetaptennis.s4.orc";
	public static string IAP_4_UNLOCK_PIRATEGIRL		=	"com.belnevel.superonetaptennis.s4.pirategirl";
	public static string IAP_4_UNLOCK_PORTIER			=	"com.belnevel.superonetaptennis.s4.portier";
	public static string IAP_4_UNLOCK_PRINCE			=	"com.belnevel.superonetaptennis.s4.prince";
	public static string IAP_4_UNLOCK_RA				=	"com.belnevel.superonetaptennis.s4.ra";
	public static string IAP_4_UNLOCK_SCOT				=	"com.belnevel.superonetaptennis.s4.scot";
	public static string IAP_4_UNLOCK_SENATOR			=	"com.belnevel.superonetaptennis.s4.senator";
	public static string IAP_4_UNLOCK_SHAMAN			=	"com.belnevel.superonetaptennis.s4.shaman";
	public static string IAP_4_UNLOCK_SLAVIC			=	"com.belnevel.superonetaptennis.s4.slavic";
	public static string IAP_4_UNLOCK_SNAKE				=	"com.belnevel.superonetaptennis.s4.snake";
	public static string IAP_4_UNLOCK_TORREADOR			=	"com.belnevel.superonetaptennis.s4.torreador";
	public static string IAP_4_UNLOCK_VEGAMAN			=	"com.belnevel.superonetaptennis.s4.vegaman";

	/// <summary>
	/// Third run of Set_4, twenty fields, same naming and identifier pattern as the runs above.
	/// </summary>
	public static string IAP_4_UNLOCK_ALLADIN			=	"com.belnevel.superonetaptennis.s4.alladin";
	public static string IAP_4_UNLOCK_ALEXANDER			=	"com.belnevel.superonetaptennis.s4.alexander";
	public static string IAP_4_UNLOCK_BARBIE			=	"com.belnevel.superonetaptennis.s4.barbie";
	public static string IAP_4_UNLOCK_BEE				=	"com.belnevel.superonetaptennis.s4.bee";
	public static string IAP_4_UNLOCK_BRIDE				=	"com.belnevel.superonetaptennis.s4.bride";
	public static string IAP_4_UNLOCK_CAVEMAN			=	"com.belnevel.superonetaptennis.s4.caveman";
	public static string IAP_4_UNLOCK_ESKIMO			=	"com.belnevel.superonetaptennis.s4.eskimo";
	public static string IAP_4_UNLOCK_FAKIR				=	"com.belnevel.superonetaptennis.s4.fakir";
	public static string IAP_4_UNLOCK_FENCER			=	"com.belnevel.superonetaptennis.s4.fencer";
	public static string IAP_4_UNLOCK_GEISHA			=	"com.belnevel.superonetaptennis.s4.geisha";
	public static string IAP_4_UNLOCK_GINGER			=	"com.belnevel.superonetaptennis.s4.ginger";
	public static string IAP_4_UNLOCK_HAWAII			=	"com.belnevel.superonetaptennis.s4.hawaii";
	public static string IAP_4_UNLOCK_HOTDOG			=	"com.belnevel.superonetaptennis.s4.hotdog";
	public static string IAP_4_UNLOCK_KING				=	"com.belnevel.superonetaptennis.s4.king";
	public static string IAP_4_UNLOCK_MRT				=	"com.belnevel.superonetaptennis.s4.mrt";
	public static string IAP_4_UNLOCK_FUNKGIRL			=	"com.belnevel.superonetaptennis.s4.funkgirl";
	public static string IAP_4_UNLOCK_RASTA				=	"com.belnevel.superonetaptennis.s4.rasta";
	public static string IAP_4_UNLOCK_ROBINHOOD			=	"com.belnevel.superonetaptennis.s4.robinhood";
	public static string IAP_4_UNLOCK_SHEAKSPER			=	"com.belnevel.superonetaptennis.s4.sheaksper";
	public static string IAP_4_UNLOCK_SKATER			=	"com.belnevel.superonetaptennis.s4.skater";

	/// <summary>
	/// Last run of Set_4, ten fields; with it the class declares 200 identifiers in all, 12 in
	/// Set_1, 38 in Set_2, 30 in Set_3 and 120 in Set_4.
	/// </summary>
	public static string IAP_4_UNLOCK_ANDROID			=	"com.belnevel.superonetaptennis.s4.android";
	public static string IAP_4_UNLOCK_DRJEKLYY			=	"com.belnevel.superonetaptennis.s4.drjeklyy";
	public static string IAP_4_UNLOCK_GOLDMAN			=	"com.belnevel.superonetaptennis.s4.goldman";
	public static string IAP_4_UNLOCK_JOANNE			=	"com.belnevel.superonetaptennis.s4.joanne";
	public static string IAP_4_UNLOCK_LARA				=	"com.belnevel.superonetaptennis.s4.lara";
	public static string IAP_4_UNLOCK_REPUNZEL			=	"com.belnevel.superonetaptennis.s4.repunzel";
	public static string IAP_4_UNLOCK_SAILOR			=	"com.belnevel.superonetaptennis.s4.sailor";
	public static string IAP_4_UNLOCK_TAVERNLADY		=	"com.belnevel.superonetaptennis.s4.tavernlady";
	public static string IAP_4_UNLOCK_WALLMAN			=	"com.belnevel.superonetaptennis.s4.wallman";
	public static string IAP_4_UNLOCK_ZORRO				=	"com.belnevel.superonetaptennis.s4.zorro";


}
