/*
 * Builds the whole game scene in code at run time. Build makes the cameras and managers, then asks
 * BuildCourt for the court hierarchy, which hands GameLogic back through an out parameter. It then
 * points MindBeh at named children of that court and finally asks BuildUI for the menus and HUD.
 * Every builder creates objects through the helpers imported from GameScenes and then sets the
 * components' public fields by hand, so the child names and tags chosen here are what
 * Transform.Find, tag lookups and name lookups depend on. BuildUI gets MenuLogic from BuildPopups
 * and fills in its menu fields itself.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameScenes;

/// <summary>
/// Scene 1: the managers, the court with the rally objects, and the UI (menus, HUD, popups, tips),
/// created in the order their Awake and Start need (the players before GameLogic, the menus before
/// MenuLogic, InputController last), with the inspector fields set.
/// </summary>
public static class SceneGame
{
	// look ids 0..207 (SaveData.SkinTab; 208 ends the table), opponents and machines of Resources/init
	private const int LOOKS = 209;
	/// <summary>
	/// Build makes one PlayerData per index, named "Player_" plus the index, so 36 gives Player_0
	/// through Player_35.
	/// </summary>
	private const int PLAYERS = 36;
	/// <summary>
	/// Likewise Machine_0 through Machine_11 for the MachineData list.
	/// </summary>
	private const int MACHINES = 12;

	/// <summary>
	/// MakePlayer creates one empty SpriteRenderer child under "Parts" for each of these 63 names,
	/// for both players. PlayerWear finds the parts by these exact names, so a renamed or dropped
	/// entry leaves that part without a renderer.
	/// </summary>
	private static readonly string[] WearParts = {
		"player_back_arm_4", "player_front_armf_8", "player_front_arm_11", "player_back_armf_15", "player_back_arm_18", "player_side_arm_21",
		"player_side_arm_30", "player_front_armf_33", "player_front_arm_36", "player_back_body_8", "player_serve_body_8", "player_front_body_8",
		"player_serve_body02_8", "player_front_body_14", "player_side_body_24", "player_front_body_39", "player_back_forearm_2", "player_back_forearm_5",
		"player_front_head_7", "player_front_forearmf_9", "player_front_forearm_12", "player_back_leg02f_12", "player_serve_leg01_12", "player_serve_leg01_14",
		"player_front_leg02f_12", "player_serve_leg02_12", "player_front_head_13", "player_front_leg02_14", "player_serve_leg02_14", "player_back_leg02_14",
		"player_back_head_16", "player_serve_head_16", "player_side_head_16", "player_front_leg02f_17", "player_back_forearmf_17", "player_front_leg02_19",
		"player_back_forearm_19", "player_front_leg02f_19", "player_side_forearm_22", "player_side_head_23", "player_side_leg02_27", "player_side_leg02_29",
		"player_side_forearm_31", "player_front_forearmf_34", "player_front_forearm_37", "player_front_head_38", "player_front_leg02f_42", "player_front_leg02_44",
		"player_front_head_16", "player_back_bottom_9", "player_serve_bottom_9", "player_front_bottom_9", "player_back_leg01f_11", "player_back_leg01_13",
		"player_front_leg01f_16", "player_front_bottom_15", "player_front_leg01_18", "player_side_bottom_25", "player_side_leg01_26", "player_side_leg01_28",
		"player_front_bottom_40", "player_front_leg01f_41", "player_front_leg01_43"
	};

	/// <summary>
	/// The steps run in the order written, and later steps read what earlier ones made. The three
	/// cameras go into View and BuildCourt, and BuildCourt's court and GameLogic feed MindBeh.
	/// BuildUI needs both the court and GameLogic, and InputController receives the finished
	/// MindBeh.
	/// </summary>
	public static void Build()
	{
		Camera cam2D = Cam("Camera2D", null, 5f, new Vector3(0f, 0f, -10f));
		// Tagging it MainCamera makes Camera.main resolve to the 2D camera, not to either 3D one.
		cam2D.gameObject.tag = "MainCamera";
		Camera cam3D = Cam("Camera3D", null, 10f, Vector3.zero);
		// This camera is also given to the pooled ball as BallLogic.CamBall inside BuildCourt.
		Camera cam3DBall = Cam("Camera3DBall", null, 10f, Vector3.zero);

		Add<HardwareButtonService>("HardwareButtonService", null);

		View view = Add<View>("View", null);
		view.ViewType = View.VIEW_TYPE.VIEW_3D;
		view.Cam2D = cam2D;
		view.Cam3D = cam3D;
		view.Cam3DBall = cam3DBall;
		// An empty array rather than null, so code that walks AngleTab sees zero entries.
		view.AngleTab = new Transform[0];
		// Both anchors sit on the centre line behind the near baseline. The court runs from z -10
		// to z 10, so z -22 and z -20 are 12 and 10 units behind the PlayerDown end.
		view.Trans3D = Obj("Trans3D", view.transform, new Vector3(0f, 14f, -22f)).transform;
		view.Trans3DTV = Obj("Trans3DTV", view.transform, new Vector3(0f, 12f, -20f)).transform;

		BuildSound();
		BuildKeepers();

		TournamentLogic tournaments = Add<TournamentLogic>("TournamentLogic", null);
		// With LoadWWW false, TournamentLogic works only with the data objects added below.
		tournaments.LoadWWW = false;
		for (int i = 0; i < PLAYERS; i++)
		{
			// Data returns a fresh in-memory instance whose only set field is its name; every
			// other field keeps its default.
			tournaments.Players.Add(Data<PlayerData>("Player_" + i));
		}
		for (int i = 0; i < MACHINES; i++)
		{
			tournaments.Machines.Add(Data<MachineData>("Machine_" + i));
		}
		tournaments.PlayerEndless = Data<PlayerData>("PlayerEndless");
		// Unlike the numbered players, the two special rivals also get a display Name here.
		tournaments.PlayerEndless.Name = "Endless Rival";
		tournaments.PlayerMulti = Data<PlayerData>("PlayerMulti");
		tournaments.PlayerMulti.Name = "Online Rival";

		Add<IAPurchaseUnity>("IAPurchaseUnity", null);
		Add<GCManager>("GCManager", null);
		Add<Cloud>("Cloud", null);
		Add<LocalPushNotify>("LocalPushNotify", null);
		FontFinder fonts = Add<FontFinder>("FontFinder", null);
		fonts.chinaFontTTF = new Font();
		// A bare Font object that only carries a name.
		fonts.chinaFontTTF.name = "wts11";

		GameLogic gameLogic;
		// The court is built before MindBeh because the wiring below reads its children.
		Transform court = BuildCourt(cam2D, cam3D, cam3DBall, out gameLogic);

		MindBeh mind = Add<MindBeh>("MindBeh", null);
		mind.gameLogic = gameLogic;
		// Transform.Find matches the exact child names given in BuildCourt. If one is renamed
		// there, Find returns null and the GetComponent call here throws a NullReferenceException.
		mind.FieldMan = court.Find("FieldManager").GetComponent<FieldManager>();
		// These two corners, (-4,0,-10) and (4,0,10), bound the court. PlayerMachine.fire picks
		// its landing x between their x values and takes FieldLeftDown's z, so machine balls
		// always aim at the near baseline.
		mind.FieldLeftDown = court.Find("FieldLeftDown");
		mind.FieldRightUp = court.Find("FieldRightUp");
		mind.TxtNetInfo = Add<TextMesh>("TxtNetInfo", court);
		// The same Player objects GameLogic holds, so MindBeh and GameLogic act on one pair of
		// players.
		mind.PlayerUp = gameLogic.PlayerUp;
		mind.PlayerDown = gameLogic.PlayerDown;
		mind.PlayerMachine = gameLogic.PlayerMachine;
		// PlayerMachine.fire searches this pool from slot 1 upward for an inactive ball, leaving
		// slot 0 to the rally ball.
		mind.PoolBall = court.Find("PoolBall").GetComponent<BasicPool>();
		// PlayerMachine.fire takes one Timer from this pool for every ball it launches.
		mind.PoolTimer = court.Find("PoolTimer").GetComponent<BasicPool>();
		Add<ParticleSystem>("RocketFx", mind.transform);

		// BuildUI returns the Hud it built, and MindBeh keeps it.
		mind.Hud = BuildUI(court, gameLogic);

		InputController input = Add<InputController>("InputController", null);
		// InputController is added last and gets the finished MindBeh.
		input.Mind = mind;
	}

	private static T Data<T>(string name) where T : ScriptableObject
	{
		// CreateInstance makes the object in memory only; nothing is loaded from or saved to disk
		// here.
		T data = ScriptableObject.CreateInstance<T>();
		data.name = name;
		return data;
	}

	private static void BuildSound()
	{
		// The two themes loop and each gets its own AudioSource; the other sounds are stored as
		// clips or clip arrays for SndManager to play.
		SndManager snd = Add<SndManager>("SndManager", null);
		Obj("SfxAnchor", snd.transform);
		snd.ThemeMenu = Add<AudioSource>("ThemeMenu", snd.transform);
		snd.ThemeMenu.clip = Clip("ThemeMenu");
		snd.ThemeMenu.loop = true;
		snd.ThemeGamePlay = Add<AudioSource>("ThemeGamePlay", snd.transform);
		snd.ThemeGamePlay.clip = Clip("ThemeGamePlay");
		snd.ThemeGamePlay.loop = true;
		// This source gets no clip here; the ten USA clips below are stored in separate fields.
		snd.AudioSeasonUSA = Add<AudioSource>("AudioSeasonUSA", snd.transform);
		snd.SfxUSA01_Beach = Clip("SfxUSA01_Beach");
		snd.SfxUSA_Wind = Clip("SfxUSA_Wind");
		snd.SfxUSA03_Canyon = Clip("SfxUSA03_Canyon");
		snd.SfxUSA_CityBg = Clip("SfxUSA_CityBg");
		snd.SfxUSA05_Farm = Clip("SfxUSA05_Farm");
		snd.SfxUSA06_Texas = Clip("SfxUSA06_Texas");
		snd.SfxUSA07_Carrier = Clip("SfxUSA07_Carrier");
		snd.SfxUSA08_BBQ = Clip("SfxUSA08_BBQ");
		snd.SfxUSA09_51 = Clip("SfxUSA09_51");
		snd.SfxUSA10_Yellow = Clip("SfxUSA10_Yellow");
		// Clips(prefix, count) yields an array of count clips, so the pickers for applause choose
		// from 2 clips and those for moans, shouts and ball hits from 4 each.
		snd.SfxAplauseTab = Clips("SfxAplause", 2);
		snd.SfxMoanManTab = Clips("SfxMoanMan", 4);
		snd.SfxMoanWomanTab = Clips("SfxMoanWoman", 4);
		snd.SfxShoutTab = Clips("SfxShout", 4);
		snd.SfxBallShootUpTab = Clips("SfxBallShootUp", 4);
		snd.SfxBallShootDownTab = Clips("SfxBallShootDown", 4);
		snd.SfxBallShootCourtTab = Clips("SfxBallShootCourt", 4);
		snd.SfxDisappointment = Clip("SfxDisappointment");
		snd.SfxReferee = Clip("SfxReferee");
		snd.SfxAvans = Clip("SfxAvans");
		snd.SfxFanfary = Clip("SfxFanfary");
		snd.SfxStorm = Clip("SfxStorm");
		snd.SfxFlash = Clips("SfxFlash", 3);
		snd.SfxTap = Clips("SfxTap", 2);
		// the pickers skip the last played line and up to four per season, season 3 also 6 and 7
		snd.VoiceEnding = Clips("VoiceEnding", 10);
		snd.VoiceOpening = Clips("VoiceOpening", 10);
		snd.VoicePositive = Clips("VoicePositive", 10);
		// The field keeps its spelling VoicenNeutral, while the clips load under the prefix
		// VoiceNeutral.
		snd.VoicenNeutral = Clips("VoiceNeutral", 10);
		snd.VoiceNegative = Clips("VoiceNegative", 10);
		snd.VoiceTournament = Clips("VoiceTournament", 10);
	}

	/// <summary>
	/// Makes the sprite stores other components read from: field, banner, tribune and face sprites,
	/// per-look outfit slices, and crowd sprites.
	/// </summary>
	private static void BuildKeepers()
	{
		SpriteKeeper keeper = Add<SpriteKeeper>("SpriteKeeper", null);
		keeper.SprFieldsWhite = Spr("FieldWhite");
		// Twelve per kind, the same count as the USATownIcon sprites and the named skies in
		// BuildCourt.
		keeper.SprFields = Sprs("Field", 12);
		keeper.SprBanners = Sprs("Banner", 12);
		keeper.SprBg = Sprs("Bg", 3);
		keeper.SprTribuneBack = Sprs("TribuneBack", 12);
		keeper.SprTribuneFront = Sprs("TribuneFront", 12);
		keeper.SprTribuneChair = Sprs("TribuneChair", 12);
		keeper.SprTribuneSide = Sprs("TribuneSide", 12);
		// LOOKS entries, 209 faces, one per index the LOOKS comment lists.
		keeper.SprFaces = Sprs("Face", LOOKS);
		keeper.SprFaceMachine = Spr("FaceMachine");
		keeper.SprGift = Spr("Gift");
		keeper.SprMultiFlags = Sprs("Flag", 40);

		// one set per look: 16 skin, 10 shirt and 9 shorts slices
		PlayerWearKeeper wear = Add<PlayerWearKeeper>("PlayerWearKeeper", null);
		// The loop stops at LOOKS - 1, so looks 0..207 each add their slices in order. The lists
		// end at 3328 heads, 2080 shirts and 1872 shorts. Look 2's fourth head slice, for example,
		// sits at 2 * 16 + 3 = 35.
		for (int look = 0; look < LOOKS - 1; look++)
		{
			wear.List_AllHead.AddRange(Sprs("Look" + look + "_Head", 16));
			wear.List_AllTShirt.AddRange(Sprs("Look" + look + "_TShirt", 10));
			wear.List_AllShorts.AddRange(Sprs("Look" + look + "_Shorts", 9));
		}

		PeopleManager people = Add<PeopleManager>("PeopleManager", null);
		people.Peoples = Sprs("People", 8);
	}

	/// <summary>
	/// Builds everything under the "Court" root and returns that root. GameLogic is created here,
	/// after the players and machine it references, and is handed back through the out parameter.
	/// </summary>
	private static Transform BuildCourt(Camera cam2D, Camera cam3D, Camera cam3DBall, out GameLogic gameLogic)
	{
		Transform court = Obj("Court", null).transform;
		// These names must stay as they are: Build finds both corners by name.
		Obj("FieldLeftDown", court, new Vector3(-4f, 0f, -10f));
		Obj("FieldRightUp", court, new Vector3(4f, 0f, 10f));
		SpriteRenderer field = Rend("Field", court);
		SpriteRenderer bannerLeft = Rend("BannerLeft", court);
		SpriteRenderer bannerRight = Rend("BannerRight", court);
		// GameLogic gets the two backgrounds as one array, left then right.
		SpriteRenderer[] bg = { Rend("BgLeft", court), Rend("BgRight", court) };
		SpriteRenderer[] lines = new SpriteRenderer[4];
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i] = Rend("FieldLine" + i, court);
		}
		// Both referee renderers are shared: WeatherManager and FieldManager each receive the same
		// pair below.
		SpriteRenderer refereeLeft = Rend("RefereeLeft", court);
		SpriteRenderer refereeRight = Rend("RefereeRight", court);
		// One anchor holds every sky, both WeatherManager's and FieldManager's.
		Transform skys = Obj("Skys", court).transform;

		for (int i = 0; i < 3; i++)
		{
			// Three stands, at x = -3, 0 and 3, height 3 and z 12, which is two units past the far
			// corner at z 10.
			Tribune(court, cam2D, new Vector3(-3f + 3f * i, 3f, 12f), i);
		}
		for (int i = 0; i < 2; i++)
		{
			Add<FlashBeh>("Flash" + i, court).gameObject.AddComponent<SpriteRenderer>().sprite = Spr("Flash");
		}

		// before GameLogic: PlayerWear.Start finds the parts before GameLogic.Start puts the players to sleep
		Player playerUp = MakePlayer("PlayerUp", court, true, new Vector3(0f, 0f, 10.5f));
		// Each player stands half a unit behind their baseline: PlayerUp at z 10.5 and PlayerDown
		// at z -10.5.
		Player playerDown = MakePlayer("PlayerDown", court, false, new Vector3(0f, 0f, -10.5f));
		PlayerMachine machine = Add<PlayerMachine>("PlayerMachine", court);
		// The machine takes PlayerUp's spot. PlayerMachine.fire launches its balls from here, one
		// unit higher.
		machine.transform.localPosition = new Vector3(0f, 0f, 10.5f);
		// An Animator with no controller assigned here; PlayerMachine.play only checks that Anim
		// is not null.
		machine.Anim = machine.gameObject.AddComponent<Animator>();
		Rend("Machine", machine.transform);

		gameLogic = Add<GameLogic>("GameLogic", null);
		gameLogic.PlayerUp = playerUp;
		gameLogic.PlayerDown = playerDown;
		gameLogic.PlayerMachine = machine;
		gameLogic.FieldSpr = field;
		gameLogic.BannerLeftSpr = bannerLeft;
		gameLogic.BannerRightSpr = bannerRight;
		gameLogic.BgSpr = bg;
		gameLogic.FieldLineSpr = lines;

		// marks and bounce effects shared by every ball: child 0 of a Pool is its template
		Pool markPool = Add<Pool>("MarkPool", court);
		// Six bounce marks and, below, four bounce effects at a time, shared by all balls.
		markPool.Size = 6;
		Add<BallMark>("Mark", markPool.transform).gameObject.AddComponent<SpriteRenderer>().sprite = Spr("Mark");
		Pool fxPool = Add<Pool>("FxPool", court);
		fxPool.Size = 4;
		Item fx = Add<Item>("Fx", fxPool.transform);
		fx.Anim = fx.gameObject.AddComponent<Animator>();

		// the pools copy a scene object (the prefab becomes the last pooled one); slot 0 is the rally ball
		BasicPool poolBall = Add<BasicPool>("PoolBall", court);
		// Eight balls: slot 0 for the rally and slots 1..7 for the machine, so at most seven
		// machine balls can be in play at once. When none is free, fire logs an error and returns
		// before lowering toFire, so Update tries that shot again BallGap later.
		poolBall.Size = 8;
		BallLogic ball = Add<BallLogic>("Ball", poolBall.transform);
		ball.CamBall = cam3DBall;
		ball.MarkPool = markPool;
		ball.FxPool = fxPool;
		ball.BallFire = Rend("BallFire", ball.transform).gameObject;
		SpriteRenderer ballChild = Rend("BallChild", ball.transform);
		ball.BallChild = ballChild.transform;
		// The trail and the blink Animator sit on BallChild, not on the ball root.
		ball.BallTrail = ballChild.gameObject.AddComponent<TrailRenderer>();
		ball.AnimBlink = ballChild.gameObject.AddComponent<Animator>();
		Rend("Shadow", ball.transform);
		// The pool copies this scene object, so every pooled ball carries these same child
		// renderers and references.
		poolBall.PrefabObj = ball.gameObject;

		BasicPool poolTimer = Add<BasicPool>("PoolTimer", court);
		// Six timers, one for each machine ball in flight.
		poolTimer.Size = 6;
		Timer timer = Add<Timer>("Timer", poolTimer.transform);
		// Every copied Timer keeps these references to GameLogic and PlayerDown.
		timer.Logic = gameLogic;
		timer.PlayerDown = playerDown;
		timer.TxtPerfect = Add<TextMesh>("TxtPerfect", timer.transform).gameObject;
		SpriteRenderer line = Rend("Line", timer.transform);
		SpriteRenderer rect = Rend("Rect", timer.transform);
		timer.TransLine = line.transform;
		timer.TransRect = rect.transform;
		// Both renderers go in one array, line first, then rect.
		timer.sprites = new SpriteRenderer[] { line, rect };
		timer.AnimBlur = Add<Animator>("Blur", timer.transform);
		poolTimer.PrefabObj = timer.gameObject;

		BirdManager birds = Add<BirdManager>("BirdManager", court);
		// PlaceLD and PlaceRU repeat the court corners. The two net places sit at the court's side
		// edges, x = ±4, on the centre line z 0, one unit up.
		birds.PlaceLD = Obj("PlaceLD", birds.transform, new Vector3(-4f, 0f, -10f)).transform;
		birds.PlaceRU = Obj("PlaceRU", birds.transform, new Vector3(4f, 0f, 10f)).transform;
		birds.PlaceNetLeft = Obj("PlaceNetLeft", birds.transform, new Vector3(-4f, 1f, 0f)).transform;
		birds.PlaceNetRight = Obj("PlaceNetRight", birds.transform, new Vector3(4f, 1f, 0f)).transform;
		BirdBeh bird = Add<BirdBeh>("Bird", birds.transform);
		bird.Sprite = bird.gameObject.AddComponent<SpriteRenderer>();
		bird.Sprite.sprite = Spr("Bird");
		bird.gameObject.AddComponent<Animator>();
		// Birds get the ball pool, so each copied bird refers to the same eight balls.
		bird.PoolBall = poolBall;
		birds.BirdPrefab = bird.gameObject;

		CloudManager clouds = Add<CloudManager>("CloudManager", court);
		// Cloud corners lie outside the court: the two D points behind the near end, at z -20 and
		// z -16, and the two U points beyond the far end.
		clouds.D_Left = Obj("D_Left", clouds.transform, new Vector3(-8f, 0f, -20f)).transform;
		clouds.D_Right = Obj("D_Right", clouds.transform, new Vector3(8f, 0f, -16f)).transform;
		clouds.U_Left = Obj("U_Left", clouds.transform, new Vector3(-8f, 0f, 16f)).transform;
		clouds.U_Right = Obj("U_Right", clouds.transform, new Vector3(8f, 0f, 20f)).transform;
		// Three clouds on each side, six in all, each with the shared "Cloud" sprite.
		for (int i = 0; i < 3; i++)
		{
			clouds.ArrCloudsUp.Add(Cloud("CloudUp" + i, clouds.transform));
			clouds.ArrCloudsDown.Add(Cloud("CloudDown" + i, clouds.transform));
		}

		WeatherManager weather = Add<WeatherManager>("WeatherManager", court);
		weather.W_Fog = Spr("W_Fog");
		weather.W_Rain = Spr("W_Rain");
		weather.W_Storm = Spr("W_Storm");
		weather.SprRefLeftNormal = Spr("RefLeftNormal");
		weather.SprRefLeftRain = Spr("RefLeftRain");
		weather.SprRefRightNormal = Spr("RefRightNormal");
		weather.SprRefRightRain = Spr("RefRightRain");
		weather.SprRefereeLeft = refereeLeft;
		weather.SprRefereeRight = refereeRight;
		weather.EffectFog = Add<Animator>("EffectFog", weather.transform).gameObject;
		weather.EffectRain = Obj("EffectRain", weather.transform);
		weather.ParRain = Add<ParticleSystem>("Rain", weather.EffectRain.transform);
		weather.EffectRainLens = Rend("EffectRainLens", weather.transform).gameObject;
		weather.EffectStorm = Obj("EffectStorm", weather.transform);
		weather.ParStorm = Add<ParticleSystem>("Storm", weather.EffectStorm.transform);
		weather.ParLight = Add<ParticleSystem>("Light", weather.EffectStorm.transform);
		weather.SkysAnchor = skys;
		// The same SkyNormal object is handed to FieldManager below, so both managers switch one
		// object.
		weather.SkyNormal = Rend("SkyNormal", skys).gameObject;
		weather.SkyRain = Rend("SkyRain", skys).gameObject;
		weather.SkyStorm = Rend("SkyStorm", skys).gameObject;
		for (int i = 0; i < 3; i++)
		{
			// Three extra rain clouds belong to WeatherManager, apart from CloudManager's six.
			weather.ArrClouds.Add(Cloud("RainCloud" + i, weather.transform));
		}

		// the USA skies sit under the same anchor, so WeatherManager hides them before every match
		FieldManager fieldMan = Add<FieldManager>("FieldManager", court);
		// Twelve town icons, matching the twelve named skies set below.
		fieldMan.USATownIcon = Sprs("USATownIcon", 12);
		fieldMan.RefLeftBeach = Spr("RefLeftBeach");
		fieldMan.RefRightBeach = Spr("RefRightBeach");
		fieldMan.RefLeftAlaska = Spr("RefLeftAlaska");
		fieldMan.RefRightAlaska = Spr("RefRightAlaska");
		fieldMan.RefLeftCanyon = Spr("RefLeftCanyon");
		fieldMan.RefRightCanyon = Spr("RefRightCanyon");
		fieldMan.RefLeftSF = Spr("RefLeftSF");
		fieldMan.RefRightSF = Spr("RefRightSF");
		fieldMan.RefLeftFarm = Spr("RefLeftFarm");
		fieldMan.RefRightFarm = Spr("RefRightFarm");
		fieldMan.RefLeftTexas = Spr("RefLeftTexas");
		fieldMan.RefRightTexas = Spr("RefRightTexas");
		fieldMan.RefLeftCarrier = Spr("RefLeftCarrier");
		fieldMan.RefRightCarrier = Spr("RefRightCarrier");
		fieldMan.RefLeftBBQ = Spr("RefLeftBBQ");
		fieldMan.RefRightBBQ = Spr("RefRightBBQ");
		fieldMan.RefLeft51 = Spr("RefLeft51");
		fieldMan.RefRight51 = Spr("RefRight51");
		fieldMan.RefLeftYellow = Spr("RefLeftYellow");
		fieldMan.RefRightYellow = Spr("RefRightYellow");
		fieldMan.RefLeftChinaTown = Spr("RefLeftChinaTown");
		fieldMan.RefRightChinaTown = Spr("RefRightChinaTown");
		fieldMan.RefLeftNewYork = Spr("RefLeftNewYork");
		fieldMan.RefRightNewYork = Spr("RefRightNewYork");
		fieldMan.SprRefereeLeft = refereeLeft;
		fieldMan.SprRefereeRight = refereeRight;
		// This is the object WeatherManager already holds, not a new sky.
		fieldMan.SkyNormal = weather.SkyNormal;
		fieldMan.SkyLosAngeles = Rend("SkyLosAngeles", skys).gameObject;
		fieldMan.SkyAlaska = Rend("SkyAlaska", skys).gameObject;
		fieldMan.SkyCanyon = Rend("SkyCanyon", skys).gameObject;
		fieldMan.SkySanFrancisco = Rend("SkySanFrancisco", skys).gameObject;
		fieldMan.SkyFarm = Rend("SkyFarm", skys).gameObject;
		fieldMan.SkyTexas = Rend("SkyTexas", skys).gameObject;
		fieldMan.SkyCarrier = Rend("SkyCarrier", skys).gameObject;
		fieldMan.SkyBBQ = Rend("SkyBBQ", skys).gameObject;
		fieldMan.Sky51 = Rend("Sky51", skys).gameObject;
		fieldMan.SkyYellowStone = Rend("SkyYellowStone", skys).gameObject;
		fieldMan.SkyChinaTown = Rend("SkyChinaTown", skys).gameObject;
		fieldMan.SkyNewYork = Rend("SkyNewYork", skys).gameObject;
		// Each two-entry Animator array lives under its own sky, so it is shown and hidden with
		// that sky.
		fieldMan.TabLosAngelesAnim = new Animator[] { Add<Animator>("Wave0", fieldMan.SkyLosAngeles.transform), Add<Animator>("Wave1", fieldMan.SkyLosAngeles.transform) };
		fieldMan.TabYellowAnim = new Animator[] { Add<Animator>("Geyser0", fieldMan.SkyYellowStone.transform), Add<Animator>("Geyser1", fieldMan.SkyYellowStone.transform) };

		// PlayerMachine.fire asks MonoBehaviourSingleton<BezierBall>.Instance for its paths.
		BezierBall bezier = Add<BezierBall>("BezierBall", court);
		bezier.CurneIn = Add<BezierCurve>("CurveIn", bezier.transform);
		// Each curve starts with four zeroed points, the control points of a cubic Bézier.
		bezier.CurneIn.points = new Vector3[4];
		bezier.CurneOut = Add<BezierCurve>("CurveOut", bezier.transform);
		bezier.CurneOut.points = new Vector3[4];
		return court;
	}

	/// <summary>
	/// A stand of five rows (ChairA..ChairE) of seven seats ("0".."6").
	/// </summary>
	private static void Tribune(Transform court, Camera cam2D, Vector3 position, int index)
	{
		// Three calls make 3 × 5 × 7 = 105 seats in all, each with a PersonTribune.
		Tribune tribune = Add<Tribune>("Tribune" + index, court);
		tribune.transform.localPosition = position;
		tribune.Camera2D = cam2D;
		Rend("Front", tribune.transform);
		Rend("Back", tribune.transform);
		foreach (string row in new string[] { "ChairA", "ChairB", "ChairC", "ChairD", "ChairE" })
		{
			Transform chair = Rend(row, tribune.transform).transform;
			for (int seat = 0; seat < 7; seat++)
			{
				// The seat names come from seat.ToString(), so they run "0" to "6".
				Add<SpriteRenderer>(seat.ToString(), chair).gameObject.AddComponent<PersonTribune>();
			}
		}
	}

	private static Player MakePlayer(string name, Transform court, bool up, Vector3 position)
	{
		Player player = Add<Player>(name, court);
		player.transform.localPosition = position;
		// IsUp is true only for PlayerUp, the far player at positive z.
		player.IsUp = up;
		player.Anim = player.gameObject.AddComponent<Animator>();
		player.Wear = Add<PlayerWear>("Wear", player.transform);
		Transform parts = Obj("Parts", player.Wear.transform).transform;
		// Both players get the same 63 renderers, in WearParts order.
		for (int i = 0; i < WearParts.Length; i++)
		{
			Add<SpriteRenderer>(WearParts[i], parts);
		}
		return player;
	}

	private static CloudBeh Cloud(string name, Transform parent)
	{
		CloudBeh cloud = Add<CloudBeh>(name, parent);
		// All clouds, both CloudManager's and WeatherManager's, share one sprite.
		cloud.gameObject.AddComponent<SpriteRenderer>().sprite = Spr("Cloud");
		return cloud;
	}

	/// <summary>
	/// Builds the UI tree: the preview, the menus under MenuLayer, the Hud, the fade and the
	/// popups. It then fills MenuLogic's menu fields and returns the Hud to Build.
	/// </summary>
	private static Hud BuildUI(Transform court, GameLogic gameLogic)
	{
		Transform ui = Obj("UI Root", null).transform;
		// The NGUI UICamera sits on a camera under UI Root; MenuTournament receives it as
		// NGUICamera below.
		UICamera nguiCamera = Cam("Camera", ui, 1f, Vector3.zero).gameObject.AddComponent<UICamera>();
		Transform menus = Obj("MenuLayer", ui).transform;

		PlayerPreview preview = Add<PlayerPreview>("PlayerPreview", ui);
		preview.SprHead = new List<UI2DSprite>();
		preview.SprTShirt = new List<UI2DSprite>();
		preview.SprShort = new List<UI2DSprite>();
		// These four tables have LOOKS (209) entries each, one more than the 208 looks the wear
		// keeper loads.
		preview.Tab_Head = Sprs("PreviewHead", LOOKS);
		preview.Tab_TShirt = Sprs("PreviewTShirt", LOOKS);
		preview.Tab_Shorts = Sprs("PreviewShorts", LOOKS);
		preview.Tab_Grey = Sprs("PreviewGrey", LOOKS);
		preview.CardBasic = Spr("CardBasic");
		preview.CardGrey = Spr("CardGrey");
		preview.CardBasicGold = Spr("CardBasicGold");
		preview.CardGreyGold = Spr("CardGreyGold");

		MenuMain menuMain = Add<MenuMain>("MenuMain", menus);
		Btn("BtnTournaments", menuMain.transform, menuMain.ClickTournaments);
		Btn("BtnMultiplayer", menuMain.transform, menuMain.ClickMultiplayer);
		// Kept so that MenuChallenge's notify badge can be parented to this button further down.
		PadButton btnChallenge = Btn("BtnChallenge", menuMain.transform, menuMain.ClickChallenge);
		Btn("BtnCharacter", menuMain.transform, menuMain.ClickCharacter);
		Btn("BtnSettings", menuMain.transform, menuMain.ClickSettings);
		Btn("BtnShop", menuMain.transform, menuMain.ClickShop);
		// Preview sprites are created twice, under MenuMain and under MenuCharacter, with the same
		// three tags.
		PreviewSprites(menuMain.transform);

		MenuSettings settings = Add<MenuSettings>("MenuSettings", menus);
		settings.TxtSfx = Label("TxtSfx", settings.transform);
		settings.TxtMusic = Label("TxtMusic", settings.transform);
		settings.TxtVoice = Label("TxtVoice", settings.transform);
		settings.TxtLanguage = Label("TxtLanguage", settings.transform);
		Btn("BtnSfx", settings.transform, settings.ClickSfx);
		Btn("BtnMusic", settings.transform, settings.ClickMusic);
		Btn("BtnVoice", settings.transform, settings.ClickVoice);
		Btn("BtnLanguage", settings.transform, settings.ClickLanguage);
		Btn("BtnAbout", settings.transform, settings.ClickAbout);
		Btn("BtnExit", settings.transform, settings.ClickExit);

		MenuAbout about = Add<MenuAbout>("MenuAbout", menus);
		about.BtnExit = Btn("BtnExit", about.transform, about.ClickExit);
		about.BtnPrivacy = Btn("BtnPrivacy", about.transform, about.ClickPrivacy);
		about.BtnCredits = Btn("BtnCredits", about.transform, about.ClickCredits);
		Btn("BtnEULA", about.transform, about.ClickEULA);
		Btn("BtnTerms", about.transform, about.ClickTerms);

		MenuCreadits credits = Add<MenuCreadits>("MenuCredits", menus);
		credits.BtnExit = Btn("BtnExit", credits.transform, credits.ClickExit);
		Btn("BtnDebug", credits.transform, credits.ClickDebug);
		// The debug menu is a child of the credits menu, and the credits menu holds a reference to
		// it.
		credits.MenuDebug = BuildDebug(credits.transform);

		MenuBase character = Add<MenuBase>("MenuCharacter", menus);
		// The left buttons pass true and the right buttons pass false, for skin, T-shirt and
		// shorts alike.
		Btn("BtnSkinLeft", character.transform, () => preview.Skin(true));
		Btn("BtnSkinRight", character.transform, () => preview.Skin(false));
		Btn("BtnTShirtLeft", character.transform, () => preview.TShirt(true));
		Btn("BtnTShirtRight", character.transform, () => preview.TShirt(false));
		Btn("BtnShortsLeft", character.transform, () => preview.Shorts(true));
		Btn("BtnShortsRight", character.transform, () => preview.Shorts(false));
		Btn("BtnRandom", character.transform, preview.Random);
		// The lambda reads MenuLogic's Instance when the button is clicked, so MenuLogic does not
		// need to exist yet while this is built.
		Btn("BtnExit", character.transform, () => MonoBehaviourSingleton<MenuLogic>.Instance.ClickCharacterExit());
		PreviewSprites(character.transform);

		MenuTournament tour = Add<MenuTournament>("MenuTournament", menus);
		// Scroll's out parameters go straight into the menu's CenterOnChild and TourAnchor fields.
		tour.ScrollView = Scroll(tour.transform, out tour.CenterOnChild, out tour.TourAnchor);
		tour.TourSlider = Add<UISlider>("TourSlider", tour.transform);
		tour.PrefabRow = Obj("PrefabRow", tour.TourAnchor);
		BtnTournament row = tour.PrefabRow.AddComponent<BtnTournament>();
		// The row's PadButton calls the row's own Click, so every copied row answers for itself.
		tour.PrefabRow.AddComponent<PadButton>().onClick.Add(new EventDelegate(row.Click));
		row.SprLock = Sprite2D("SprLock", row.transform);
		row.SprCup = Sprite2D("SprCup", row.transform);
		row.SprCupShadow = Sprite2D("SprCupShadow", row.transform);
		row.SprGift = Sprite2D("SprGift", row.transform);
		row.TxtName = Label("TxtName", row.transform);
		row.TxtStatus = Label("TxtStatus", row.transform);
		tour.BtnExit = Btn("BtnExit", tour.transform, tour.ClickBack);
		tour.BtnLeft = Btn("BtnLeft", tour.transform, tour.ClickLeft).gameObject;
		tour.BtnRight = Btn("BtnRight", tour.transform, tour.ClickRight).gameObject;
		tour.BtnEndless = Btn("BtnEndless", tour.transform, tour.ClickEndless);
		tour.BtnEndlessFake = Sprite2D("BtnEndlessFake", tour.transform).gameObject;
		tour.WTitleBg = Sprite2D("TitleBg", tour.transform);
		tour.TxtTitle = Label("TxtTitle", tour.WTitleBg.transform);
		// Both title fields refer to one label.
		tour.WTitleTxt = tour.TxtTitle;
		// The season-2 notify badge is a child of the right arrow, so it moves and hides with that
		// button.
		tour.ObjNotifyS2 = Sprite2D("NotifyS2", tour.BtnRight.transform).gameObject;
		tour.NGUICamera = nguiCamera;

		MenuTable table = Add<MenuTable>("MenuTable", menus);
		table.ScrollView = Scroll(table.transform, out table.CenterOnChild, out table.TourAnchor);
		table.PrefabOpponent = Opponent(table.TourAnchor).gameObject;
		table.Player = Sprite2D("Player", table.TourAnchor).gameObject;
		table.Cup = Cup(table.TourAnchor);
		table.TxtName = Label("TxtName", table.transform);
		table.SprPlayer = Sprite2D("SprPlayer", table.transform);
		table.BtnSaveGray = Sprite2D("BtnSaveGray", table.transform).gameObject;
		table.BtnSave = Btn("BtnSave", table.transform, table.ClickSave);
		table.BtnPlay = Btn("BtnPlay", table.transform, table.ClickPlay);
		// Both play buttons run the same ClickPlay.
		table.BtnPlayBig = Btn("BtnPlayBig", table.transform, table.ClickPlay);
		table.BtnExit = Btn("BtnExit", table.transform, table.ClickBack);

		MenuEndless endless = Add<MenuEndless>("MenuEndless", menus);
		// The endless menu keeps only the scroll view; the centring child and anchor are
		// discarded.
		endless.ScrollView = Scroll(Obj("ScrollHolder", endless.transform).transform, out _, out _);
		endless.Grid = Add<UIGrid>("Grid", endless.ScrollView.transform);
		endless.Grid.arrangement = UIGrid.Arrangement.Vertical;
		endless.TxtScore = Label("TxtScore", endless.transform);
		endless.Slider = Obj("Slider", endless.transform);
		SliderResize slider = endless.Slider.AddComponent<SliderResize>();
		slider.MainWidget = endless.Slider.AddComponent<UIWidget>();
		slider.ForeWidget = Sprite2D("Fore", endless.Slider.transform);
		slider.BackWidget = Sprite2D("Back", endless.Slider.transform);
		slider.ForeBox = slider.ForeWidget.gameObject.AddComponent<BoxCollider>();
		slider.BackBox = slider.BackWidget.gameObject.AddComponent<BoxCollider>();
		// FBInfo and BtnFBInvite are stored as GameObjects, while BtnFB is wired but not stored.
		endless.FBInfo = Label("FBInfo", endless.transform).gameObject;
		endless.BtnFBInvite = Btn("BtnFBInvite", endless.transform, endless.ClickFBInvite).gameObject;
		Btn("BtnFB", endless.transform, endless.ClickFB);
		endless.Timer = TimerBox("Timer", endless.transform, true);
		endless.BtnPlay = Btn("BtnPlay", endless.transform, endless.ClickPlay);
		endless.BtnExit = Btn("BtnExit", endless.transform, endless.ClickExit);
		endless.BtnGC = Btn("BtnGC", endless.transform, endless.ClickGC);
		// The row template sits inside the grid it will populate.
		PlayerEndless rowEndless = Add<PlayerEndless>("PlayerRow", endless.Grid.transform);
		rowEndless.TxtName = Label("TxtName", rowEndless.transform);
		rowEndless.TxtScore = Label("TxtScore", rowEndless.transform);
		rowEndless.TxtNum = Label("TxtNum", rowEndless.transform);
		rowEndless.SprPicture = Sprite2D("SprPicture", rowEndless.transform);
		rowEndless.SprBasic = Spr("PictureBasic");
		rowEndless.ClrBackground = Color.yellow;
		rowEndless.SprBg = Sprite2D("SprBg", rowEndless.transform);
		endless.PlayerPrefab = rowEndless.gameObject;

		MenuChallenge challenge = Add<MenuChallenge>("MenuChallenge", menus);
		// All three challenge timers show hours.
		challenge.TimerRefillBall = TimerBox("TimerRefillBall", challenge.transform, true);
		challenge.TimerChallengeLeft = TimerBox("TimerChallengeLeft", challenge.transform, true);
		challenge.TimerNextChallenge = TimerBox("TimerNextChallenge", challenge.transform, true);
		challenge.ActiveChallengeParent = Obj("ActiveChallenge", challenge.transform);
		challenge.DeactiveChallengeParent = Obj("DeactiveChallenge", challenge.transform);
		Transform active = challenge.ActiveChallengeParent.transform;
		challenge.BallBasic = Sprite2D("BallBasic", active).gameObject;
		challenge.BallGrey = Sprite2D("BallGrey", active).gameObject;
		challenge.ObjTxtRefill = Label("TxtRefill", active).gameObject;
		challenge.ObjTxtReady = Label("TxtReady", active).gameObject;
		challenge.ObjTxtNoMoreBalls = Label("TxtNoMoreBalls", active).gameObject;
		challenge.ObjTxtFinishedAllChallenges = Label("TxtFinishedAllChallenges", challenge.DeactiveChallengeParent.transform).gameObject;
		// These use UIButton through Button<UIButton>, while Btn returns a PadButton.
		challenge.BtnVideo = Button<UIButton>("BtnVideo", active, challenge.ClickVideo).gameObject;
		challenge.BtnPlay = Button<UIButton>("BtnPlay", active, challenge.ClickPlay).gameObject;
		challenge.TxtTimeLeft = Label("TxtTimeLeft", active).gameObject;
		challenge.TxtNextChallenge = Label("TxtNextChallenge", challenge.DeactiveChallengeParent.transform).gameObject;
		challenge.TxtDiff = Label("TxtDiff", active);
		challenge.TxtUnlockCharacter = Label("TxtUnlockCharacter", active).gameObject;
		challenge.SprFace = Sprite2D("SprFace", active);
		// The field keeps the spelling ChallenegNotify; the badge hangs on MenuMain's challenge
		// button.
		challenge.ChallenegNotify = Sprite2D("ChallengeNotify", btnChallenge.transform).gameObject;
		Btn("BtnExit", challenge.transform, challenge.ClickExit);

		MenuTableMultiplayer multi = Add<MenuTableMultiplayer>("MenuTableMultiplayer", menus);
		multi.ScrollView = Scroll(multi.transform, out multi.CenterOnChild, out multi.TourAnchor);
		// In multiplayer the scroll view's object doubles as the table container, next to a
		// separate friend container.
		multi.ContainerTabel = multi.ScrollView.gameObject;
		multi.ContainerFriend = Obj("ContainerFriend", multi.transform);
		Transform friend = multi.ContainerFriend.transform;
		multi.SprFaceMultiMe = Sprite2D("SprFaceMultiMe", friend);
		multi.SprFaceMultiOpponent = Sprite2D("SprFaceMultiOpponent", friend);
		multi.MedalA = Sprite2D("MedalA", friend).gameObject;
		multi.GoldA = Sprite2D("GoldA", friend).gameObject;
		multi.MedalB = Sprite2D("MedalB", friend).gameObject;
		multi.GoldB = Sprite2D("GoldB", friend).gameObject;
		multi.TxtScoreA = Label("TxtScoreA", friend);
		multi.TxtScoreB = Label("TxtScoreB", friend);
		multi.PrefabOpponent = Opponent(multi.TourAnchor).gameObject;
		multi.Player = Sprite2D("Player", multi.TourAnchor).gameObject;
		multi.Cup = Cup(multi.TourAnchor);
		multi.TxtName = Label("TxtName", multi.transform);
		multi.SprPlayer = Sprite2D("SprPlayer", multi.transform);
		multi.BtnSaveGray = Sprite2D("BtnSaveGray", multi.transform).gameObject;
		multi.BtnSave = Btn("BtnSave", multi.transform, multi.ClickSave);
		multi.BtnPlay = Btn("BtnPlay", multi.transform, multi.ClickPlay);
		multi.BtnExit = Btn("BtnExit", multi.transform, multi.ClickBack);
		multi.ObjIndicator = Sprite2D("Indicator", multi.transform).gameObject;
		multi.TransTxtRematch = Label("TxtRematch", friend).transform;
		multi.StatusMeOk = Sprite2D("StatusMeOk", friend).gameObject;
		multi.StatusMeInvalid = Sprite2D("StatusMeInvalid", friend).gameObject;
		multi.StatusOppoOk = Sprite2D("StatusOppoOk", friend).gameObject;
		multi.StatusOppoCancel = Sprite2D("StatusOppoCancel", friend).gameObject;
		multi.StatusOppoInvalid = Sprite2D("StatusOppoInvalid", friend).gameObject;
		multi.BtnRematch = Button<UIButton>("BtnRematch", friend, multi.ClickRematch);

		// The Hud is built before the fade and the popups, and its reference goes to both
		// MenuLogic and Build.
		Hud hud = BuildHud(ui);

		FadeMenu fade = Add<FadeMenu>("Fade", ui);
		// The fade starts fully transparent, and its sprite starts disabled.
		fade.gameObject.AddComponent<UIWidget>().alpha = 0f;
		Sprite2D("Sprite", fade.transform).enabled = false;

		// BuildPopups creates MenuLogic and sets its popup fields; the menu, fade, Hud and court
		// fields are set here.
		MenuLogic menuLogic = BuildPopups(ui);
		menuLogic.Fade = fade;
		menuLogic.GameLogic = gameLogic;
		menuLogic.Hud = hud;
		menuLogic.MenuLayer = menus.gameObject;
		menuLogic.Court = court.gameObject;
		menuLogic.MenuMain = menuMain;
		menuLogic.MenuSettings = settings;
		menuLogic.MenuAbout = about;
		menuLogic.MenuCreadits = credits;
		menuLogic.MenuCharacter = character;
		menuLogic.MenuTournament = tour;
		menuLogic.MenuTable = table;
		menuLogic.MenuEndless = endless;
		menuLogic.MenuChallenge = challenge;
		menuLogic.MenuTableMultiplayer = multi;
		return hud;
	}

	/// <summary>
	/// The outfit preview: PlayerPreview collects these by tag when it wakes.
	/// </summary>
	private static void PreviewSprites(Transform parent)
	{
		// Setting GameObject.tag to a tag missing from the project's tag list throws a
		// UnityException, so these three tags must be defined.
		Sprite2D("PreviewHead", parent).gameObject.tag = "Prev_Ply_Head_X";
		Sprite2D("PreviewTShirt", parent).gameObject.tag = "Prev_Ply_TShirt_X";
		Sprite2D("PreviewShorts", parent).gameObject.tag = "Prev_Ply_Shorts_X";
	}

	/// <summary>
	/// Builds a vertical NGUI scroll view with its own UIPanel and the chain ScrollView &gt; Center
	/// &gt; TourAnchor. It returns the view and gives the centring component and anchor back
	/// through out parameters.
	/// </summary>
	private static UIScrollView Scroll(Transform parent, out UICenterOnChild center, out Transform anchor)
	{
		UIScrollView scroll = Add<UIScrollView>("ScrollView", parent);
		scroll.gameObject.AddComponent<UIPanel>();
		scroll.movement = UIScrollView.Movement.Vertical;
		center = Add<UICenterOnChild>("Center", scroll.transform);
		anchor = Obj("TourAnchor", center.transform).transform;
		return scroll;
	}

	private static OpponentData Opponent(Transform parent)
	{
		OpponentData opponent = Add<OpponentData>("PrefabOpponent", parent);
		opponent.TxtName = Label("TxtName", opponent.transform);
		opponent.TxtSurName = Label("TxtSurName", opponent.transform);
		opponent.TxtCenterName = Label("TxtCenterName", opponent.transform);
		opponent.SprSaved = Sprite2D("SprSaved", opponent.transform);
		opponent.SprSelected = Sprite2D("SprSelected", opponent.transform);
		opponent.SprFace = Sprite2D("SprFace", opponent.transform);
		opponent.SprFlag = Sprite2D("SprFlag", opponent.transform);
		opponent.SprBlank = Sprite2D("SprBlank", opponent.transform);
		return opponent;
	}

	private static GameObject Cup(Transform parent)
	{
		// Returns the GameObject, not the CupTabel, since the callers' Cup fields take the object.
		CupTabel cup = Add<CupTabel>("Cup", parent);
		cup.SprCup = Sprite2D("SprCup", cup.transform);
		cup.SprGift = Sprite2D("SprGift", cup.transform);
		return cup.gameObject;
	}

	/// <summary>
	/// TimerBeh finds BoxH, BoxM and BoxS, each with a Value and a Txt label.
	/// </summary>
	private static TimerBeh TimerBox(string name, Transform parent, bool useHour)
	{
		TimerBeh timer = Add<TimerBeh>(name, parent);
		timer.UseHour = useHour;
		// Three boxes with two labels each, six labels per timer.
		foreach (string box in new string[] { "BoxH", "BoxM", "BoxS" })
		{
			Transform t = Obj(box, timer.transform).transform;
			Label("Value", t);
			Label("Txt", t);
		}
		return timer;
	}

	private static MenuDebug BuildDebug(Transform parent)
	{
		MenuDebug debug = Add<MenuDebug>("MenuDebug", parent);
		// These two are UnityEngine.UI Text components, unlike the NGUI labels used elsewhere.
		debug.TxtBtnPlayMode = Add<UnityEngine.UI.Text>("TxtBtnPlayMode", debug.transform);
		debug.TxtBtnChallengeMode = Add<UnityEngine.UI.Text>("TxtBtnChallengeMode", debug.transform);
		Btn("BtnUnlockAllCharacters", debug.transform, debug.ClickUnlockAllCharacters);
		Btn("BtnEnableRanking", debug.transform, debug.ClickEnableRanking);
		Btn("BtnEnableChallenge", debug.transform, debug.ClickEnableChallenge);
		Btn("BtnEnableSeason1", debug.transform, debug.ClickEnableSeason1);
		Btn("BtnEnableSeason2", debug.transform, debug.ClickEnableSeason2);
		Btn("BtnEnableSeason3", debug.transform, debug.ClickEnableSeason3);
		Btn("BtnToggleNoAds", debug.transform, debug.ClickToggleNoAds);
		Btn("BtnEnableAllTour", debug.transform, debug.ClickEnableAllTour);
		Btn("BtnResetCloud", debug.transform, debug.ClickResetCloud);
		Btn("BtnChallenge", debug.transform, debug.ClickChallenge);
		Btn("BtnPlayMode", debug.transform, debug.ClickPlayMode);
		Btn("BtnHide", debug.transform, debug.Hide);
		return debug;
	}

	private static Hud BuildHud(Transform ui)
	{
		// Three bars, one per mode (PvP, endless and multiplayer), each with its own face sprites;
		// the score labels start at "0".
		Hud hud = Add<Hud>("Hud", ui);
		hud.BarPvp = Obj("BarPvp", hud.transform);
		hud.BarEndless = Obj("BarEndless", hud.transform);
		hud.BarMultiplayer = Obj("BarMultiplayer", hud.transform);
		hud.SPBar = Sprite2D("SPBar", hud.BarPvp.transform);
		// BarBlink sits on the same object as the SPBar sprite.
		hud.Bar = hud.SPBar.gameObject.AddComponent<BarBlink>();
		hud.SprFacePvP = Sprite2D("SprFacePvP", hud.BarPvp.transform);
		hud.TxtScoreEndless = Label("TxtScoreEndless", hud.BarEndless.transform, "0");
		hud.SprFaceEndless = Sprite2D("SprFaceEndless", hud.BarEndless.transform);
		hud.TxtScoreMulti = Label("TxtScoreMulti", hud.BarMultiplayer.transform, "0");
		hud.SprFaceMultiMe = Sprite2D("SprFaceMultiMe", hud.BarMultiplayer.transform);
		hud.SprFaceMultiOpponent = Sprite2D("SprFaceMultiOpponent", hud.BarMultiplayer.transform);
		hud.BtnPause = Button<UIButton>("BtnPause", hud.transform, hud.ClickPause).gameObject;
		hud.BtnQuit = Button<UIButton>("BtnQuit", hud.transform, hud.ClickQuit).gameObject;

		// asleep until the first Show: its Awake clears IN_USE
		MenuPause pause = Add<MenuPause>("Pause", hud.transform, false);
		pause.Menu = Obj("Menu", pause.transform);
		Btn("BtnResume", pause.Menu.transform, pause.ClickResume);
		Btn("BtnQuit", pause.Menu.transform, pause.ClickQuit);
		pause.Count = Add<PauseCount>("Count", pause.transform);
		// Pause and PauseCount refer to each other.
		pause.Count.Pause = pause;
		pause.TxtCount = Label("TxtCount", pause.Count.transform);
		hud.Pause = pause;
		return hud;
	}

	/// <summary>
	/// Creates every popup, tip and the online wait screen under a "Popups" node. It then creates
	/// MenuLogic, gives it the popups it keeps, and returns it.
	/// </summary>
	private static MenuLogic BuildPopups(Transform ui)
	{
		Transform popups = Obj("Popups", ui).transform;

		PopupCharacter character = Add<PopupCharacter>("PopupCharacter", popups);
		character.BtnPlay = Btn("BtnPlay", character.transform, character.Click);
		// Two confetti systems per character popup.
		character.ParticleTab = new ParticleSystem[] { Add<ParticleSystem>("Confetti0", character.transform), Add<ParticleSystem>("Confetti1", character.transform) };
		character.TxtTitle = Label("TxtTitle", character.transform);
		character.SprHead = Sprite2D("SprHead", character.transform);
		character.SprTShirt = Sprite2D("SprTShirt", character.transform);
		character.SprShort = Sprite2D("SprShort", character.transform);

		PopupInfo info = Add<PopupInfo>("PopupInfo", popups);
		info.BtnPlay = Btn("BtnPlay", info.transform, info.Click);
		info.TxtMsg = Label("TxtMsg", info.transform);

		PopupSave save = Add<PopupSave>("PopupSave", popups);
		save.BtnPlay = Btn("BtnPlay", save.transform, save.ClickPlay);
		save.BtnSave = Btn("BtnSave", save.transform, save.ClickSave);

		// no Start to hide it, and its LateUpdate takes the pad's B: asleep until Show
		PopupWon won = Add<PopupWon>("PopupWon", popups, false);
		won.BtnPlay = Btn("BtnPlay", won.transform, won.Click);

		PopupQuestion question = Add<PopupQuestion>("PopupQuestion", popups);
		question.BtnYes = Btn("BtnYes", question.transform, question.ClickYes);
		question.BtnNo = Btn("BtnNo", question.transform, question.ClickNo);

		PopupQuestion2Season season = Add<PopupQuestion2Season>("PopupQuestion2Season", popups);
		season.BtnYes = Btn("BtnYes", season.transform, season.ClickYes);
		season.BtnNo = Btn("BtnNo", season.transform, season.ClickNo);
		season.TxtMessage = Label("TxtMessage", season.transform);

		PopupQuit quit = Add<PopupQuit>("PopupQuit", popups);
		quit.BtnYes = Btn("BtnYes", quit.transform, quit.ClickYes);
		quit.BtnNo = Btn("BtnNo", quit.transform, quit.ClickNo);

		PopupPromo promo = Add<PopupPromo>("PopupPromo", popups);
		promo.BtnBuy = Btn("BtnBuy", promo.transform, promo.ClickBuy);
		promo.BtnExit = Btn("BtnExit", promo.transform, promo.ClickExit);
		promo.TxtCondition = Label("TxtCondition", promo.transform);
		promo.TxtCondition2 = Label("TxtCondition2", promo.transform);
		promo.TxtConditionAlien = Label("TxtConditionAlien", promo.transform);
		promo.TxtBtnText = Label("TxtBtnText", promo.BtnBuy.transform);
		promo.TxtName = Label("TxtName", promo.transform);
		promo.SprHead = Sprite2D("SprHead", promo.transform);
		promo.SprTShirt = Sprite2D("SprTShirt", promo.transform);
		promo.SprShort = Sprite2D("SprShort", promo.transform);

		// MenuMain moves and wakes it (Show does neither)
		PopupRateUs rateUs = Add<PopupRateUs>("PopupRateUs", popups, false);
		// Declaration.TRASH is the parking position shared by RateUs, the server screen, the two
		// awake tips and the tutorial.
		rateUs.transform.localPosition = Declaration.TRASH;
		rateUs.BtnNo = Btn("BtnNo", rateUs.transform, rateUs.ClickNo);
		rateUs.BtnLater = Btn("BtnLater", rateUs.transform, rateUs.ClickLater);
		rateUs.BtnYes = Btn("BtnYes", rateUs.transform, rateUs.ClickYes);
		rateUs.Txt = Label("Txt", rateUs.transform);

		PopupLanguage language = Add<PopupLanguage>("PopupLanguage", popups);
		language.BtnExit = Btn("BtnExit", language.transform, language.ClickExit);
		language.BtnEnglish = Btn("BtnEnglish", language.transform, language.ClickEnglish);
		language.BtnSpanish = Btn("BtnSpanish", language.transform, language.ClickSpanish);
		language.BtnGerman = Btn("BtnGerman", language.transform, language.ClickGerman);
		language.BtnFranch = Btn("BtnFranch", language.transform, language.ClickFranch);
		language.BtnPolish = Btn("BtnPolish", language.transform, language.ClickPolish);
		language.BtnPortugal = Btn("BtnPortugal", language.transform, language.ClickPortugal);
		language.BtnRussia = Btn("BtnRussia", language.transform, language.ClickRussia);
		language.BtnChina = Btn("BtnChina", language.transform, language.ClickChinaS);
		language.BtnKorean = Btn("BtnKorean", language.transform, language.ClickKorean);
		language.BtnJapan = Btn("BtnJapan", language.transform, language.ClickJapan);
		// This button has no click handler.
		language.BtnIndonesian = Btn("BtnIndonesian", language.transform, null);
		// These two language buttons are wired but not stored in PopupLanguage.
		Btn("BtnChinaT", language.transform, language.ClickChinaT);
		Btn("BtnItaliano", language.transform, language.ClickItaliano);

		PopupFBDisclaimer disclaimer = Add<PopupFBDisclaimer>("PopupFBDisclaimer", popups, false);
		disclaimer.BtnLogin = Btn("BtnLogin", disclaimer.transform, disclaimer.ClickLogin);
		disclaimer.BtnExit = Btn("BtnExit", disclaimer.transform, disclaimer.ClickExit);

		// the online wait screen: parked until a search or an invitation
		ServerMultiLogic server = Add<ServerMultiLogic>("ServerMultiLogic", popups);
		server.transform.localPosition = Declaration.TRASH;
		server.connectionLabel = Label("TxtConnection", server.transform);
		server.ScrWaitSearching = Obj("ScrWaitSearching", server.transform);
		SearchingAnim searching = Add<SearchingAnim>("Searching", server.ScrWaitSearching.transform);
		searching.TabSprite = Sprs("Searching", 4);
		searching.SprBall = Sprite2D("SprBall", searching.transform);
		server.ScrWaitInvitation = Label("ScrWaitInvitation", server.transform).gameObject;
		server.CancelButton = Btn("BtnCancel", server.transform, server.ClickCancel);
		// the plugin's widgets of the first three Google Play friends
		server.Friends = new SA_FriendUI[3];
		// Exactly three friend widgets, named Friend0 to Friend2.
		for (int i = 0; i < server.Friends.Length; i++)
			server.Friends[i] = Add<SA_FriendUI>("Friend" + i, server.transform);

		// TipRanking and TipNewSeason are found by their Instance, so they wait awake out of sight;
		// MenuMain tests whether the other two are shown, so those sleep
		TipChallenge tipChallenge = Add<TipChallenge>("TipChallenge", popups, false);
		// Each lambda captures its own tip, so each BtnClose closes only its parent.
		Btn("BtnClose", tipChallenge.transform, () => tipChallenge.Close());
		TipMultiplayer tipMultiplayer = Add<TipMultiplayer>("TipMultiplayer", popups, false);
		Btn("BtnClose", tipMultiplayer.transform, () => tipMultiplayer.Close());
		TipNewSeason tipSeason = Add<TipNewSeason>("TipNewSeason", popups);
		tipSeason.transform.localPosition = Declaration.TRASH;
		tipSeason.TxtTitle = Label("TxtTitle", tipSeason.transform);
		Btn("BtnClose", tipSeason.transform, tipSeason.Close);
		TipRanking tipRanking = Add<TipRanking>("TipRanking", popups);
		tipRanking.transform.localPosition = Declaration.TRASH;
		Btn("BtnClose", tipRanking.transform, tipRanking.Close);

		TutorialBeh tutorial = Add<TutorialBeh>("Tutorial", popups);
		tutorial.transform.localPosition = Declaration.TRASH;
		tutorial.TextLabel = Label("TextLabel", tutorial.transform);
		tutorial.BarBackObj = Sprite2D("BarBack", tutorial.transform).gameObject;

		// ErrorCatch sits on a label whose text is "ERROR".
		Label("ErrorCatch", popups, "ERROR").gameObject.AddComponent<ErrorCatch>();

		// after the menus: its Start closes them once their own Start ran (MenuTournament makes its rows there)
		MenuLogic menuLogic = Add<MenuLogic>("MenuLogic", ui);
		menuLogic.PopupCharacter = character;
		menuLogic.PopupInfo = info;
		menuLogic.PopupSave = save;
		menuLogic.PopupWon = won;
		menuLogic.PopupQuestion = question;
		menuLogic.PopupQuestion2Season = season;
		menuLogic.PopupPromo = promo;
		menuLogic.PopupRateUs = rateUs;
		menuLogic.PopupLanguage = language;
		menuLogic.TipChallenge = tipChallenge;
		menuLogic.TipMultiplayer = tipMultiplayer;
		// Only nine popups and tips are handed to MenuLogic here; the other popups and the two
		// awake tips are not.
		return menuLogic;
	}
}
