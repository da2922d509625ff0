/*
 * Sets up the match scene around the players. Start gathers the scene's Tribune and FlashBeh
 * objects, stops the outermost tribunes from making people, puts the three players to sleep and
 * switches flashes off. Tournaments are handed to the MindBeh singleton. PrepareFieldEviro and
 * PrepareFieldEviroMulti dress the field. For non-USA fields they show the background, a tinted
 * field, banners, tribune art and a capped crowd level; for USA fields they show a full field
 * sprite and hide the banners and tribunes. The tribune helpers pass ResetPeople, Clear and
 * MakeHappy calls on to each tribune.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour
{
    public enum GAME_TYPE { G_PVP, G_ENDLESS, G_MACHINE, G_MULTI };
    [HideInInspector]
    public GAME_TYPE Type;

    public Player PlayerUp;
    public Player PlayerDown;
    public PlayerMachine PlayerMachine;

    Tournament tournament;
    
    #pragma warning disable

    public bool PlaySelf;

    /// <summary>
    /// Filled once in Start by FindObjectsOfType, so it holds only the tribunes active at that
    /// moment. Several loops skip null entries.
    /// </summary>
    Tribune[] tribuneTab;
    /// <summary>
    /// Every FlashBeh found in Start. FlashActive toggles them all.
    /// </summary>
    FlashBeh[] flashTab;
    public SpriteRenderer FieldSpr;
    public SpriteRenderer BannerLeftSpr;
    public SpriteRenderer BannerRightSpr;
    public SpriteRenderer[] BgSpr;
    public SpriteRenderer[] FieldLineSpr;
    void Awake()
    {
        // Lets the screen follow device rotation for this scene.
        Screen.orientation = ScreenOrientation.AutoRotation; 
    }

    void Start()
    {
        tribuneTab = FindObjectsOfType<Tribune>();
        flashTab = FindObjectsOfType<FlashBeh>();

        // Indexing element 0 needs at least one active Tribune in the scene; with none, Start
        // throws.
        Tribune rightmostTribune = tribuneTab[0];
        Tribune leftmostTribune = tribuneTab[0];

        // Keeps the tribunes with the smallest and largest x, and on a tie the earlier entry
        // stays. With only one tribune, both variables refer to the same object.
        for (int i = 0; i < tribuneTab.Length; i++)
        {
            if (rightmostTribune.transform.position.x < tribuneTab[i].transform.position.x)
            {
                rightmostTribune = tribuneTab[i];
            }
            if (leftmostTribune.transform.position.x > tribuneTab[i].transform.position.x)
            {
                leftmostTribune = tribuneTab[i];
            }
        }
        rightmostTribune.CanMakePeople = false;
        leftmostTribune.CanMakePeople = false;
        rightmostTribune.name = "left";
        leftmostTribune.name = "right";


        // The players are put to sleep before any tournament starts.
        PlayerUp.Sleep();
        PlayerDown.Sleep();
        PlayerMachine.Sleep();

        // Turns off every FlashBeh, via the MenuLogic singleton's GameLogic, so no flashes or
        // flash sounds happen until FlashActive(true) is called.
        MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.FlashActive(false);
    }

    public void StartTournamentMulti()
    {
        // Multiplayer uses the T_Multi tournament kept in the saved data.
        MonoBehaviourSingleton<MindBeh>.Instance.StartTournament(this, PersistenceData.Instance.SaveData.TournamentsData.T_Multi);
    }


    public void StartTournament(Tournament t)
    {
        MonoBehaviourSingleton<MindBeh>.Instance.StartTournament(this, t);
    }

    public void ResetPeople()
    {
        for (int i = 0; i < tribuneTab.Length; i++)
        {
            // Null entries are skipped, so destroyed tribunes do not stop the loop.
            if (tribuneTab[i] == null) continue;        
            tribuneTab[i].ResetPeople();
        }
    }
    public void CleanTribune()
    {
        for (int i = 0; i < tribuneTab.Length; i++)
        {
            if (tribuneTab[i] == null) continue;         
            tribuneTab[i].Clear();
        }
    }
    public void HappyPeople()
    {
        for (int i = 0; i < tribuneTab.Length; i++)
        {
            tribuneTab[i].MakeHappy();
        }
    }

    public void PrepareFieldEviro(Tournament tour)
    {
        // Backgrounds are hidden first and shown again only in the season 1 and 2 branch. A season
        // number other than 1, 2 or 3 leaves them hidden and leaves the field as it was.
        for (int i = 0; i < BgSpr.Length; i++)
        {
            BgSpr[i].gameObject.SetActive(false);
        }


        if (WeatherManager.GetSeasonNum(tour.Id) == 1 || WeatherManager.GetSeasonNum(tour.Id) == 2)      // NO NOT USA (USA = 3)
        {
            // IdBg, IdField and IdTribune index the SpriteKeeper arrays, so each must be within
            // its array's bounds.
            Sprite bgSprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprBg[tour.IdBg];

            for (int i = 0; i < BgSpr.Length; i++)
            {
                BgSpr[i].sprite = bgSprite;
                BgSpr[i].gameObject.SetActive(true);
            }

            // A white field sprite is tinted by IdField. For example, 0 gives (108, 191, 24)/255,
            // about (0.42, 0.75, 0.09), and an IdField above 11 keeps plain white.
            FieldSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFieldsWhite;
            Color color = Color.white;
            if (tour.IdField == 0) color = new Color(108f / 255f, 191f / 255f, 24f / 255f);
            else if (tour.IdField == 1) color = new Color(225f / 255f, 137f / 255f, 0f / 255f);
            else if (tour.IdField == 2) color = new Color(157f / 255f, 68f / 255f, 19f / 255f);
            else if (tour.IdField == 3) color = new Color(163f / 255f, 174f / 255f, 5f / 255f);
            else if (tour.IdField == 4) color = new Color(95f / 255f, 122f / 255f, 133f / 255f);
            else if (tour.IdField == 5) color = new Color(67f / 255f, 148f / 255f, 21f / 255f);
            else if (tour.IdField == 6) color = new Color(115f / 255f, 167f / 255f, 186f / 255f);
            else if (tour.IdField == 7) color = new Color(9f / 255f, 175f / 255f, 214f / 255f);
            else if (tour.IdField == 8) color = new Color(191f / 255f, 87f / 255f, 233f / 255f);
            else if (tour.IdField == 9) color = new Color(128f / 255f, 8f / 255f, 210f / 255f);
            else if (tour.IdField == 10) color = new Color(203f / 255f, 114f / 255f, 16f / 255f);
            else if (tour.IdField == 11) color = new Color(23f / 255f, 193f / 255f, 138f / 255f);

            FieldSpr.color = color;

            BannerLeftSpr.gameObject.SetActive(true);
            BannerRightSpr.gameObject.SetActive(true);
            BannerLeftSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprBanners[tour.IdField];
            BannerRightSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprBanners[tour.IdField];

            Sprite tribuneBack = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprTribuneBack[tour.IdTribune];
            Sprite tribuneChair = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprTribuneChair[tour.IdTribune];
            Sprite tribuneFront = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprTribuneFront[tour.IdTribune];

            // This is the crowd level passed to Tribune.Init, and it is capped at 0.5 on every
            // device. A GetValidity of 0.8 becomes 0.5 and 0.3 stays 0.3. An endless tournament
            // always ends at exactly 0.5 because its draw starts at 0.5.
            float validity = tour.GetValidity();

            if (tour.Type == Tournament.T_TYPE.ENDLESS)
            {
                validity = Random.Range(0.5f, 1f);
            }

            if (Helper.IsWeakDevice() && validity > 0.5f)
            {
                validity = 0.5f;
            }

            if (validity > 0.5f)
            {
                validity = 0.5f;
            }

            for (int i = 0; i < tribuneTab.Length; i++)
            {
                if (tribuneTab[i] == null) continue;
                tribuneTab[i].Init(validity);
                // ChangeLook takes the front, chair and back sprites in that order.
                tribuneTab[i].ChangeLook(tribuneFront, tribuneChair, tribuneBack);
            }

            // Shows the field lines that FieldManager.StartMatch hides, in light grey 221/255,
            // about 0.87.
            for (int i = 0; i < FieldLineSpr.Length; i++)
            {
                FieldLineSpr[i].gameObject.SetActive(true);
                FieldLineSpr[i].color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
            }
        }
        else if (WeatherManager.GetSeasonNum(tour.Id) == 3)
        {
            // For the USA season this shows a finished field sprite and resets its colour to white
            // to clear the tint of a previous match.
            FieldSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFields[tour.IdField];
            FieldSpr.color = Color.white;

            BannerLeftSpr.gameObject.SetActive(false);
            BannerRightSpr.gameObject.SetActive(false);

            for (int i = 0; i < tribuneTab.Length; i++)
            {
                if (tribuneTab[i] == null) continue;
                tribuneTab[i].gameObject.SetActive( false);
            }
        }
    }

    /// <summary>
    /// Same setup as PrepareFieldEviro, but the branch is chosen by ServerMultiLogic.IsFieldUSA
    /// instead of the season number. There is no third case that leaves the field unchanged.
    /// </summary>
    public void PrepareFieldEviroMulti(Tournament tour)
    {
        for (int i = 0; i < BgSpr.Length; i++)
        {
            BgSpr[i].gameObject.SetActive(false);
        }

        if (!MonoBehaviourSingleton<ServerMultiLogic>.Instance.IsFieldUSA)
        {
            Sprite bgSprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprBg[tour.IdBg];

            for (int i = 0; i < BgSpr.Length; i++)
            {
                BgSpr[i].sprite = bgSprite;
                BgSpr[i].gameObject.SetActive(true);
            }

            FieldSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFieldsWhite;
            Color color = Color.white;
            if (tour.IdField == 0) color = new Color(108f / 255f, 191f / 255f, 24f / 255f);
            else if (tour.IdField == 1) color = new Color(225f / 255f, 137f / 255f, 0f / 255f);
            else if (tour.IdField == 2) color = new Color(157f / 255f, 68f / 255f, 19f / 255f);
            else if (tour.IdField == 3) color = new Color(163f / 255f, 174f / 255f, 5f / 255f);
            else if (tour.IdField == 4) color = new Color(95f / 255f, 122f / 255f, 133f / 255f);
            else if (tour.IdField == 5) color = new Color(67f / 255f, 148f / 255f, 21f / 255f);
            else if (tour.IdField == 6) color = new Color(115f / 255f, 167f / 255f, 186f / 255f);
            else if (tour.IdField == 7) color = new Color(9f / 255f, 175f / 255f, 214f / 255f);
            else if (tour.IdField == 8) color = new Color(191f / 255f, 87f / 255f, 233f / 255f);
            else if (tour.IdField == 9) color = new Color(128f / 255f, 8f / 255f, 210f / 255f);
            else if (tour.IdField == 10) color = new Color(203f / 255f, 114f / 255f, 16f / 255f);
            else if (tour.IdField == 11) color = new Color(23f / 255f, 193f / 255f, 138f / 255f);

            FieldSpr.color = color;

            BannerLeftSpr.gameObject.SetActive(true);
            BannerRightSpr.gameObject.SetActive(true);
            BannerLeftSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprBanners[tour.IdField];
            BannerRightSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprBanners[tour.IdField];

            Sprite tribuneBack = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprTribuneBack[tour.IdTribune];
            Sprite tribuneChair = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprTribuneChair[tour.IdTribune];
            Sprite tribuneFront = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprTribuneFront[tour.IdTribune];

            float validity = tour.GetValidity();

            if (tour.Type == Tournament.T_TYPE.ENDLESS)
            {
                validity = Random.Range(0.5f, 1f);
            }

            if (Helper.IsWeakDevice() && validity > 0.5f)
            {
                validity = 0.5f;
            }

            if (validity > 0.5f)
            {
                validity = 0.5f;
            }

            for (int i = 0; i < tribuneTab.Length; i++)
            {
                if (tribuneTab[i] == null) continue;
                tribuneTab[i].Init(validity);
                tribuneTab[i].ChangeLook(tribuneFront, tribuneChair, tribuneBack);
            }

            for (int i = 0; i < FieldLineSpr.Length; i++)
            {
                FieldLineSpr[i].gameObject.SetActive(true);
                FieldLineSpr[i].color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
            }
        }
        else
        {
            // The USA field index comes from ServerMultiLogic, not from tour.IdField.
            int idField = MonoBehaviourSingleton<ServerMultiLogic>.Instance.GetFieldId();

            FieldSpr.sprite = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFields[ idField ];
            FieldSpr.color = Color.white;

            BannerLeftSpr.gameObject.SetActive(false);
            BannerRightSpr.gameObject.SetActive(false);

            for (int i = 0; i < tribuneTab.Length; i++)
            {
                if (tribuneTab[i] == null) continue;
                tribuneTab[i].gameObject.SetActive(false);
            }
        }
    }

    public void FlashActive(bool active)
    {
        for (int i = 0; i < flashTab.Length; i++)
        {
            // A disabled FlashBeh stops its Update, so its countdown freezes. A sprite caught
            // mid-flash stays visible until the component is enabled again.
            flashTab[i].enabled = active;
        }
    }

}
