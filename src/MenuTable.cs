/*
 * Shows the single-player tournament ladder between matches and starts the next match. Awake
 * creates a pool of 20 rows from PrefabOpponent. OpenWithTournament stores the finished
 * tournament, and refreshTable then lays the rows out bottom to top from that pool, pads short
 * tables with blank rows, places the cup and the player marker, and scrolls the view. After a win,
 * Update slides the marker up one row. Open and OpenWithTournament register ClickBack with
 * HardwareButtonService, and ClickBack and ClickPlay remove it. ClickSave saves either at once or
 * after a rewarded ad, and ClickPlay persists the tournament and fades into gameplay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuTable : MenuBase
{
  public UIScrollView ScrollView;
  public UICenterOnChild CenterOnChild;
  public GameObject PrefabOpponent;
  public GameObject Player;
  public GameObject Cup;
  public Transform TourAnchor;
  public UILabel TxtName;
  public UI2DSprite SprPlayer;

  /// <summary>
  /// Set only by OpenWithTournament; until then refreshBtns, ClickPlay and OnTournamentSave return
  /// without doing anything, and ClickBack treats the menu as a normal tournament.
  /// </summary>
  private Tournament tournament;
  /// <summary>
  /// Set when ClickPlay starts the fade and cleared in afterGoToTournament, so further taps during
  /// the fade return early.
  /// </summary>
  private bool playClick;
  /// <summary>
  /// True once the save prompt has been shown in this opening, so the next ClickPlay skips the
  /// prompt and plays.
  /// </summary>
  private bool saveRemember;
  /// <summary>
  /// When true, Update eases Player toward playerTransPos every frame; only a winning refreshTable
  /// sets it.
  /// </summary>
  private bool playerTrans;
  private Vector3 playerTransPos = Vector3.zero;

  public GameObject BtnSaveGray;
  public PadButton BtnSave;
  public PadButton BtnPlay;
  private UILabel BtnPlayLabel;
  public PadButton BtnPlayBig;
  public PadButton BtnExit;

  /// <summary>
  /// Vertical distance between table rows in local units: row i sits i * REC_HEIGHT above
  /// PrefabOpponent, so row 3 is at 65.1.
  /// </summary>
  private static float REC_HEIGHT = 21.7f;

  /// <summary>
  /// Rows of the current table, ordered bottom to top, with any blank rows first.
  /// </summary>
  private List<OpponentData> oppArry = new List<OpponentData>();
  /// <summary>
  /// Fixed pool of 20 row objects created in Awake and reused by index on every refreshTable.
  /// </summary>
  private List<OpponentData> oppStorage = new List<OpponentData>();

  override public void Awake()
  {
    base.Awake();

    // center center
    transform.localPosition = new Vector3(0f, 0f, 0f);

    // Buttons are rebuilt whenever a purchase transaction ends.
    MonoBehaviourSingleton<IAPurchaseUnity>.Instance.OnTransactionEnd += onTransactionEnd;
    this.CenterOnChild.onFinished += onCenterFinished;

    // pre-create storage
    const int MAX_OPPONENT = 20;
    // The pool caps the table: refreshTable takes rows from oppStorage by index, so opponents plus
    // blank rows must not exceed MAX_OPPONENT.
    for (int i = 0; i < MAX_OPPONENT; i++) {
      GameObject oppObj = GameObject.Instantiate(PrefabOpponent);
      OpponentData opp = oppObj.GetComponent<OpponentData>();
      opp.transform.parent = TourAnchor;
      oppStorage.Add(opp);
    }
  }

  /// <summary>
  /// Sets the play button label size for the current language.
  /// </summary>
  private void FixPlayButtonFont()
  {
    // The label is looked up once and cached; French and German get the smaller size 4, and every
    // other language gets 10.
    if (BtnPlayLabel == null) {
      BtnPlayLabel = BtnPlay.GetComponentInChildren<UILabel>();
    }
    if (BtnPlayLabel != null) {
      if (Localization.language == Declaration.LANGUAGE_FRENCH || Localization.language == Declaration.LANGUAGE_GERMAN) {
        BtnPlayLabel.fontSize = 4;
      } else {
        BtnPlayLabel.fontSize = 10;
      }
    }
  }

  #region
  public override void Open()
  {
    base.Open();

    // name
    TxtName.text = string.Empty;
    FixPlayButtonFont();

    // buttons
    BtnPlay.SetActive(true);
    // A plain Open has no just-finished result to save, so both save buttons are hidden.
    BtnSave.SetActive(false);
    BtnSaveGray.SetActive(false);
    saveRemember = false;

    refreshPlayerFace();

    // Random.value falls below 0.5 about half the time, so the tournament voice plays on roughly
    // every second opening.
    if (UnityEngine.Random.value < 0.5f) MonoBehaviourSingleton<SndManager>.Instance.PlayVoiceTournament();

    // refreshBtns uses whatever tournament an earlier OpenWithTournament stored; if there is none,
    // it changes nothing.
    refreshBtns();

    HardwareButtonService.AddListener(ClickBack);
  }

  /// <summary>
  /// Open with the tournament is just finished.
  /// </summary>
  public void OpenWithTournament(Tournament tour, bool win)
  {
    base.Open();

    refreshPlayerFace();

    // Must be set before refreshTable and the name lookup, because both read it.
    tournament = tour;

    // table
    refreshTable(win);

    // name
    TxtName.text = Localization.Get(tournament.NameID);
    // Machine challenges show a fixed title instead of the tournament's own name.
    if (tournament.Type == Tournament.T_TYPE.MACHINE) {
      TxtName.text = Localization.Get("MENU_CHALLENGE_TITLE");
    }

    FixPlayButtonFont();

    // buttons
    BtnPlay.SetActive(true);
    saveRemember = false;                       // ask to save one more time
    // Only a win offers saving; a loss shows the grayed-out save button instead.
    if (win) {
      BtnSave.gameObject.SetActive(true);
      BtnSaveGray.SetActive(false);
    }
    else {
      BtnSave.gameObject.SetActive(false);
      BtnSaveGray.SetActive(true);
    }

    if (UnityEngine.Random.value < 0.5f) MonoBehaviourSingleton<SndManager>.Instance.PlayVoiceTournament();

    refreshBtns();

    HardwareButtonService.AddListener(ClickBack);
  }

  private void refreshPlayerFace()
  {
    // SkinIndex indexes SprFaces directly, so it must lie within that array.
    SprPlayer.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[PersistenceData.Instance.SaveData.SkinIndex];
    SprPlayer.MakePixelPerfect();
  }

  private void refreshBtns()
  {
    if (tournament == null) { return; }

    // Machine challenges use only the big play button and hide both save buttons; other types use
    // the normal play button and refit its font.
    if (tournament.Type == Tournament.T_TYPE.MACHINE) {
      BtnPlay.gameObject.SetActive(false);
      BtnPlayBig.gameObject.SetActive(true);

      BtnSave.gameObject.SetActive(false);
      BtnSaveGray.SetActive(false);

      BtnExit.gameObject.SetActive(true);
    }
    else {
      FixPlayButtonFont();

      BtnPlay.gameObject.SetActive(true);
      BtnExit.gameObject.SetActive(true);
      BtnPlayBig.gameObject.SetActive(false);
    }
  }
  #endregion

  /// <param name="win"> If this player won + next machine </param>
  private void refreshTable(bool win)
  {
    oppArry.Clear();
    // The template is switched on while the table is built and off again at the end, so in the
    // finished table it serves only as the layout origin.
    PrefabOpponent.SetActive(true);

    int index = 0;

    // hide all first
    for (int i = 0; i < oppStorage.Count; i++) {
      oppStorage[i].gameObject.SetActive(false);
    }

    // Each entry of PlayerArr gets row i, placed i * REC_HEIGHT above the template. For PVP the
    // entry is resolved through TournamentLogic.Players; MACHINE rows carry only their saved and
    // current flags.
    List<int> opponents = tournament.PlayerArr;
    for (int i = 0; i < opponents.Count; i++) {
      OpponentData row = oppStorage[index];
      row.gameObject.SetActive(true);
      if (tournament.Type == Tournament.T_TYPE.PVP) {
        row.Init(MonoBehaviourSingleton<TournamentLogic>.Instance.Players[opponents[i]],
            tournament.SavePlayerNum == i, tournament.CurrPlayerNum == i, i);
      }
      else if (tournament.Type == Tournament.T_TYPE.MACHINE) {
        row.Init(tournament.SavePlayerNum == i, tournament.CurrPlayerNum == i, i);
      }
      row.transform.parent = TourAnchor;
      row.name = "p_" + i;
      row.transform.localPosition = new Vector3(PrefabOpponent.transform.localPosition.x, 
          PrefabOpponent.transform.localPosition.y + i * REC_HEIGHT, 0f);
      row.transform.localScale = new Vector3(1, 1, 1);
      oppArry.Add(row);
      index++;
    }

    // Tables with fewer than six rows are padded below row 0 with blank rows. Each blank is
    // inserted at the front, so oppArry stays ordered bottom to top. Example: 4 opponents give b_0
    // at -21.7 and b_1 at -43.4, and b_1 ends up as oppArry[0].
    const int TOTAL_CNT = 6;  // Total items is 6
    int cnt = oppArry.Count;
    if (cnt < TOTAL_CNT) {
      for (int i = 0; i < TOTAL_CNT - cnt; i++) {
        OpponentData row = oppStorage[index];
        row.gameObject.SetActive(true);
        row.InitBlank();
        row.transform.parent = TourAnchor;
        row.name = "b_" + i;
        row.transform.localPosition = new Vector3(PrefabOpponent.transform.localPosition.x,
            PrefabOpponent.transform.localPosition.y + -(i + 1) * REC_HEIGHT, 0f);
        row.transform.localScale = new Vector3(1, 1, 1);
        oppArry.Insert(0, row);
        index++;
      }
    }

    // The cup sits one row above the top opponent, at PlayerArr.Count * REC_HEIGHT.
    Cup.transform.localScale = new Vector3(1, 1, 1);
    Cup.transform.localPosition = new Vector3(PrefabOpponent.transform.localPosition.x,
            PrefabOpponent.transform.localPosition.y + opponents.Count * REC_HEIGHT, 0f);
    Cup.GetComponent<CupTabel>().RefreshCup(tournament);

    // After a loss the marker stands on the saved row. After a win it starts one row below
    // CurrPlayerNum and Update slides it up; for example, CurrPlayerNum 3 starts at 43.4 and moves
    // toward 65.1.
    if (!win) {
      playerTrans = false;
      this.Player.transform.localPosition = new Vector3(this.Player.transform.localPosition.x,
          PrefabOpponent.transform.localPosition.y + tournament.SavePlayerNum * REC_HEIGHT, 0f);
    }
    else {
      playerTrans = true;
      this.Player.transform.localPosition = new Vector3(this.Player.transform.localPosition.x,
          PrefabOpponent.transform.localPosition.y + (tournament.CurrPlayerNum - 1) * REC_HEIGHT, 0f);
      playerTransPos = this.Player.transform.localPosition + new Vector3(0f, REC_HEIGHT, 0f);
      MonoBehaviourSingleton<SndManager>.Instance.PlayAvans();
    }

    // Scroll the table.
    Vector3[] corners = ScrollView.panel.worldCorners;    // left bottom, left top, right top, right bottom
    // Six rows fit the panel exactly, so the bottom row is pinned just above the panel's lower
    // edge.
    Vector3 center = (corners[0] + corners[2]) * 0.5f;
    if (oppArry.Count == TOTAL_CNT) {
      center.y = corners[0].y + Declaration.RECORD_H * 0.52f;
      CenterOnChild.CenterOnPos(oppArry[0].transform, center);
    }
    else {
      // Longer tables look for the row level with the marker's world y, within 0.05. If that row
      // is among the first three, the bottom is pinned; if it is among the last three, the cup is
      // pinned below the upper edge; otherwise that row is centered. If no row matches, nothing
      // scrolls.
      int playerRowIndex = 0;
      Transform playerRow = null;
      for (int i = 0; i < oppArry.Count; i++) {
        if (Mathf.Abs(this.Player.transform.position.y - oppArry[i].transform.position.y) < 0.05f) {
          playerRow = oppArry[i].transform;
          playerRowIndex = i;
          break;
        }
      }
      if (playerRow != null) {
        if (playerRowIndex < 3) {
          center.y = corners[0].y + Declaration.RECORD_H * 0.52f;
          CenterOnChild.CenterOnPos(oppArry[0].transform, center);
        }
        else if (playerRowIndex >= oppArry.Count - 3) {
          center.y = corners[2].y - Declaration.RECORD_H * 0.52f;
          CenterOnChild.CenterOnPos(Cup.transform, center);
        }
        else {
          CenterOnChild.CenterOnPos(playerRow, center);
        }
      }
    }

    PrefabOpponent.SetActive(false);
  }

  private void onCenterFinished()
  {
    ScrollView.centerOnChild = null;
  }

  public void ForceFaceRefresh()
  {
    refreshPlayerFace();
  }

  public void ClickBack()
  {
    // Unregisters first so the hardware back button cannot run this again; Open and
    // OpenWithTournament register it anew.
    HardwareButtonService.RemoveListener(ClickBack);

    // AudioListener.pause mutes all audio, so it is lifted before the tap sound plays.
    if (AudioListener.pause) {
      AudioListener.pause = false;
    }
    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    // A MACHINE challenge asks before leaving, while other tournaments (or none yet) return
    // straight to the tournament menu. People are reset either way.
    if (tournament != null && tournament.Type == Tournament.T_TYPE.MACHINE) {
      MonoBehaviourSingleton<MenuLogic>.Instance.PopupQuestion.Show();
    }
    else {
      this.MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_TOURNAMENT);
    }
    MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.ResetPeople();
  }

  public void ClickSave()
  {
    if (AudioListener.pause) {
      AudioListener.pause = false;
    }
    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    // Checked in order: unlocked ads save at once, no connection or no ready reward ad shows an
    // info popup, and only a watched reward ad reaches OnTournamentSave through OnAdRewardedEvent.
    if (PersistenceData.Instance.SaveData.AreAdsUnlocked()) {
      OnTournamentSave();
    }
    else if (!iOSBasicPlugin.IsInternet()) {
      MenuLogic.PopupInfo.Show("POPUP_INFO_NO_INTERNET");
    }
    else if (ASingleton<AdsManager>.Instance.IsRewardReady()) {
      ASingleton<AdsManager>.Instance.ShowReward(() => OnAdRewardedEvent());
    }
    else {
      MenuLogic.PopupInfo.Show("POPUP_INFO_NO_ADS");
    }
  }

  public void ClickPlay()
  {
    // Nothing to play before a tournament is set; the back button stays.
    if (tournament == null) { return; }
    HardwareButtonService.RemoveListener(ClickBack);

    if (AudioListener.pause) {
      AudioListener.pause = false;
    }
    if (playClick) { return; }

    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    // Ask to Save this time for the free user
    if (tournament.Type != Tournament.T_TYPE.MACHINE && !saveRemember && tournament.CanShowSaveDialog()
        && PersistenceData.Instance.SaveData.TournamentsData.SaveRemCnt > 10) {
      // The prompt needs a non-machine tournament, no earlier prompt in this opening,
      // CanShowSaveDialog, and a SaveRemCnt above 10, which every save resets to 0. Setting
      // saveRemember makes the next tap play.
      saveRemember = true;
      MenuLogic.PopupSave.Show();
    }
    else {
      // play this tournament
      playClick = true;
      // The tournament is recorded and persisted before the fade; the match itself starts in
      // afterGoToTournament once the fade-out completes.
      MonoBehaviourSingleton<TournamentLogic>.Instance.Data.LastTournament = tournament;
      PersistenceData.Instance.Save();
      this.MenuLogic.Fade.FadeOut(afterGoToTournament, Color.black, 10f);
    }
  }

  private void afterGoToTournament()
  {
    // Clears the double-tap guard, then switches to gameplay, fades back in, starts the stored
    // tournament, and closes the save popup and this menu.
    playClick = false;
    this.MenuLogic.GoToGamePlay();
    this.MenuLogic.Fade.FadeIn(null, Color.black, 10f);
    this.MenuLogic.GameLogic.StartTournament(tournament);
    this.MenuLogic.PopupSave.Close();
    this.MenuLogic.CloseMenu();
  }

  /// <summary>
  /// After swap, smoothly moves to the destination point.
  /// </summary>
	public override void Update()
  {
    base.Update();
    // Lerp with deltaTime * 10 covers that fraction of the remaining gap each frame, about a sixth
    // at 60 fps, so the marker eases in gradually.
    if (playerTrans) {
      Player.transform.localPosition = Vector3.Lerp(this.Player.transform.localPosition, playerTransPos, Time.deltaTime * 10f);
    }
  }

  private void mySwipeInput(InputController.SWIPE_DIR dir)
  {

  }

  /// <summary>
  /// Called from base's API
  /// </summary>
  public override void InputSwipe(InputController.SWIPE_DIR dir)
  {
    base.InputSwipe(dir);
    mySwipeInput(dir);
  }

  public override void Click()
  {
    base.Click();

    // Pad confirm presses the first active button among play, save and exit, then plays the tap
    // sound.
    if (BtnPlay.IsActive) {
      EventDelegate.Execute(BtnPlay.onClick);
    }
    else if (BtnSave.IsActive) {
      EventDelegate.Execute(BtnSave.onClick);
    }
    else if (BtnExit.IsActive) {
      EventDelegate.Execute(BtnExit.onClick);
    }

    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
  }

  public void OnTournamentSavePopup()
  {
    OnTournamentSave();
  }

  private void OnTournamentSave()
  {
    if (tournament == null) { return; }

    // After saving, each row redraws its save marker, set only on the row whose Index equals the
    // new SavePlayerNum. SaveRemCnt restarts at 0, so ClickPlay's prompt waits for the count to
    // pass 10 again.
    tournament.SaveByAd();
    PersistenceData.Instance.Save();
    for (int i = 0; i < oppArry.Count; i++) {
      oppArry[i].InitSave(oppArry[i].Index == tournament.SavePlayerNum);
    }

    BtnSave.SetActive(false);
    BtnSaveGray.SetActive(true);
    PersistenceData.Instance.SaveData.TournamentsData.SaveRemCnt = 0;
  }

  #region
  private void onTransactionEnd()
  {
    // Purchase results can change which buttons apply, so the buttons are rebuilt.
    refreshBtns();
  }
  #endregion

  #region Ads
  public void OnAdRewardedEvent()
  {
    // Reward callback passed to the ad in ClickSave; the save itself happens in OnTournamentSave.
    Debug.Log("&&& SAVE SINGLE");
    if (tournament != null) {
      string seasonPrefix = "S1_";
      if (WeatherManager.GetSeasonNum(tournament.Id) == 2) {
        seasonPrefix = "S2_";
      }
      else if (WeatherManager.GetSeasonNum(tournament.Id) == 3) {
        seasonPrefix = "S3_";
      }
    }
    OnTournamentSave();
  }
  #endregion
}
