/*
 * Shows the online multiplayer ladder and the head-to-head summary after a match against a friend,
 * and passes matchmaking and rematch requests to ServerMultiLogic. Open loads the saved
 * multiplayer tournament and builds the table from a pool of 20 rows created in Awake, always with
 * the six entries returned by MultiOpponent.GetOpponents. OpenWithFriend instead hides the table
 * and shows both faces, medal and gold on one side, and the score from the server record. Rematch
 * status objects are reset on every opening and then driven by ClickRematch and OpponentReady.
 * MultiOpponent holds one table entry and fills empty slots with placeholders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuTableMultiplayer : MenuBase
{
  public UIScrollView ScrollView;
  public UICenterOnChild CenterOnChild;
  /// <summary>
  /// True while the friend summary is shown; ClickBack then disconnects from the multiplayer
  /// server.
  /// </summary>
  private bool isSummaryFriend = false;

  public GameObject ContainerTabel;
  public GameObject ContainerFriend;

  public UI2DSprite SprFaceMultiMe;
  public UI2DSprite SprFaceMultiOpponent;

  public GameObject MedalA;
  public GameObject GoldA;
  public GameObject MedalB;
  public GameObject GoldB;
  public UILabel TxtScoreA;
  public UILabel TxtScoreB;

  public GameObject PrefabOpponent;
  public GameObject Player;
  public GameObject Cup;
  public Transform TourAnchor;
  public UILabel TxtName;
  public UI2DSprite SprPlayer;

  /// <summary>
  /// Loaded from saved data by Open; OpenWithFriend leaves it unchanged.
  /// </summary>
  private Tournament tournament;
  private bool playClick;
  private bool saveRemember;
  /// <summary>
  /// Set by a winning refreshTable; Update then eases Player toward playerTransPos while the menu
  /// is active.
  /// </summary>
  private bool playerTrans;
  private Vector3 playerTransPos = Vector3.zero;

  public GameObject BtnSaveGray;
  public PadButton BtnSave;
  public PadButton BtnPlay;
  private UILabel BtnPlayLabel;
  public PadButton BtnExit;

  public GameObject ObjIndicator;
  public Transform TransTxtRematch;

  public GameObject StatusMeOk;
  public GameObject StatusMeInvalid;
  public GameObject StatusOppoOk;
  public GameObject StatusOppoCancel;
  public GameObject StatusOppoInvalid;
  public UIButton BtnRematch;

  /// <summary>
  /// Row spacing in local units: row i sits i * REC_HEIGHT above the template.
  /// </summary>
  private static float REC_HEIGHT = 21.7f;

  private List<OpponentData> oppArry = new List<OpponentData>();
  /// <summary>
  /// Pool of 20 rows created in Awake and reused on every refreshTable.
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
    isSummaryFriend = false;
    // Must be set before refreshTable, which reads SavePlayerNum and CurrPlayerNum from it.
    tournament = PersistenceData.Instance.SaveData.TournamentsData.T_Multi;

    // The table and the friend summary share this menu, and only one container is shown at a time.
    ContainerTabel.SetActive(true);
    ContainerFriend.SetActive(false);

    refreshTable(false);

    FixPlayButtonFont();

    // buttons
    BtnPlay.SetActive(true);
    saveRemember = false;

    refreshPlayerFace();

    refreshBtns();

    // Rematch markers start as not requested on every opening.
    statusInvalidAll();

    HardwareButtonService.AddListener(ClickBack);
  }

  /// <summary>
  /// Open with the tournament is just finished.
  /// </summary>
  public void OpenWithFriend(bool win)
  {
    base.Open();
    isSummaryFriend = true;

    ServerMultiLogic ms = MonoBehaviourSingleton<ServerMultiLogic>.Instance;

    ContainerTabel.SetActive(false);
    ContainerFriend.SetActive(true);

    // faces
    SprFaceMultiMe.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[PersistenceData.Instance.SaveData.SkinIndex];
    // Both faces are drawn at pixel size and then scaled by 1.7.
    SprFaceMultiMe.MakePixelPerfect();
    SprFaceMultiMe.transform.localScale = new Vector3(1.7f, 1.7f, 1f);

    // OpponentSkin indexes the same face array as the player's SkinIndex.
    SprFaceMultiOpponent.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[ms.OpponentSkin];
    SprFaceMultiOpponent.MakePixelPerfect();
    SprFaceMultiOpponent.transform.localScale = new Vector3(1.7f, 1.7f, 1f);

    // medal, gold
    MedalA.SetActive(win);
    // Side A shows medal and gold on a win and side B on a loss, so exactly one pair is visible.
    GoldA.SetActive(win);

    MedalB.SetActive(!win);
    GoldB.SetActive(!win);

    // score
    ScoreRecord record = ms.GetScore(ms.GetOpponentId());
    // The score is looked up by the current opponent's id; Me goes to label A and Opponent to
    // label B.
    TxtScoreA.text = record.Me.ToString();
    TxtScoreB.text = record.Opponent.ToString();

    // rematch
    ObjIndicator.SetActive(false);
    // The rematch text is centered with the waiting indicator hidden; ClickRematch shifts it left
    // by 8 when the indicator appears.
    TransTxtRematch.localPosition = new Vector3(0, 0, 0);

    statusInvalidAll();

    HardwareButtonService.AddListener(ClickBack);
  }

  private void refreshPlayerFace()
  {
    SprPlayer.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[PersistenceData.Instance.SaveData.SkinIndex];
    SprPlayer.MakePixelPerfect();
  }

  private void refreshBtns()
  {
    if (tournament == null) { return; }

    FixPlayButtonFont();

    BtnPlay.gameObject.SetActive(true);
    BtnExit.gameObject.SetActive(true);

    bool saveEnabled = false;
    // Saving is offered only when the saved row is at least two below the current row:
    // SavePlayerNum 1 with CurrPlayerNum 3 enables it, while 2 with 3 does not. The button
    // component is disabled and a gray overlay shown, rather than the button being hidden.
    saveEnabled = tournament.SavePlayerNum < tournament.CurrPlayerNum - 1;

    if (!saveEnabled) {
      BtnSave.enabled = false;
      BtnSaveGray.gameObject.SetActive(true);
    }
    else {
      BtnSave.enabled = true;
      BtnSaveGray.gameObject.SetActive(false);
    }
  }
  #endregion

  private void refreshTable(bool win)
  {
    oppArry.Clear();
    PrefabOpponent.SetActive(true);

    int index = 0;

    // hide all first
    for (int i = 0; i < oppStorage.Count; i++) {
      oppStorage[i].gameObject.SetActive(false);
    }

    // GetOpponents always yields six entries, with blanks for empty slots, so no padding is added
    // here. Row i is placed at i * REC_HEIGHT and flagged as saved or current by comparing i with
    // the tournament's numbers.
    List<MultiOpponent> opponents = MultiOpponent.GetOpponents(PersistenceData.Instance.SaveData.TournamentsData.MultiOpponents);
    int saveId = tournament.SavePlayerNum;
    for (int i = 0; i < opponents.Count; i++) {
      OpponentData row = oppStorage[index];
      row.gameObject.SetActive(true);
        row.Init(opponents[i], saveId == i, tournament.CurrPlayerNum == i, i);
        row.transform.parent = TourAnchor;
        row.name = "p_" + i;
        row.transform.localPosition = new Vector3(PrefabOpponent.transform.localPosition.x,
                PrefabOpponent.transform.localPosition.y + i * REC_HEIGHT, 0f);
        row.transform.localScale = new Vector3(1, 1, 1);
        oppArry.Add(row);
        index++;
    }

    // The cup sits one row above the sixth entry, at 6 * 21.7 = 130.2 above the template.
    Cup.transform.localScale = new Vector3(1, 1, 1);
    Cup.transform.localPosition = new Vector3(PrefabOpponent.transform.localPosition.x,
            PrefabOpponent.transform.localPosition.y + (opponents.Count) * REC_HEIGHT, 0f);
    Cup.GetComponent<CupTabel>().RefreshCupMultiplayer();

    // Without a win the marker stands on the current row, where the single-player table uses the
    // saved row. A win starts it one row lower for Update to slide it up.
    if (!win) {
      playerTrans = false;
      this.Player.transform.localPosition = new Vector3(this.Player.transform.localPosition.x,
          PrefabOpponent.transform.localPosition.y + tournament.CurrPlayerNum * REC_HEIGHT, 0f);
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
    Vector3 center = (corners[0] + corners[2]) * 0.5f;
    // With six rows, the bottom row is pinned just above the panel's lower edge.
    if (oppArry.Count == 6) {
      center.y = corners[0].y + Declaration.RECORD_H * 0.52f;
      CenterOnChild.CenterOnPos(oppArry[0].transform, center);
    }
    else {
      // Other counts center on the marker's row: the first three rows pin the bottom, the last
      // three pin the cup near the top, and any other row is centered. If no row is level with the
      // marker, nothing scrolls.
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

  public void ClickRematch()
  {
    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    // Returns while ServerMultiLogic.IsSendToPlayerOpponent is true. Otherwise the request is
    // sent, the player's own status turns to ok, the indicator shows, and the text shifts left by
    // 8.
    if (MonoBehaviourSingleton<ServerMultiLogic>.Instance.IsSendToPlayerOpponent()) { return; }

    // buttons
    MonoBehaviourSingleton<ServerMultiLogic>.Instance.Rematch();
    ObjIndicator.SetActive(true);
    TransTxtRematch.localPosition = new Vector3(-8, 0, 0);
    StatusMeOk.SetActive(true);
    StatusMeInvalid.SetActive(false);
  }

  #region Status of rematch
  private void statusInvalidAll()
  {
    // Resets both sides to not requested and re-enables the rematch button, which
    // OpponentReady(false) disables.
    StatusMeOk.SetActive(false);
    StatusMeInvalid.SetActive(true);

    StatusOppoOk.SetActive(false);
    StatusOppoCancel.SetActive(false);
    StatusOppoInvalid.SetActive(true);
    BtnRematch.isEnabled = true;
  }

  public void OpponentReady(bool ready)
  {
    if (ready) {    // true means Oppoent wanted to rematch too
      StatusOppoOk.SetActive(true);
      StatusOppoCancel.SetActive(false);
      StatusOppoInvalid.SetActive(false);
    }
    else {
      // A refusal shows the cancel marker, hides the waiting indicator, centers the text, and
      // disables the rematch button until the next statusInvalidAll.
      StatusOppoOk.SetActive(false);
      StatusOppoCancel.SetActive(true);
      StatusOppoInvalid.SetActive(false);
      ObjIndicator.SetActive(false);
      BtnRematch.isEnabled = false;
      TransTxtRematch.localPosition = new Vector3(0, 0, 0);
    }
  }
  #endregion

  public void ClickBack()
  {
    HardwareButtonService.RemoveListener(ClickBack);

    // The server is disconnected only from the friend summary; both views return to the
    // multiplayer menu and reset people.
    if (isSummaryFriend) {
      MonoBehaviourSingleton<ServerMultiLogic>.Instance.Disconnect();
    }
    if (AudioListener.pause) {
      AudioListener.pause = false;
    }
    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    this.MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_MULTIPLAYER);
    MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.ResetPeople();
  }

  public void ClickSave()
  {
    if (AudioListener.pause) {
      AudioListener.pause = false;
    }
    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    // Same order as in single-player: unlocked ads save at once, no internet or no ready reward
    // shows an info popup, and a watched reward ad saves through OnAdRewardedEvent.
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
    if (AudioListener.pause) {
      AudioListener.pause = false;
    }
    if (playClick) { return; }

    MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

    // Play starts a server search for an opponent instead of a local match.
    MonoBehaviourSingleton<ServerMultiLogic>.Instance.SearchPlayer();
  }

  private void afterGoToTournament()
  {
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
    // Slides only while the menu is active, easing by deltaTime * 10 of the remaining gap each
    // frame.
    if (IsActive && playerTrans) {
      Player.transform.localPosition = Vector3.Lerp(this.Player.transform.localPosition, playerTransPos, Time.deltaTime * 10f);
    }
  }

  public override void InputSwipe(InputController.SWIPE_DIR dir)
  {
    base.InputSwipe(dir);
  }

  public void OnTournamentSavePopup()
  {
    OnTournamentSave();
  }

  private void OnTournamentSave()
  {
    if (tournament == null) { return; }

    // Uses the multiplayer save, then redraws each row's save marker for the new SavePlayerNum and
    // restarts SaveRemCnt at 0.
    tournament.SaveByAdMulti();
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
    refreshBtns();
  }
  #endregion

  #region Ads
  public void OnAdRewardedEvent()
  {
    // Reward callback passed to the ad in ClickSave.
    Debug.Log("&&& SAVE MULTI");
    OnTournamentSave();
  }
  #endregion
}

/// <summary>
/// Opponent's info of multiplayer mode, there are 6 items in following list. 
/// Reference to MenuTableMultiplayer->TABLE->Opponent.
/// </summary>
public class MultiOpponent
{
  public string Name;
  public int Flag;
  public int FaceId;
  /// <summary>
  /// Placeholder entries are marked Fake, and the parameterless constructor also leaves Fake true.
  /// </summary>
  public bool Fake = true;

  public MultiOpponent()
  {
  }
    /// <summary>
    /// Builds an empty entry with the given Fake flag, as GetOpponents does for empty slots.
    /// </summary>
    public MultiOpponent(bool fake) { Name = string.Empty; Flag = 0; FaceId = 0; Fake = fake; }

  /// <summary>
  /// Reads exactly the first six elements of arr, so arr must hold at least six. Null slots become
  /// new fake entries; all others are returned as the same objects.
  /// </summary>
  public static List<MultiOpponent> GetOpponents(MultiOpponent[] arr)
  {
    List<MultiOpponent> opponents = new List<MultiOpponent>();
    for (int i = 0; i < 6; i++) {
      MultiOpponent mo = arr[i];
      if (mo == null) {
        opponents.Add(new MultiOpponent(true));
      }
      else {
        opponents.Add(mo);
      }
    }
    return opponents;
  }

  public override string ToString()
  {
    // FaceId is left out of the text.
    return string.Format("MultiOpponent:" + "   {0} {1} {2}", Name, Flag, Fake);
  }
}
