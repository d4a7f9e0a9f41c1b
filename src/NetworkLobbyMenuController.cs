/*
 * Drives the room lobby for a networked team match. It fills fixed red and blue slot arrays from
 * the room's player list, shows ready markers and the host crown, and runs a five-second countdown
 * before asking the server to start. OnEnable goes back at once when offline or disconnected;
 * otherwise it rebuilds the slots, which also finds the local player's entry and stores it in
 * _myInfo. Network handlers reach the public methods through the static _instance set in Awake.
 * Host checks compare the local object id with the room's host object id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetworkLobbyMenuController : MonoBehaviour {
	/// <summary>
	/// One on-screen slot; info is null while the slot is empty, and the team counts rely on that.
	/// </summary>
	[System.Serializable]
	public class Player
	{
		public SpriteText _textName = null;
		public UIButton _btnReady = null;
		public SpriteText _textDesc = null;
		public SpriteText _textKD = null;
		
		[HideInInspector]
		public obritia.Game.CharacterTotalInfo info = null;
	};
	
	public UIButton		_iconCrown = null;
	
	public Player[]		_redPlayers = null;
	public Player[]		_bluePlayers = null;
	public UIButton		_btnReadyOrStart = null;
	public SpriteText	_textRoomTitle = null;
	public SpriteText	_textRoomNo = null;
	public SpriteText	_textRedTeamTitle = null;
	public SpriteText	_textBlueTeamTitle = null;
	public SpriteText	_textGameTypeTitle = null;
	public SpriteText	_textGameType = null;
	public SpriteText	_textTimeTitle = null;
	public SpriteText	_textTime = null;
	public SpriteText	_textPointTitle = null;
	public SpriteText	_textPoint = null;
	public SpriteText	_textStageTitle = null;
	public SpriteText	_textStage = null;
	public SpriteText	_textNotice = null;

	static public NetworkLobbyMenuController	_instance = null;
	
	/// <summary>
	/// The local player's entry in the room list, set by createPlayerButtons; it stays null when
	/// the local id is not in the list.
	/// </summary>
	private obritia.Game.CharacterTotalInfo _myInfo = null;
	
	void Awake()
	{
		_instance = this;
		
		_textRedTeamTitle.Text = TorchStringTable.Instance.GetString ("red", true);
		_textBlueTeamTitle.Text = TorchStringTable.Instance.GetString ("blue", true);
		
		_textGameTypeTitle.Text = TorchStringTable.Instance.GetString ("game_type", true) + ":";
		_textGameType.Text = TorchStringTable.Instance.GetString ("stage_deathmatch", true);

		_textTimeTitle.Text = TorchStringTable.Instance.GetString ("game_time", true) + ":";
		_textTime.Text = string.Format(TorchStringTable.Instance.GetString ("min_a", true), RoomListMenuController.Instance._timeLimitInMinutes);

		_textPointTitle.Text = TorchStringTable.Instance.GetString ("target_score", true) + ":";
		_textPoint.Text = RoomListMenuController.Instance._targetScore.ToString();

		_textStageTitle.Text = TorchStringTable.Instance.GetString ("map_name", true) + ":";
		_textStage.Text = TorchStringTable.Instance.GetString ("map_castle_pvp", true);

		_textNotice.Text = string.Empty;
	}
	
	// Use this for initialization
	void Start ()
	{
		MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("notice_room_chat", true));
	}
	
	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		// Offline mode or a dropped socket sends the menu back before any room data is read.
		if ( Network.Instance._offlineMode || Network.Instance.GetSocket().IsConnected() == false )
		{
			MenuManager.Instance.MenuBack();
			return;
		}
		
		if ( JDConfig.Instance.IsPVP() )
			_textRoomTitle.Text = TorchStringTable.Instance.GetString ("stage_deathmatch", true);

		_textRoomNo.Text = "#" + Network.Instance._roomContext.roomNo_.ToString();
		// Cleared so that an entry from an earlier room is not kept if the local player is missing
		// from this list.
		_myInfo = null;
		createPlayerButtons();
		
		MenuManager.Instance.Toggle3DBackGround(false);
		MenuManager.Instance.ShowMenuButtons(false);
		MenuManager.Instance.ShowChatButton(true);
		MenuManager.Instance.HideLocalPC(null);
		
		// Sends ready for the local player when they are not ready yet; readyPlayerButton shows
		// the host as ready in any case.
		if ( _myInfo != null && _myInfo.ready == false )
			Network.Instance.SendReadyGameReq(true);

		// The local PC takes the object id held in the room context; later amIHost checks and slot
		// matching compare against this replaced id.
		ObjectManager.Instance.ReplaceLocalPCObjectId(ObjectManager.Instance.GetLocalPCObjectId(), Network.Instance._roomContext.objectId_);

		RoomListMenuController.Instance.SetEnterLevel();
	}
	
	void OnMenuBack()
	{
		// Stops a running countdown so that it cannot send a start request after the player
		// leaves.
		StopCoroutine("Process_AutoStartTimer");
		MenuManager.Instance.ShowMenuButtons(true);
		Network.Instance.SendLeaveRoom();
	}
	
	/// <summary>
	/// Counts down in five steps, each showing the seconds left for 0.9 s and then a blank for 0.1
	/// s (5, 4, 3, 2, 1). After that the host, or any player in a room already playing, sends the
	/// start request, and after 2 s they get the button back. StartGameScene stops the coroutine
	/// when the answer arrives.
	/// </summary>
	IEnumerator Process_AutoStartTimer()
	{
		// 금지
		_btnReadyOrStart.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		for ( int i = 0; i < 5; ++i )
		{
			_textNotice.Text = string.Format(TorchStringTable.Instance.GetString ("start_after_sec_a", true), 5 - i);
			yield return new WaitForSeconds(0.9f);
			_textNotice.Text = string.Empty;
			yield return new WaitForSeconds(0.1f);
		}
		
		if ( amIHost() || isPlaying() )
			Network.Instance.SendStartGameReq();
		
		yield return new WaitForSeconds(2f);
		
		// Checked again after the 2 s wait, because the host or the room state may change in the
		// meantime.
		if ( amIHost() || isPlaying() )
		{
			// 금지 해제
			_btnReadyOrStart.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		
		MenuManager.Instance.ShowMenuBackButton(true);
	}

	void OnBtnReadyOrStart()
	{
		// Only the host, or any player once the room is playing, may start; clicks from others do
		// nothing. Only the host sends the timer request, but both run the local countdown.
		if ( amIHost() || isPlaying() )
		{
			StopCoroutine("Process_ShowNotReady");
			StopCoroutine("Process_AutoStartTimer");
			if ( amIHost() )
				Network.Instance.SendStartGameTimerReq();
			StartCoroutine("Process_AutoStartTimer");
		}
	}
	
	protected bool amIHost()
	{
		if ( ObjectManager.Instance.GetLocalPCObjectId() == Network.Instance._roomContext.hostObjectId_ )
			return true;
		return false;
	}
	
	protected bool isPlaying()
	{
		return Network.Instance._roomContext.state_ == obritia.Game.RoomState.RS_Play;
	}
	
	void showReadyOrStartText()
	{
		_btnReadyOrStart.Text = TorchStringTable.Instance.GetString ("game_start", true);
		
		// The label is always the start text; the button is disabled while either team is empty,
		// e.g. 2 red and 0 blue, and otherwise enabled only for the host or in a playing room.
		if ( getRedTeamCount() == 0 || getBlueTeamCount() == 0 )
		{
			_btnReadyOrStart.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else
		{
			if ( amIHost() || isPlaying() )
			{
				// 레디 금지 해제
				_btnReadyOrStart.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else
			{
				// 레디 금지
				_btnReadyOrStart.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
	}
	
	/// <summary>
	/// Counts the filled slots, those with info set; getBlueTeamCount does the same for blue.
	/// </summary>
	protected uint getRedTeamCount()
	{
		uint ret = 0;
		foreach ( Player player in _redPlayers )
		{
			if ( player.info != null )
				++ret;
		}
		return ret;
	}
	
	protected uint getBlueTeamCount()
	{
		uint ret = 0;
		foreach ( Player player in _bluePlayers )
		{
			if ( player.info != null )
				++ret;
		}
		return ret;
	}
	
	/// <summary>
	/// Rebuilds both panels from scratch: every slot is cleared and hidden, then each room player
	/// fills the next free slot of its team in list order. Each team's player count must fit its
	/// slot array, since redI and blueI are not range-checked.
	/// </summary>
	protected void createPlayerButtons()
	{
		foreach ( Player player in _redPlayers )
		{
			player.info = null;
			player._textName.gameObject.SetActiveRecursively(false);
			player._textDesc.gameObject.SetActiveRecursively(false);
			player._textKD.gameObject.SetActiveRecursively(false);
		}
		
		foreach ( Player player in _bluePlayers )
		{
			player.info = null;
			player._textName.gameObject.SetActiveRecursively(false);
			player._textDesc.gameObject.SetActiveRecursively(false);
			player._textKD.gameObject.SetActiveRecursively(false);
		}

		int redI = 0;
		int blueI = 0;
		// Counts players across both teams and indexes deathMatchRecs_, so the records are taken
		// in the same order as players_.
		int i = 0;

		foreach ( obritia.Game.CharacterTotalInfo info in Network.Instance._roomContext.players_ )
		{
			Player player;
			if ( info.redTeam == true )
				player = _redPlayers[redI++];
			else
				player = _bluePlayers[blueI++];
			
			player.info = info;
			readyPlayerButton(player._btnReady, info);
			if ( Network.Instance._roomContext.hostObjectId_ == info.instanceInfo.objectId )
			{
				// Places the crown at a fixed offset to the left of and above the host's name.
				_iconCrown.transform.position = player._textName.transform.position + Vector3.left * 126 + Vector3.up * 8;
			}
			
			if ( ObjectManager.Instance.GetLocalPCObjectId() == info.instanceInfo.objectId )
			{
				_myInfo = info;
				
				// The local character gets its name and team so the in-game team matches the
				// lobby.
				TorchPCLocalController controller = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
				controller._OwnerNetId = info.simpleInfo.name;
				controller.SetTeamID(info.redTeam ? TorchCharacterController.TeamID.e_RedTeam : TorchCharacterController.TeamID.e_BlueTeam);
			}
			
			player._textName.gameObject.active = true;
			player._textDesc.gameObject.active = true;
			player._textKD.gameObject.active = true;
			
			// The name uses the font for that player's language id, so names in other scripts
			// render.
			TextAsset textAsset = TorchStringTable.Instance.GetFont((TorchStringTable.LangID)info.simpleInfo.langId);
			Material material = TorchStringTable.Instance.GetFontMaterial((TorchStringTable.LangID)info.simpleInfo.langId);
			player._textName.SetFont(textAsset, material);
			
			player._textName.Text = info.simpleInfo.name;
			player._textDesc.Text = "Lv." +info.simpleInfo.level;
			if ( JDConfig.Instance.IsPVP() && i < Network.Instance._roomContext.deathMatchRecs_.Count )
			{
				obritia.Game.DeathMatchRecord record = Network.Instance._roomContext.deathMatchRecs_[i];

				player._textKD.gameObject.active = true;
				player._textKD.Text = record.kill + " " + TorchStringTable.Instance.GetString ("kill", true);
				// English plural: 3 kills gets an "s", while 1 kill and 0 kill stay unchanged.
				if ( record.kill > 1 && TorchStringTable.GetLangId () == TorchStringTable.LangID.e_English )
					player._textKD.Text += "s";
			}
			
			++i;
		}
		
		// Refreshes the start button now that the team counts may have changed.
		showReadyOrStartText();
	}
	
	void readyPlayerButton(UIButton btn, obritia.Game.CharacterTotalInfo info)
	{
		// The ready marker shows for ready players and always for the host.
		if ( info.ready == true || info.instanceInfo.objectId == Network.Instance._roomContext.hostObjectId_ )
			btn.gameObject.SetActiveRecursively(true);
		else
			btn.gameObject.SetActiveRecursively(false);
	}
	public void RefreshPlayerList()
	{
		createPlayerButtons();
	}
	
	/// <summary>
	/// Updates one player's ready state in place without a rebuild. Hidden or empty slots are
	/// skipped, the search stops at the first match, and an unknown id changes nothing. The start
	/// button is refreshed only when the change is the local player's.
	/// </summary>
	public void SetReady(uint objectId, bool ready)
	{
		foreach ( Player player in _redPlayers )
		{
			obritia.Game.CharacterTotalInfo info = player.info;
			if ( player._textName.gameObject.active == false || info == null )
				continue;
			if (info.instanceInfo.objectId == objectId)
			{
				info.ready = ready;
				readyPlayerButton(player._btnReady, info);
				if ( info == _myInfo )
					showReadyOrStartText();
				return;
			}
		}
		
		foreach ( Player player in _bluePlayers )
		{
			obritia.Game.CharacterTotalInfo info = player.info;
			if ( player._textName.gameObject.active == false || info == null )
				continue;
			if (info.instanceInfo.objectId == objectId)
			{
				info.ready = ready;
				readyPlayerButton(player._btnReady, info);
				if ( info == _myInfo )
					showReadyOrStartText();
				return;
			}
		}
	}
	
	obritia.Game.CharacterTotalInfo getPlayer(uint objectId)
	{
		foreach ( obritia.Game.CharacterTotalInfo info in Network.Instance._roomContext.players_ )
		{
			if (info.instanceInfo.objectId == objectId)
				return info;
		}
		return null;
	}
	
	/// <summary>
	/// Unknown ids and moves to the same team are ignored. Otherwise the rebuild moves the player
	/// between panels, and the matching character, if it exists and is a PC, is given the new team.
	/// </summary>
	public void ChangeTeam(uint objectId, bool redTeam)
	{
		obritia.Game.CharacterTotalInfo info = getPlayer(objectId);
		if ( info == null )
			return;
		
		if ( redTeam == info.redTeam ) return;
		
		info.redTeam = redTeam;
		
		createPlayerButtons();
		
		Transform controller = ObjectManager.Instance.FindObject(objectId);
		if ( null != controller )
		{
			TorchCharacterController pc = controller.GetComponent<TorchCharacterController>();
			if ( null != pc && pc._isPC == true )
			{
				pc.SetTeamID(redTeam?TorchCharacterController.TeamID.e_RedTeam:TorchCharacterController.TeamID.e_BlueTeam);
			}				
		}
	}
	
	/// <summary>
	/// Called when the countdown is announced. It hides the back button so nobody leaves
	/// mid-countdown, and restarting the coroutine resets the count to 5.
	/// </summary>
	public void StartGameTimer()
	{
		MenuManager.Instance.ShowMenuBackButton(false);
		StopCoroutine("Process_AutoStartTimer");
		StartCoroutine("Process_AutoStartTimer");
	}
	
	/// <summary>
	/// Handles the start answer: the countdown stops and the host or playing players regain
	/// control. On failure it shows the not-ready notice for 2 s and returns false; on success it
	/// counts a death match start, marks the save data dirty and returns whether the game scene was
	/// entered.
	/// </summary>
	public bool StartGameScene(bool success)
	{
		StopCoroutine("Process_AutoStartTimer");

		if ( amIHost() || isPlaying() )
		{
			// 금지 해제
			_btnReadyOrStart.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			MenuManager.Instance.ShowMenuBackButton(true);
		}
		if ( success == false )
		{
			StartCoroutine("Process_ShowNotReady");
			return false;
		}

		PridaRix.JDGameData.GetStatistics().deathMatchStartCount ++;
		PridaRix.JDGameData.SetDirty ();
		return MenuManager.Instance.EnterGameScene(true);
	}
	
	IEnumerator Process_ShowNotReady()
	{
		_textNotice.Text = TorchStringTable.Instance.GetString ("not_all_ready", true);
		yield return new WaitForSeconds(2f);
		_textNotice.Text = string.Empty;
	}
}
