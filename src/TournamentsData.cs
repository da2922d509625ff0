/*
 * Holds every tournament of the game as named fields, groups them into ordered lists, and answers
 * progress queries over those lists. The constructor creates each tournament with a fixed id and
 * leaves the lists empty. Init then parses an XML document, which updates opponent and machine
 * data on TournamentLogic and fills a private name-keyed table. It rebuilds the lists from the
 * fields and copies each tournament's opponent ids and prize from that table. The multiplayer side
 * keeps a ten-slot opponent array whose entries are saved by index and flagged Fake by the reset
 * methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using Random = UnityEngine.Random;

[Serializable]
public class TournamentsData
{
    public int SaveRemCnt;

    /// <summary>
    /// T_Endless and T_Multi are in none of the four lists, so Prepare, GetWonTournamentsCount and
    /// the challenge queries never see them, and Init fills their player lists directly rather than
    /// from the XML table.
    /// </summary>
    public Tournament T_Endless;
    public Tournament T_Multi;

    public Tournament T_Tokio;
    public Tournament T_Warsaw;
    public Tournament T_Berlin;

    public Tournament T_Paris;
	public Tournament T_LosAngeles;
	public Tournament T_NewYork;
    public Tournament T_London;
    public Tournament T_Toronto;
    public Tournament T_Sydney;
    public Tournament T_Moscow;
    public Tournament T_Beijing;
    public Tournament T_Dubai;

    /// <summary>
    /// buildTournamentLists sets this to T_Warsaw only when it is still null; any existing value is
    /// kept.
    /// </summary>
    public Tournament LastTournament;

    //Wyzwania sezon 1 
    public Tournament TM_Ivory_1;
    public Tournament TM_Ruby_2;
    public Tournament TM_Emerald_3;
    public Tournament TM_Silver_4;
    public Tournament TM_Amethyst_5;
    public Tournament TM_Opal_6;
    public Tournament TM_Pearl_7;
    public Tournament TM_Sapphire_8;
    public Tournament TM_Topaz_9;
    public Tournament TM_Gold_10;
    public Tournament TM_Diamond_11;
    public Tournament TM_Spinel_12;
    public Tournament TM_Jasper_13;

    //Wyzwania areny sezon 2
    public Tournament TM_S2_Sand_1;
    public Tournament TM_S2_Sand_2;
    public Tournament TM_S2_Sand_3;
    public Tournament TM_S2_Sand_4;
    public Tournament TM_S2_Sand_5;

    //Wyzwania areny sezon 3
    public Tournament TM_S3_Platinum_1;
    public Tournament TM_S3_Platinum_2;
    public Tournament TM_S3_Platinum_3;
    public Tournament TM_S3_Platinum_4;
    public Tournament TM_S3_Platinum_5;

    //Torneje arnie sezon 3
    public Tournament TWF_Liverpool;
    public Tournament TWR_Newcastle;
    public Tournament TWS_Manchester;

    public Tournament TWF_York;
    public Tournament TWR_Glasgow;
    public Tournament TWS_Birmingham;

    public Tournament TWF_Oksford;
    public Tournament TWR_Cambridge;
    public Tournament TWS_Bristol;

    public Tournament TWF_Cardiff;
    public Tournament TWR_Edynburg;
    public Tournament TWS_London;

    public Tournament US_LosAngeles;
    public Tournament US_Alaska;
    public Tournament US_Canyon;
    public Tournament US_SanFrancisco;
    public Tournament US_Farm;
    public Tournament US_Texas;
    public Tournament US_Carrier;
    public Tournament US_BBQ;
    public Tournament US_ChinaTown;
    public Tournament US_Yellowstone;
    public Tournament US_51;
    public Tournament US_NewYork;

    /// <summary>
    /// Exactly ten slots. SaveMultiOpponent writes one slot by index, and the reset methods only
    /// flag filled slots; null slots stay null.
    /// </summary>
    public MultiOpponent[] MultiOpponents = new MultiOpponent[10]; // przeciwnik

    /// <summary>
    /// These lists are filled only by buildTournamentLists, so on a fresh instance they stay empty
    /// until Init runs.
    /// </summary>
    public List<Tournament> TourArr = new List<Tournament>();
    public List<Tournament> TourMachineArr = new List<Tournament>();
    public List<Tournament> TourWeatherArr = new List<Tournament>();
    public List<Tournament> TourUSAArr = new List<Tournament>();

    /// <summary>
    /// Built by parseData with one entry per tournament-like element, holding its name, opponent
    /// ids and prize. Entries are only appended. A second Init adds a second copy of every name,
    /// and lookups keep returning the first copy.
    /// </summary>
    private List<PlayerFromInit> pArr = new List<PlayerFromInit>();

    /// <summary>
    /// Walks the machine challenges in list order and returns the 1-based position of the first one
    /// whose status is Started. For example, with Ivory and Ruby Won and Emerald Started, the loop
    /// stops at i = 2 and returns 3. If no entry is Started (the list is empty, or every entry is
    /// Won or in another state), the result stays 0.
    /// </summary>
    public int GetFinishedChallengeAmount()
    {
        int result = 0;
        for (int i = 0; i < TourMachineArr.Count; i++)
        {
            if (TourMachineArr[i].Status == (int)ETournStatus.Started)
            {
                result = i + 1;
                break;
            }
        }

        Debug.Log("GetFinishedChallengeAmount: " + result);
        return result;
    }

    /// <summary>
    /// Returns true only if every machine challenge is Won. An empty list, as on a fresh instance
    /// before Init, also gives true.
    /// </summary>
    public bool IsAllChallengeFinished()
    {
        for (int i = 0; i < TourMachineArr.Count; i++)
        {
            if (TourMachineArr[i].Status != (int)ETournStatus.Won)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Ids follow fixed ranges: 0-11 for city tournaments, 12 for Endless, 5000 for Multi, 100-122
    /// for machine challenges, 200-211 for weather and 300-311 for USA. The IsSeason helpers below
    /// test these ranges, so a changed id changes its season. In each city group the first
    /// tournament (Warsaw, Liverpool, US_LosAngeles) passes 0 as the fifth argument, where the rest
    /// of its group pass -1.
    /// </summary>
    public TournamentsData()
    {
        T_Warsaw = new Tournament(0, 0, "Warsaw", "Town_Warsaw", 0, 0, 5,0,5, Tournament.T_TYPE.PVP);
        T_Tokio = new Tournament(1, 0, "Tokyo", "Town_Tokyo", -1, 0, 7, 1, 7, Tournament.T_TYPE.PVP);
        T_Berlin = new Tournament(2, 0, "Berlin", "Town_Berlin", -1, 0, 2, 2, 2, Tournament.T_TYPE.PVP);
		T_Dubai = new Tournament(3, 0, "Dubai", "Town_Dubai", -1, 0, 8, 0, 8, Tournament.T_TYPE.PVP);
		T_NewYork = new Tournament(4, 0, "New York", "Town_NY", -1, 0, 3, 0, 3, Tournament.T_TYPE.PVP);
        T_Sydney = new Tournament(5, 0, "Sydney", "Town_Sydney", -1, 0, 7, 2, 2, Tournament.T_TYPE.PVP);
        T_London = new Tournament(6, 0, "London", "Town_London", -1, 0, 0, 0, 0, Tournament.T_TYPE.PVP);
        T_Toronto = new Tournament(7, 0, "Toronto", "Town_Toronto", -1, 0, 9, 1, 9, Tournament.T_TYPE.PVP);
        T_Moscow = new Tournament(8, 0, "Moscow", "Town_Moscow", -1, 0, 11, 2, 11, Tournament.T_TYPE.PVP);
        T_LosAngeles = new Tournament(9, 0, "Los Angeles", "Town_LA", -1, 0, 7, 1, 7, Tournament.T_TYPE.PVP);
        T_Beijing = new Tournament(10, 0, "Beijing", "Town_Beijing", -1, 0, 10, 1, 10, Tournament.T_TYPE.PVP);
        T_Paris = new Tournament(11, 0, "Paris", "Town_Paris", -1, 0, 1, 0, 1, Tournament.T_TYPE.PVP);
        T_Endless = new Tournament(12, 0, "Endless", string.Empty, 0, 0, 0, 0, 0, Tournament.T_TYPE.ENDLESS);
        T_Multi = new Tournament(5000, 0, "Multi", string.Empty, 0, 0, 0, 0, 0, Tournament.T_TYPE.MULTI);

        TM_Ivory_1 = new Tournament(100, 0, "Ivory", string.Empty, 0, 0, 10, 1, 10, Tournament.T_TYPE.MACHINE);
        TM_Ruby_2 = new Tournament(101, 0, "Ruby", string.Empty, 0, 0, 7, 1, 7, Tournament.T_TYPE.MACHINE);
        TM_Emerald_3 = new Tournament(102, 0, "Emerald", string.Empty, 0, 0, 2, 2, 2, Tournament.T_TYPE.MACHINE);
        TM_Silver_4 = new Tournament(103, 0, "Silver", string.Empty, 0, 0, 4, 0, 4, Tournament.T_TYPE.MACHINE);
        TM_Amethyst_5 = new Tournament(104, 0, "Amethyst", string.Empty, 0, 0, 3, 0, 3, Tournament.T_TYPE.MACHINE);
        TM_Opal_6 = new Tournament(105, 0, "Opal", string.Empty, 0, 0, 6, 2, 6, Tournament.T_TYPE.MACHINE);
        TM_Pearl_7 = new Tournament(106, 0, "Pearl", string.Empty, 0, 0, 1, 0, 1, Tournament.T_TYPE.MACHINE);
        TM_Sapphire_8 = new Tournament(107, 0, "Sapphire", string.Empty, 0, 0, 9, 1, 9, Tournament.T_TYPE.MACHINE);
        TM_Topaz_9 = new Tournament(108, 0, "Topaz", string.Empty, 0, 0, 11, 2, 11, Tournament.T_TYPE.MACHINE);
        TM_Gold_10 = new Tournament(109, 0, "Gold", string.Empty, 0, 0, 11, 2, 11, Tournament.T_TYPE.MACHINE);
        TM_Diamond_11 = new Tournament(110, 0, "Diamond", string.Empty, 0, 0, 9, 1, 9, Tournament.T_TYPE.MACHINE);
        TM_Spinel_12 = new Tournament(111, 0, "Spinel", string.Empty, 0, 0, 11, 2, 11, Tournament.T_TYPE.MACHINE);
        TM_Jasper_13 = new Tournament(112, 0, "Jasper", string.Empty, 0, 0, 11, 2, 11, Tournament.T_TYPE.MACHINE);

        TM_S2_Sand_1 = new Tournament(113, 0, "S2_Sand_1", string.Empty, 0, 0, 10, 1, 10, Tournament.T_TYPE.MACHINE);
        TM_S2_Sand_2 = new Tournament(114, 0, "S2_Sand_2", string.Empty, 0, 0, 7, 1, 7, Tournament.T_TYPE.MACHINE);
        TM_S2_Sand_3 = new Tournament(115, 0, "S2_Sand_3", string.Empty, 0, 0, 2, 2, 2, Tournament.T_TYPE.MACHINE);
        TM_S2_Sand_4 = new Tournament(116, 0, "S2_Sand_4", string.Empty, 0, 0, 4, 0, 4, Tournament.T_TYPE.MACHINE);
        TM_S2_Sand_5 = new Tournament(117, 0, "S2_Sand_5", string.Empty, 0, 0, 3, 0, 3, Tournament.T_TYPE.MACHINE);

        TM_S3_Platinum_1 = new Tournament(118, 0, "S3_Platinum_1", string.Empty, 0, 0, 10, 1, 10, Tournament.T_TYPE.MACHINE);
        TM_S3_Platinum_2 = new Tournament(119, 0, "S3_Platinum_2", string.Empty, 0, 0, 7, 1, 7, Tournament.T_TYPE.MACHINE);
        TM_S3_Platinum_3 = new Tournament(120, 0, "S3_Platinum_3", string.Empty, 0, 0, 2, 2, 2, Tournament.T_TYPE.MACHINE);
        TM_S3_Platinum_4 = new Tournament(121, 0, "S3_Platinum_4", string.Empty, 0, 0, 4, 0, 4, Tournament.T_TYPE.MACHINE);
        TM_S3_Platinum_5 = new Tournament(122, 0, "S3_Platinum_5", string.Empty, 0, 0, 3, 0, 3, Tournament.T_TYPE.MACHINE);

        TWF_Liverpool = new Tournament(200, 0, "WF_Liverpool", "WF_Liverpool", 0, 0, 5, 0, 5, Tournament.T_TYPE.PVP);
        TWR_Newcastle = new Tournament(201, 0, "WR_Newcastle", "WR_Newcastle", -1, 0, 7, 1, 7, Tournament.T_TYPE.PVP);
        TWS_Manchester = new Tournament(202, 0, "WS_Manchester", "WS_Manchester", -1, 0, 5, 0, 5, Tournament.T_TYPE.PVP);

        TWF_York = new Tournament(203, 0, "WF_York", "WF_York", -1, 0, 7, 1, 7, Tournament.T_TYPE.PVP);
        TWR_Glasgow = new Tournament(204, 0, "WR_Glasgow", "WR_Glasgow", -1, 0, 5, 0, 5, Tournament.T_TYPE.PVP);
        TWS_Birmingham = new Tournament(205, 0, "WS_Birmingham", "WS_Birmingham", -1, 0, 7, 1, 7, Tournament.T_TYPE.PVP);

        TWF_Oksford = new Tournament(206, 0, "WF_Oksford", "WF_Oksford", -1, 0, 8, 0, 8, Tournament.T_TYPE.PVP);
        TWR_Cambridge = new Tournament(207, 0, "WR_Cambridge", "WR_Cambridge", -1, 0, 2, 2, 2, Tournament.T_TYPE.PVP);
        TWS_Bristol = new Tournament(208, 0, "WS_Bristol", "WS_Bristol", -1, 0, 8, 0, 8, Tournament.T_TYPE.PVP);

        TWF_Cardiff = new Tournament(209, 0, "WF_Cardiff", "WF_Cardiff", -1, 0, 2, 2, 2, Tournament.T_TYPE.PVP);
        TWR_Edynburg = new Tournament(210, 0, "WR_Edynburg", "WR_Edynburg", -1, 0, 8, 0, 8, Tournament.T_TYPE.PVP);
        TWS_London = new Tournament(211, 0, "WS_London", "WS_London", -1, 0, 2, 2, 2, Tournament.T_TYPE.PVP);

        US_LosAngeles = new Tournament(300, 0, "US_LosAngeles", "US_LosAngeles", 0, 0, 0, 0, 8, Tournament.T_TYPE.PVP);
        US_Alaska = new Tournament(301, 0, "US_Alaska", "US_Alaska", -1, 0, 1, 0, 8, Tournament.T_TYPE.PVP);
        US_Canyon = new Tournament(302, 0, "US_Canyon", "US_Canyon", -1, 0, 2, 0, 8, Tournament.T_TYPE.PVP);
        US_SanFrancisco = new Tournament(303, 0, "US_SanFrancisco", "US_SanFrancisco", -1, 0, 3, 0, 8, Tournament.T_TYPE.PVP);
        US_Farm = new Tournament(304, 0, "US_Farm", "US_Farm", -1, 0, 4, 0, 8, Tournament.T_TYPE.PVP);
        US_Texas = new Tournament(305, 0, "US_Texas", "US_Texas", -1, 0, 5, 0, 8, Tournament.T_TYPE.PVP);
        US_Carrier = new Tournament(306, 0, "US_Carrier", "US_Carrier", -1, 0, 6, 0, 8, Tournament.T_TYPE.PVP);
        US_BBQ = new Tournament(307, 0, "US_BBQ", "US_BBQ", -1, 0, 7, 0, 8, Tournament.T_TYPE.PVP);
        US_ChinaTown = new Tournament(308, 0, "US_ChinaTown", "US_ChinaTown", -1, 0, 8, 0, 8, Tournament.T_TYPE.PVP);
        US_Yellowstone = new Tournament(309, 0, "US_Yellowstone", "US_Yellowstone", -1, 0, 9, 0, 8, Tournament.T_TYPE.PVP);
        US_51 = new Tournament(310, 0, "US_51", "US_51", -1, 0, 10, 0, 8, Tournament.T_TYPE.PVP);
        US_NewYork = new Tournament(311, 0, "US_NewYork", "US_NewYork", -1, 0, 11, 0, 8, Tournament.T_TYPE.PVP);
    }

    /// <summary>
    /// Clearing and refilling makes each list reference exactly the named field objects in a fixed
    /// order, whatever it held before. A status set through a field is therefore seen by the list
    /// queries. The Count == 0 tests after each Clear always pass. TourArr is filled in id order
    /// 0-11, not in field declaration order.
    /// </summary>
    private void buildTournamentLists()
    {
        if (TourArr == null)
        {
            TourArr = new List<Tournament>();
        }

        TourArr.Clear();

        if (TourArr.Count == 0)
        {
            TourArr.Add(T_Warsaw);
            TourArr.Add(T_Tokio);
            TourArr.Add(T_Berlin);
            TourArr.Add(T_Dubai);
            TourArr.Add(T_NewYork);
            TourArr.Add(T_Sydney);
            TourArr.Add(T_London);
            TourArr.Add(T_Toronto);
            TourArr.Add(T_Moscow);
            TourArr.Add(T_LosAngeles);
            TourArr.Add(T_Beijing);
            TourArr.Add(T_Paris);

            if (LastTournament == null)
            {
                LastTournament = T_Warsaw;
            }
        }

        if (TourMachineArr == null)
        {
            TourMachineArr = new List<Tournament>();
        }

        TourMachineArr.Clear();

        if (TourMachineArr.Count == 0)
        {
            // List order matters: GetFinishedChallengeAmount reports a position in this sequence,
            // so inserting a challenge shifts the numbers for all later ones.
            TourMachineArr.Add(TM_Ivory_1);
            TourMachineArr.Add(TM_Ruby_2);
            TourMachineArr.Add(TM_Emerald_3);
            TourMachineArr.Add(TM_Silver_4);
            TourMachineArr.Add(TM_Amethyst_5);
            TourMachineArr.Add(TM_Opal_6);
            TourMachineArr.Add(TM_Pearl_7);
            TourMachineArr.Add(TM_Sapphire_8);
            TourMachineArr.Add(TM_Topaz_9);
            TourMachineArr.Add(TM_Gold_10);
            TourMachineArr.Add(TM_Diamond_11);
            TourMachineArr.Add(TM_Spinel_12);
            TourMachineArr.Add(TM_Jasper_13);

            //Arena sezon 2
            TourMachineArr.Add(TM_S2_Sand_1);
            TourMachineArr.Add(TM_S2_Sand_2);
            TourMachineArr.Add(TM_S2_Sand_3);
            TourMachineArr.Add(TM_S2_Sand_4);
            TourMachineArr.Add(TM_S2_Sand_5);

            //Arena sezon 3
            TourMachineArr.Add(TM_S3_Platinum_1);
            TourMachineArr.Add(TM_S3_Platinum_2);
            TourMachineArr.Add(TM_S3_Platinum_3);
            TourMachineArr.Add(TM_S3_Platinum_4);
            TourMachineArr.Add(TM_S3_Platinum_5);
        }

        TourWeatherArr.Clear();

        if (TourWeatherArr.Count == 0)
        {
            TourWeatherArr.Add(TWF_Liverpool);
            TourWeatherArr.Add(TWR_Newcastle);
            TourWeatherArr.Add(TWS_Manchester);

            TourWeatherArr.Add(TWF_York);
            TourWeatherArr.Add(TWR_Glasgow);
            TourWeatherArr.Add(TWS_Birmingham);

            TourWeatherArr.Add(TWF_Oksford);
            TourWeatherArr.Add(TWR_Cambridge);
            TourWeatherArr.Add(TWS_Bristol);

            TourWeatherArr.Add(TWF_Cardiff);
            TourWeatherArr.Add(TWR_Edynburg);
            TourWeatherArr.Add(TWS_London);
        }

        TourUSAArr.Clear();

        if (TourUSAArr.Count == 0)
        {
            // GetHighestTournamentMatch treats later entries in this list as higher, so the order
            // here ranks the USA tournaments.
            TourUSAArr.Add(US_LosAngeles);
            TourUSAArr.Add(US_Alaska);
            TourUSAArr.Add(US_Canyon);
            TourUSAArr.Add(US_SanFrancisco);
            TourUSAArr.Add(US_Farm);
            TourUSAArr.Add(US_Texas);
            TourUSAArr.Add(US_Carrier);
            TourUSAArr.Add(US_BBQ);
            TourUSAArr.Add(US_ChinaTown);
            TourUSAArr.Add(US_Yellowstone);
            TourUSAArr.Add(US_51);
            TourUSAArr.Add(US_NewYork);
        }
    }

    /// <summary>
    /// Replaces the tournament's opponent ids with those stored under its Name in pArr, and sets
    /// IdPrize from the same entry. The lookup is an exact string match, so the names given in the
    /// constructor must equal the name attributes in the data.
    /// </summary>
    private void prepareTournament(Tournament tour)
    {
        tour.PlayerArr.Clear();
        // If the name is not found, getPlayerIds returns null and the loop below throws when it reads
        // playerIds.Count.
        List<int> playerIds = getPlayerIds(tour.Name);

        int idPrize = getPrizeId(tour.Name);
        // getPrizeId returns 0, not -1, for a missing name, so IdPrize becomes -1 only when the
        // data's prize attribute itself is -1.
        if (idPrize != -1)
        {
            tour.IdPrize = getPrizeId(tour.Name);
        }
        else
        {
            tour.IdPrize = -1;
        }

        for (int i = 0; i < playerIds.Count; i++)
        {
            tour.PlayerArr.Add(playerIds[i]);
        }
    }

    /// <summary>
    /// parseData has to run first, because prepareTournament reads pArr. buildTournamentLists then rebuilds the
    /// ordered lists that the progress queries walk.
    /// </summary>
    public void Init() 
    {
        if (TourArr == null)
        {
            TourArr = new List<Tournament>();
        }

        // Besides filling pArr, parseData overwrites the entries in TournamentLogic's Players and
        // Machines and the PlayerEndless and PlayerMulti data. Calling Init again refreshes those
        // values, but pArr lookups keep returning the first parse.
        parseData();
        buildTournamentLists();

        //PVPChallenge
        prepareTournament(T_Warsaw);
        // The calls do not depend on each other; each only reads pArr. A name missing from the
        // data throws and stops Init, so every tournament after it is left unprepared.
        prepareTournament(T_Tokio);
        prepareTournament(T_Berlin);
        prepareTournament(T_Paris);

        prepareTournament(T_LosAngeles);
        prepareTournament(T_NewYork);
        prepareTournament(T_London);
        prepareTournament(T_Toronto);
        prepareTournament(T_Sydney);
        prepareTournament(T_Dubai);
        prepareTournament(T_Beijing);
        prepareTournament(T_Moscow);

        // Endless gets the single opponent id 0 and Multi gets six -1 entries. Neither is looked
        // up in the XML table.
        T_Endless.PlayerArr.Clear();
        T_Endless.PlayerArr.Add(0);

        T_Multi.PlayerArr.Clear();
        for (int i = 0; i < 6; i++)
        {
            T_Multi.PlayerArr.Add(-1);
        }

        //MachineChallenge sezon 1
        prepareTournament(TM_Ivory_1);
        prepareTournament(TM_Ruby_2);
        prepareTournament(TM_Emerald_3);
        prepareTournament(TM_Silver_4);
        prepareTournament(TM_Amethyst_5);
        prepareTournament(TM_Opal_6);
        prepareTournament(TM_Pearl_7);
        prepareTournament(TM_Sapphire_8);
        prepareTournament(TM_Topaz_9);
        prepareTournament(TM_Gold_10);
        prepareTournament(TM_Diamond_11);
        prepareTournament(TM_Spinel_12);
        prepareTournament(TM_Jasper_13);

        //MachineChallenge sezon 2
        prepareTournament(TM_S2_Sand_1);
        prepareTournament(TM_S2_Sand_2);
        prepareTournament(TM_S2_Sand_3);
        prepareTournament(TM_S2_Sand_4);
        prepareTournament(TM_S2_Sand_5);

        //MachineChallenge sezon 3
        prepareTournament(TM_S3_Platinum_1);
        prepareTournament(TM_S3_Platinum_2);
        prepareTournament(TM_S3_Platinum_3);
        prepareTournament(TM_S3_Platinum_4);
        prepareTournament(TM_S3_Platinum_5);

        //Weather
        prepareTournament(TWF_Liverpool);
        prepareTournament(TWR_Newcastle);
        prepareTournament(TWS_Manchester);

        prepareTournament(TWF_York);
        prepareTournament(TWR_Glasgow);
        prepareTournament(TWS_Birmingham);

        prepareTournament(TWF_Oksford);
        prepareTournament(TWR_Cambridge);
        prepareTournament(TWS_Bristol);

        prepareTournament(TWF_Cardiff);
        prepareTournament(TWR_Edynburg);
        prepareTournament(TWS_London);

        //USA
        prepareTournament(US_LosAngeles);
        prepareTournament(US_Alaska);
        prepareTournament(US_Canyon);
        prepareTournament(US_SanFrancisco);
        prepareTournament(US_Farm);
        prepareTournament(US_Texas);
        prepareTournament(US_Carrier);
        prepareTournament(US_BBQ);
        prepareTournament(US_ChinaTown);
        prepareTournament(US_Yellowstone);
        prepareTournament(US_51);
        prepareTournament(US_NewYork);
    }

    /// <summary>
    /// Calls ResetByLose on every tournament in the four lists. Endless and Multi are not included;
    /// ResetByLoseMultiplayer handles the multiplayer slots. On a fresh instance before Init the
    /// lists are empty and nothing happens.
    /// </summary>
    public void Prepare()
    {
        for (int i = 0; i < TourArr.Count; i++)
        {
            TourArr[i].ResetByLose();
        }

        for (int i = 0; i < TourMachineArr.Count; i++)
        {
            TourMachineArr[i].ResetByLose();
        }

        for (int i = 0; i < TourWeatherArr.Count; i++)
        {
            TourWeatherArr[i].ResetByLose();
        }

        for (int i = 0; i < TourUSAArr.Count; i++)
        {
            TourUSAArr[i].ResetByLose();
        }
    }

    /// <summary>
    /// Counts Won entries in the city, weather and USA lists only; machine challenges, Endless and
    /// Multi are excluded. After Init the largest possible result is 12 + 12 + 12 = 36.
    /// </summary>
    public int GetWonTournamentsCount()
    {
        int result = 0;

        for (int i = 0; i < TourArr.Count; i++)
        {
            if (TourArr[i].Status == (int)ETournStatus.Won)
            {
                result++;
            }
        }

        for (int i = 0; i < TourWeatherArr.Count; i++)
        {
            if (TourWeatherArr[i].Status == (int)ETournStatus.Won)
            {
                result++;
            }
        }

        for (int i = 0; i < TourUSAArr.Count; i++)
        {
            if (TourUSAArr[i].Status == (int)ETournStatus.Won)
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Does a linear scan with string.Equals, which is ordinal and case-sensitive. The first
    /// matching entry wins, so the section parse order in parseData decides which entry is found
    /// for a repeated name. On a miss it logs an error and returns null.
    /// </summary>
    private List<int> getPlayerIds(string name)
    {
        for (int i = 0; i < pArr.Count; i++)
        {
            if (pArr[i].Name.Equals(name))
            {
                return pArr[i].PlayerArr;
            }
        }

        Debug.LogError("Match dont find: " + name);
        return null;
    }

    /// <summary>
    /// Scans the USA list from its end and takes the last entry that is Started or Won, so the
    /// result names the furthest USA tournament reached. For example, US_Texas with CurrPlayerNum 2
    /// gives "S3_US_Texas_Match03". The result is an empty string when no USA entry is Started or
    /// Won, as before Init.
    /// </summary>
    public string GetHighestTournamentMatch()
    {
        Tournament tour = null;
        for (int i = TourUSAArr.Count - 1; i >= 0; i--)
        {
            if (TourUSAArr[i].Status == (int)ETournStatus.Started  || TourUSAArr[i].Status == (int)ETournStatus.Won)
            {
                tour = TourUSAArr[i];
                break;
            }
        }

        if (tour != null)
        {
            // The "00" format pads to at least two digits, so 1 becomes "01", and a value of 100
            // or more prints in full.
            return "S3_" + tour.Name + "_Match" + (tour.CurrPlayerNum + 1).ToString("00");
        }

        return string.Empty;
    }

    /// <summary>
    /// Uses the same first-match scan as getPlayerIds, but returns the entry's Prize. On a miss it
    /// logs an error and returns 0.
    /// </summary>
    private int getPrizeId(string name)
    {
        for (int i = 0; i < pArr.Count; i++)
        {
            if (pArr[i].Name.Equals(name))
            {
                return pArr[i].Prize;
            }
        }

        Debug.LogError("Match dont find: " + name);
        return 0;
    }

    /// <summary>
    /// Reads one XML document and distributes its eight sections. Player and machine sections
    /// update existing objects on TournamentLogic in place. Tournament-like sections append to
    /// pArr. The endless and multi sections set ball speed, scale and speed-up values.
    /// </summary>
    private void parseData()
    {
        XmlDocument xml = new XmlDocument();
        string t = string.Empty;
        TextAsset textRead = null;

        MonoBehaviourSingleton<TournamentLogic>.Instance.WWWData = string.Empty;

        if (MonoBehaviourSingleton<TournamentLogic>.Instance.WWWData.Length == 0 
            || MonoBehaviourSingleton<TournamentLogic>.Instance.WWWData.Equals(string.Empty))
        {
            // Resources.Load returns null when no asset named init exists, and the cast keeps it
            // null, so reading text then throws a NullReferenceException.
            textRead = Resources.Load("init") as TextAsset;
            t = textRead.text;
            xml.LoadXml(t);
        }
        else
        {
            Debug.Log("WWW load ok: " + MonoBehaviourSingleton<TournamentLogic>.Instance.WWWData);
            t = MonoBehaviourSingleton<TournamentLogic>.Instance.WWWData;
            StringReader sr = new StringReader(t);
            // Drops the first character of the string before the rest is parsed as XML.
            sr.Read();
            xml.LoadXml(sr.ReadToEnd());
        }

        // Sections are taken by position among the children of the first tennis element, not by
        // their element names. XmlDocument keeps comment nodes as children, so an XML comment
        // between sections would shift every later index. With fewer than eight children, the
        // XmlNodeList indexer yields null and the first attribute read on that section throws.
        XmlNodeList tennisNodes = xml.GetElementsByTagName("tennis");

        XmlNode tennisNode = tennisNodes[0];
        XmlNodeList sections = tennisNode.ChildNodes;
        XmlNode playersNode = sections[0];
        XmlNode tournamentsNode = sections[1];
        XmlNode endlessNode = sections[2];
        XmlNode machinesNode = sections[3];
        XmlNode challengesNode = sections[4];
        XmlNode weatherNode = sections[5];
        XmlNode usaNode = sections[6];
        XmlNode multiNode = sections[7];

        // The id attribute indexes TournamentLogic's Players, so it must be a valid index there. A
        // missing attribute makes Attributes[...] return null, and the InnerText read throws.
        foreach (XmlNode entryNode in playersNode.ChildNodes)
        {
            int id = Convert.ToInt32(entryNode.Attributes["id"].InnerText);
            string[] ball = entryNode.Attributes["ball"].InnerText.Split('|');

            // InvariantCulture makes "0.75" parse with a dot as the decimal mark on every device
            // locale; a comma-decimal locale would otherwise misread it.
            float scale = (float)Convert.ToDouble(entryNode.Attributes["scale"].InnerText, CultureInfo.InvariantCulture);
            float score = (float)Convert.ToDouble(entryNode.Attributes["score"].InnerText, CultureInfo.InvariantCulture);

            PlayerData pd = MonoBehaviourSingleton<TournamentLogic>.Instance.Players[id];
            pd.Name = entryNode.Attributes["name"].InnerText;
            pd.RectScale = scale;
            pd.Score = score;

            // The look attribute is "skin|tshirt|shorts": "2|5|1" gives LookSkin 2, LookTShirt 5
            // and LookShorts 1. The ball attribute "1.5|2.25" gives BallSpeed (1.5, 2.25). Pieces
            // beyond those read are ignored.
            string[] look = entryNode.Attributes["look"].InnerText.Split('|');
            pd.LookSkin = Convert.ToInt32(look[0]);
            pd.LookTShirt = Convert.ToInt32(look[1]);
            pd.LookShorts = Convert.ToInt32(look[2]);
            pd.BallSpeed = new Vector2((float)Convert.ToDouble(ball[0], CultureInfo.InvariantCulture), (float)Convert.ToDouble(ball[1], CultureInfo.InvariantCulture));
        }
        // These three variables are reused: first for the endless section, then overwritten for
        // the multi section.
        float ballSpd, spdUp, spdLimit;

        // Sections 1, 5, 6 and 4 all append to pArr under their "name" attribute. getPlayerIds and
        // getPrizeId return the first entry whose name matches, so a name repeated across sections
        // resolves to whichever section is parsed first: 1, then 5, then 6, then 4.
        foreach (XmlNode entryNode in tournamentsNode.ChildNodes)
        {
            // The players attribute "4,9,15" becomes the ids [4, 9, 15] in file order. A trailing
            // comma leaves an empty piece, and Convert.ToInt32 throws a FormatException on it.
            string[] idString = entryNode.Attributes["players"].InnerText.Split(',');
            PlayerFromInit pfi = new PlayerFromInit();
            pfi.Name = entryNode.Attributes["name"].InnerText;
            pfi.Prize = Convert.ToInt32(entryNode.Attributes["prize"].InnerText);

            for (int i = 0; i < idString.Length; i++)
            {
                pfi.PlayerArr.Add(Convert.ToInt32(idString[i]));
            }

            pArr.Add(pfi);
        }

        foreach (XmlNode entryNode in weatherNode.ChildNodes)
        {
            string[] idString = entryNode.Attributes["players"].InnerText.Split(',');
            PlayerFromInit pfi = new PlayerFromInit();
            pfi.Name = entryNode.Attributes["name"].InnerText;
            pfi.Prize = Convert.ToInt32(entryNode.Attributes["prize"].InnerText);

            for (int i = 0; i < idString.Length; i++)
            {
                pfi.PlayerArr.Add(Convert.ToInt32(idString[i]));
            }

            pArr.Add(pfi);
        }

        foreach (XmlNode entryNode in usaNode.ChildNodes)
        {
            string[] idString = entryNode.Attributes["players"].InnerText.Split(',');
            PlayerFromInit pfi = new PlayerFromInit();
            pfi.Name = entryNode.Attributes["name"].InnerText;
            pfi.Prize = Convert.ToInt32(entryNode.Attributes["prize"].InnerText);

            for (int i = 0; i < idString.Length; i++)
            {
                pfi.PlayerArr.Add(Convert.ToInt32(idString[i]));
            }

            pArr.Add(pfi);
        }

        // The endless values are read from attributes of the section element itself, not from its
        // children. The single ballspd value fills both components of BallSpeed.
        ballSpd = (float)Convert.ToDouble(endlessNode.Attributes["ballspd"].InnerText, CultureInfo.InvariantCulture);
        spdUp = (float)Convert.ToDouble(endlessNode.Attributes["spdup"].InnerText, CultureInfo.InvariantCulture);
        spdLimit = (float)Convert.ToDouble(endlessNode.Attributes["spdlimit"].InnerText, CultureInfo.InvariantCulture);
        float scaleT = (float)Convert.ToDouble(endlessNode.Attributes["scale"].InnerText, CultureInfo.InvariantCulture);

        MonoBehaviourSingleton<TournamentLogic>.Instance.PlayerEndless.BallSpeed = new Vector2(ballSpd, ballSpd);
        MonoBehaviourSingleton<TournamentLogic>.Instance.PlayerEndless.RectScale = scaleT;
        T_Endless.SpdUp = spdUp;
        T_Endless.SpdLimit = spdLimit;

        foreach (XmlNode entryNode in machinesNode.ChildNodes)
        {
            // Each element updates Machines[id] in place. The shots attribute is stored as its raw
            // string, and rangeA and rangeB are "x|y" pairs parsed like ball.
            int id = Convert.ToInt32(entryNode.Attributes["id"].InnerText);
            string[] ball = entryNode.Attributes["ball"].InnerText.Split('|');
            string[] rangeA = entryNode.Attributes["rangeA"].InnerText.Split('|');
            string[] rangeB = entryNode.Attributes["rangeB"].InnerText.Split('|');

            MachineData md = MonoBehaviourSingleton<TournamentLogic>.Instance.Machines[id];
            md.Shots = entryNode.Attributes["shots"].InnerText;
            md.RangeA = new Vector2((float)Convert.ToDouble(rangeA[0], CultureInfo.InvariantCulture), (float)Convert.ToDouble(rangeA[1], CultureInfo.InvariantCulture));
            md.RangeB = new Vector2((float)Convert.ToDouble(rangeB[0], CultureInfo.InvariantCulture), (float)Convert.ToDouble(rangeB[1], CultureInfo.InvariantCulture));

            md.Scale = (float)Convert.ToDouble(entryNode.Attributes["scale"].InnerText, CultureInfo.InvariantCulture);
            md.BallSpeed = new Vector2((float)Convert.ToDouble(ball[0], CultureInfo.InvariantCulture), (float)Convert.ToDouble(ball[1], CultureInfo.InvariantCulture));
        }

        foreach (XmlNode entryNode in challengesNode.ChildNodes)
        {
            string[] idString = entryNode.Attributes["players"].InnerText.Split(',');
            PlayerFromInit pfi = new PlayerFromInit();
            pfi.Name = entryNode.Attributes["name"].InnerText;
            pfi.Prize = Convert.ToInt32(entryNode.Attributes["prize"].InnerText);

            for (int i = 0; i < idString.Length; i++)
            {
                pfi.PlayerArr.Add(Convert.ToInt32(idString[i]));
            }

            pArr.Add(pfi);
        }

        // The multi section is read the same way as the endless one, but its values go to
        // PlayerMulti and T_Multi.
        ballSpd = (float)Convert.ToDouble(multiNode.Attributes["ballspd"].InnerText, CultureInfo.InvariantCulture);
        spdUp = (float)Convert.ToDouble(multiNode.Attributes["spdup"].InnerText, CultureInfo.InvariantCulture);
        spdLimit = (float)Convert.ToDouble(multiNode.Attributes["spdlimit"].InnerText, CultureInfo.InvariantCulture);
        scaleT = (float)Convert.ToDouble(multiNode.Attributes["scale"].InnerText, CultureInfo.InvariantCulture);

        MonoBehaviourSingleton<TournamentLogic>.Instance.PlayerMulti.BallSpeed = new Vector2(ballSpd, ballSpd);
        MonoBehaviourSingleton<TournamentLogic>.Instance.PlayerMulti.RectScale = scaleT;
        T_Multi.SpdUp = spdUp;
        T_Multi.SpdLimit = spdLimit;
    }

    /// <summary>
    /// Returns true for ids 113-117 (the five S2_Sand machine challenges) and for the whole 200-299
    /// range, which covers the weather tournaments 200-211.
    /// </summary>
    public static bool IsSeasonWeather(Tournament tour)
    {
        if (tour.Id == 113 || tour.Id == 114 || tour.Id == 115 || tour.Id == 116 || tour.Id == 117) return true;
        if (tour.Id >= 200 && tour.Id <= 299) return true;
        return false;
    }

    /// <summary>
    /// Returns true for ids 118-122 (the five S3_Platinum machine challenges) and for 300-399,
    /// which covers the USA tournaments. The int overload below repeats the same test and has to
    /// stay in step with this one.
    /// </summary>
    public static bool IsSeasonUSA(Tournament tour)
    {
        if (tour.Id == 118 || tour.Id == 119 || tour.Id == 120 || tour.Id == 121 || tour.Id == 122) return true;
        if (tour.Id >= 300 && tour.Id <= 399) return true;
        return false;
    }

    /// <summary>
    /// Applies the same test to a bare id, for callers that hold no Tournament object.
    /// </summary>
    public static bool IsSeasonUSA(int tourId)
    {
        if (tourId == 118 || tourId == 119 || tourId == 120 || tourId == 121 || tourId == 122) return true;
        if (tourId >= 300 && tourId <= 399) return true;
        return false;
    }

    /// <summary>
    /// Matches only US_Carrier (306), US_ChinaTown (308), US_51 (310) and US_NewYork (311), as
    /// assigned in the constructor.
    /// </summary>
    public static bool IsSeasonWeatherUSA(Tournament tour)
    {
        if (tour.Id == 306 || tour.Id == 308 || tour.Id == 310 || tour.Id == 311) return true;
        return false;
    }

    /// <summary>
    /// The index must be 0-9 or the array access throws an IndexOutOfRangeException. A new object
    /// is placed in the slot and Name, Flag and FaceId are copied into it, so the slot never
    /// references the caller's object. Fake is set to false, and the reset methods set it back to
    /// true.
    /// </summary>
    public void SaveMultiOpponent(ref MultiOpponent opponent, int index)
    {
        MultiOpponents[index] = new MultiOpponent();

        MultiOpponents[index].Name = opponent.Name;
        MultiOpponents[index].Flag = opponent.Flag;
        MultiOpponents[index].FaceId = opponent.FaceId;
        MultiOpponents[index].Fake = false;
    }
    /// <summary>
    /// Flags every filled slot as Fake but keeps its name, flag and face. Empty slots stay null.
    /// </summary>
    public void ResetMultiOpponents()
    {
        for (int i = 0; i < MultiOpponents.Length; i++)
        {
            if (MultiOpponents[i] != null)
            {
                MultiOpponent item = MultiOpponents[i];
                if (item != null)
                {
                    MultiOpponents[i].Fake = true;
                }
            }
        }
    }

    /// <summary>
    /// Keeps slots up to and including T_Multi.SavePlayerNum and flags the later ones as Fake. For
    /// example, SavePlayerNum 3 gives firstIndex 4, so slots 4-9 are flagged. Any negative
    /// SavePlayerNum gives firstIndex 0 and flags every filled slot.
    /// </summary>
    public void ResetByLoseMultiplayer()
    {
        int firstIndex = T_Multi.SavePlayerNum;
        if (firstIndex >= 0)
        {
            firstIndex += 1;
        }

        if (firstIndex < 0)
        {
            firstIndex = 0;
        }

        for (int i = firstIndex; i < MultiOpponents.Length; i++)
        {
            if (MultiOpponents[i] != null)
            {
                MultiOpponent item = MultiOpponents[i];
                if (item != null)
                {
                    MultiOpponents[i].Fake = true;
                }
            }
        }
    }

    /// <summary>
    /// Builds one string with a line per filled slot and logs it in a single call. Null slots are
    /// skipped, so the output does not show slot positions. With no filled slots it logs an empty
    /// string.
    /// </summary>
    public void PrintMultiOpponent()
    {
        string val = string.Empty;

        for (int i = 0; i < MultiOpponents.Length; i++)
        {
            if (MultiOpponents[i] != null)
            {
                val += MultiOpponents[i].ToString() + "\n";
            }
        }

        Debug.Log(val);
    }
}
