/*
 * Drives the tournament selection menu across three seasons. Start builds one row button per
 * first-season tournament, and each Open runs refreshAll. refreshAll picks the season from the
 * saved LastMenuTour value, sets the title, shows one-time tips and calls refreshTournaments,
 * which re-inits those same rows from the chosen season's list. ClickLeft and ClickRight cycle
 * LastMenuTour and refresh again. On the 3D TV view, mouse and touch are off while the menu is
 * open, and swipes and Click move one highlighted row through activeIndex, where -1 means the exit
 * or endless button holds focus. GoToTournament may stop at a season question popup; otherwise it
 * sets toGoTour, which blocks navigation until the fade-out callback starts gameplay.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuTournament : MenuBase
{
    /// <summary>
    /// Season shown by the menu; refreshAll maps saved LastMenuTour 0, 1 and 2 to the three
    /// seasons, and T_INVALID is the field's default until refreshAll first runs.
    /// </summary>
    public enum TOUR_TYPE
    {
        T_INVALID,

        T_SEASON_1,
        T_SEASON_2,
        T_SEASON_3,
    }

    public UIScrollView ScrollView;
    public UICenterOnChild CenterOnChild;

	public UISlider TourSlider;
    public GameObject PrefabRow;
    public Transform TourAnchor;
    /// <summary>
    /// Tournament being launched: set in GoToTournament and cleared in afterGoToTournament; while
    /// it is set, ClickLeft, ClickRight, ClickBack and GoToTournament return at once.
    /// </summary>
    private Tournament toGoTour;
    /// <summary>
    /// Tournament held while the season question popup is up, so BringItOnTour can retry the launch
    /// afterwards.
    /// </summary>
    private Tournament toGoTourBringItOn;
    private TOUR_TYPE TourType;
	/// <summary>
	/// Set by refreshTournaments and cleared again on the next Update.
	/// </summary>
	private bool afterRefresh = false;
    /// <summary>
    /// Row buttons created once in Start, one per first-season tournament; refreshTournaments
    /// reuses them by position for the other seasons.
    /// </summary>
    private List<BtnTournament> btnsTourArr = new List<BtnTournament>();
    /// <summary>
    /// Highlighted row for pad input; -1 while BtnExit or BtnEndless holds the highlight instead.
    /// </summary>
    private int activeIndex = 0;

    [SerializeField]
    public PadButton BtnExit;
    [SerializeField]
    public GameObject BtnLeft;
    [SerializeField]
    public GameObject BtnRight;
    [SerializeField]
    public PadButton BtnEndless;
    [SerializeField]
    public GameObject BtnEndlessFake;
    
    [SerializeField]
	public UILabel TxtTitle;
    [SerializeField]
    public UIWidget WTitleBg;
    [SerializeField]
    public UIWidget WTitleTxt;
    [SerializeField]
    public GameObject ObjNotifyS2;

    [SerializeField] public UICamera NGUICamera;

    public override void Awake()
    {
        base.Awake();
        this.transform.localPosition = new Vector3(0, 0, 0);

        // On the 3D TV view the centering component is destroyed and nulled, which makes
        // refreshScroll return early.
        if(View.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV)
        {
            Object.Destroy(CenterOnChild);
            CenterOnChild = null;
        }
    }
    
    private void Start()
    {
        // Rows are built from TourArr here, so the row count always equals the first-season count,
        // whatever season is later shown.
        btnsTourArr.Clear();

        List<Tournament> toursArr = TournamentLogic.Instance.Data.TourArr;

        for (int i = 0; i < toursArr.Count; ++i)
        {
            GameObject container = Instantiate(this.PrefabRow);
            BtnTournament btn = container.GetComponent<BtnTournament>();
            // Passes the anchor, a 64-unit offset and the tournament's own Id; how the row places
            // itself is up to BtnTournament.
            btn.Init(toursArr[i], TourAnchor, new Vector3(0, 64, 0), toursArr[i].Id);
            btnsTourArr.Add(btn);

            if (View.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV)
            {
                // On the 3D TV view rows lose their click handler; selection goes through Click
                // instead, which calls the highlighted row's Click.
                btn.RemoveOnClick();
            }
        }
    }

    public override void Open()
    {
        base.Open();
        refreshAll();
    }

    private void refreshAll()
    {
        // LastMenuTour 0, 1 and 2 select seasons 1, 2 and 3; any other saved value falls back to
        // season 1.
        if (PersistenceData.Instance.SaveData.LastMenuTour == 0)
        {
            this.TourType = TOUR_TYPE.T_SEASON_1;
        }
        else if (PersistenceData.Instance.SaveData.LastMenuTour == 1)
        {
            this.TourType = TOUR_TYPE.T_SEASON_2;
        }
        else if (PersistenceData.Instance.SaveData.LastMenuTour == 2)
        {
            this.TourType = TOUR_TYPE.T_SEASON_3;
        }
        else
        {
            this.TourType = TOUR_TYPE.T_SEASON_1;
        }
        

        // First_S3 is a one-shot flag: when GetUnlockTournamets(1) returns exactly 1, it is set
        // and saved with no season switch, so the jump below is skipped for that save from then
        // on.
        if (PersistenceData.Instance.SaveData.First_S3 == false)
        {
            if (TournamentLogic.Instance.GetUnlockTournamets(1) == 1)
            {
                PersistenceData.Instance.SaveData.First_S3 = true;
                PersistenceData.Instance.Save();
            }
        }

        // Otherwise, the first time GetUnlockTournamets(1) returns 2 or more, the menu jumps to
        // season 3 and stores LastMenuTour 2 so later opens stay there. Example: flag false and a
        // result of 3 opens on the season-3 title.
        if (PersistenceData.Instance.SaveData.First_S3 == false)
        {
            if (TournamentLogic.Instance.GetUnlockTournamets(1) >= 2)
            {
                this.TourType = TOUR_TYPE.T_SEASON_3;
                PersistenceData.Instance.SaveData.First_S3 = true;
                PersistenceData.Instance.SaveData.LastMenuTour = 2;
                PersistenceData.Instance.Save();
            }
        }   

        if (this.TourType == TOUR_TYPE.T_SEASON_1)
        {
            TxtTitle.text = Localization.Get("MENU_TOURNAMENTS_TITLE");
        }
        else if (this.TourType == TOUR_TYPE.T_SEASON_2)
        {
            TxtTitle.text = Localization.Get("MENU_WEATHER_TITLE");
        }
        else if (this.TourType == TOUR_TYPE.T_SEASON_3)
        {
            TxtTitle.text = Localization.Get("MENU_USA_TITLE");
        }
        else
        {
            TxtTitle.text = Localization.Get("MENU_TOURNAMENTS_TITLE");
        }

        // Touch and mouse stay off while this menu is open on the 3D TV view; Close turns them
        // back on.
        if(View.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV)
        {
            this.NGUICamera.useTouch = false;
            this.NGUICamera.useMouse = false;
        }

        // The tournament voice line plays on about half of the refreshes.
        if (UnityEngine.Random.value < 0.5f)
        {
            SndManager.Instance.PlayVoiceTournament();
        }

        refreshTournaments();
        // Hooks the hardware back button; every path that leaves the menu or switches season
        // removes it before this runs again.
        HardwareButtonService.AddListener(ClickBack);

        // At most one tip per refresh. The ranking tip takes priority once the ranking count
        // reaches RANKING_TOUR_LIMIT; otherwise the new-season tip shows once any ranking
        // tournament is unlocked. Each tip sets its flag and saves, so it appears only once.
        if (TournamentLogic.Instance.GetUnlockTournametsRanking() >= Declaration.RANKING_TOUR_LIMIT && PersistenceData.Instance.SaveData.TipRanking == false)
        {
            TipRanking.Instance.Show();
            PersistenceData.Instance.SaveData.TipRanking = true;
            PersistenceData.Instance.Save();
        }
        else if (PersistenceData.Instance.SaveData.TipNewSeason == false && TournamentLogic.Instance.GetUnlockTournametsRanking() >= 1)
        {
            TipNewSeason.Instance.Show(this.TourType);
            PersistenceData.Instance.SaveData.TipNewSeason = true;
            PersistenceData.Instance.Save();
        }
        
                this.ScrollView.ResetPosition();

                // Invoke with zero delay runs updateSlider later instead of calling it directly
                // here.
                this.Invoke("updateSlider", 0f);
    }

    public override void Close()
    {
        base.Close();

        // Undoes the input lock set by refreshAll on the 3D TV view.
        if(View.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV)
        {
            this.NGUICamera.useTouch = true;
            this.NGUICamera.useMouse = true;
        }
    }
    
    /// <summary>
    /// Re-inits every existing row by index from the current season's list, so TourWeatherArr and
    /// TourUSAArr need at least as many entries as TourArr.
    /// </summary>
    private void refreshTournaments()
    {
        // PrefabRow is switched on around the Init calls and switched off again afterwards.
        this.PrefabRow.SetActive(true);

        activeIndex = 0;
        afterRefresh = true;

        for (int i = 0; i < btnsTourArr.Count; ++i)
        {
            BtnTournament btn = btnsTourArr[i];

            if (this.TourType == TOUR_TYPE.T_SEASON_1)
            {
                btn.Init(TournamentLogic.Instance.Data.TourArr[i], this.TourAnchor, new Vector3(0, 64, 0), TournamentLogic.Instance.Data.TourArr[i].Id);
            }
            else if (this.TourType == TOUR_TYPE.T_SEASON_2)
            {
                // Seasons 2 and 3 pass the position i as the id, while season 1 passes each
                // tournament's own Id.
                btn.Init(TournamentLogic.Instance.Data.TourWeatherArr[i], this.TourAnchor, new Vector3(0, 64, 0), i);
            }
            else if (this.TourType == TOUR_TYPE.T_SEASON_3)
            {
                btn.Init(TournamentLogic.Instance.Data.TourUSAArr[i], this.TourAnchor, new Vector3(0, 64, 0), i);
            }
        }

        
        this.PrefabRow.SetActive(false);
        // The real endless button appears only once the ranking count reaches RANKING_TOUR_LIMIT;
        // below that the fake placeholder is shown instead.
        bool endlessMode = TournamentLogic.Instance.GetUnlockTournametsRanking() >= Declaration.RANKING_TOUR_LIMIT;
        this.BtnEndless.gameObject.SetActive(endlessMode);
        this.BtnEndlessFake.SetActive(!endlessMode);

        // Clears every row's highlight and then highlights row 0 with both side buttons off,
        // matching activeIndex 0.
        for(int i=0; i<btnsTourArr.Count; ++i)
        {
            btnsTourArr[i].SetActive(false);
        }

        btnsTourArr[activeIndex].SetActive(true);
        BtnEndless.SetActive(false);
        BtnExit.SetActive(false);
    }

    /// <summary>
    /// Uses the first tournament with Started status in the current list, or index 0 when none has
    /// started, and sets the slider to 0.1255 per step below that index. Example: index 3 gives
    /// 0.1255 * 2 = 0.251, while index 0 gives -0.1255.
    /// </summary>
    private void updateSlider()
    {
        int activeTour = 0;
    	System.Collections.Generic.List<Tournament> toursArr = null;

    	if (this.TourType == TOUR_TYPE.T_SEASON_1)
        {
    		toursArr = TournamentLogic.Instance.Data.TourArr;
        }
        else if (this.TourType == TOUR_TYPE.T_SEASON_2)
        {
    		toursArr = TournamentLogic.Instance.Data.TourWeatherArr;
        }
        else if (this.TourType == TOUR_TYPE.T_SEASON_3)
        {
    		toursArr = TournamentLogic.Instance.Data.TourUSAArr;
        }

        for(int i = 0; i < toursArr.Count; ++i)
    	{
    		if(toursArr[i].Status == (int)ETournStatus.Started)
    		{
    			activeTour = i;
    			break;
    		}
    	}

    	// When the last tournament of the season is Won, the slider keeps its previous value.
    	if(toursArr[toursArr.Count - 1].Status != (int)ETournStatus.Won)
    	{
    		this.TourSlider.value = 0.1255f * (activeTour - 1f);
    	}
    }

    /// <summary>
    /// Cycles LastMenuTour backward, 0 to 2 to 1 to 0; a value outside 0..2 is left as is, and
    /// refreshAll then shows season 1.
    /// </summary>
    public void ClickLeft()
    {
        if(toGoTour != null)
        {
            return;
        }

        HardwareButtonService.RemoveListener(ClickBack);
        SndManager.Instance.PlayTap();

        if (PersistenceData.Instance.SaveData.LastMenuTour == 0)
        {
            PersistenceData.Instance.SaveData.LastMenuTour = 2;
        }
        else if (PersistenceData.Instance.SaveData.LastMenuTour == 1)
        {
            PersistenceData.Instance.SaveData.LastMenuTour = 0;
        }
        else if (PersistenceData.Instance.SaveData.LastMenuTour == 2)
        {
            PersistenceData.Instance.SaveData.LastMenuTour = 1;
        }
        // NotifyS2 is set on every season switch, in either direction.
        PersistenceData.Instance.SaveData.NotifyS2 = true;
    	refreshAll();
    }

    /// <summary>
    /// Cycles LastMenuTour forward, 0 to 1 to 2 to 0, with the same handling as ClickLeft.
    /// </summary>
    public void ClickRight()
    {
        if (toGoTour != null)
        {
            return;
        }

        HardwareButtonService.RemoveListener(ClickBack);
        SndManager.Instance.PlayTap();

        if (PersistenceData.Instance.SaveData.LastMenuTour == 0)
        {
            PersistenceData.Instance.SaveData.LastMenuTour = 1;
        }
        else if (PersistenceData.Instance.SaveData.LastMenuTour == 1)
        {
            PersistenceData.Instance.SaveData.LastMenuTour = 2;
        }
        else if (PersistenceData.Instance.SaveData.LastMenuTour == 2)
        {
            PersistenceData.Instance.SaveData.LastMenuTour = 0;
        }
        PersistenceData.Instance.SaveData.NotifyS2 = true;
        refreshAll();
    }

    /// <summary>
    /// Goes to the endless menu after unhooking the back button.
    /// </summary>
    public void ClickEndless()
    {
        HardwareButtonService.RemoveListener(ClickBack);
        SndManager.Instance.PlayTap();
        this.MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_ENDLESS);
    }

    /// <summary>
    /// Back leads to the main menu, ignored while a tournament launch is in progress.
    /// </summary>
    public void ClickBack()
    {
        if(toGoTour != null)
        {
            return;
        }
        HardwareButtonService.RemoveListener(ClickBack);
        SndManager.Instance.PlayTap();
        this.MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_MAIN);
    }

    /// <summary>
    /// Retries the tournament kept when the question popup stopped a launch; it passes through the
    /// same checks in GoToTournament again.
    /// </summary>
    public void BringItOnTour()
    {
        GoToTournament(toGoTourBringItOn);
    }

    public void GoToTournament(Tournament tournament)
    {
        if (toGoTour != null)
        {
            return;
        }

        // Season 2 asks once through the question popup while QuestionS2 is false and
        // GetUnlockTournamets(1) is 9 or less. The back listener is removed and the tournament
        // kept for BringItOnTour.
        if (this.TourType == TOUR_TYPE.T_SEASON_2 && PersistenceData.Instance.SaveData.QuestionS2 == false)
        {
            if (TournamentLogic.Instance.GetUnlockTournamets(1) <= 9)
            {
                toGoTourBringItOn = tournament;
                HardwareButtonService.RemoveListener(ClickBack);
                MenuLogic.Instance.PopupQuestion2Season.Show(2);
                return;
            }
        }

        if (this.TourType == TOUR_TYPE.T_SEASON_3 && PersistenceData.Instance.SaveData.QuestionS3 == false)
        {
            // Season 3 asks while QuestionS3 is false and either count is low: 9 or less from
            // GetUnlockTournamets(1), or 5 or less from GetUnlockTournamets(2). Example: counts of
            // 12 and 4 still show the popup with argument 3.
            if (TournamentLogic.Instance.GetUnlockTournamets(1) <= 9 || TournamentLogic.Instance.GetUnlockTournamets(2) <= 5)
            {
                toGoTourBringItOn = tournament;
                HardwareButtonService.RemoveListener(ClickBack);
                MenuLogic.Instance.PopupQuestion2Season.Show(3);
                return;
            }
        }

        HardwareButtonService.RemoveListener(ClickBack);
        // Setting toGoTour here locks out further clicks until afterGoToTournament clears it;
        // LastTournament is stored before the save.
        toGoTour = tournament;
        TournamentLogic.Instance.Data.LastTournament = tournament;
        PersistenceData.Instance.Save();
        // Fades out to black at speed 10 and runs afterGoToTournament as the callback.
        this.MenuLogic.Fade.FadeOut(afterGoToTournament, Color.black, 10f);
    }

    /// <summary>
    /// Fade-out callback: switches to gameplay, fades back in, starts the stored tournament, then
    /// clears toGoTour before closing the menu.
    /// </summary>
    private void afterGoToTournament()
    {
        this.MenuLogic.GoToGamePlay();
        this.MenuLogic.Fade.FadeIn(null, Color.black, 10f);
        this.MenuLogic.GameLogic.StartTournament(toGoTour);
        toGoTour = null;
        this.MenuLogic.CloseMenu();
    }

    public override void Update()
    {
        base.Update();
        
        if(afterRefresh)
        {
            afterRefresh = false;
        }
    }

    /// <summary>
    /// Up (arrow key or swipe) moves the highlight toward row 0 and then onto BtnExit. Down moves
    /// it toward the last row and then onto BtnEndless, but only while the real endless button is
    /// shown. Example with 5 rows: up at row 0 sets activeIndex to -1 and highlights BtnExit; down
    /// from there returns to row 0.
    /// </summary>
    private void mySwipeInput(InputController.SWIPE_DIR dir)
    {
        if (Input.GetKeyUp(KeyCode.UpArrow) || dir == InputController.SWIPE_DIR.SWIPE_UP)
        {
            int firstActive = activeIndex;
            changeIndex(false);

            // Leaving the endless button lands on the last row.
            if(BtnEndless.IsActive)
            {
                BtnEndless.SetActive(false);
                activeIndex = btnsTourArr.Count - 1;
                btnsTourArr[activeIndex].SetActive(true);
            }
            else if(firstActive != activeIndex)
            {
                // firstActive is -1 when a side button held the highlight, so it is clamped to 0
                // before indexing.
                if(firstActive < 0)
                {
                    firstActive = 0;
                }

                btnsTourArr[firstActive].SetActive(false);

                btnsTourArr[activeIndex].SetActive(true);
            }

            // Up while on row 0 (changeIndex clamps it there) hands the highlight to BtnExit. This
            // also happens when BtnExit is already highlighted, because the clamped -1 counts as
            // row 0, so the highlight stays on exit.
            if(firstActive == 0 && activeIndex == 0)
            {
                activeIndex = -1;
                btnsTourArr[firstActive].SetActive(false);
                BtnExit.SetActive(true);
            }
            SndManager.Instance.PlayTap();
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow) || dir == InputController.SWIPE_DIR.SWIPE_DOWN)
        {
            int firstActive = activeIndex;
            changeIndex(true);

            // Leaving BtnExit lands on row 0.
            if(BtnExit.IsActive)
            {
                BtnExit.SetActive(false);
                activeIndex = 0;
                btnsTourArr[activeIndex].SetActive(true);
            }

            if(!BtnEndless.IsActive && firstActive != activeIndex)
            {
                if(firstActive < 0)
                {
                    firstActive = 0;
                }

                btnsTourArr[firstActive].SetActive(false);
                btnsTourArr[activeIndex].SetActive(true);
            }

            // Down on the last row moves to BtnEndless unless the fake placeholder is showing.
            if(firstActive == btnsTourArr.Count - 1 && activeIndex == btnsTourArr.Count -1 && !BtnEndlessFake.activeSelf)
            {
                activeIndex = -1;
                btnsTourArr[firstActive].SetActive(false);
                BtnEndless.SetActive(true);
            }
            SndManager.Instance.PlayTap();
        }
    }

    public override void InputSwipe(InputController.SWIPE_DIR dir)
    {
        base.InputSwipe(dir);
        mySwipeInput(dir);
    }

    /// <summary>
    /// Activates whichever element holds the highlight: exit first, then endless, otherwise the row
    /// at activeIndex.
    /// </summary>
    public override void Click()
    {
        base.Click();

        if (BtnExit.IsActive)
        {
            EventDelegate.Execute(BtnExit.onClick);
        }
        else if (BtnEndless.IsActive)
        {
            EventDelegate.Execute(BtnEndless.onClick);
        }
        else
        {
            btnsTourArr[activeIndex].Click();
        }
        SndManager.Instance.PlayTap();
    }

    /// <summary>
    /// Clamps to the row range; down == true moves down the list, toward higher indices.
    /// </summary>
    private void changeIndex(bool down)
    {
        if (down == false)
        {
            activeIndex = Mathf.Max(0, this.activeIndex - 1);
        }
        else
        {
            activeIndex = Mathf.Min(btnsTourArr.Count - 1, this.activeIndex + 1);
        }
    }

    /// <summary>
    /// When the item is above the panel's top-right corner or below its bottom-left corner,
    /// recenters the highlighted row 0.6 RECORD_H inside that edge. Corners 0 and 2 are averaged to
    /// get the panel center.
    /// </summary>
    private void refreshScroll(Vector3 itemPos)
    {
        if(this.CenterOnChild == null)
        {
            return;
        }

        Vector3[] screenEdge = ScrollView.panel.worldCorners;
        Vector3 targetPos = (screenEdge[0] + screenEdge[2]) * 0.5f;

        if(screenEdge[2].y < itemPos.y)
        {
            targetPos.y = screenEdge[2].y - (Declaration.RECORD_H * 0.6f);
            CenterOnChild.CenterOnPos(btnsTourArr[activeIndex].transform, targetPos);
        }
        else if(screenEdge[0].y > itemPos.y)
        {
            targetPos.y = screenEdge[0].y + (Declaration.RECORD_H * 0.6f);
            CenterOnChild.CenterOnPos(btnsTourArr[activeIndex].transform, targetPos);
        }
    }

    public void ForceResetGMS()
    {
    }
}
