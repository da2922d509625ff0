/*
 * Runs one match on the court for every tournament mode. StartTournament sets up the players, the
 * ball and timer pools, the speed range and the scores for the chosen mode. Update then reads taps
 * and steps the pending FourData entries each frame. StrikeBall, or StrikeBallMultiMe and
 * StrikeBallMultiUp in network play, launches a ball along a BezierBall path, and confirmOpponent
 * turns that flight into a FourData entry with the receiver's crossing point, reach time and, for
 * a lower player, a pooled Timer. EndGameWon and EndGameLose move the state to G_BEFOR_SUMMARY,
 * and delayed wait methods finish in G_SUMMARY with unlocks and a save. StartTournament must run
 * before any other call, since nearly every method reads the game type, opponent data and ball
 * reference it sets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single scene instance reached through MonoBehaviourSingleton; much of the per-match state below
/// is reset in StartTournament.
/// </summary>
public class MindBeh : MonoBehaviourSingleton<MindBeh> {


    [HideInInspector]
    public GameLogic        gameLogic = null;
    [HideInInspector]
    public ServerMultiLogic serverMulti = null;
    public Hud              Hud = null;
    public FieldManager     FieldMan;
    /// <summary>
    /// Countdown of strikes until the next crowd shout; StartTournament and StrikeNotify reseed it
    /// to a value from 4 to 7.
    /// </summary>
    private int             nextStrikeSnd = 0;

    /// <summary>
    /// Court corners: x between these two spans the playable width, and their z values are the two
    /// baselines that every strike aims at.
    /// </summary>
    public Transform        FieldLeftDown = null;
    public Transform        FieldRightUp = null;

    public TextMesh         TxtNetInfo = null;
    public Player           PlayerUp = null;
    /// <summary>
    /// confirmOpponent gives a Timer only to a receiver whose IsUp is false, and input only reacts
    /// to balls coming from PlayerUp; PlayerMachine replaces PlayerUp as the sender in machine
    /// mode.
    /// </summary>
    public Player           PlayerDown = null;
    public PlayerMachine    PlayerMachine = null;

    [HideInInspector]
    public Tournament   tournament = null;
    /// <summary>
    /// Opponent profile for the match; ENDLESS and MULTI replace it with shared profiles, and
    /// ScoreMax, the starting timer scale and the lower player's looks are read from it.
    /// </summary>
    private PlayerData  playerDataOpponent = null;
    private MachineData machineDataOpponent = null;
    /// <summary>
    /// Scale handed to each new Timer; it starts at the opponent's RectScale and shrinks by 0.05
    /// per lower-player timer, with a floor of 0.9.
    /// </summary>
    private float       timerRectScale = 0f;
    /// <summary>
    /// Only G_PLAY lets Update and input run; the End methods switch to G_BEFOR_SUMMARY at once and
    /// the delayed wait methods switch to G_SUMMARY.
    /// </summary>
    enum GAME_STATE
    {
        G_WAIT = 0,
        G_PLAY, ///< main logic of the match
        G_BEFOR_SUMMARY, ///< before showing popup
        G_SUMMARY ///< possible input
    }
    private GAME_STATE state = GAME_STATE.G_WAIT; ///< Game state
    /// <summary>
    /// Set in EndGameWon and read 1.5 s later by waitGameWon or waitGameWonMulti to choose the cup
    /// popup.
    /// </summary>
    private bool wonCup  = false;
    /// <summary>
    /// Seconds spent in G_PLAY during this match, reset by StartTournament.
    /// </summary>
    private float       duration = 0;
    //---------------------------------------
    public BasicPool    PoolBall = null;
    /// <summary>
    /// Each Timer here serves one pending strike toward the lower player; confirmOpponent takes
    /// them with GetObject.
    /// </summary>
    public BasicPool    PoolTimer = null;
    /// <summary>
    /// Pool entry 0, the single rally ball outside machine mode; machine mode takes its balls from
    /// PlayerMachine.
    /// </summary>
    private BallLogic   ballBasic = null;
    /// <summary>
    /// Point counter shown by the Hud: endless mode adds 1, or 2 for a perfect, per call, and
    /// multiplayer adds 1 per call.
    /// </summary>
    private int         ScoreEndless = 0;
    /// <summary>
    /// PVP progress: the bar shows ScoreCurr / ScoreMax, and IsScoreAchieved turns true once
    /// ScoreCurr reaches ScoreMax.
    /// </summary>
    private float       ScoreCurr = 0f;
    private float       ScoreMax = 0f;
    [HideInInspector]
    public int          MachineBallCnt = 0;
    /// <summary>
    /// Total from GetAllBallAmount at start, used as the denominator of the machine progress bar.
    /// </summary>
    private int         MachineBallAllAmount = 0;
    /// <summary>
    /// One-based number of the current match within the tournament (CurrPlayerNum + 1).
    /// </summary>
    private int     matchNumFlurry = 0;
    /// <summary>
    /// Perfect strikes in this match; added to the saved lifetime totals when the match summary
    /// runs.
    /// </summary>
    private int     perfectCnt = 0;
    /// <summary>
    /// Current run of perfect strikes; the three flags below latch when a run reaches 10 in any
    /// mode, 4 in a rain tournament or 6 in multiplayer, and stay set until StartTournament.
    /// </summary>
    private int     perfectRowCnt = 0;
    private bool    perfect10Row = false;
    private bool    perfect4RowRain = false;
    private bool    perfect6RowMulti = false;

    /// <summary>
    /// Child effect named RocketFx, found in Awake and moved to the position of each perfect
    /// strike.
    /// </summary>
    private ParticleSystem rocketFx = null;

    //---------------------------------------
    private Vector3 intersectFront = Declaration.TRASH;
    /// <summary>
    /// Ball crossing points at strike height from GetIntersectPoint; they start at
    /// Declaration.TRASH and are rewritten on each confirmOpponent call.
    /// </summary>
    private Vector3 intersectBack = Declaration.TRASH;
    /// <summary>
    /// Stores basic strike speed, provides some speed oscilation
    /// </summary>
    [HideInInspector]
    private Vector2 STRIKE_SPEED = Vector2.zero;
    //---------------------------------------
    //---------------------------------------
    private int toDestIndex = -1;
    /// <summary>
    /// One FourData per ball in flight toward a player, oldest first; Update steps every entry each
    /// frame and removes at most one, and input always acts on index 0.
    /// </summary>
    private List<FourData> fourArry = new List<FourData>();

    /// <summary>
    /// Tutorial steps run T_LINE_STOP, T_USER_1_TOUCH, T_WAIT_TO_BAR, T_BAR_INFO, then back to
    /// T_INVALID, which means no tutorial is active.
    /// </summary>
    public enum TUT_STATE
    {
        T_INVALID = 0,
        T_LINE_STOP,
        T_USER_1_TOUCH,
        T_WAIT_TO_BAR,
        T_BAR_INFO,
        G_SUMMARY,
    }
    public TUT_STATE TutState = TUT_STATE.T_INVALID;
    /// <summary>
    /// Set once the local player's first multiplayer serve is collected, so CollectStrikeData
    /// builds a serve only once per match; StartTournament clears it for MULTI.
    /// </summary>
    private bool playerServe = false;

    /// <summary>
    /// Caches the multiplayer singleton and the RocketFx particle child used by ShowPerfectFx.
    /// </summary>
    void Awake()
    {
        serverMulti = ServerMultiLogic.Instance;
        rocketFx = transform.Find("RocketFx").GetComponent<ParticleSystem>();
    }

    #region StartEnd Tournament
    /**
     * @brief      Prepare field for match of new tournament
     *
     * @param[in]  logic  General game logic
     * @param[in]  t      Tournament data
     */
    public void StartTournament(GameLogic logic, Tournament t)
    {
        // 60 fps for play, lowered to 30 on devices Helper flags as weak; every summary method
        // sets 30 again afterwards.
        Application.targetFrameRate = 60;
        if ( Helper.IsWeakDevice() )
        {
            Application.targetFrameRate = 30;
        }
        // cache tournament info
        tournament = t;

        // reset data from last cloud
        Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_UPSIGHT);

        // reset values for multitournamen achivements
        duration = 0f;
        // These flags latch during a match, so they are cleared here or a previous match's run
        // would unlock its rewards again.
        perfect10Row = false;
        perfect4RowRain = false;
        perfect6RowMulti = false;
        perfectRowCnt = 0;

        gameLogic = logic;

        // Drops entries left from a previous match before any new FourData is queued.
        fourArry.Clear();

        // check achivement updates
        {
            // Records which weather kinds were played: ids 200, 201 and 202 set the fog, rain and
            // storm flags, and a USA tournament with rain also sets the rain flag; each flag is
            // saved only the first time it turns true.
            if ( WeatherManager.IsWeather(t.Id) )
            {
                if ( t.Id == 200 && !PersistenceData.Instance.SaveData.WP_Fog )
                {
                    PersistenceData.Instance.SaveData.WP_Fog = true;
                    PersistenceData.Instance.Save();
                }
                else
                if ( t.Id == 201 && !PersistenceData.Instance.SaveData.WP_Rain )
                {
                    PersistenceData.Instance.SaveData.WP_Rain = true;
                    PersistenceData.Instance.Save();
                }
                else
                if ( t.Id == 202 && !PersistenceData.Instance.SaveData.WP_Storm )
                {
                    PersistenceData.Instance.SaveData.WP_Storm = true;
                    PersistenceData.Instance.Save();
                }
            }
            else
            if ( WeatherManager.IsUSA(t.Id) && WeatherManager.IsRain(t.Id) && !PersistenceData.Instance.SaveData.WP_Rain )
            {
                PersistenceData.Instance.SaveData.WP_Rain = true;
                PersistenceData.Instance.Save();
            }
        }

        // set player data
        if ( t.Type == Tournament.T_TYPE.PVP )
        {
            // Mode counters are raised in memory here; the next PersistenceData.Save call writes
            // them.
            PersistenceData.Instance.SaveData.TournamentsData.SaveRemCnt++;
            gameLogic.Type = GameLogic.GAME_TYPE.G_PVP;
            PersistenceData.Instance.SaveData.PlayMTournament++;
        }
        else
        if ( t.Type == Tournament.T_TYPE.MACHINE )
        {
            gameLogic.Type = GameLogic.GAME_TYPE.G_MACHINE;
        }
        else
        if ( t.Type == Tournament.T_TYPE.ENDLESS )
        {
            gameLogic.Type = GameLogic.GAME_TYPE.G_ENDLESS;
            // Endless and multiplayer starts show an interstitial unless ads have been removed.
            if(!PersistenceData.Instance.SaveData.AreAdsUnlocked())
            {
                AdsManager.Instance.ShowInterstisial(false);
            }
            PersistenceData.Instance.SaveData.PlayMRanked++;
        }
        else
        if ( t.Type == Tournament.T_TYPE.MULTI )
        {
            playerServe = false;
            gameLogic.Type = GameLogic.GAME_TYPE.G_MULTI;
            if(!PersistenceData.Instance.SaveData.AreAdsUnlocked())
            {
                AdsManager.Instance.ShowInterstisial(false);
            }
            // Matchmaking and invite matches are counted separately.
            if ( ServerMultiLogic.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_NORMAL )
            {
                PersistenceData.Instance.SaveData.PlayMultiTour++;
            }
            else
            if ( ServerMultiLogic.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_INVITE )
            {
                PersistenceData.Instance.SaveData.PlayMultiFriendly++;
            }
        }
        else
        {
            Debug.LogError("MindBeh Wrong tournament type");
        }

        // stop turorial stuff
        if ( tournament.Id == 0 && tournament.CurrPlayerNum == 0 )
        {
            // The first match of tournament 0 starts the tutorial at T_LINE_STOP and saves the
            // tutorial as done right away.
            TutState = TUT_STATE.T_LINE_STOP;
            PersistenceData.Instance.SaveData.TutorialDone = true;
            PersistenceData.Instance.Save();
        }
        // The tutorial overlay stays hidden until NextTutorialState shows it.
        TutorialBeh.Instance.gameObject.SetActive(false);

        // Random.Range with ints excludes the upper bound, so the first shout comes after 4 to 7
        // strikes.
        nextStrikeSnd = Random.Range(4, 8);

        // set player data
        int id = tournament.GetPlayerId();
        // A negative id falls back to player 0 so the Players lookup stays in range.
        if ( id < 0 )
        {
            id = 0;
        }
        playerDataOpponent = TournamentLogic.Instance.Players[id];
        if ( t.Type == Tournament.T_TYPE.ENDLESS )
        {
            playerDataOpponent = TournamentLogic.Instance.PlayerEndless;
        }
        else
        if ( t.Type == Tournament.T_TYPE.MULTI )
        {
            playerDataOpponent = TournamentLogic.Instance.PlayerMulti;
        }

        // game play state
        state = GAME_STATE.G_PLAY;

        // set back button
        HardwareButtonService.AddListener(MenuLogic.Instance.Hud.Pause.Show);

        // player posistion prepare
        PlayerUp.SetServePosition();
        PlayerDown.SetTakeServePosition();
        // Machine mode: PlayerUp sleeps and PlayerMachine feeds a counted set of balls;
        // MachineBallCnt and its total both start at that count, so the bar starts empty.
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
        {
            machineDataOpponent = TournamentLogic.Instance.Machines[tournament.GetPlayerId()];
            PlayerUp.Sleep();
            PlayerMachine.PrepareToMatch(machineDataOpponent);
            MachineBallCnt = PlayerMachine.GetAllBallAmount();
            MachineBallAllAmount = MachineBallCnt;
        }
        else
        {
            PlayerUp.Waiting();
            if(t.Type == Tournament.T_TYPE.MULTI)
            {
                // The upper player wears the opponent looks received by ServerMultiLogic.
                PlayerUp.PrepareToMatchMulti(serverMulti.OpponentSkin,
                                        serverMulti.OpponentShirt,
                                        serverMulti.OpponentShorts);
            }
            else
            {
                PlayerUp.PrepareToMatch(playerDataOpponent);
            }
            PlayerMachine.Sleep();
        }
        PlayerDown.Waiting();
        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            // The lower player wears the looks from playerDataOpponent, which in MULTI is the
            // shared PlayerMulti profile.
            PlayerDown.PrepareToMatchMulti(playerDataOpponent.LookSkin,
                                            playerDataOpponent.LookTShirt,
                                            playerDataOpponent.LookShorts);
        }
        else
        {
            PlayerDown.PrepareToMatch(playerDataOpponent);
        }

        // Speed range, x as minimum and y as maximum; the checks below override it per mode, and
        // endless and multiplayer raise it on every strike.
        STRIKE_SPEED = playerDataOpponent.BallSpeed;
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_ENDLESS )
        {
            STRIKE_SPEED = TournamentLogic.Instance.PlayerEndless.BallSpeed;
        }
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
        {
            STRIKE_SPEED = machineDataOpponent.BallSpeed;
        }
        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            STRIKE_SPEED = TournamentLogic.Instance.PlayerMulti.BallSpeed;
        }

        // Restarted from the opponent so shrinking from an earlier match does not carry over.
        timerRectScale = playerDataOpponent.RectScale;
        // prepare ball pool shared for all players
        for(int i=0; i<PoolBall.Pool.Count;i++)
        {
            // Every pooled ball is reset, parked at TRASH, trashed, hidden and named Ball_0,
            // Ball_1 and so on.
            BallLogic bl = PoolBall.Pool[i].GetComponent<BallLogic>();
            bl.Init();
            bl.Prepare(Declaration.TRASH, 0);
            bl.Trash();
            bl.name = "Ball_" + i.ToString();
            PoolBall.Pool[i].gameObject.SetActive(false);
        }
        for(int i=0; i<PoolTimer.Pool.Count;i++)
        {
            PoolTimer.Pool[i].name = "Timer_" + i.ToString();
            // Each timer gets the tournament id, the starting rect scale and whether this is
            // machine mode.
            PoolTimer.Pool[i].GetComponent<Timer>().Prepare(
                tournament.Id,
                timerRectScale,
                gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE
                );
        }
        // Ball 0 is the rally ball; it stays inactive in machine mode, where PlayerMachine
        // supplies the balls.
        ballBasic = PoolBall.Pool[0].GetComponent<BallLogic>();
        ballBasic.gameObject.SetActive(gameLogic.Type != GameLogic.GAME_TYPE.G_MACHINE);

        // reset values for performance acomplishment
        perfectCnt = 0;

        // prepare REFRESH views
        ScoreCurr = 0;
        ScoreEndless = 0;
        // The bar starts empty at 0 / ScoreMax, and the endless counter at 0.
        ScoreMax = playerDataOpponent.Score;
        Hud.Init(gameLogic.Type);
        Hud.RefreshBar(ScoreCurr / ScoreMax, false);
        Hud.RefreshScore(ScoreEndless, false);

        // start first ball
        Invoke("afterStartTournament", 0.5f);

        Hud.Init(gameLogic.Type);
        // Multiplayer prepares the field environment through its own method.
        if(gameLogic.Type != GameLogic.GAME_TYPE.G_MULTI)
        {
            gameLogic.PrepareFieldEviro(tournament);
        }
        else
        {
            gameLogic.PrepareFieldEviroMulti(tournament);
        }
        gameLogic.ResetPeople();

        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            // Shows the serve prompt for whether the local player takes the first ball.
            SetMultiServeTxt(serverMulti.IsFirstBall);
        }

        // Menu theme silenced; gameplay theme, season opening voice and USA audio started for this
        // tournament.
        SndManager.Instance.ThemeSilence(SndManager.THEME_TYPE.MENU);
        SndManager.Instance.PlayTheme(SndManager.THEME_TYPE.GAMEPLAY);
        SndManager.Instance.PlayVoiceOpening(WeatherManager.GetSeasonNum(tournament.Id));
        SndManager.Instance.PlayAudioUSA(tournament.Id);

        matchNumFlurry = tournament.CurrPlayerNum + 1;

        //bird
        BirdManager.Instance.StartMatch(tournament);
        //clouds
        CloudManager.Instance.StartMatch(tournament);
        //weather
        WeatherManager.Instance.StartMatch(tournament);

        // Non-multi matches start the field by tournament id; a multiplayer match on a USA field
        // uses 300 plus the server's field id, and other multiplayer fields start nothing here.
        if(gameLogic.Type != GameLogic.GAME_TYPE.G_MULTI)
        {
            FieldMan.StartMatch(tournament.Id);
        }
        else
        {
            if(ServerMultiLogic.Instance.IsFieldUSA)
            {
            FieldMan.StartMatch(300 + ServerMultiLogic.Instance.GetFieldId());
            }
        }
    }

    private void afterStartTournament()
    {
        // Runs 0.5 s after StartTournament; it does nothing if the match already left G_PLAY, or
        // in multiplayer, where the first serve waits for a tap handled in input.
        if(!IsPlaying()) return;

        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI) return;

        // Machine mode lets PlayerMachine start; otherwise the upper player prepares with the
        // rally ball's current mode and strike type.
        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE)
        {
            PlayerMachine.PrepareToStrike();
        }
        else
        {
            PlayerUp.PrepareToStrike(ballBasic.IsNormal, ballBasic.StrikeType);
        }
    }

    /// <summary>
    /// Launches a ball from player toward the other player: picks strike type and target, applies
    /// the mode's speed ramp, sends the ball along a BezierBall path and, while playing, queues the
    /// receiver through confirmOpponent. isUp tells which side strikes, which sets the target
    /// baseline and the sounds.
    /// </summary>
    public void StrikeBall(Player player, bool isServe, bool isUp, bool wasPerfect,
        Vector3 rocketShotPosition)
    {
        // select ball type to strike
        // based on game mode
        BallLogic currBall = null;
        // Machine mode takes the machine's next ball; every other mode reuses the single
        // ballBasic.
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
        {
            currBall = PlayerMachine.GetNextBall();
        }
        else
        {
            currBall = ballBasic;
        }

        Player playerTo = null;
        if ( player == PlayerUp )
        {
            playerTo = PlayerDown;
        }
        else
        {
            playerTo = PlayerUp;
        }

        Vector3 direction = Vector3.zero;
        Vector3 playerPos = player.transform.position;
        Vector3 endCourtPos = Vector3.zero;

        // Height is dropped so the direction is measured flat on the court.
        playerPos.y = 0f;

        Player.STRIKE_TYPE strikeType = Player.STRIKE_TYPE.INVALID;

        // set initial ball settings
        if( isServe )
        {
            // The serve ball starts 0.3 lower in x, 0.05 lower in z and STRIKE_SERVE_BALL_POINT_Y
            // higher than the server.
            currBall.Prepare( player.transform.position - new Vector3(0.3f, -Declaration.STRIKE_SERVE_BALL_POINT_Y, 0.05f), 0);
            isServe = false;
            strikeType = Player.STRIKE_TYPE.SERVE;
            // The first multiplayer ball uses SERVE_DOWN.
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI &&serverMulti.IsFirstBall)
            {
                strikeType = Player.STRIKE_TYPE.SERVE_DOWN;
            }

            // Serve targets land from 2.5 units past the server's x up to the right edge, on the
            // LeftDown baseline; the first multiplayer ball mirrors this, from the left edge to
            // 2.5 below the server's x, on the RightUp baseline. Example: server at x = -1 and
            // right edge at 4 give x from 1.5 to 4.
            float x = UnityEngine.Random.Range(playerPos.x + 2.5f, FieldRightUp.position.x);
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI &&serverMulti.IsFirstBall)
            {
                x = UnityEngine.Random.Range(FieldLeftDown.position.x, playerPos.x - 2.5f);
            }
            float z = FieldLeftDown.position.z;
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI &&serverMulti.IsFirstBall)
            {
                z = FieldRightUp.position.z;
            }
            endCourtPos = new Vector3(x, 0, z);
            direction =  endCourtPos - playerPos;
        }
        else
        {
            // Rally type: 30% LOB; otherwise, for an upper striker only, a second draw above 0.8
            // gives LOB_SMASH, about 14% of its strikes (0.7 × 0.2).
            strikeType = Player.STRIKE_TYPE.FLAT;

            // set ball type
            if ( Random.value < 0.3f )
            {
                strikeType = Player.STRIKE_TYPE.LOB;
            }
            else
            if ( isUp && Random.value > 0.8f)
            {
                strikeType = Player.STRIKE_TYPE.LOB_SMASH;
            }

            //force smash
            if ( !isUp && currBall.StrikeType == Player.STRIKE_TYPE.LOB_SMASH )
            {
                // A lower player answering a LOB_SMASH ball always smashes, replacing the type
                // picked above.
                strikeType = Player.STRIKE_TYPE.SMASH;
            }

            //no lobs in multi for balance of power
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI )
            {
                // This check runs last, so multiplayer rallies stay FLAT even after the smash
                // rule.
                strikeType = Player.STRIKE_TYPE.FLAT;
            }

            // set ball TARGET
            float x = Random.Range( FieldLeftDown.transform.position.x,
                                    FieldRightUp.position.x);
            // Rally target: random x across the full width, on the RightUp baseline when the lower
            // player strikes and on the LeftDown baseline when the upper one does.
            float z = 0f;
            if ( !isUp )
            {
                z = FieldRightUp.position.z;
            }
            else
            {
                z = FieldLeftDown.position.z;
            }
            endCourtPos = new Vector3(x, 0, z);
            direction = endCourtPos - playerPos;
        }

        if(isUp)
        {
            SndManager.Instance.PlayBallShootUp();
        }
        else
        {
            SndManager.Instance.PlayBallShootDown();
        }

        if(!wasPerfect && Random.value < 0.25f)
        {
            SndManager.Instance.PlayVoicePositive(WeatherManager.GetSeasonNum(tournament.Id));
            if(Random.value > 0.5f)
            {
            SndManager.Instance.PlayVoiceNeutral(WeatherManager.GetSeasonNum(tournament.Id));
            }
            Invoke("neutralVoice", 0.3f);
        }

        if ( wasPerfect )
        {
            ShowPerfectFx(rocketShotPosition);
        }

        // The moan plays on half of ordinary strikes and on every perfect one.
        if(Random.value < 0.5f || wasPerfect)
        {
            SndManager.Instance.PlayMoanMan();
        }

        // speed managment
        if(gameLogic.Type == GameLogic.GAME_TYPE.G_ENDLESS)
        {
            // Each endless strike raises both bounds by SpdUp; once the minimum passes SpdLimit,
            // both are pinned to it. Example: (10, 12), SpdUp 0.5, limit 11 gives (10.5, 12.5),
            // then (11, 13), then (11.5, 13.5) pinned to (11, 11).
            STRIKE_SPEED.x += TournamentLogic.Instance.Data.T_Endless.SpdUp;
            STRIKE_SPEED.y += TournamentLogic.Instance.Data.T_Endless.SpdUp;
            if ( STRIKE_SPEED.x > TournamentLogic.Instance.Data.T_Endless.SpdLimit )
            {
                STRIKE_SPEED = new Vector2(
                    TournamentLogic.Instance.Data.T_Endless.SpdLimit,
                    TournamentLogic.Instance.Data.T_Endless.SpdLimit
                    );
            }
        }
        else
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI )
        {
            // Multiplayer uses the same ramp with its own SpdUp and SpdLimit.
            STRIKE_SPEED.x += TournamentLogic.Instance.Data.T_Multi.SpdUp;
            STRIKE_SPEED.y += TournamentLogic.Instance.Data.T_Multi.SpdUp;
            if ( STRIKE_SPEED.x > TournamentLogic.Instance.Data.T_Multi.SpdLimit )
            {
                STRIKE_SPEED = new Vector2(
                    TournamentLogic.Instance.Data.T_Multi.SpdLimit,
                    TournamentLogic.Instance.Data.T_Multi.SpdLimit
                    );
            }
        }

        // set speed factor
        float speed = Random.Range(STRIKE_SPEED.x, STRIKE_SPEED.y);
        // In multiplayer, strikes by a player whose IsUp is false are scaled by SLOW_BALL.
        if (gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI && !player.IsUp)
        {
            speed *= ServerMultiLogic.SLOW_BALL;
        }
        // Once the score goal is met the strike becomes a fixed-speed winner: ball mode switched
        // off, speed STRIKE_WINFIRE_SPEED, FLAT unless already SMASH, and aimed at the side away
        // from the receiver, the left edge when the receiver's x is above 0 and the right edge
        // otherwise, on the usual baseline.
        if ( IsScoreAchieved() )
        {
            currBall.SwitchMode(false);
            speed = Declaration.STRIKE_WINFIRE_SPEED;
            if ( strikeType != Player.STRIKE_TYPE.SMASH )
            {
                strikeType = Player.STRIKE_TYPE.FLAT;
            }

            // set player's TARGET
            float x = 0f;
            if ( playerTo.transform.position.x > 0 )
            {
                x = FieldLeftDown.transform.position.x;
            }
            else
            {
                x = FieldRightUp.position.x;
            }
            float z = 0f;
            if ( !isUp )
            {
                z = FieldRightUp.position.z;
            }
            else
            {
                z = FieldLeftDown.position.z;
            }
            endCourtPos =  new Vector3(x, 0, z);;
            direction =  endCourtPos - playerPos;
        }

        // Fast lob-smashes are slowed by 21%: speed 20 becomes 15.8, while 15 or less is left as
        // is.
        if (strikeType == Player.STRIKE_TYPE.LOB_SMASH && speed > 15f)
        {
            speed *= 0.79f;
        }

        // Counts this strike toward the next crowd shout.
        StrikeNotify();
        // strike with ball
        Vector3[] dataPath = MonoBehaviourSingleton<BezierBall>.Instance.InitPathBasic(currBall.transform.position,
            endCourtPos, strikeType);

        // The path runs from the ball's current position to endCourtPos; Strike also gets the
        // normalized flat direction and the chosen speed.
        currBall.Strike(direction.normalized, speed, player, dataPath, strikeType);

        // Only a live match queues the receiver, so a strike during the summary delay adds nothing
        // to fourArry.
        if ( IsPlaying() )
        {
            if (gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE
                && playerTo == PlayerUp)
            {
                // machine does not have startData
                // and confirmOpponent is called in other place
                // for machine mode
            }
            else
            {
                confirmOpponent(playerTo, currBall, direction.normalized, speed);
            }
        }

        // check there should be any other timers active globaly
        if (!isUp)
        {
            // After a lower-player strike every timer gets AfterStrike; in machine mode this waits
            // for the ball marked LastInRow and then also hides each timer's TransLine.
            if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
            {
                if ( currBall.LastInRow )
                {
                    for (int i=0;i<PoolTimer.Pool.Count; i++)
                    {
                        Timer t = PoolTimer.Pool[i].GetComponent<Timer>();
                        t.AfterStrike();
                        t.TransLine.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i=0;i<PoolTimer.Pool.Count; i++)
                {
                    PoolTimer.Pool[i].GetComponent<Timer>().AfterStrike();
                }
            }
        }
    }

    /// <summary>
    /// Works out where and when player meets the ball just struck and queues it as a FourData: it
    /// picks the strike height for the ball's type, asks the ball for its crossing points at that
    /// height, turns that value over speed into a reach time, sets the player beside the ball, and
    /// attaches a pooled Timer for a lower receiver.
    /// </summary>
    private void confirmOpponent(Player player, BallLogic ball,
        Vector3 ballDir, float ballSpd)
    {
        float strikePointY = 0f;
        // FLAT and LOB share one height and both serve types share another; any other type,
        // INVALID included, logs an error and uses height 0.
        if ( ball.StrikeType == Player.STRIKE_TYPE.FLAT || ball.StrikeType == Player.STRIKE_TYPE.LOB )
        {
            strikePointY = Declaration.STRIKE_FLAT_POINT_Y;
        }
        else
        if ( ball.StrikeType == Player.STRIKE_TYPE.SERVE )
        {
            strikePointY = Declaration.STRIKE_SERVE_POINT_Y;
        }
        else
        if ( ball.StrikeType == Player.STRIKE_TYPE.SERVE_DOWN )
        {
            strikePointY = Declaration.STRIKE_SERVE_POINT_Y;
        }
        else
        if ( ball.StrikeType == Player.STRIKE_TYPE.LOB_SMASH )
        {
            strikePointY = Declaration.STRIKE_LOB_SMASH_POINT_Y;
        }
        else
        if ( ball.StrikeType == Player.STRIKE_TYPE.SMASH )
        {
            strikePointY = Declaration.STRIKE_SMASH_POINT_Y;
        }
        else
        {
            Debug.LogError("Not : " + ball.StrikeType );
        }

        float pointHigher = 0f;
        // In multiplayer an upper receiver meets the ball STEP_BACK higher.
        if (gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI )
        {
            if(player.IsUp)
            {
                pointHigher += ServerMultiLogic.STEP_BACK;
            }
        }

        // Seconds taken off the reach time for the jump; LOB_SMASH uses 0.28 instead.
        float JUMP_DELAY = 0.0833f;
        float ttIntersect = 0f;
        float ttIntersectOp = 0f;
        float distanceToIntersectOp = 0f;
        // The back point returns its value in ttIntersect and the front point in
        // distanceToIntersectOp; the front value is used unless the ball is a LOB_SMASH.
        intersectBack = ball.GetIntersectPoint(true, strikePointY + pointHigher, ref ttIntersect);
        intersectFront= ball.GetIntersectPoint(false, strikePointY + pointHigher, ref distanceToIntersectOp);
        ttIntersectOp = distanceToIntersectOp;

        // The receiver goes to the front crossing, or the back one for LOB_SMASH, placed on the
        // ground.
        player.intersectPoint = intersectFront;
        if ( ball.StrikeType == Player.STRIKE_TYPE.LOB_SMASH )
        {
            player.intersectPoint = intersectBack;
            JUMP_DELAY = 0.28f;
            ttIntersectOp = ttIntersect;
        }
        player.intersectPoint.y = 0;

        // Reach time is the chosen value over ball speed minus the jump delay. Example: 12 at
        // speed 10 with the 0.0833 delay gives 1.1167 s.
        float t = ttIntersectOp / ballSpd - JUMP_DELAY;
        // Sideways distance between the player and the ball, fixed at 1.
        float rectScale = 1f;

        // The player stands beside the crossing with strikeDir as swing side: a crossing at
        // greater x than the player puts them 1 below it with strikeDir -1, otherwise 1 above it
        // with strikeDir 1; a lower player facing LOB_SMASH always takes -1 and moves only 0.3.
        if (!player.IsUp)
        {
            if ( ball.StrikeType == Player.STRIKE_TYPE.LOB_SMASH )
            {
                player.strikeDir = -1;
                player.intersectPoint.x -= rectScale * 0.30f;
            }
            else
            if ( player.intersectPoint.x > player.transform.position.x )
            {
                player.strikeDir = -1;
                player.intersectPoint.x -= rectScale;
            }
            else
            {
                player.strikeDir = 1;
                player.intersectPoint.x += rectScale;
            }
        }
        else
        {
            if ( player.intersectPoint.x > player.transform.position.x )
            {
                player.strikeDir = -1;
                player.intersectPoint.x -= rectScale;
            }
            else
            {
                player.strikeDir = 1;
                player.intersectPoint.x += rectScale;
            }
        }

        // Entry for Update: reach time, receiver, ball, no timer and DelayUse off by default.
        FourData fd = new FourData();
        fd.TTIntersect = t;
        fd.Player = player;
        fd.Timer = null;
        fd.Ball = ball;
        fd.DelayUse = false;
        // Lower receivers get a Timer built from the crossing's z, the reach time, whether it is a
        // lob-smash and the current rect scale; each one shrinks the next by 0.05 down to 0.9,
        // e.g. 1.0, 0.95, 0.9, 0.9.
        if(!player.IsUp)
        {
            fd.Timer = PoolTimer.GetObject().GetComponent<Timer>();
            fd.Timer.Init(player.intersectPoint.z, t,
                ball.StrikeType == Player.STRIKE_TYPE.LOB_SMASH,
                timerRectScale,
                true);
            timerRectScale -= 0.05f;
            if ( timerRectScale < 0.9f )
            {
                timerRectScale = 0.9f;
            }
        }
        // Appended last, so earlier balls stay ahead of it at index 0.
        fourArry.Add(fd);
    }
    #endregion

    #region Helper functions
    /// <summary>
    /// Clears the court after a match: both players asleep, ball effects and marks reset, perfect
    /// labels hidden on every timer, and tribune, cloud and bird pools reset.
    /// </summary>
    public void CleanField()
    {
        PlayerUp.Sleep();
        PlayerDown.Sleep();
        ballBasic.FxPool.Reset();
        ballBasic.MarkPool.Reset();
        for (int i=0;i<PoolTimer.Pool.Count; i++)
        {
            PoolTimer.Pool[i].GetComponent<Timer>().TxtPerfect.SetActive(false);
        }
        gameLogic.CleanTribune();
        MonoBehaviourSingleton<CloudManager>.Instance.ResetPool();
        MonoBehaviourSingleton<BirdManager>.Instance.ResetPool();
    }

    /// <summary>
    /// Every 4 to 7 strikes a shout is scheduled 0.5 s later, and the countdown is reseeded.
    /// </summary>
    public void StrikeNotify()
    {
        nextStrikeSnd--;
        if ( nextStrikeSnd <= 0 )
        {
            nextStrikeSnd = Random.Range(4, 8);
            Invoke("shoutSfx", 0.5f);
        }
    }

    void shoutSfx()
    {
        // A shout falling due after the score goal is reached is skipped.
        if ( !IsScoreAchieved() )
        {
            SndManager.Instance.PlayShout();
        }
    }

    void neutralVoice()
    {
        SndManager.Instance.PlayVoiceNeutral(WeatherManager.GetSeasonNum(tournament.Id));
    }

    /// <summary>
    /// Moves the single rocket effect to pos, activates it and plays it.
    /// </summary>
    public void ShowPerfectFx(Vector3 pos)
    {
        rocketFx.transform.position = pos;
        rocketFx.gameObject.SetActive(true);
        rocketFx.Play();
    }

    /**
     * @brief      Increment number of perfect strikes for this match
     */
    public void AddPerfect()
    {
        perfectCnt++;
    }

    /// <summary>
    /// Adds a perfect to the current run, or with clear set ends the run at 0, so that call's
    /// increment is dropped. The flags latch at 10 in any mode, 4 in a rain tournament and 6 in
    /// multiplayer.
    /// </summary>
    public void AddPerfectRow(bool clear)
    {
        perfectRowCnt++;
        if ( clear )
        {
            perfectRowCnt = 0;
        }
        if ( perfectRowCnt >= 10 )
        {
            perfect10Row = true;
        }
        if ( perfectRowCnt >= 4 && WeatherManager.IsRain(tournament.Id) )
        {
            perfect4RowRain = true;
        }
        if ( perfectRowCnt >= 6 && gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI )
        {
            perfect6RowMulti = true;
        }
    }

    /// <summary>
    /// Endless scoring only: +1 per call, +2 when perfect; the Hud also gets the perfect flag.
    /// </summary>
    public void AddScoreEndless(bool perfect)
    {
        if ( gameLogic.Type != GameLogic.GAME_TYPE.G_ENDLESS ) return;

        ScoreEndless++;
        if ( perfect )
        {
            // second add because of perfect strike
            ScoreEndless++;
        }
        Hud.RefreshScore(ScoreEndless, perfect);
    }

    public void AddScore(float points, bool perfect)
    {
        // Every type except PVP returns here before ScoreCurr changes.
        if ( gameLogic.Type != GameLogic.GAME_TYPE.G_PVP ) return;

        ScoreCurr += points;
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
        {
            Hud.RefreshBar(Mathf.Min((float)((MachineBallAllAmount - MachineBallCnt) / MachineBallAllAmount), 1.0f), false);
        }
        else
        {
            // Fill capped at 1: ScoreCurr 60 against ScoreMax 50 shows a full bar.
            Hud.RefreshBar(Mathf.Min(ScoreCurr / ScoreMax, 1.0f), perfect);
        }
    }
    
    /// <summary>
    /// Multiplayer reuses ScoreEndless as its shown point count, one per call.
    /// </summary>
    public void AddScoreMulti()
    {
        if ( gameLogic.Type != GameLogic.GAME_TYPE.G_MULTI ) return;

        ScoreEndless++;
        Hud.RefreshScore(ScoreEndless, false);
    }

    public void AddScoreMachine()
    {
        if ( gameLogic.Type != GameLogic.GAME_TYPE.G_MACHINE ) return;

        // Each scored machine ball lowers the remaining count and fills the bar to 1 - remaining /
        // total: 15 of 20 left shows 0.25, and 0 left shows full.
        MachineBallCnt--;
        Hud.RefreshBar(Mathf.Min(1f - (float)MachineBallCnt / MachineBallAllAmount, 1f), false);
    }

    /// <summary>
    /// Endless and multiplayer have no score goal here; machine mode needs every ball scored and
    /// PVP needs ScoreCurr to reach ScoreMax.
    /// </summary>
    public bool IsScoreAchieved()
    {
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_ENDLESS )
        {
            return false;
        }

        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
        {
            return MachineBallCnt <= 0;
        }

        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI )
        {
            return false;
        }

        return ScoreCurr >= ScoreMax;
    }

    public bool IsPlaying()
    {
        return state == GAME_STATE.G_PLAY;
    }
    /// <summary>
    /// True during the 1.5 s between a match end and its summary.
    /// </summary>
    public bool IsBeforeSummary
    {
        get { return state == GAME_STATE.G_BEFOR_SUMMARY; }
    }
    public int GetEndlessScore()
    {
        return ScoreEndless;
    }

    public bool IsMachineMode()
    {
        return gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE;
    }

    public bool IsMultiplayerMode()
    {
        return gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI;
    }
    #endregion

    #region GAME END
    /// <summary>
    /// Starts the lose sequence; a repeat call during G_BEFOR_SUMMARY returns at once, which also
    /// stops EndGameWon from running afterwards. Leaving G_PLAY stops Update and further receiver
    /// entries, tournament progress is reset for the mode, and the summary is scheduled 1.5 s
    /// later.
    /// </summary>
    public void EndGameLose()
    {
        // decline many input
        if ( state == GAME_STATE.G_BEFOR_SUMMARY ) return;

        // The back button no longer opens pause; in multiplayer a no-op listener is added below
        // and removed again by the summary method.
        HardwareButtonService.RemoveListener(MenuLogic.Instance.Hud.Pause.Show);

        state = GAME_STATE.G_BEFOR_SUMMARY;

        ServerMultiLogic.Instance.EndPlaying();

        // show players what happen
        PlayerUp.EndGame(true);
        PlayerDown.EndGame(false);

        SndManager.Instance.PlayVoiceNegative(WeatherManager.GetSeasonNum(tournament.Id));
        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            tournament.ResetByLoseMulti();
        }
        else
        {
            tournament.ResetByLose();
        }

        // Multiplayer also resets the saved multi tournament data.
        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            PersistenceData.Instance.SaveData.TournamentsData.ResetByLoseMultiplayer();
        }

        // A lost match refreshes the balance with false.
        tournament.RefreshBalance(false);

        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            Invoke("waitGameLoseMulti", 1.5f);
            HardwareButtonService.AddListener(DoNothing);
        }
        else
        {
            Invoke("waitGameLose", 1.5f);
        }

        // reset timers
        for (int i=0;i<PoolTimer.Pool.Count;i++)
        {
            // Every timer gets AfterStrike so none keeps running into the summary.
            PoolTimer.Pool[i].GetComponent<Timer>().AfterStrike();
        }

        SndManager.Instance.PlayDisappointment();
    }

    /// <summary>
    /// Empty back-button handler that swallows the button during the multiplayer end delay.
    /// </summary>
    void DoNothing() {

    }

    /// <summary>
    /// Runs 1.5 s after EndGameLose outside multiplayer: enters G_SUMMARY, trashes every ball,
    /// opens the challenge menu in machine mode or the lose table otherwise, then grants unlocks,
    /// ends weather and field effects, and saves.
    /// </summary>
    private void waitGameLose()
    {
        state = GAME_STATE.G_SUMMARY;
        // get rid of the ball
        for (int i=0;i<PoolBall.Pool.Count;i++)
        {
            PoolBall.Pool[i].GetComponent<BallLogic>().Trash();
        }
        // popup lose
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE )
        {
            MenuLogic.Instance.LunchChallengeMenu();
        }
        else
        {
            MenuLogic.Instance.LunchTableLose(tournament);
        }

        Hud.Show(false);
        CleanField();

        //----------------------RANKED MATCH
        if ( gameLogic.Type != GameLogic.GAME_TYPE.G_ENDLESS )
        {}
        else
        if ( ScoreEndless < 1 )
        {}
        else
        {
            // Only an endless match with at least one point gets here: character 24 unlocks once
            // with a popup, and the platform achievement call runs on every such match.
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(24);
            if ( !unlocked)
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(24, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(24, Localization.Get("MENU_ACHV_COMPLETE_RANK_MATCH_MADE"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_WORLD_COMPETITION);
        }
        //----------------------100 perfects
        PersistenceData.Instance.SaveData.PerfectAll += perfectCnt;
        // Lifetime perfects include this match; from 100 on, character 22 unlocks once and the
        // achievement call runs at each summary. Example: 95 saved plus 7 here gives 102.
        if ( PersistenceData.Instance.SaveData.PerfectAll >= 100 )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(22);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(22, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(22, Localization.Get("MENU_ACHV_MAKE_100_PERFECT_MADE"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_ADVANCE_PLY);
        }
        //----------------------10 perfects in row in one match
        if ( perfect10Row )
        {
            // perfect10Row was set by AddPerfectRow when a run in this match reached 10.
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(23);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(23, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(23, Localization.Get("MENU_ACHV_MAKE_ROW_10_PERFECT_MADE"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_PURE_PERFECTION);
        }
        ///----------------------
        checkAchivments();
        ///----------------------
        //----------------------SUMMARY
        if ( TournamentsData.IsSeasonWeather(tournament)
            || TournamentsData.IsSeasonWeatherUSA(tournament)
            )
        {
            WeatherManager.Instance.EndMatch();
        }
        // USA-season fields are cleaned, and weather is ended for weather seasons, USA ones
        // included.
        if ( TournamentsData.IsSeasonUSA(tournament) )
        {
            FieldMan.Clean();
        }
        summaryLogic(false);
        SndManager.Instance.StopAudioUSA();

        //save data
        PersistenceData.Instance.Save();
        // Menus run at 30 fps once Save has written every counter changed in this match.
        Application.targetFrameRate = 30;
    }

    /// <summary>
    /// Season unlocks shared by both single-player summaries: all three weather flags give
    /// character 50, a 4-run of perfects in rain gives 52, and perfects in storm tournaments add up
    /// until 15 gives 51. Each character unlocks once; the achievement call repeats.
    /// </summary>
    private void checkAchivments()
    {
        if ( PersistenceData.Instance.SaveData.WP_Fog && PersistenceData.Instance.SaveData.WP_Rain && PersistenceData.Instance.SaveData.WP_Storm )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(50);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(50, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(50, Localization.Get("MENU_ACHV_S2_WATERPROOF"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_S2_WATERPROOF);
        }
        if ( perfect4RowRain )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(52);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(52, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(52, Localization.Get("MENU_ACHV_S2_RANINGCHAMPION"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_S2_RANINGCHAMPION);
        }
        if ( WeatherManager.IsStorm(tournament.Id) )
        {
            // Storm perfects are added only in storm tournaments, but the 15 check runs every
            // time, so once reached it fires at each summary.
            PersistenceData.Instance.SaveData.PerfectAllStorm += perfectCnt;
        }
        if ( PersistenceData.Instance.SaveData.PerfectAllStorm >= 15 )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(51);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(51, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(51, Localization.Get("MENU_ACHV_S2_BLINDLUCK"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_S2_BLINDLUCK);
        }
    }

    /// <summary>
    /// Win counterpart of EndGameLose with the same G_BEFOR_SUMMARY guard: balls are trashed at
    /// once, the crowd cheers, the balance refreshes with true, and the summary runs after 1.5 s.
    /// </summary>
    public void EndGameWon()
    {
        // decline many input
        if ( state == GAME_STATE.G_BEFOR_SUMMARY ) return;

        HardwareButtonService.RemoveListener(MenuLogic.Instance.Hud.Pause.Show);

        state = GAME_STATE.G_BEFOR_SUMMARY;
        ServerMultiLogic.Instance.EndPlaying();
        gameLogic.HappyPeople();

        // get rid of the ball
        for (int i=0;i<PoolBall.Pool.Count;i++)
        {
            PoolBall.Pool[i].GetComponent<BallLogic>().Trash();
        }
        // show playrs what happen
        PlayerUp.EndGame(false);
        PlayerDown.EndGame(true);

        if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
        {
            Invoke("waitGameWonMulti", 1.5f);
            HardwareButtonService.AddListener(DoNothing);
        }
        else
        {
            Invoke("waitGameWon", 1.5f);
        }
        tournament.RefreshBalance(true);

        // Cleared first so a friendly invite win, which skips WonMatch, never counts as a cup.
        wonCup = false;
        // pause is unavailable in friendly match so win is illegal
        if(gameLogic.Type != GameLogic.GAME_TYPE.G_MULTI
            || ServerMultiLogic.Instance.MatchInvite != ServerMultiLogic.MATCH_TYPE.MM_INVITE)
        {
            wonCup = tournament.WonMatch();
        }

        // Applause level 1 for a cup, 0 for a plain win.
        if ( wonCup )
        {
            SndManager.Instance.PlayAplause(1);
        }
        else
        {
            SndManager.Instance.PlayAplause(0);
        }
        SndManager.Instance.PlayReferee();
    }

    /// <summary>
    /// A cup shows the won popup, unlocks the next tournament and writes tournament data to the
    /// cloud; otherwise the win table opens. Cleanup, perfect unlocks and the save follow as in
    /// waitGameLose, without the endless unlock.
    /// </summary>
    private void waitGameWon()
    {
        state = GAME_STATE.G_SUMMARY;
        if ( wonCup )
        {
            MenuLogic.Instance.PopupWon.Show(tournament);
            TournamentLogic.Instance.UnlockNextTournament(tournament);
            Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_TOURNAMENT);
        }
        else
        {
            MenuLogic.Instance.LunchTableWon(tournament);
        }
        if ( TournamentsData.IsSeasonWeather(tournament)
            || TournamentsData.IsSeasonWeatherUSA(tournament)
            )
        {
            WeatherManager.Instance.EndMatch();
        }
        if ( TournamentsData.IsSeasonUSA(tournament) )
        {
            FieldMan.Clean();
        }
        Hud.Show(false);
        CleanField();

        SndManager.Instance.PlayVoiceEnding(WeatherManager.GetSeasonNum(tournament.Id));

        summaryLogic(true);

        // GOOGLE play
        // increment total perfect achivements
        PersistenceData.Instance.SaveData.PerfectAll += perfectCnt;
        if ( PersistenceData.Instance.SaveData.PerfectAll >= 100 )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(22);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(22, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(22, Localization.Get("MENU_ACHV_MAKE_100_PERFECT_MADE"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_ADVANCE_PLY);
        }
        // increment total perfect in one match
        if ( perfect10Row )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(23);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(23, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(23, Localization.Get("MENU_ACHV_MAKE_ROW_10_PERFECT_MADE"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_PURE_PERFECTION);
        }

        ///----------------------
        checkAchivments();
        ///----------------------

        SndManager.Instance.StopAudioUSA();
        //save data
        PersistenceData.Instance.Save();
        Application.targetFrameRate = 30;
    }

    public void summaryLogic(bool win)
    {
        if ( gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE ) return;
    }
    #endregion

    /// <summary>
    /// Appends an entry built outside this class; it joins the back of the queue like any other.
    /// </summary>
    public void AddFourDataFromMachine(ref FourData data)
    {
        fourArry.Add(data);
    }

    /// <summary>
    /// Per-frame match loop, idle outside G_PLAY: counts duration, turns button B in TV view or
    /// fresh touches into input, then steps every FourData.
    /// </summary>
    void Update()
    {
        if ( state != GAME_STATE.G_PLAY ) return;
        duration += Time.deltaTime;
        if ( View.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV )
        {
            if ( Input.GetButtonDown("B") )
            {
                input();
            }
        }
        else
        {
            // do not allow input when pause menu is visible
            if ( !Hud.Pause.gameObject.activeSelf && !MenuPause.IN_USE )
            {
                // Each touch that begins this frame calls input once, so two fingers landing
                // together give two inputs.
                foreach(Touch touch in Input.touches)
                {
                    // Touch y counts from the bottom of the screen, so the top 10% is ignored: on
                    // a 1920-pixel screen touches above 1728 do nothing.
                    if(touch.phase == TouchPhase.Began )
                    {
                        //ignore button bacause of overlap in button
                        if ( (touch.position.y) <= Screen.height * 0.9f )
                        {
                            input();
                        }
                    }
                }
            }
        }

        // update balls waiting logic
        // find the most important ball
        toDestIndex = -1;

        // Update returns -1 for a lost point and 1 for an entry ready to free; any other value
        // keeps it waiting. With several 1s the last index wins, and only that one is removed this
        // frame.
        for (int i=0; i<fourArry.Count;i++)
        {
            int res = fourArry[i].Update(this.gameLogic);
            // consider win lose
            if ( res == -1 )
            {
                PlayerMachine.Clear();
                EndGameLose();
                // The list is cleared right after EndGameLose, and the loop breaks, so no later
                // entry is updated against a finished match and no earlier one is recycled.
                fourArry.Clear();
                toDestIndex = -1;
                if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
                {
                    serverMulti.SendPlayerLose();
                }
                break;
            }
            else
            // figure out which ball is more important than others
            if ( res == 1 )
            {
                toDestIndex = i;
            }
        }

        // liberate ball
        // ballRecycling is called in the FourData class
        if ( toDestIndex != -1 )
        {
            // machine ball turns into a normal pvp ball
            // and FourData
            // these info is used for machine reference
            // to cancel situations when player lost
            // FourData should already have a synchronised data
            if (gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE)
            {
                // In machine mode the ball goes back to PlayerMachine before its entry is
                // recycled.
                PlayerMachine.AddStrikeBall(fourArry[toDestIndex].Ball);
            }
            fourArry[toDestIndex].Recycling(gameLogic.Type == GameLogic.GAME_TYPE.G_MACHINE);
            // Removing after the loop keeps indexes stable during the pass; other ready entries
            // wait for later frames.
            fourArry.RemoveAt(toDestIndex);
        }
    }

    /// <summary>
    /// Handles one tap or button press. During the tutorial it only advances steps; in multiplayer
    /// the first tap on a pending first serve builds and plays the serve; otherwise it acts on the
    /// oldest entry, and only when its ball came from PlayerUp.
    /// </summary>
    private void input()
    {
        if ( state == GAME_STATE.G_WAIT || state == GAME_STATE.G_SUMMARY )
        {
            state = GAME_STATE.G_PLAY;
        }
        else
        if ( state == GAME_STATE.G_PLAY )
        {
            if ( TutState != TUT_STATE.T_INVALID )
            {
                // The first tutorial tap triggers the first timer, restores normal time and waits
                // 1 s before the bar info; Invoke counts scaled time, so timeScale has to be 1 for
                // it to fire.
                if ( TutState == TUT_STATE.T_USER_1_TOUCH )
                {
                    fourArry[0].Timer.InputDevice();
                    TutState = TUT_STATE.T_WAIT_TO_BAR;
                    Time.timeScale = 1f;
                    Invoke("showBarInfo", 1f);
                    TutorialBeh.Instance.TurnOff();
                }
                else
                if ( TutState == TUT_STATE.T_BAR_INFO )
                {
                    // Dismissing the bar info unfreezes time and ends the tutorial.
                    Time.timeScale = 1f;
                    TutorialBeh.Instance.ShowBarHud(false);
                    TutorialBeh.Instance.gameObject.SetActive(false);
                    TutState = TUT_STATE.T_INVALID;
                }
            }
            else
            // is server TxtTutorial has text serve
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
            {
                // CollectStrikeData fills StrikeDataToSend before PlayerDown starts the serve, and
                // the serve prompt is hidden.
                if(serverMulti.State ==  ServerMultiLogic.M_STATE.M_WAIT_SERVE && serverMulti.IsFirstBall)
                {
                    serverMulti.State = ServerMultiLogic.M_STATE.M_PLAYING;
                    this.CollectStrikeData(PlayerDown);
                    PlayerDown.PrepareToServe();
                    TxtNetInfo.gameObject.SetActive(false);
                }
                else
                {
                    // With no ball in flight the tap is dropped.
                    if(fourArry.Count == 0)return;

                    if(fourArry[0].Ball.BallFromPlayer == PlayerUp)
                    {
                        fourArry[0].Timer.InputDevice();
                    }
                }
            }
            else
            if ( fourArry.Count > 0 )
            {
                if(fourArry[0].Ball.BallFromPlayer == PlayerUp)
                {
                    fourArry[0].Timer.InputDevice();
                }
            }
        }
    }

    /// <summary>
    /// A mistimed tap freezes the machine and every pooled timer.
    /// </summary>
    public void WrongTimerInput()
    {
        PlayerMachine.StopLogic();
            for (int i=0; i<PoolTimer.Pool.Count;i++)
            {
                PoolTimer.Pool[i].GetComponent<Timer>().StopMove();
            }
    }

    public Tournament GetTournament()
    {
        return tournament;
    }

    /// <summary>
    /// Picks one of two localized serve prompts and shows the label; input hides it once the first
    /// serve is taken.
    /// </summary>
    public void SetMultiServeTxt(bool isServer)
    {
        if(isServer )
        {
            TxtNetInfo.text = Localization.Get("MENU_MULTIPLAYER_SERVE_0_INFO");
        }
        else
        {
            TxtNetInfo.text = Localization.Get("MENU_MULTIPLAYER_SERVE_1_INFO");
        }
        TxtNetInfo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Re-adds the pause listener on every call. T_WAIT_TO_BAR freezes time with timeScale 0, and
    /// only the next tap handled in input sets it back to 1.
    /// </summary>
    public void NextTutorialState()
    {
        HardwareButtonService.AddListener(MenuLogic.Instance.Hud.Pause.Show);
        if ( TutState == TUT_STATE.T_LINE_STOP )
        {
            TutorialBeh.Instance.Show(true, Localization.Get("TUT_BALL_STRIKE"));
            TutState = TUT_STATE.T_USER_1_TOUCH;
        }
        else
        if ( TutState == TUT_STATE.T_WAIT_TO_BAR )
        {
            Time.timeScale = 0f;
            Hud.ShowPvpHudTutorial();
            TutorialBeh.Instance.Show(false, Localization.Get("TUT_HUD_INFO"));
            TutorialBeh.Instance.ShowBarHud(true);
            TutState = TUT_STATE.T_BAR_INFO;
        }
    }

    /// <summary>
    /// Invoked 1 s after the first tutorial tap to move on from T_WAIT_TO_BAR.
    /// </summary>
    void showBarInfo()
    {
        NextTutorialState();
    }

    //multiplayer game
    public void StrikeBallMultiMe(Player player, bool isServe, bool isUp)
    {
        // Plays the local player's multiplayer strike from what CollectStrikeData left in
        // StrikeDataToSend; the target is always PlayerUp. The path is cut twice: first the last
        // five points are dropped, so fullPath needs at least five, then, after confirmOpponent
        // has set PlayerUp's crossing point, it is cut at that point and given to the ball with
        // UpdatePath.
        BallLogic currBall = ballBasic;

        Player playerTo = PlayerUp;

        if(isUp)
        {
            SndManager.Instance.PlayBallShootUp();
        }
        else
        {
            SndManager.Instance.PlayBallShootDown();
        }
        if(Random.value < 0.5f)
        {
            SndManager.Instance.PlayMoanMan();
        }

        StrikeNotify();
        // Only SERVE_DOWN moves the ball to the sent position; rally shots start where the ball
        // already is.
        if(serverMulti.StrikeDataToSend.StrikeType == Player.STRIKE_TYPE.SERVE_DOWN)
        {
            currBall.Prepare(serverMulti.StrikeDataToSend.BallPosition, 0);
        }
        Vector3[] fullPath =  MonoBehaviourSingleton<BezierBall>.Instance.InitPathBasic(
                currBall.transform.position,
                serverMulti.StrikeDataToSend.EndCourt,
                serverMulti.StrikeDataToSend.StrikeType);
        Vector3[] path= new Vector3[fullPath.Length-5];
        for(int i=0; i<path.Length;i++)
        {
            path[i] = fullPath[i];
        }
            currBall.Strike(serverMulti.StrikeDataToSend.Dir.normalized,
                            serverMulti.StrikeDataToSend.BallSpeed,
                            player,
                            path,
                            serverMulti.StrikeDataToSend.StrikeType);

        // confirmOpponent fills playerTo.intersectPoint, which the trim loop below depends on.
        if ( IsPlaying() )
        {
            confirmOpponent(playerTo,
                            currBall,
                            serverMulti.StrikeDataToSend.Dir.normalized,
                            serverMulti.StrikeDataToSend.BallSpeed);
        }

        int trimCount = 0;
        Vector3 point = playerTo.intersectPoint;
        for(int i=0; i<fullPath.Length-1; i++)
        {
            Vector3 a = fullPath[i];
            Vector3 b = fullPath[i+1];
            // Finds the first segment after the start whose z range holds the crossing's z; only
            // segments with rising z can match.
            if(a.z <= point.z && point.z <= b.z && i > 0)
            {
                // The cut counts from the end, so trimCount points at the mirrored segment, not
                // the found one. With 20 points and a match at i = 3, trimCount = 16 and only the
                // first 4 points are kept.
                trimCount = fullPath.Length -i -1;
                break;
            }
        }
        // If no segment matches, trimCount stays 0 and the full path is used.
        path= new Vector3[fullPath.Length-trimCount];
        for(int i=0; i<path.Length;i++)
        {
            path[i] = fullPath[i];
        }

        // The trimmed path replaces the five-point-shorter one given to Strike.
        currBall.UpdatePath(path);

        // mostly for timer which does not show this info
        currBall.SwitchMode(!serverMulti.StrikeDataToSend.IsPerfect);
        // The perfect flag is cleared after use so it cannot carry into the next strike.
        serverMulti.StrikeDataToSend.IsPerfect = false;

        // check there should be any other timers active globaly
        if (!isUp)
        {
            for (int i=0;i<PoolTimer.Pool.Count; i++)
            {
                PoolTimer.Pool[i].GetComponent<Timer>().AfterStrike();
            }
        }

        ServerMultiLogic.Instance.CheckResponseTime(true);


    }
    //multiplayer game
    public void StrikeBallMultiUp(Player player, bool isUp)
    {
        // Plays a strike received for the upper player: StrikeDataToSend is converted by
        // MakeInvert, then the ball is placed and sent to playerTo like a local strike, with no
        // path trimming.
        BallLogic currBall = ballBasic;

        Player playerTo = null;
        if ( player == PlayerUp )
        {
            playerTo = PlayerDown;
        }
        else
        {
            playerTo = PlayerUp;
        }


        if(isUp)
        {
            SndManager.Instance.PlayBallShootUp();
        }
        else
        {
            SndManager.Instance.PlayBallShootDown();
        }

        StrikeNotify();

        serverMulti.StrikeDataToSend.MakeInvert();

        Vector3 newPos = serverMulti.StrikeDataToSend.BallPosition;
        // A squared distance under 15, about 3.87 units, starts the ball halfway between: local
        // (0,1,2) and received (0,1,4) give (0,1,3); farther apart, the ball jumps to the received
        // position.
        if((serverMulti.StrikeDataToSend.BallPosition - currBall.transform.position).sqrMagnitude < 15f)
        {
            newPos = (serverMulti.StrikeDataToSend.BallPosition +  currBall.transform.position)*0.5f ;
        }

        currBall.Prepare(newPos, 10);
        Player.STRIKE_TYPE strikeType = Player.STRIKE_TYPE.INVALID;
        // A received SERVE_DOWN is played as SERVE; every other type becomes FLAT.
        if(serverMulti.StrikeDataToSend.StrikeType == Player.STRIKE_TYPE.SERVE_DOWN)
        {
            strikeType = Player.STRIKE_TYPE.SERVE;
        }
        else
        {
            strikeType = Player.STRIKE_TYPE.FLAT;
        }
        Vector3[] dataPath = MonoBehaviourSingleton<BezierBall>.Instance.InitPathBasic(currBall.transform.position,
                serverMulti.StrikeDataToSend.EndCourt,
                strikeType);
        float speed = serverMulti.StrikeDataToSend.BallSpeed;

            currBall.Strike(serverMulti.StrikeDataToSend.Dir.normalized,
                            speed,
                            player,
                            dataPath,
                            strikeType);

        if ( IsPlaying() )
        {
            confirmOpponent(playerTo,
                            currBall,
                            serverMulti.StrikeDataToSend.Dir.normalized,
                            speed);
        }

        // mostly for timer which does not show this info
        currBall.SwitchMode(!serverMulti.StrikeDataToSend.IsPerfect);
        // Cleared after use, as in StrikeBallMultiMe.
        serverMulti.StrikeDataToSend.IsPerfect = false;

        ServerMultiLogic.Instance.CheckResponseTime(false);
    }

    //multiplayer game
    public void CollectStrikeData(Player player)
    {

        // Builds the local player's next multiplayer strike into StrikeDataToSend without playing
        // it: start position, target, direction, type, perfect flag and speed. The serve branch
        // runs only for the first ball and once per match, guarded by playerServe; every other
        // call makes a FLAT rally shot.
        float speed = 0f;

        Vector3 position = Vector3.zero;
        Vector3 direction = Vector3.zero;
        Vector3 endPosition = Vector3.zero;
        Vector3 playerPos = player.transform.position;
        playerPos.y = 0f;

        Player.STRIKE_TYPE strikeType = Player.STRIKE_TYPE.INVALID;

        // set initial ball settings
        bool isServe = false;
        if( ServerMultiLogic.Instance.IsFirstBall && playerServe == false)
        {
            isServe = true;
            playerServe = true;
            strikeType = Player.STRIKE_TYPE.SERVE_DOWN;
        }
        if( isServe )
        {
            // Same serve geometry as StrikeBall, including the mirrored first-ball target on the
            // RightUp baseline.
            position = player.transform.position - new Vector3(0.3f, -Declaration.STRIKE_SERVE_BALL_POINT_Y, 0.05f);
            strikeType = Player.STRIKE_TYPE.SERVE;
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI &&ServerMultiLogic.Instance.IsFirstBall)
            {
                strikeType = Player.STRIKE_TYPE.SERVE_DOWN;
            }

            float x = UnityEngine.Random.Range(playerPos.x + 2.5f, FieldRightUp.position.x);
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI &&ServerMultiLogic.Instance.IsFirstBall)
            {
                x = UnityEngine.Random.Range(FieldLeftDown.position.x, playerPos.x - 2.5f);
            }
            float z = FieldLeftDown.position.z;
            if(gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI &&ServerMultiLogic.Instance.IsFirstBall)
            {
                z = FieldRightUp.position.z;
            }
            endPosition = new Vector3(x, 0, z);
            direction =  endPosition - playerPos;
        }
        else
        {
            // The rally start comes from GetFuturePosition with 0.0833 times STRIKE_SPEED.x.
            position = ballBasic.GetFuturePosition(0.083333333f*STRIKE_SPEED.x);
            strikeType = Player.STRIKE_TYPE.FLAT;

            // set ball TARGET
            float x = Random.Range( FieldLeftDown.transform.position.x,
                                    FieldRightUp.position.x);
            float z = 0f;
            if ( !player.IsUp )
            {
                z = FieldRightUp.position.z;
            }
            else
            {
                z = FieldLeftDown.position.z;
            }
            endPosition = new Vector3(x, 0, z);
            direction = endPosition - playerPos;
        }

        // Both bounds grow by SpdUp on every call and are not capped themselves; only the picked
        // speed is capped below.
        STRIKE_SPEED.x += TournamentLogic.Instance.Data.T_Multi.SpdUp;
        STRIKE_SPEED.y += TournamentLogic.Instance.Data.T_Multi.SpdUp;

        speed = Random.Range(STRIKE_SPEED.x, STRIKE_SPEED.y);
        // Perfect strikes pick from bounds raised by 5, and SpdLimit caps the result: bounds (10,
        // 12) give 15 to 17, and with limit 16 anything above becomes 16.
        if ( player.WasPerfect )
        {
            speed = Random.Range(STRIKE_SPEED.x + 5f, STRIKE_SPEED.y + 5f);
        }
        if ( speed > TournamentLogic.Instance.Data.T_Multi.SpdLimit )
        {
            speed = TournamentLogic.Instance.Data.T_Multi.SpdLimit;
        }

        ServerMultiLogic sm = ServerMultiLogic.Instance;

        // These six fields are the same StrikeDataToSend object that StrikeBallMultiMe and
        // StrikeBallMultiUp read.
        sm.StrikeDataToSend.BallPosition = position;
        sm.StrikeDataToSend.EndCourt = endPosition;
        sm.StrikeDataToSend.Dir = direction;
        sm.StrikeDataToSend.StrikeType = strikeType;
        sm.StrikeDataToSend.IsPerfect = player.WasPerfect;
        sm.StrikeDataToSend.BallSpeed = speed;
    }

    /// <summary>
    /// Multiplayer win summary 1.5 s after EndGameWon: ends the server match as won and disconnects
    /// matchmaking games, while invite games stay connected; a cup shows the popup, counts the win
    /// and resets the multi tournament data and opponents.
    /// </summary>
    void waitGameWonMulti()
    {
        state = GAME_STATE.G_SUMMARY;
        serverMulti.EndMatch(true);
        if ( ServerMultiLogic.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_NORMAL )
        {
            ServerMultiLogic.Instance.Disconnect();
        }

        if ( wonCup )
        {
            MenuLogic.Instance.PopupWon.Show(tournament);
            PersistenceData.Instance.SaveData.WinMultiTour++;
            // WinMultiTour never goes above 10.
            if ( PersistenceData.Instance.SaveData.WinMultiTour > 10)
            {
                PersistenceData.Instance.SaveData.WinMultiTour = 10;
            }
            PersistenceData.Instance.SaveData.TournamentsData.T_Multi.MakeMulti(0,0,true);
            PersistenceData.Instance.SaveData.TournamentsData.ResetMultiOpponents();
            PersistenceData.Instance.Save();
        }
        else
        {
            MenuLogic.Instance.LunchMultiplayerMenu(true);
        }
        Hud.Show(false);
        CleanField();

        //ads
        if(!PersistenceData.Instance.SaveData.AreAdsUnlocked())
        {
            AdsManager.Instance.ShowInterstisial(false);
        }
        checkAchivmentsMulti(true);
        //save data
        PersistenceData.Instance.Save();
        Application.targetFrameRate = 30;
        // Removes the back-button blocker added in EndGameWon.
        HardwareButtonService.RemoveListener(DoNothing);
    }

    /// <summary>
    /// Lose counterpart: ends the server match as lost, disconnects matchmaking games, trashes
    /// every ball and opens the multiplayer menu in its lose state.
    /// </summary>
    void waitGameLoseMulti()
    {
        state = GAME_STATE.G_SUMMARY;
        serverMulti.EndMatch(false);
        if ( ServerMultiLogic.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_NORMAL )
        {
            ServerMultiLogic.Instance.Disconnect();
        }
        // get rid of the ball
        for (int i=0;i<PoolBall.Pool.Count;i++)
        {
            PoolBall.Pool[i].GetComponent<BallLogic>().Trash();
        }
        // popup lose
        MenuLogic.Instance.LunchMultiplayerMenu(false);

        Hud.Show(false);
        CleanField();

        //ads
        if(!PersistenceData.Instance.SaveData.AreAdsUnlocked())
        {
            AdsManager.Instance.ShowInterstisial(false);
        }
        checkAchivmentsMulti(false);
        //save data
        PersistenceData.Instance.Save();
        Application.targetFrameRate = 30;
        // Removes the back-button blocker added in EndGameLose.
        HardwareButtonService.RemoveListener(DoNothing);
    }

    /// <summary>
    /// Multiplayer unlocks: a 6-run of perfects gives character 71, finishing any matchmaking
    /// match, won or lost, gives 70, and winning an invite match gives 72; each character unlocks
    /// once, and the achievement call repeats each time.
    /// </summary>
    private void checkAchivmentsMulti(bool win)
    {
        if ( perfect6RowMulti )
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(71);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(71, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(71, Localization.Get("MENU_ACHV_MULTI_6_PERFEC"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_TS3_6_PERFECT);
        }
        if(ServerMultiLogic.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_NORMAL)
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(70);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(70, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(70, Localization.Get("MENU_ACHV_MULTI_WINTOURNAMENT"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_TS3_MULTITOURNAMENT);
        }
        if ( win && ServerMultiLogic.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_INVITE)
        {
            bool unlocked = PersistenceData.Instance.SaveData.IsUnlocked(72);
            if ( !unlocked )
            {
                PersistenceData.Instance.SaveData.UnlockCharacter(72, true);
                Cloud.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
                MenuLogic.Instance.PopupCharacter.Show(72, Localization.Get("MENU_ACHV_MULTI_FRIENDLY"));
            }
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(Declaration.GC_ACHIV_TS3_MULTI_FRIENDLY);
        }
    }
}
