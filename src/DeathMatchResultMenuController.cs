/*
 * Shows the deathmatch scoreboard, both as a pause panel during the match and as a result screen
 * after it ends. Show stores the local team and the end notice, then activates the object, which
 * runs OnEnable. OnEnable reads DeathMatchContext to pick the title, buttons and scores, then
 * fills a record row for each player on each team. When the match has ended and a notice exists,
 * it also records a win or loss in saved statistics and starts a five-second countdown back to the
 * lobby. Every exit path goes through exitDeathMatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;

public class DeathMatchResultMenuController : MonoBehaviour
{
	public	SpriteText			_textTitle;
	
	public	SpriteText			_textRedPoint;
	public	SpriteText			_textRedTeamTitle;
	
	public	SpriteText			_textBluePoint;
	public	SpriteText			_textBlueTeamTitle;
	
	public	UIButton			_btnExitGame;
	public	UIButton			_btnOK;
	
	/// <summary>
	/// Header row. Awake fills its cells with column labels instead of player data.
	/// </summary>
	public	DeathMatchPlayerRecord	_recordTitle;
	/// <summary>
	/// Fixed pool of rows per team. Players beyond the array length are not shown.
	/// </summary>
	public	DeathMatchPlayerRecord[] _redPlayerRecords;
	public	DeathMatchPlayerRecord[] _bluePlayerRecords;
	
	/// <summary>
	/// Set by Show. It decides whether the notice's winner counts as a win or a loss for the local
	/// player.
	/// </summary>
	bool						_isRedTeam;
	/// <summary>
	/// Set by Show. While it is null the result branch is skipped, even after the match has ended.
	/// </summary>
	DeathMatchEndNoti			_endNoti;
	
	void Awake ()
	{
		// Starts hidden. Show later activates the object, and that runs OnEnable.
		gameObject.SetActiveRecursively(false);
		
		_recordTitle._textLevel.Text = TorchStringTable.Instance.GetString("level");
		_recordTitle._textID.Text = TorchStringTable.Instance.GetString("name");
		_recordTitle._textKill.Text = TorchStringTable.Instance.GetString("kill");
		_recordTitle._textDeath.Text = TorchStringTable.Instance.GetString("death");
		_recordTitle._textAssist.Text = TorchStringTable.Instance.GetString("assist");
		_recordTitle._textPoint.Text = TorchStringTable.Instance.GetString("score");
		
		_textRedTeamTitle.Text = TorchStringTable.Instance.GetString("red");;
		_textBlueTeamTitle.Text = TorchStringTable.Instance.GetString("blue");;
	}
	
	void OnEnable ()
	{
		// Marks a menu as open. PauseMenuController.OnPause reads this flag, and OnDisable clears
		// it.
		JDConfig.Instance._menuPhase = true;
		// Joystick off.
		
		TorchPCLocalController joystick = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if (null != joystick)
		{
			// Clears held input and turns off move mode so the character stops while the
			// scoreboard is up.
			joystick.ResetJoystickState();
			joystick._isJoystickMoveMode = false;
		}
		
		// Result mode needs both an ended match and a notice from Show. Otherwise the in-match
		// layout is used.
		if (DeathMatchContext.Instance.IsGameEnded() && _endNoti != null)
		{
			// 게임 종료.
			if (_endNoti.winner == DeathMatchEndNoti.Winner.e_Red)
			{
				// Red wins: a red local player gets a green win title and a win count, and a blue
				// player gets a red lose title and a loss count.
				if (_isRedTeam)
				{
					_textTitle.Text = "[#00FF00]" + TorchStringTable.Instance.GetString("win") + "![#FFFFFF]"; // 승리
					
					// Statistics.
					PridaRix.JDGameData.GetStatistics().deathMatchWinCount++;
					PridaRix.JDGameData.SetDirty();
				}
				else					
				{
					_textTitle.Text = "[#FF0000]" + TorchStringTable.Instance.GetString("lose") + "![#FFFFFF]"; // 패배
					
					// Statistics.
					PridaRix.JDGameData.GetStatistics().deathMatchLoseCount++;
					PridaRix.JDGameData.SetDirty();
				}
			}
			else if (_endNoti.winner == DeathMatchEndNoti.Winner.e_Blue)
			{
				if (_isRedTeam == false)
				{
					_textTitle.Text = "[#00FF00]" + TorchStringTable.Instance.GetString("win") + "![#FFFFFF]"; // 승리
					
					// Statistics.
					PridaRix.JDGameData.GetStatistics().deathMatchWinCount++;
					PridaRix.JDGameData.SetDirty();
				}
				else
				{
					_textTitle.Text = "[#FF0000]" + TorchStringTable.Instance.GetString("lose") + "![#FFFFFF]"; // 패배
					
					// Statistics.
					PridaRix.JDGameData.GetStatistics().deathMatchLoseCount++;
					PridaRix.JDGameData.SetDirty();
				}
			}
			else if (_endNoti.winner == DeathMatchEndNoti.Winner.e_Draw)
			{
				// A draw only changes the title; no statistics are recorded.
				_textTitle.Text = "[#FFFFFF]" + TorchStringTable.Instance.GetString("draw") + "![#FFFFFF]"; // 무승부
			}
			else
			{
				// Any winner value other than red, blue or draw shows the no-game text.
				_textTitle.Text = "[#FFFFFF]" + TorchStringTable.Instance.GetString("no_game") + "[#FFFFFF]"; // 게임 조건 미달
			}

			// After the match only OK is offered, because the countdown leads out anyway.
			_textTitle.gameObject.SetActiveRecursively(true);
			_btnOK.gameObject.SetActiveRecursively(true);
			_btnExitGame.gameObject.SetActiveRecursively(false);
			
			// Started by name so OnBtnOK can stop it with the same string.
			StartCoroutine("Process_CloseTimer");
		}
		else
		{
			// 게임 중.
			_textTitle.Text = TorchStringTable.Instance.GetString("stage_deathmatch");
			
			// During the match both buttons show. Exit leaves the room after a confirmation, and
			// OK resumes play.
			_btnOK.gameObject.SetActiveRecursively(true);
			_btnExitGame.gameObject.SetActiveRecursively(true);
			
			_btnExitGame.Text = TorchStringTable.Instance.GetString("exit");
			_btnOK.Text = TorchStringTable.Instance.GetString("continue_game");
		}
		
		// Scores are refreshed in both modes.
		_textBluePoint.Text = DeathMatchContext.Instance.BlueScore.ToString();
		_textRedPoint.Text = DeathMatchContext.Instance.RedScore.ToString();
		
		showPlayerRecords();
		
		// Lets child elements reposition themselves. No error is raised if none handle the
		// message.
		BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnDisable ()
	{
		if (null != JDConfig.Instance)
		{
			JDConfig.Instance._menuPhase = false;
		}
		
		if (null != ObjectManager.Instance)
		{
			TorchPCLocalController joystick = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
			if (null != joystick)
			{
				// Restores the move mode that OnEnable switched off.
				joystick._isJoystickMoveMode = true;
			}
		}
	}
	
	/// <summary>
	/// Both fields must be stored before activation, because activation runs OnEnable, which reads
	/// them.
	/// </summary>
	public void Show (bool isRedTeam, DeathMatchEndNoti endNoti)
	{
		_isRedTeam = isRedTeam;
		_endNoti = endNoti;
		
		gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Shows 5, 4, 3, 2, 1 on the OK button, one second apart, then leaves for the lobby. OnBtnOK
	/// stops it so the exit does not run twice.
	/// </summary>
	IEnumerator Process_CloseTimer ()
	{
		int remain = 5;
		
		while (remain != 0)
		{
			_btnOK.Text = TorchStringTable.Instance.GetString("ok") + " (" + remain + ")";
			yield return new WaitForSeconds(1.0f);
			--remain;
		}
		
		exitDeathMatch("lobby");
	}
	
	void OnBtnExitGame ()
	{
		// 모든 버튼 비활성화.
		int count = transform.GetChildCount();
		for (int i = 0; i < count; ++i)
		{
			// Hides every child so the scoreboard does not show behind the dialog. This object
			// itself stays active.
			transform.GetChild(i).gameObject.SetActiveRecursively(false);
		}
		
		// 제대로 나간다는 것을 다시 확인시킨다.
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("exit_confirm");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("pvp_exit_desc");
		// Only OK has a callback, so the room is left only after the player confirms.
		dialog._callbackOK = OnExitGameConfirmOK;
		
		// 보여주기.
		dialog.Show(true);
	}
	
	/// <summary>
	/// Tells the server first, then goes to the room list rather than the lobby.
	/// </summary>
	void OnExitGameConfirmOK (ModalDialogController dialog)
	{
		// 서버로 쏜다.
		Network.Instance.SendLeaveRoom();
		
		exitDeathMatch("roomlist");
	}
	
	/// <summary>
	/// After the match, OK leaves at once and cancels the countdown. During the match it only hides
	/// the menu, which runs OnDisable.
	/// </summary>
	void OnBtnOK ()
	{
		if (DeathMatchContext.Instance.IsGameEnded())
		{
			StopCoroutine("Process_CloseTimer");
			exitDeathMatch("lobby");
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void showPlayerRecords ()
	{
		// The last argument chooses which BP value from the end notice the rows show: redBp for
		// red, blueBp for blue.
		showPlayerRecords(DeathMatchContext.Instance._deathMatchInfo.redTeam.userInfos, _redPlayerRecords, true);
		showPlayerRecords(DeathMatchContext.Instance._deathMatchInfo.blueTeam.userInfos, _bluePlayerRecords, false);
	}
	
	void showPlayerRecords(List<DeathMatchInfoNoti.PerUserInfo> userInfos, DeathMatchPlayerRecord[] playerRecords, bool isRedTeam)
	{
		// Hides all rows first so rows from an earlier showing do not linger when fewer players
		// remain.
		foreach (var playerRecord in playerRecords)
		{
			playerRecord.gameObject.SetActiveRecursively(false);
		}

		// Next free row. It advances only for shown players, so the visible rows stay contiguous.
		int nextRecordIndex = 0;
		foreach (var userInfo in userInfos)
		{
			// Get user simple info.
			CharacterTotalInfo totalInfo = Network.Instance._roomContext.GetPlayer(userInfo.objectId);
			// Players missing from the room context are skipped and take no row.
			if (totalInfo == null)
				continue;

			// 비정상...
			if (nextRecordIndex >= playerRecords.Length)
				continue;
							
			DeathMatchPlayerRecord record = playerRecords[nextRecordIndex++];
			record.gameObject.SetActiveRecursively(true);
			
			record._textLevel.Text = totalInfo.simpleInfo.level + "";
			record._textID.Text = totalInfo.simpleInfo.name;
			record._textKill.Text = userInfo.killCount + "";
			record._textDeath.Text = userInfo.deathCount + "";
			record._textAssist.Text = userInfo.assistCount + "";
			record._textPoint.Text = userInfo.point + "";
			
			// The BP gain shows only in result mode. During the match the BP cell is blanked.
			if (DeathMatchContext.Instance.IsGameEnded() && _endNoti != null)
			{
				if (isRedTeam)
					record._textBP.Text = "+" + _endNoti.redBp;
				else
					record._textBP.Text = "+" + _endNoti.blueBp;
			}
			else
				record._textBP.Text = string.Empty;
		}
	}
	
	/// <summary>
	/// Called by the countdown, by OK after the match and by the exit confirmation. targetMenu is
	/// passed on to MenuManager, here as "lobby" or "roomlist".
	/// </summary>
	void exitDeathMatch (string targetMenu)
	{
		// 죽은 상태에서 나가면... 서버는 뭔가 이상해진다. 다시 살아 난다.
		// 여기서 아이템 어빌리티를 지워준다.
		TorchPCLocalController controller = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if (null != controller)
		{
			controller.RemoveItemAbnormal();
		}
		
		// 끝!
		MenuManager.BackToMainMenu(targetMenu);
	}
}
