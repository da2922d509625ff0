/*
 * Sets up one tournament button in a list. Init picks the lock, cup or cup-shadow icon from the
 * tournament status, shows a weather or USA-town icon for those seasons and narrows the name label
 * to make room, then parents and stacks the button. Click plays a tap and hands the stored
 * tournament to the tournament menu. padBtn is fetched in Awake, so Init relies on Awake having
 * run first.
 */
using UnityEngine;

public class BtnTournament : MonoBehaviour
{
    public UI2DSprite SprLock;
    public UI2DSprite SprCup;
    public UI2DSprite SprCupShadow;
    public UI2DSprite SprGift;
    public UILabel TxtName;
    public UILabel TxtStatus;
    private Tournament Tournament;
    private PadButton padBtn;

    void Awake()
    {
        padBtn = GetComponent<PadButton>();
    }

    public void Init(Tournament t, Transform parent, Vector3 basePos, int idPos)
    {
        this.Tournament = t;
        SprLock.gameObject.SetActive(false);
        SprCup.gameObject.SetActive(false);
        SprCupShadow.gameObject.SetActive(false);
        // Only the not-available status disables the button; every other status value leaves it
        // clickable.
        bool isActive = true;
        if (t.Status == (int)ETournStatus.NoAvailable)
        {
            isActive = false;
            SprLock.gameObject.SetActive(true);
        }
        else if (t.Status == (int)ETournStatus.Started)
        {
            SprCupShadow.gameObject.SetActive(true);
        }
        else if (t.Status == (int)ETournStatus.Won)
        {
            SprCup.gameObject.SetActive(true); 
        }

        padBtn.isEnabled = isActive;
        // Default label width and offset, replaced below when a season icon takes space beside the
        // name.
        TxtName.width = 69;
        TxtName.transform.localPosition = new Vector3(7.53f, 0.22f, 0f);
        SprGift.enabled = false;
        if (TournamentsData.IsSeasonWeather(this.Tournament))
        {
            SprGift.enabled = true;
            if (WeatherManager.IsFog(t.Id))
            {
                SprGift.sprite2D = MonoBehaviourSingleton<WeatherManager>.Instance.W_Fog;
            }
            else if (WeatherManager.IsStorm(t.Id))
            {
                SprGift.sprite2D = MonoBehaviourSingleton<WeatherManager>.Instance.W_Storm;
            }
            else if (WeatherManager.IsRain(t.Id))
            {
                SprGift.sprite2D = MonoBehaviourSingleton<WeatherManager>.Instance.W_Rain;
            }
            TxtName.width = 52;
            TxtName.transform.localPosition = new Vector3(2.86f, 0.22f, 0f);
        }
        else if (TournamentsData.IsSeasonUSA(this.Tournament))
        {
            SprGift.enabled = true;
            // USA-town icons are indexed by tournament Id minus 300, so Id 305 uses entry 5.
            SprGift.sprite2D = MonoBehaviourSingleton<MindBeh>.Instance.FieldMan.USATownIcon[this.Tournament.Id - 300];
            TxtName.width = 56;
            TxtName.transform.localPosition = new Vector3(2.86f, 0.22f, 0f);
        }

        if (TournamentsData.IsSeasonUSA (t)) {
            TxtName.fontSize = 7;
        } else {
            TxtName.fontSize = 8;
        }
        TxtName.text = Localization.Get (this.Tournament.NameID);
        name = "T_" + this.Tournament.Name;
        transform.parent = parent;
        // Rows stack downward 28 units apart: idPos 2 places the button 56 units below basePos.
        transform.localPosition = basePos + new Vector3(0f, -idPos * 28, 0f);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void Click()
    {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        MonoBehaviourSingleton<MenuLogic>.Instance.MenuTournament.GoToTournament(this.Tournament);
    }

    public void SetActive(bool active){
        padBtn.SetActive(active);
    }

    public void RemoveOnClick(){
        padBtn.onClick = null;
    }
}
