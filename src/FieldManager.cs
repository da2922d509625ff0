/*
 * Applies the themed look of a USA-season match. StartMatch first asks TournamentsData whether the
 * tour id belongs to that season; if not, it sets Type to F_INVALID and changes nothing else.
 * Otherwise it hides the normal sky and every field line of the GameLogic fetched in Awake, and
 * maps ids 300 to 311 to a FIELD_TYPE. It then puts that theme's left and right referee sprites on
 * the two referee renderers and activates the theme's sky object. The Los Angeles and Yellowstone
 * themes also restart their animator arrays at random points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class FieldManager : MonoBehaviour
{
    public Sprite[] USATownIcon;
    /// <summary>
    /// Taken from the MenuLogic singleton in Awake, so StartMatch must not run before Awake. Only
    /// its FieldLineSpr array is used here.
    /// </summary>
    GameLogic gameLogic;
    /// <summary>
    /// F_INVALID marks a match outside the USA season. The tour id order differs from the enum
    /// order: 308 is F_CHINATOWN, 309 is F_YELLOWSTONE and 310 is F_51.
    /// </summary>
    public enum  FIELD_TYPE { F_INVALID, F_LOSANGELES, F_ALASKA, F_CANYON, F_SANFRANCISCO, F_FARM, F_TEXAS, F_CARRIER, F_BBQ, F_CHINATOWN, F_YELLOWSTONE, F_51, F_NEWYORK };

    /// <summary>
    /// Runtime state that only StartMatch writes, so it is hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public FIELD_TYPE Type;
    /// <summary>
    /// One left/right referee sprite pair per theme. StartMatch copies the chosen pair onto
    /// SprRefereeLeft and SprRefereeRight.
    /// </summary>
    public Sprite RefLeftBeach;
    public Sprite RefRightBeach;
    public Sprite RefLeftAlaska;
    public Sprite RefRightAlaska;
    public Sprite RefLeftCanyon;
    public Sprite RefRightCanyon;
    public Sprite RefLeftSF;
    public Sprite RefRightSF;
    public Sprite RefLeftFarm;
    public Sprite RefRightFarm;
    public Sprite RefLeftTexas;
    public Sprite RefRightTexas;
    public Sprite RefLeftCarrier;
    public Sprite RefRightCarrier;
    public Sprite RefLeftBBQ;
    public Sprite RefRightBBQ;
    public Sprite RefLeft51;
    public Sprite RefRight51;
    public Sprite RefLeftYellow;
    public Sprite RefRightYellow;
    public Sprite RefLeftChinaTown;
    public Sprite RefRightChinaTown;
    public Sprite RefLeftNewYork;
    public Sprite RefRightNewYork;
    public SpriteRenderer SprRefereeLeft;
    public SpriteRenderer SprRefereeRight;
    /// <summary>
    /// For USA matches StartMatch turns SkyNormal off and one themed sky on. Nothing in this class
    /// turns a themed sky back off or SkyNormal back on.
    /// </summary>
    public GameObject SkyNormal;
    public GameObject SkyLosAngeles;
    public GameObject SkyAlaska;
    public GameObject SkyCanyon;
    public GameObject SkySanFrancisco;
    public GameObject SkyFarm;
    public GameObject SkyTexas;
    public GameObject SkyCarrier;
    public GameObject SkyBBQ;
    public GameObject Sky51;
    public GameObject SkyYellowStone;
    public GameObject SkyChinaTown;
    public GameObject SkyNewYork;
    /// <summary>
    /// These animators are started at random normalized times so they do not all play in step.
    /// </summary>
    public Animator[] TabLosAngelesAnim;
    public Animator[] TabYellowAnim;
    void Awake()
    {
        gameLogic = MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic;
    }

    public void StartMatch(int tourId)
    {
        if(!TournamentsData.IsSeasonUSA(tourId))
        {
            Type = FIELD_TYPE.F_INVALID;
            return;
        }

        SkyNormal.SetActive(false);


        // The field lines belong to GameLogic. Its field-preparing methods turn them back on and
        // recolour them only for non-USA fields.
        for (int i = 0; i < gameLogic.FieldLineSpr.Length; i++)
        {
            gameLogic.FieldLineSpr[i].gameObject.SetActive(false);
        }

       
        // A USA tour id outside 300 to 311 matches no branch. In that case Type keeps its value
        // from the previous call, and no referee sprite or sky is set.
        if (tourId == 300)
        {
            Type = FIELD_TYPE.F_LOSANGELES;
        }
        else if (tourId == 301)
        {
            Type = FIELD_TYPE.F_ALASKA;
        }
        else if (tourId == 302)
        {
            Type = FIELD_TYPE.F_CANYON;
        }
        else if (tourId == 303)
        {
            Type = FIELD_TYPE.F_SANFRANCISCO;
        }
        else if (tourId == 304)
        {
            Type = FIELD_TYPE.F_FARM;
        }
        else if (tourId == 305)
        {
            Type = FIELD_TYPE.F_TEXAS;
        }
        else if (tourId == 306)
        {
            Type = FIELD_TYPE.F_CARRIER;
        }
        else if (tourId == 307)
        {
            Type = FIELD_TYPE.F_BBQ;
        }
        else if (tourId == 308)
        {
            Type = FIELD_TYPE.F_CHINATOWN;
        }
        else if (tourId == 309)
        {
            Type = FIELD_TYPE.F_YELLOWSTONE;
        }
        else if (tourId == 310)
        {
            Type = FIELD_TYPE.F_51;
        }
        else if (tourId == 311)
        {
            Type = FIELD_TYPE.F_NEWYORK;
        }

        if (Type == FIELD_TYPE.F_LOSANGELES)
        {
            SprRefereeLeft.sprite = RefLeftBeach;
            SprRefereeRight.sprite = RefRightBeach;
            SkyLosAngeles.SetActive(true);
            for (int i = 0; i < TabLosAngelesAnim.Length; i++)
            {
                // Calls Play with state hash 0 on layer 0 and Random.value, a normalized time in 0
                // to 1. For example, 0.5 starts the clip halfway through.
                TabLosAngelesAnim[i].Play(0, 0, Random.value);
            }
        }
        else if (Type == FIELD_TYPE.F_ALASKA)
        {
            SprRefereeLeft.sprite = RefLeftAlaska;
            SprRefereeRight.sprite = RefRightAlaska;
            SkyAlaska.SetActive(true);
        }

        else if (Type == FIELD_TYPE.F_CANYON)
        {
            SprRefereeLeft.sprite = RefLeftCanyon;
            SprRefereeRight.sprite = RefRightCanyon;
            SkyCanyon.SetActive(true);
        }

        else if (Type == FIELD_TYPE.F_SANFRANCISCO)
        {
            SprRefereeLeft.sprite = RefLeftSF;
            SprRefereeRight.sprite = RefRightSF;
            SkySanFrancisco.SetActive(true);


        }

        else if (Type == FIELD_TYPE.F_FARM)
        {
            SprRefereeLeft.sprite = RefLeftFarm;
            SprRefereeRight.sprite = RefRightFarm;
            SkyFarm.SetActive(true);
        }

        else if (Type == FIELD_TYPE.F_TEXAS)
        {
            SprRefereeLeft.sprite = RefLeftTexas;
            SprRefereeRight.sprite = RefRightTexas;
            SkyTexas.SetActive(true);
        }

        else if (Type == FIELD_TYPE.F_CARRIER)
        {
            SprRefereeLeft.sprite = RefLeftCarrier;
            SprRefereeRight.sprite = RefRightCarrier;

            SkyCarrier.SetActive(true);
        }

        else if (Type == FIELD_TYPE.F_BBQ)
        {


            SprRefereeLeft.sprite = RefLeftBBQ;
            SprRefereeRight.sprite = RefRightBBQ;
            SkyBBQ.SetActive(true);
        }

        else if (Type == FIELD_TYPE.F_51)
        {


            SprRefereeLeft.sprite = RefLeft51;
            SprRefereeRight.sprite = RefRight51;
            Sky51.SetActive(true); 
        }

        else if (Type == FIELD_TYPE.F_YELLOWSTONE)
        {

            SprRefereeLeft.sprite = RefLeftYellow;
            SprRefereeRight.sprite = RefRightYellow;
            SkyYellowStone.SetActive(true);

            // Uses the same random-offset restart as the Los Angeles branch.
            for (int i = 0; i < TabYellowAnim.Length; i++)
            {
                TabYellowAnim[i].Play(0, 0, Random.value);
            }
        }

        else if (Type == FIELD_TYPE.F_CHINATOWN)
        {

            SprRefereeLeft.sprite = RefLeftChinaTown;
            SprRefereeRight.sprite = RefRightChinaTown;
            SkyChinaTown.SetActive(true);

        }

        else if (Type == FIELD_TYPE.F_NEWYORK)
        {

            SprRefereeLeft.sprite = RefLeftNewYork;
            SprRefereeRight.sprite = RefRightNewYork;
            SkyNewYork.SetActive(true);

        }

  
    }
    public void Clean()
    {
    }



}
