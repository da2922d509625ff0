/*
 * Drives two-player online matches over a GooglePlayRTM room: it finds or accepts an opponent,
 * agrees the match setup with that opponent through short text messages, passes strikes during
 * play, and turns disconnects, timeouts and app pauses into a win or a loss. Awake binds the
 * platform and room events, and most of those handlers only log. The real state changes happen in
 * Update, which checks State every frame: M_CONNECTED with an active room picks the master,
 * M_SEARCHING counts down to giving up or to a ghost match, and M_PREPARE_MATCH resends the setup
 * until it is answered. Messages are UTF-8 strings whose first character picks the branch in
 * ParseIncomingData: P carries setup from the master, C answers it, 0 carries a strike, L and M
 * end the game, and R asks for a rematch. Both P and C lead to goToTournamentMulti, which fades to
 * gameplay and leaves State at M_WAIT_SERVE, while a local ghost opponent fills in after repeated
 * failed searches.
 */
using UnityEngine;
using SA.Common.Pattern;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;


public class ServerMultiLogic : MonoBehaviourSingleton<ServerMultiLogic> {
	public static float STEP_BACK = 0.12f;
	public static float SLOW_BALL = 0.75f;
	/// <summary>
	/// Times in seconds: SEARCH_TIME is the countdown for a normal search, NOT_RES_TIME is how long
	/// to wait for the opponent before awarding a win, and PREPARE_TIME is how long setup may take
	/// before the link is dropped.
	/// </summary>
	public static float SEARCH_TIME = 20f;
	public static float NOT_RES_TIME = 30f;
	public static float PREPARE_TIME = 10f;

	/// <summary>
	/// Bounds for the ghost opponent. The x and y cast to int give Random.Range(4, 15), so 4 to 14
	/// strikes, and each ghost return waits 0 to 0.1 seconds.
	/// </summary>
	public static Vector2 GHOST_STRIKE_V = new Vector2(4f, 15f);
	public static Vector2 GHOST_STRIKE_DELAY = new Vector2(0f, 0.1f);
	
	public UILabel connectionLabel;
	/// <summary>
	/// Dialog for the latest incoming invitation, kept so that a withdrawn invitation can detach
	/// its completion handler.
	/// </summary>
	AndroidDialog inviteDialog;

	public MultiOpponent OpponentInfo = new MultiOpponent();
	/// <summary>
	/// Match phase, read by Update every frame; most handlers affect the match only by setting it.
	/// </summary>
	public M_STATE State;
	public MATCH_TYPE MatchInvite;
	public enum MATCH_TYPE {MM_INVALID = 0, MM_NORMAL = 1, MM_INVITE = 2, MM_GHOST = 3};
	public enum M_STATE {M_INVALID = 0, M_SEARCHING = 1, M_CONNECTED = 2, M_PREPARE_MATCH = 3,
						 M_WAIT_SERVE = 4, M_PLAYING = 5, M_PLAYING_END = 6, M_END = 7,
						 M_REMATCH = 8, M_DISCONNECTED = 9};
	/// <summary>
	/// True on the side that chose and sends the P setup; set false as soon as a P message arrives.
	/// </summary>
	bool IsServer;
	public bool IsFirstBall;
	int enviroBgNum, enviroFieldNum;
	public bool IsFieldUSA;
	/// <summary>
	/// Key for ScoreTabel and for the winner test in HandleActionPlayerStateChanged; it is "0" in a
	/// ghost match.
	/// </summary>
	string OpponentId = string.Empty;

	/// <summary>
	/// Rematch handshake: OpponentReadyRematch comes from an R message and SendToOpponentRematch
	/// from Rematch(). RematchStarted stops the master from resending setup every frame until
	/// afterGoToTournamentMulti clears all three.
	/// </summary>
	bool OpponentReadyRematch;
	bool SendToOpponentRematch;
	bool RematchStarted;

	public int OpponentSkin, OpponentShirt, OpponentShorts;

	/// <summary>
	/// Holds the strike being sent; the '0' branch of ParseIncomingData also writes incoming
	/// strikes into it.
	/// </summary>
	public StrikeData StrikeDataToSend = new StrikeData();
	Hashtable ScoreTabel = new Hashtable();//----OpponentId -> ScoreRecord
	/// <summary>
	/// searchTime counts down in M_SEARCHING, and prepareTime and prepareSendTime count up in
	/// M_PREPARE_MATCH. searchFailCnt counts search timeouts in a row, and receivePrepare stops a
	/// second P from restarting setup.
	/// </summary>
	float searchTime;
	float prepareTime;
	float prepareSendTime;
	int searchFailCnt;
	bool receivePrepare;
	
	public GameObject ScrWaitInvitation, ScrWaitSearching;
	List<GP_Participant> Participants = new List<GP_Participant>();
	[NonSerialized] public string InviteId;
	string receivedInviteId;

	public SA_FriendUI[] Friends;
	
	/// <summary>
	/// LastProcessedMessage holds the last incoming text so OnGCDataReceived can drop an exact
	/// repeat; LastMessageSent is written on every send, including sends that reach no one.
	/// </summary>
	string LastMessageSent;
	string LastProcessedMessage;

	public PadButton CancelButton;

	/// <summary>
	/// Opponent response timer, checked only in M_PLAYING or M_WAIT_SERVE; when responseTime
	/// reaches zero the local player wins.
	/// </summary>
	bool waitResponse;
	float responseTime;

	/// <summary>
	/// Ghost state: ghostStrikeCnt is how many more returns the ghost makes, ghostWillStrike is 1
	/// while a return is pending, and ghostStrikeWait is that return's delay.
	/// </summary>
	int ghostStrikeCnt;
	int ghostWillStrike;
	float ghostStrikeWait;

	/// <summary>
	/// Binds all platform and room events; nothing in this class removes these subscriptions. For a
	/// session that is already signed in, OnPlayerConnected runs at once, so the invitation
	/// listener and friend list do not depend on a later connection event.
	/// </summary>
	void Awake() {
		searchFailCnt = 0;
		this.State = M_STATE.M_INVALID;
		
		Debug.Log("RTM Android: Initializing RTM...");
		
        GooglePlayInvitationManager.ActionInvitationReceived += OnInvite;
        GooglePlayInvitationManager.ActionInvitationAccepted += ActionInvitationAccepted;
        GooglePlayInvitationManager.ActionInvitationRemoved += ActionInvitationRemoved;
        GooglePlayInvitationManager.ActionInvitationInboxClosed += OnActionInvitationInboxClosed;
        
        GooglePlayRTM.ActionRoomCreated       += OnRoomCreated; 
		GooglePlayRTM.ActionRoomConnected     += OnRoomConnected;
		GooglePlayRTM.ActionRoomUpdated       += OnRoomUpdated;
		GooglePlayRTM.ActionJoinedRoom   	  += OnJoinedRoom;
        GooglePlayRTM.ActionDisconnectedFromRoom += OnDisconnectedFromRoom;
        GooglePlayRTM.ActionLeftRoom 		  += OnLeftRoom;
        
 		GooglePlayRTM.ActionReliableMessageSent        += OnMessageSent;
        GooglePlayRTM.ActionReliableMessageDelivered   += OnMessageDelivered;
        
        GooglePlayRTM.ActionPeerJoined                 += OnPeerJoined;
        GooglePlayRTM.ActionPeersConnected             += OnPeersConnected;
        GooglePlayRTM.ActionPeersDisconnected          += OnPeersDisconnected;
        
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
 		GooglePlayConnection.ActionConnectionStateChanged += ActionConnectionStateChanged;
 		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
 			OnPlayerConnected();
 		}
 		
        GooglePlayRTM.ActionDataRecieved               += OnGCDataReceived;
		GooglePlayRTM.ActionConnectedToRoom            += ActionConnectedToRoom;
        GooglePlayRTM.ActionInvitationBoxUIClosed      += ActionInvitationBoxUIClosed;
		GooglePlayRTM.ActionWatingRoomIntentClosed     += ActionWatingRoomIntentClosed;
        GooglePlayRTM.ActionInvitationRemoved          += ActionInvitationRemoved;
		GooglePlayRTM.ActionPeerDeclined               += ActionPeerDeclined;
        GooglePlayRTM.ActionPeerInvitedToRoom          += ActionPeerInvitedToRoom;
		GooglePlayRTM.ActionPeerLeft                   += ActionPeerLeft;
		GooglePlayRTM.ActionP2PConnected               += ActionP2PConnected;
		GooglePlayRTM.ActionP2PDisconnected            += ActionP2PDisconnected;
		GooglePlayRTM.ActionRoomAutomatching           += ActionRoomAutomatching;
		GooglePlayRTM.ActionRoomConnecting             += ActionRoomConnecting;
 	}

	/// <summary>
	/// Returns to the idle state and forgets the invite scores. Clearing OpponentReadyRematch lets
	/// the M_PREPARE_MATCH watchdog in Update run again next time.
	/// </summary>
	public void ResetBeginState() {
		prepareTime = 0f;
		receivePrepare = false;
		OpponentReadyRematch = false;
		ScoreTabel.Clear();
		State = M_STATE.M_INVALID;
	}
	
	/// <summary>
	/// Opens the searching screen with a 360 second limit instead of SEARCH_TIME and resets the
	/// failure count, so a timeout here counts as the first failure.
	/// </summary>
	void ShowInvitePlayerWindow() {
		searchFailCnt = 0;
		this.searchTime = 360f;
		State = M_STATE.M_SEARCHING;
		
		showWaitingSreen(true, false);
	}
	
	public void ActionConnectionStateChanged(GPConnectionState result) {
		Debug.Log("RTM Android: ActionConnectionStateChanged : " + result.ToString());
		
	}

	public void ActionRoomConnecting() {
		Debug.Log("RTM Android: ActionRoomConnecting");
	}

	public void ActionRoomAutomatching() {
		Debug.Log("RTM Android: ActionRoomAutomatching");
	}

	public void ActionP2PConnected(string result) {
		Debug.Log("RTM Android: ActionP2PConnected");
	}
	
	public void ActionP2PDisconnected(string result) {
		Debug.Log("RTM Android: ActionP2PDisconnected");
	}

	/// <summary>
	/// A declined invitation ends the attempt: it leaves the room, tells the user no opponent was
	/// found and hides the waiting screen.
	/// </summary>
	public void ActionPeerDeclined (string[] result) {
		Debug.Log("RTM Android: ActionPeerDeclined");

		GooglePlayRTM.Instance.LeaveRoom();
		MonoBehaviourSingleton<MenuLogic>.Instance.PopupInfo.Show("MENU_MULTIPLAYER_NO_OPPONENT_MSG");
		Close();
	}

	public void ActionPeerInvitedToRoom (string[] result) {
		Debug.Log("RTM Android: ActionPeerInvitedToRoom");
	}
	
	public void ActionPeerLeft (string[] result) {
		Debug.Log("RTM Android: ActionPeerLeft");
	}
	
	/// <summary>
	/// Detaches OnInvManageDialogComplete before hiding the popup, so no answer is acted on for an
	/// invitation that was withdrawn.
	/// </summary>
	public void ActionInvitationRemoved(string result) {
		Debug.Log("RTM Android: ActionInvitationRemoved HOST REMOVES INVITATION");

		if (inviteDialog != null) {
			inviteDialog.ActionComplete -= OnInvManageDialogComplete;
		}
		AN_PoupsProxy.HideCurrentPopup();
	}
	
	public void ActionWatingRoomIntentClosed(AndroidActivityResult result) {
		Debug.Log("RTM Android: ActionWatingRoomIntentClosed");
	}

	/// <summary>
	/// Any result other than cancel opens the searching screen with the long invitation timeout.
	/// </summary>
	public void ActionInvitationBoxUIClosed(AndroidActivityResult result) {
		if(result.code != AdroidActivityResultCodes.RESULT_CANCELED) {
			this.ShowInvitePlayerWindow();
		}
		Debug.Log("RTM Android: ActionInvitationBoxUIClosed : with code: " + result.code);
	}
	
	public void ActionConnectedToRoom() {
		Debug.Log("RTM Android: ActionConnectedToRoom");
	}


    //--------------------------------------
    // GameCenter_RTM Base Actions
    //--------------------------------------
    
    void Update() {
		// Runs once per connection, because moving State to M_PREPARE_MATCH stops this branch from
		// firing again next frame. participants[0] is taken as the opponent. This side is master
		// only when that participant created the room and InviteId is empty. Both sides disable
		// Cancel and keep the screen awake.
		if (State == M_STATE.M_CONNECTED && GooglePlayRTM.Instance.currentRoom != null && GooglePlayRTM.Instance.currentRoom.status == GP_RTM_RoomStatus.ACTIVE && GooglePlayRTM.Instance.currentRoom.status != GP_RTM_RoomStatus.UNKNOWN) {
			OpponentReadyRematch = false;
			State = M_STATE.M_PREPARE_MATCH;
			OpponentId = GooglePlayRTM.Instance.currentRoom.participants[0].id;
			OpponentInfo.Name = GooglePlayRTM.Instance.currentRoom.participants[0].DisplayName;
			if (GooglePlayRTM.Instance.currentRoom.creatorId == GooglePlayRTM.Instance.currentRoom.participants[0].id && string.IsNullOrEmpty(InviteId)) {//-----Im MASTER
				CancelButton.SetState(UIButtonColor.State.Disabled, true);
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				prepareTime = 0f;
				prepareSendTime = 0f;
				receivePrepare = false;
				showWaitingSreen(true, true);
				Debug.Log("RTM Android: 2");
				IsServer = true;

				// A value above 0.66 gives the USA field about one time in three; Range(0, 3) and
				// Range(0, 11) give background 0 to 2 and field 0 to 10.
				if (UnityEngine.Random.value > 0.66f) {
					IsFieldUSA = true;
				} else {
					IsFieldUSA = false;
				}

				enviroBgNum = UnityEngine.Random.Range(0, 3);
				enviroFieldNum = UnityEngine.Random.Range(0, 11);
				PersistenceData.Instance.SaveData.TournamentsData.T_Multi.MakeMulti(enviroBgNum, enviroFieldNum, false);
				
				// isInvite tells the receiver whether this is an invite match, so it can take the
				// same MATCH_TYPE.
				string isInvite = "0";
				if (MatchInvite == MATCH_TYPE.MM_INVITE) {
					isInvite = "1";
				}
				// isFirst is written from the receiver's point of view: "0" when the master serves
				// first and "1" when the receiver does, so exactly one side ends up with
				// IsFirstBall true.
				string isFirst = "0";
				if (UnityEngine.Random.value > 0.5f) {//----Im first
					isFirst = "0";
					IsFirstBall = true;
				} else {
					isFirst = "1";
					IsFirstBall = false;
				}
				//---------
				for(int i = int.MaxValue; i>0; i--) {
				}
				// P layout, split on ';': [1] background, [2] field, [3] IsFieldUSA as True or
				// False, [4..6] skin, shirt and shorts, [7] isInvite, [8] isFirst, [9] name, [10]
				// flag, and [11] the skin index again, which the receiver reads as FaceId.
				sendToPlayer(
					"P;" + this.enviroBgNum + ";" + this.enviroFieldNum + ";" + this.IsFieldUSA + ";" +
					PersistenceData.Instance.SaveData.SkinIndex + ";" +
					PersistenceData.Instance.SaveData.ShirtIndex + ";" +
					PersistenceData.Instance.SaveData.ShortsIndex + ";" +
					isInvite + ";" + isFirst + ";" +
					MonoBehaviourSingleton<GCManager>.Instance.MyName + ";" +
					MonoBehaviourSingleton<GCManager>.Instance.MyFlagId + ";" +
					PersistenceData.Instance.SaveData.SkinIndex);
					
			} else {//--------im Slave
				// The slave only waits: it clears its prepare timers and lets the master's P
				// message drive setup through ParseIncomingData.
				prepareTime = 0f;
				prepareSendTime = 0f;
				receivePrepare = false;
				showWaitingSreen(true, true);
				CancelButton.SetState(UIButtonColor.State.Disabled, true);
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Debug.Log("RTM Android: 3");
				this.IsServer = false;
			}
		} else if (State == M_STATE.M_SEARCHING) {
			// With SEARCH_TIME 20, the first expiry shows the no-opponent popup. A second expiry
			// in a row with internet starts a ghost match, and then cancelSearching leaves the
			// room without a popup. Without internet the popup shows and the count keeps rising.
			searchTime -= Time.deltaTime;
			Debug.Log("RTM: search time = " + searchTime);
			if (searchTime <= 0f) {
				searchFailCnt ++;
				bool showDialog = true;
				if (searchFailCnt >= 2) {
					if (iOSBasicPlugin.IsInternet()) {//--think that google is down
						showDialog = false;
						searchFailCnt = 0;
						startGhostMatch();
					}
				}
				cancelSearching(showDialog);
			}
		} else if (State == M_STATE.M_PREPARE_MATCH && !OpponentReadyRematch) {
			// Prepare watchdog: after PREPARE_TIME (10 s) it disconnects and reports a lost
			// connection, while the master resends P every 1.5 s, about six times before the
			// limit. The !OpponentReadyRematch test keeps this watchdog off during a rematch
			// handshake.
			prepareTime += Time.deltaTime;
			prepareSendTime += Time.deltaTime;
			if (prepareTime >= PREPARE_TIME) {
				prepareTime = 0f;
				Disconnect();
				MonoBehaviourSingleton<MenuLogic>.Instance.PopupInfo.Show("MENU_MULTIPLAYER_CONNECTION_LOST");
			} else if (prepareSendTime >= 1.5f && this.IsServer) {
				prepareSendTime = 0f;
				string isInvite = "0";
				if (MatchInvite == MATCH_TYPE.MM_INVITE) {
					isInvite = "1";
				}
				// The resend reuses the serve order and field chosen earlier, so a repeat cannot
				// disagree with the first P.
				string isFirst = "0";
				if (IsFirstBall) {
					isFirst = "0";
				} else {
					isFirst = "1";
				}
				sendToPlayer("P;" + this.enviroBgNum + ";" + this.enviroFieldNum + ";" + this.IsFieldUSA + ";" +
					PersistenceData.Instance.SaveData.SkinIndex + ";" +
					PersistenceData.Instance.SaveData.ShirtIndex + ";" +
					PersistenceData.Instance.SaveData.ShortsIndex + ";" +
					isInvite + ";" + isFirst + ";" +
					MonoBehaviourSingleton<GCManager>.Instance.MyName + ";" +
					MonoBehaviourSingleton<GCManager>.Instance.MyFlagId + ";" +
					PersistenceData.Instance.SaveData.SkinIndex);
			}
		}
		//----
		if (!RematchStarted && OpponentReadyRematch && SendToOpponentRematch && this.IsServer) {
			//--Send match Info
			State = M_STATE.M_PREPARE_MATCH;
			// Rematch, master only, once both sides have asked. State goes back to M_PREPARE_MATCH
			// and receivePrepare is cleared so a P can be taken again. RematchStarted stops this
			// block from repeating each frame.
			RematchStarted = true;
			receivePrepare = false;
			enviroBgNum = UnityEngine.Random.Range(0, 3);
			enviroFieldNum = UnityEngine.Random.Range(0, 11);
			PersistenceData.Instance.SaveData.TournamentsData.T_Multi.MakeMulti(enviroBgNum, enviroFieldNum, false);
			
			// The serve alternates: if this side served first last game it sends "1" so the
			// receiver serves now, and the other way round.
			string isFirst = "0";
			if (IsFirstBall) {
				isFirst = "1";
				IsFirstBall = false;
			} else {//----Im first
				isFirst = "0";
				IsFirstBall = true;
			}

			if (UnityEngine.Random.value > 0.66f) {
				IsFieldUSA = true;
			} else {
				IsFieldUSA = false;
			}

			// Same layout as the first P, except that field [7] is always "1", so the receiver
			// treats the rematch as an invite match.
			sendToPlayer("P;" + this.enviroBgNum + ";" + this.enviroFieldNum + ";" + this.IsFieldUSA + ";" +
				PersistenceData.Instance.SaveData.SkinIndex + ";" +
				PersistenceData.Instance.SaveData.ShirtIndex + ";" +
				PersistenceData.Instance.SaveData.ShortsIndex + ";1;" +
				isFirst + ";" +
				MonoBehaviourSingleton<GCManager>.Instance.MyName + ";" +
				MonoBehaviourSingleton<GCManager>.Instance.MyFlagId + ";" +
				PersistenceData.Instance.SaveData.SkinIndex);
		}
		// If the opponent has not answered within NOT_RES_TIME, this side declares its own win and
		// sends M, which makes the receiving side run EndGameLose.
		if (State == M_STATE.M_PLAYING || State == M_STATE.M_WAIT_SERVE) {
			if (waitResponse) {
				responseTime -= Time.deltaTime;
				if (responseTime <= 0f) {
					waitResponse = false;
					MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
					sendToPlayer("M");
				}
			}
		}
		// Ghost returns: once the delay set by GhostStrike runs out, the ghost uses up one strike
		// and the local PlayerUp is made ready to strike. When none are left, or there is no
		// internet, the match ends as a local win. With ghostStrikeCnt 4, the ghost returns three
		// times and the fourth GhostStrike ends the game.
		if (State == M_STATE.M_PLAYING && MatchInvite == MATCH_TYPE.MM_GHOST) {//---Ghost play
			if (ghostWillStrike == 1) {
				ghostStrikeWait -= Time.deltaTime;
				if (ghostStrikeWait <= 0f) {
					ghostWillStrike = 0;
					if (iOSBasicPlugin.IsInternet()) {
						ghostStrikeCnt --;
						if (ghostStrikeCnt <= 0) {//--disconnect
							State = M_STATE.M_DISCONNECTED;
							MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
						} else {
							MonoBehaviourSingleton<MindBeh>.Instance.PlayerUp.PrepareToStrike();
						}
					} else {
						State = M_STATE.M_DISCONNECTED;
						MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows one of the two waiting panels by moving this object to the origin, or hides both by
	/// moving it to Declaration.TRASH. In invitation mode the hardware back button is bound to
	/// DoNothing so it cannot close the screen, and in search mode it closes it. Hiding removes
	/// both listeners, whichever one was added.
	/// </summary>
	void showWaitingSreen(bool show, bool invitation) {
		if (show) {
			this.ScrWaitSearching.SetActive(!invitation);
			this.ScrWaitInvitation.SetActive(invitation);
			transform.localPosition = Vector3.zero;
			if (invitation) {
				HardwareButtonService.AddListener(this.DoNothing);
			} else {
				HardwareButtonService.AddListener(this.Close);
			}
		} else {
			HardwareButtonService.RemoveListener(this.Close);
			HardwareButtonService.RemoveListener(this.DoNothing);
			transform.localPosition = Declaration.TRASH;
		}
	}

	/// <summary>
	/// Back-button target while an invitation is being set up, so that the press has no effect.
	/// </summary>
	public void DoNothing() {

	}
	
	/// <summary>
	/// Starts automatching through FindMatch, clears any old opponent id and arms the SEARCH_TIME
	/// countdown that Update runs down.
	/// </summary>
	public void SearchPlayer() {
		this.OpponentId = string.Empty;
		this.State = M_STATE.M_SEARCHING;
		GooglePlayRTM.Instance.FindMatch(1, 1);
		showWaitingSreen(true, false);
		prepareTime = 0f;
		searchTime = SEARCH_TIME;
	}
	
	/// <summary>
	/// Builds a local opponent with no network. This side acts as master and serves first. The
	/// opponent gets a random name, a flag from 0 to 39, and a face taken from GetLockCostume when
	/// more than five are listed, otherwise from 0 to 79; skin, shirt and shorts all reuse that
	/// face id. Setup uses MakeMulti(0, 0), while enviroFieldNum is still randomised for
	/// GetFieldId.
	/// </summary>
	void startGhostMatch() {
		searchFailCnt = 0;
		ghostWillStrike = 0;
		ghostStrikeWait = 0f;
		ghostStrikeCnt = UnityEngine.Random.Range((int)GHOST_STRIKE_V.x, (int)GHOST_STRIKE_V.y);
		MatchInvite = MATCH_TYPE.MM_GHOST;
		enviroFieldNum = UnityEngine.Random.Range(0, 11);
		IsServer = true;		//----for prepare match
		IsFirstBall = true;
		IsFieldUSA = (UnityEngine.Random.value > 0.5f) ? true : false;
		PersistenceData.Instance.SaveData.TournamentsData.T_Multi.MakeMulti(0, 0, false);
		
		this.OpponentId = "0";
		OpponentInfo.Name = getRandomName();
		OpponentInfo.Flag = UnityEngine.Random.Range(0, 40);
		List<int> lockedCostumes = PersistenceData.Instance.SaveData.GetLockCostume();
		if (lockedCostumes.Count > 5) {
			OpponentInfo.FaceId = lockedCostumes[UnityEngine.Random.Range(0, lockedCostumes.Count)];
		} else {
			OpponentInfo.FaceId = UnityEngine.Random.Range(0, 80);
		}
		OpponentSkin = OpponentInfo.FaceId;
		OpponentShirt = OpponentInfo.FaceId;
		OpponentShorts = OpponentInfo.FaceId;
		goToTournamentMulti();
	}
	
	/// <summary>
	/// Schedules the ghost's return, which Update carries out after a delay of 0 to 0.1 seconds.
	/// </summary>
	public void GhostStrike() {
		this.ghostWillStrike = 1;
		ghostStrikeWait = UnityEngine.Random.Range(GHOST_STRIKE_DELAY.x, GHOST_STRIKE_DELAY.y);
	}

	/// <summary>
	/// Invite path: it refuses and disconnects when SaveData.Terms is false, and otherwise starts a
	/// new invite match with empty scores.
	/// </summary>
	void HandleActionPlayerAcceptedInvitation(GK_MatchType matchType, GK_Invite invite)  {
		if (!PersistenceData.Instance.SaveData.Terms) {
			Disconnect();
			return;
		}
		ScoreTabel.Clear();
		this.MatchInvite = MATCH_TYPE.MM_INVITE;
		GameCenter_RTM.Instance.StartMatchWithInvite(invite, true);
	}
	
	/// <summary>
	/// Only a PEER_TO_PEER request opens the matchmaking UI, sized to exactly the number of
	/// recipients.
	/// </summary>
	void HandleActionPlayerRequestedMatchWithRecipients(GK_MatchType matchType, string[] recepientIds, GK_Player[] recepients) {
		if (!PersistenceData.Instance.SaveData.Terms) {
			Disconnect();
			return;
		}
		ScoreTabel.Clear();
		if (matchType == GK_MatchType.PEER_TO_PEER) {
			GameCenter_RTM.Instance.FindMatchWithNativeUI(recepientIds.Length, recepientIds.Length, string.Empty, recepientIds);
		}
	}
	
	/// <summary>
	/// A player who connects adds 5 seconds to the search. A drop during play ends the game: a win
	/// here if the opponent dropped, a loss if anyone else did. The waiting screen is hidden unless
	/// a search is still running, and an invite match forgets its scores and marks the opponent not
	/// ready. checkForMatchStart then runs for every state change.
	/// </summary>
	void HandleActionPlayerStateChanged(GK_Player player, GK_PlayerConnectionState state, GK_RTM_Match match)  {
		Debug.Log(State + "      ___ STATE:       Player State Changed " + player.Alias + " state: " + state.ToString());
		switch(state) {
		case GK_PlayerConnectionState.STATE_CONNECTED:
			this.searchTime += 5;
			break;
			
		case GK_PlayerConnectionState.STATE_DISCONNECTED :
			if (State == M_STATE.M_PLAYING || State == M_STATE.M_WAIT_SERVE) {
				State = M_STATE.M_DISCONNECTED;
				if (player.Id.Equals(OpponentId)) {
					MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
				} else {
					MonoBehaviourSingleton<MindBeh>.Instance.EndGameLose();
				}
			}
			if (State != M_STATE.M_SEARCHING) {
				this.Close();
			}
			if (MatchInvite == MATCH_TYPE.MM_INVITE) {
				ScoreTabel.Clear();
				MonoBehaviourSingleton<MenuLogic>.Instance.MenuTableMultiplayer.OpponentReady(false);
			}
			break;
		}
		checkForMatchStart();
	}
	
	void HandleActionMatchStarted(GK_RTM_MatchStartedResult result)  {
		Debug.Log("___ MATCH STARTED:        " + result.IsSucceeded + "     :" + GameCenter_RTM.Instance.CurrentMatch);
		if (result.IsSucceeded) {
			this.searchTime += 5.0f;
			checkForMatchStart();
		}
	}
	
	/// <summary>
	/// Moves an idle, dropped or searching side to M_CONNECTED once the match expects no more
	/// players; Update then starts the setup.
	/// </summary>
	void checkForMatchStart() {
		GK_RTM_Match match = GameCenter_RTM.Instance.CurrentMatch;
		if (match != null) {
			if (State == M_STATE.M_INVALID || State == M_STATE.M_DISCONNECTED || State == M_STATE.M_SEARCHING) {
				if (match.ExpectedPlayerCount == 0) {
					State = M_STATE.M_CONNECTED;
				}
			}
		}
		if (match != null) {
			Debug.Log(this.State + "    ___ checkForMatchStart"
			          + "       ExpectedPlayerCount:   "  + match.ExpectedPlayerCount);
		}
	}
	
	/// <summary>
	/// Decodes the bytes as UTF-8 and hands the text to the same parser used for room messages.
	/// </summary>
	void HandleActionDataReceived(GK_Player player,  byte[] data)  {
		UTF8Encoding encoding = new UTF8Encoding();
  		string str = encoding.GetString(data); 
		Debug.Log("___ RECIVE DATA        " + str + "     ");
		
		ParseIncomingData(str);
	}
	
	/// <summary>
	/// Dispatches on the first character. Each numeric field goes through TryParse, and a short or
	/// bad message is dropped whole before any state changes, so a broken P or C never leaves the
	/// opponent data half updated.
	/// </summary>
	void ParseIncomingData(string str) {
		if (string.IsNullOrEmpty(str)) {
			return;
		}
		// P is taken once per setup: receivePrepare blocks the master's resends until Disconnect
		// or a rematch clears it. Receiving P makes this side the slave whatever IsServer held
		// before.
		if (str[0].Equals('P') && !receivePrepare) {
			string[] data = str.Split(';');
			int bgNum, fieldNum, skin, shirt, shorts, flag, faceId;
			bool fieldUSA;
			if (data.Length < 12 ||
				!int.TryParse(data[1], out bgNum) ||
				!int.TryParse(data[2], out fieldNum) ||
				!bool.TryParse(data[3], out fieldUSA) ||
				!int.TryParse(data[4], out skin) ||
				!int.TryParse(data[5], out shirt) ||
				!int.TryParse(data[6], out shorts) ||
				!int.TryParse(data[10], out flag) ||
				!int.TryParse(data[11], out faceId)) {
				return;
			}
			this.IsServer = false;
			receivePrepare = true;
			//----scene settings
			enviroBgNum = bgNum;
			enviroFieldNum = fieldNum;
			IsFieldUSA = fieldUSA;
			PersistenceData.Instance.SaveData.TournamentsData.T_Multi.MakeMulti(enviroBgNum, enviroFieldNum, false);
			//----opponent's costume settings
			OpponentSkin = skin;
			OpponentShirt = shirt;
			OpponentShorts = shorts;
			
			// isInvite in the reply reflects this side's MatchInvite before it takes the master's
			// flag, and the message never turns an invite match into a normal one.
			string isInvite = "0";
			if (MatchInvite == MATCH_TYPE.MM_INVITE) {
				isInvite = "1";
			}
			if (MatchInvite != MATCH_TYPE.MM_INVITE) {
				if (data[7].Equals("1")) {
					MatchInvite = MATCH_TYPE.MM_INVITE;
				} else {
					MatchInvite = MATCH_TYPE.MM_NORMAL;
				}
			}
			// "1" means this side serves first; see the isFirst note where the master builds P.
			if(data[8].Equals("1")) {
				IsFirstBall = true;//---im fisr because he said im first
			} else {
				IsFirstBall = false;//---im not fisr because he said im not first
			}
			
			OpponentInfo.Name = data[9];
			OpponentInfo.Flag = flag;
			OpponentInfo.FaceId = faceId;
			//-----
			sendToPlayer("C;" +
				PersistenceData.Instance.SaveData.SkinIndex + ";" +
				PersistenceData.Instance.SaveData.ShirtIndex + ";" +
				PersistenceData.Instance.SaveData.ShortsIndex + ";" +
				isInvite + ";" +
				MonoBehaviourSingleton<GCManager>.Instance.MyName + ";" +
				MonoBehaviourSingleton<GCManager>.Instance.MyFlagId + ";" +
				PersistenceData.Instance.SaveData.SkinIndex);
			
			// The slave starts the game right after replying, without waiting to learn whether C
			// arrived.
			goToTournamentMulti();
		} else if (str[0].Equals('C')) {
			// C layout: [1..3] skin, shirt and shorts, [4] isInvite, [5] name, [6] flag, [7]
			// FaceId.
			string[] data = str.Split(';');
			int skin, shirt, shorts, flag, faceId;
			if (data.Length < 8 ||
				!int.TryParse(data[1], out skin) ||
				!int.TryParse(data[2], out shirt) ||
				!int.TryParse(data[3], out shorts) ||
				!int.TryParse(data[6], out flag) ||
				!int.TryParse(data[7], out faceId)) {
				return;
			}
			OpponentSkin = skin;
			OpponentShirt = shirt;
			OpponentShorts = shorts;
			if (MatchInvite != MATCH_TYPE.MM_INVITE) {
				if (data[4].Equals("1")) {
					MatchInvite = MATCH_TYPE.MM_INVITE;
				} else {
					MatchInvite = MATCH_TYPE.MM_NORMAL;
				}
			}
			OpponentInfo.Name = data[5];
			OpponentInfo.Flag = flag;
			OpponentInfo.FaceId = faceId;
			goToTournamentMulti();
		} else if (str[0].Equals('0')) {
			if (str.Length < 2) {
				return;
			}
			// Substring(2) skips the "0;" prefix, leaving six '|' fields: ball position, end court
			// and direction (each as x$y$z), strike type as an int, speed, and the perfect flag. A
			// two-character message splits into one field and is dropped.
			string[] data = str.Substring(2).Split('|');
			Vector3 ballPos, endCourt, dir;
			int strikeType;
			double ballSpeed;
			bool isPerfection;
			if (data.Length < 6 ||
				!tryParseVector(data[0], out ballPos) ||
				!tryParseVector(data[1], out endCourt) ||
				!tryParseVector(data[2], out dir) ||
				!int.TryParse(data[3], out strikeType) ||
				!double.TryParse(data[4], out ballSpeed) ||
				!bool.TryParse(data[5], out isPerfection)) {
				return;
			}
			// The received strike overwrites StrikeDataToSend. A SERVE_DOWN strike is the opening
			// serve and moves the match from M_WAIT_SERVE to M_PLAYING.
			ServerMultiLogic instance = MonoBehaviourSingleton<ServerMultiLogic>.Instance;
			instance.StrikeDataToSend.BallPosition = ballPos;
			instance.StrikeDataToSend.EndCourt = endCourt;
			instance.StrikeDataToSend.Dir = dir;
			instance.StrikeDataToSend.StrikeType = (Player.STRIKE_TYPE)strikeType;
			instance.StrikeDataToSend.IsPerfect = isPerfection;
			instance.StrikeDataToSend.BallSpeed = (float)ballSpeed;
			if (instance.StrikeDataToSend.StrikeType == Player.STRIKE_TYPE.SERVE_DOWN) {
				MonoBehaviourSingleton<MindBeh>.Instance.PlayerUp.PrepareToServe();
				MonoBehaviourSingleton<MindBeh>.Instance.TxtNetInfo.gameObject.SetActive(false);
				State = M_STATE.M_PLAYING;
			} else {
				MonoBehaviourSingleton<MindBeh>.Instance.PlayerUp.PrepareToStrike();
			}
		} else if (str[0].Equals('L')) {
			State = M_STATE.M_INVALID;
			MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
		} else if (str[0].Equals('M')) {
			State = M_STATE.M_INVALID;
			MonoBehaviourSingleton<MindBeh>.Instance.EndGameLose();
		} else if (str[0].Equals('R')) {//-----send to Rematch other's side
			// Clears receivePrepare so the coming rematch P is taken, and records for Update that
			// the opponent wants a rematch.
			receivePrepare = false;
			OpponentReadyRematch = true;
			MonoBehaviourSingleton<MenuLogic>.Instance.MenuTableMultiplayer.OpponentReady(true);
		}
	}
	
	/// <summary>
	/// Parses "x$y$z" into a Vector3. Extra parts are ignored, and any failure leaves v at zero and
	/// returns false.
	/// </summary>
	bool tryParseVector(string s, out Vector3 v) {
		v = Vector3.zero;
		string[] parts = s.Split('$');
		double x, y, z;
		if (parts.Length < 3 || !double.TryParse(parts[0], out x) ||
			!double.TryParse(parts[1], out y) || !double.TryParse(parts[2], out z)) {
			return false;
		}
		v = new Vector3((float)x, (float)y, (float)z);
		return true;
	}

	public void Close() {
		showWaitingSreen(false, false);
	}

	/// <summary>
	/// Sends reliably to every room participant; with no room or no participants the message is
	/// dropped without a word.
	/// </summary>
	void sendToPlayer(string msg) {
		Debug.Log("RTM Android: before send");
		LastMessageSent = msg;
		if(GooglePlayRTM.Instance.currentRoom == null || GooglePlayRTM.Instance.currentRoom.participants.Count == 0) {
			return;
		} else {
			Debug.Log("RTM Android: after send");
			UTF8Encoding encoding = new UTF8Encoding();
  			byte[] data = encoding.GetBytes(msg); 
  			Debug.Log("RTM Android: Sending data: " + msg);
			Debug.Log("RTM Android: Participants count: " + GooglePlayRTM.Instance.currentRoom.participants.Count);
			GooglePlayRTM.Instance.SendDataToAll(data, GP_RTM_PackageType.MessageType_RELIABLE);
		}
	}
	
	/// <summary>
	/// Strike message: "0;" followed by the '|'-separated fields from StrikeDataToSend.GetData,
	/// read back by the '0' branch of ParseIncomingData.
	/// </summary>
	public void SendStrikeData() {
		//---------------
		sendToPlayer("0;" + StrikeDataToSend.GetData());
		//---------------
	}
	
	/// <summary>
	/// Tells the opponent it has won. Setting State to idle first stops the response timer in
	/// Update.
	/// </summary>
	public void SendPlayerLose() {
		State = M_STATE.M_INVALID;
		sendToPlayer("L;");
	}

	/// <summary>
	/// The first invite match sets multiUnlockInvite and TipMultiplayer and saves. The scene switch
	/// happens in afterGoToTournamentMulti, passed as the fade-out callback.
	/// </summary>
	void goToTournamentMulti() {
		if (MatchInvite == MATCH_TYPE.MM_INVITE) {
			if (!PersistenceData.Instance.SaveData.multiUnlockInvite) {
				PersistenceData.Instance.SaveData.multiUnlockInvite = true;
				PersistenceData.Instance.SaveData.TipMultiplayer = true;
				PersistenceData.Instance.Save();
			}
		}
		MonoBehaviourSingleton<MenuLogic>.Instance.Fade.FadeOut(afterGoToTournamentMulti, Color.black);
	}
	
	/// <summary>
	/// Records normal and ghost opponents under the current tournament slot, resets the search and
	/// rematch flags, swaps the menu for gameplay and leaves State at M_WAIT_SERVE. The side that
	/// does not serve first starts the NOT_RES_TIME timer while it waits for the opponent's first
	/// serve.
	/// </summary>
	void afterGoToTournamentMulti() {
		if (MatchInvite == MATCH_TYPE.MM_NORMAL || MatchInvite == MATCH_TYPE.MM_GHOST) {//--save opponent data
			int tournamentIndex = PersistenceData.Instance.SaveData.TournamentsData.T_Multi.CurrPlayerNum;
			PersistenceData.Instance.SaveData.TournamentsData.SaveMultiOpponent(ref OpponentInfo, tournamentIndex);
		}
		searchFailCnt = 0;
		OpponentReadyRematch = false;
		SendToOpponentRematch = false;
		RematchStarted = false;
		waitResponse = false;
		MonoBehaviourSingleton<MenuLogic>.Instance.GoToGamePlay();
		MonoBehaviourSingleton<MenuLogic>.Instance.Fade.FadeIn(null, Color.black);
		MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.StartTournamentMulti();
		MonoBehaviourSingleton<MenuLogic>.Instance.CloseMenu();
		this.Close();
		State = M_STATE.M_WAIT_SERVE;
		if (!IsFirstBall) {
			MonoBehaviourSingleton<ServerMultiLogic>.Instance.CheckResponseTime(true);
		}
	}
	
	public void EndPlaying() {
		State = M_STATE.M_PLAYING_END;
	}
	
	/// <summary>
	/// Only invite matches keep a tally, keyed by OpponentId. The record starts at 0:0 on first use
	/// and is written back after the increment.
	/// </summary>
	public void EndMatch(bool win) {
		State = M_STATE.M_END;
		if (MatchInvite == MATCH_TYPE.MM_INVITE) {
			if (!ScoreTabel.Contains(OpponentId)) {
				ScoreTabel.Add(OpponentId, new ScoreRecord(0, 0));
			}
			ScoreRecord score = (ScoreRecord)ScoreTabel[OpponentId];
			if (win) {
				score.Me ++;
			} else {
				score.Opponent ++;
			}
			ScoreTabel[OpponentId] = score;
		}
	}
	
	/// <summary>
	/// Returns null when no invite game against that id has ended yet.
	/// </summary>
	public ScoreRecord GetScore(string id) {
		if (ScoreTabel.Contains(id)) {
			return (ScoreRecord)ScoreTabel[id];
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// Leaves the room and hides the waiting screen. The popup is optional so that a silent
	/// fallback such as the ghost match can reuse this.
	/// </summary>
	void cancelSearching(bool showDialog) {
		this.State = M_STATE.M_INVALID;
		GooglePlayRTM.Instance.LeaveRoom();
		if (showDialog) {
			MonoBehaviourSingleton<MenuLogic>.Instance.PopupInfo.Show("MENU_MULTIPLAYER_NO_OPPONENT_MSG");
		}
		this.Close();
	}
		
	/// <summary>
	/// Announces a rematch with R; the master starts the new setup in Update once the opponent's R
	/// has also arrived.
	/// </summary>
	public void Rematch() {
		sendToPlayer("R;");
		State = M_STATE.M_REMATCH;
		SendToOpponentRematch = true;
	}
	
	/// <summary>
	/// Full teardown, used on the setup timeout and when terms are refused: it leaves the room,
	/// lets the screen sleep again, forgets the invitation ids and re-enables Cancel.
	/// </summary>
	public void Disconnect() {
		receivePrepare = false;
		State = M_STATE.M_DISCONNECTED;
		GooglePlayRTM.Instance.LeaveRoom();
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		InviteId = receivedInviteId = null;
		CancelButton.SetState(UIButtonColor.State.Normal, true);
		Close();
	}

	public string GetOpponentId() {
		return OpponentId;
	}
	
	public int GetFieldId() {
		return enviroFieldNum;
	}
	
	public bool IsSendToPlayerOpponent() {
		return SendToOpponentRematch;
	}

	/// <summary>
	/// Arms or stops the NOT_RES_TIME watchdog; ghost matches never arm it.
	/// </summary>
	public void CheckResponseTime(bool turnOn) {
		if (MatchInvite == MATCH_TYPE.MM_GHOST) {
			return;
		}
		if (turnOn) {
			waitResponse = true;
			responseTime = NOT_RES_TIME;
		} else {
			waitResponse = false;
			responseTime = 0f;
		}
	}
	
	/// <summary>
	/// Picks one entry at random as a ghost opponent's display name.
	/// </summary>
	string getRandomName() {
		string[] firstNames = {
			"_Dottie_", "Rusty", "Shark", "Uncle", "16_Iron_16", "&&Zen&&", "Zer__o",
			"Capitan_8", "Andisie", "Anglector", "Arch-dions", "Birdiosoti",
			"BlondGato", "Blondield", "Compasabo", "++CornySilly", "Corpo 6rti",
			"==Cymtelun", "Desit-ype", "Diagonalli", "Dood o1", "Fldxtecti",
			"Footsfora", "Gon-itani", "45_Gurlynnetfu", "((HearHip))", "Heartlement",
			"Khalitgro", "Knoardan", "++Lairdi_sys", "Lawney fuji", "Littlesity",
			"NothingMiracle", "??Onicures??", "-Pitcher9", "PoolEEnvic", ".RelaxHerald.",
			"Rounderle", "19Xynoxi", "Rissul", "<Danorskel>", "Ovesu",
			"Norisler 34", "Ina'ther", ":) E2mpolo", "Hi30nnys", "Olyeo", "Titac", "Duid", "Noragi",
			"Worir", "Echst", "Tana2ng", "Deid", "!!Ageuid'll", "Osiz",
			"4K Cutyro 15", "Schotindra", "Aroun'i", "Lech4rad", "Ild'taia", "Ang'nys", "Taskel", "CiNoj",
			"Shoobwor", "Ita3no", "Elis5a", "Legusk	", "Kitali", "Zonit", "Awori", "Undper", "Dansul",
			"Sayang", "Itheri", "?Ninban?", "Enthik", "?Tas _!_ at", ":)Liale",
			"ISSmor", "Kinen45th", "Queranper", "Radulye", "Sucir", "Atg12ard",
			"Untasas:)", "Cewid", "Awas1@", "Alekel", "Rakseru 5", "Yervor",
			"Dra709nachiau", "Huvesine", "Ialde", "Augheph4", "Mexysi", "Ustgan", "It'it",
			"Rod-is	", "Angbel", ":<Aw4nunt", "Omb__00", "Chap", "$$Yerl",
			"Queecho", "Poluend", "Hin'radi", "SaDer", "Ustem:)", "Iair", "Isamu",
			"Kimina", "_+Imold+-", "Lersor", "Seust", "Os'ryn_99", "Radskel", "^Rhear^",
			"Detem", "Boteld", "Warage", "Denenth", "Tylem1", "Burling", "Etan", "Gariard",
			"Eld'echu =", "Rishytur", ":D DrA5ir'u", "Kastia", "Yagee", "Lye'age$", "Ghaoash",
			"Niac 1", "Toeldiss", "Issning", "Fuser3", "Lyerak","Toral-ves", "Uny", "Ald'aw",
			"Wares", "Ouski", "12Aseust", "Perban", "Elmst", "Serraka", "4A rdem", "Aldbel", "HoRI6be",
			"66Teelque", "Tedentai", "77_Ryn'im", "Hisoy", "7H usyt", "Torryn", "UrntAIril"
		};
		return firstNames[UnityEngine.Random.Range(0, firstNames.Length)];
	}
	
	/// <summary>
	/// Cancel acts only during a search; in any other state it just plays the tap sound.
	/// </summary>
	public void ClickCancel() 
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		if (this.State != M_STATE.M_SEARCHING) {
			return;
		}
		this.State = M_STATE.M_INVALID;
		GooglePlayRTM.Instance.LeaveRoom();
		this.Close();
	}

	/// <summary>
	/// Quitting a running match counts as a loss.
	/// </summary>
	public void ForceQuitMatch() {
		Debug.Log("State:   " + State.ToString());
		if (State == M_STATE.M_PLAYING || State == M_STATE.M_WAIT_SERVE) {
			State = M_STATE.M_DISCONNECTED;
			MonoBehaviourSingleton<MindBeh>.Instance.EndGameLose();
		}
	}
	
	/// <summary>
	/// Draws the last strike position with x and z negated.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere(new Vector3(-StrikeDataToSend.BallPosition.x, StrikeDataToSend.BallPosition.y,
			-StrikeDataToSend.BallPosition.z), 0.2f);
	}










    // -------------------------------------
    // MultiPlayer
    // -------------------------
    void OnInvite(GP_Invite invitation) {
		// Only real-time invitations are handled. With SaveData.Terms false the invitation is
		// declined at once; otherwise a yes/no dialog shows the inviter's name in place of "[x]".
		Debug.Log("RTM Android: OnInvite");
		if (invitation.InvitationType != GP_InvitationType.TYPE_REAL_TIME) {
			return;
		}
		
		receivedInviteId = invitation.Id;
		if (PersistenceData.Instance.SaveData.Terms) {
			inviteDialog = AndroidDialog.Create(Localization.Get("MULTIPLAYER_INVITE_LABEL"), Localization.Get("MULTIPLAYER_INVITE_TEXT").Replace("[x]", invitation.Participant.DisplayName),
				Localization.Get("POPUP_RATEUS_BTN_YES"), Localization.Get("POPUP_RATEUS_BTN_NO"));
			inviteDialog.ActionComplete += OnInvManageDialogComplete;
		} else {
			GooglePlayRTM.Instance.DeclineInvitation(receivedInviteId);
		}
    }
    
	/// <summary>
	/// Yes marks an invite match, accepts it and shows the invitation waiting screen, whose back
	/// button does nothing; No declines, and other results are ignored.
	/// </summary>
	void OnInvManageDialogComplete(AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.YES:
			MatchInvite = MATCH_TYPE.MM_INVITE;
			GooglePlayRTM.Instance.AcceptInvitation(receivedInviteId);
			showWaitingSreen(true, true);
			break;
			
		case AndroidDialogResult.NO:
			GooglePlayRTM.Instance.DeclineInvitation(receivedInviteId);
			break;
		}
	}
	
	/// <summary>
	/// Accepting from outside the in-game dialog goes through the same Terms check and then opens
	/// the long-timeout searching screen.
	/// </summary>
	void ActionInvitationAccepted(GP_Invite invitation) {
		Debug.Log("RTM Android: ActionInvitationAccepted called");
		if (invitation.InvitationType != GP_InvitationType.TYPE_REAL_TIME) {
			return;
		}
		if (PersistenceData.Instance.SaveData.Terms) {
			MatchInvite = MATCH_TYPE.MM_INVITE;
			Debug.Log("RTM Android: Starting The Game");
			GooglePlayRTM.Instance.AcceptInvitation(invitation.Id);
			ShowInvitePlayerWindow();
		} else {
			Debug.Log("UnderAge no MultiplayerInvitations");
			GooglePlayRTM.Instance.DeclineInvitation(invitation.Id);
		}
	}
	/// <summary>
	/// A failed room creation only hides the waiting screen; State stays as it was, so a running
	/// search keeps counting down.
	/// </summary>
	void OnRoomCreated(GP_GamesStatusCodes code) {
		Debug.Log("RTM Android: Room Create Result:  " + code.ToString());
		if (code != GP_GamesStatusCodes.STATUS_OK) {
			Close();
		}
		
	}
	
	void OnJoinedRoom(GP_GamesStatusCodes code){
		Debug.Log("RTM Android: Joined to room: " + GooglePlayRTM.Instance.currentRoom.id + " with code: " + code.ToString());
		Debug.Log("RTM Android: participants cnt: " + GooglePlayRTM.Instance.currentRoom.participants.Count);
	}

	/// <summary>
	/// Moves to M_CONNECTED for Update to pick up, unless setup is already running, where it would
	/// start a second setup.
	/// </summary>
	void OnRoomConnected(GP_GamesStatusCodes code) {
		Debug.Log("RTM Android: OnRoomConnected result: " + code.ToString());
		if (code == GP_GamesStatusCodes.STATUS_OK) {
			if (State != M_STATE.M_PREPARE_MATCH) {
				State = M_STATE.M_CONNECTED;
			}
		}
	}
	
	
	/// <summary>
	/// Registers for invitations and loads the friend list on each sign-in; the friend handler
	/// unsubscribes itself after one call.
	/// </summary>
	void OnPlayerConnected(){
		Debug.Log("RTM Android: Player Connected");
		Debug.Log("RTM Android: Player Name: " + GooglePlayManager.Instance.player.name);
		
		GooglePlayInvitationManager.Instance.RegisterInvitationListener();
		
		
		GooglePlayManager.ActionFriendsListLoaded += OnFriendListLoaded;
		GooglePlayManager.Instance.LoadFriends();
	}
	
	/// <summary>
	/// Retries Connect every 0.5 seconds until Reconnect finds a connection or Terms is off.
	/// </summary>
	void OnPlayerDisconnected() {
		Debug.Log("RTM Android: Player Disconnected");
		Debug.Log("RTM Android: Scheduling reconnect...");
		InvokeRepeating("Reconnect", 0.5f, 0.5f);
	}
	
	public void Reconnect() {
		if (GooglePlayConnection.Instance.IsConnected || !PersistenceData.Instance.SaveData.Terms) {
			CancelInvoke("Reconnect");
		} else {
			GooglePlayConnection.Instance.Connect();
		}
	}
	
	/// <summary>
	/// A successful sign-in also sets M_CONNECTED, but Update acts on it only once an ACTIVE room
	/// exists.
	/// </summary>
	void OnConnectionResult(GooglePlayConnectionResult result) {
		Debug.Log("RTM Android: ConnectionResul:  " + result.code.ToString());
		if (result.IsSuccess) {
			State = M_STATE.M_CONNECTED;
		}
	}
	
	
	/// <summary>
	/// Drops a message identical to the last one processed, such as a P resend with unchanged
	/// content, before it reaches the parser.
	/// </summary>
	void OnGCDataReceived(GP_RTM_Network_Package package) {
		
		Debug.Log("RTM Android: BEFORE OnGCDataReceived:  ");
		
		UTF8Encoding encoding = new UTF8Encoding();
  		string str = encoding.GetString(package.buffer); 

		if (!string.IsNullOrEmpty(LastProcessedMessage) && str==LastProcessedMessage) {
			return;
		}
		
  		LastProcessedMessage = str;
		
		
		
  		Debug.Log("RTM Android: OnGCDataReceived:  " + str);
		ParseIncomingData(str);
	}

	 /// <summary>
	 /// Fills at most the first three Friends slots, in list order.
	 /// </summary>
	 void OnFriendListLoaded(GooglePlayResult result) {
        Debug.Log("RTM Android: OnFriendListLoaded: " + result.Message);
        GooglePlayManager.ActionFriendsListLoaded -= OnFriendListLoaded;
        if(result.IsSucceeded) {
        	Debug.Log("RTM Android: Friends Load Success");
        	int i = 0;
			foreach(string id in GooglePlayManager.Instance.friendsList) {
				if (i < 3) {
					Friends[i].SetFriendId(id);
				}
				++i;
			}
        	
        }
    }
    
	void OnDisconnectedFromRoom() {
		Debug.Log("RTM Android: OnDisconnectedFromRoom: state = "  + State.ToString());
		// Losing the room mid-match counts as a win. In any other state (no match running) it only
		// marks the opponent as not ready.
		if (State == M_STATE.M_PLAYING || State == M_STATE.M_WAIT_SERVE) {
			MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
		} else {
			MonoBehaviourSingleton<MenuLogic>.Instance.MenuTableMultiplayer.OpponentReady(false);
		}
		// Clearing InviteId lets a room later created by this player count as master again.
		InviteId = receivedInviteId = null;
		CancelButton.SetState(UIButtonColor.State.Normal, true);
	}
	
    void OnLeftRoom(GP_RTM_Result result) {
		Debug.Log("RTM Android: OnLeftRoom with result: " + result);
		InviteId = receivedInviteId = null;
		CancelButton.SetState(UIButtonColor.State.Normal, true);
	}
	
	void OnMessageDelivered(GP_RTM_ReliableMessageDeliveredResult result) {
		Debug.Log("RTM Android: Message Delivered status: " + result.status.ToString());
		Debug.Log("RTM Android: Message Delivered data: " + Convert.ToString(result.Data));
	}
	
	void OnMessageSent(GP_RTM_ReliableMessageSentResult result) {
		Debug.Log("RTM Android: Message Sent status: " + result.status.ToString());
		Debug.Log("RTM Android: Message Sent data: " + result.Data);
	}
	
	void OnPeerJoined(string[] participantIds) {
		Debug.Log("RTM Android: OnPeerJoined");
		for(int i = 0; i < participantIds.Length; i++) {
			Debug.Log("RTM Android: " + participantIds[i]);
		}
	}
	
	void OnRoomUpdated(GP_RTM_Room room) {
		Debug.Log("RTM Android: OnRoomUpdated: " + room.status.ToString());
	}
	
	void OnPeersDisconnected(string[] participantIds) {
		Debug.Log("RTM Android: OnPeersDisconnected");
		for(int i = 0; i < participantIds.Length; i++) {
			Debug.Log("RTM Android: " + participantIds[i]);
		}
	}
	
	void OnPeersConnected(string[] participantIds) {
		Debug.Log("RTM Android: OnPeersConnected");
		for(int i = 0; i < participantIds.Length; i++) {
			Debug.Log("RTM Android: " + participantIds[i]);
		}
	}
	
	void OnActionInvitationInboxClosed(AN_InvitationInboxCloseResult result) {
		Debug.Log("RTM Android: OnActionInvitationInboxClosed with result: " + result.ResultCode.ToString());
	}

	/// <summary>
	/// Coming back from pause during a match is a loss; outside a match it quietly abandons any
	/// search or room.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (!pause) {
			if (State == M_STATE.M_PLAYING || State == M_STATE.M_WAIT_SERVE) {
				MonoBehaviourSingleton<MindBeh>.Instance.EndGameLose();
			} else {
				//----resume
				cancelSearching(false);
			}
		}
	}
	
	/// <summary>
	/// Losing focus counts as a loss only in M_PLAYING, not while waiting for the serve.
	/// </summary>
	void OnApplicationFocus(bool focus)  {
		if (!focus) {
			if (State == M_STATE.M_PLAYING) {
				MonoBehaviourSingleton<MindBeh>.Instance.EndGameLose();
			}
		}
	}
}
