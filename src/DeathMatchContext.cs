/*
 * Keeps the client's view of a red-versus-blue team match and drives its HUD. Scores, goal,
 * remaining time and per-player records all live in one DeathMatchInfoNoti that StartGame replaces
 * wholesale and AddKillNotice and AddPlayerNotice edit. The HUD covers score labels, a rolling
 * feed of up to three notice lines, a countdown and the result dialog. Every notice goes through
 * AddNotice, and Update drops the oldest line every five seconds. Show(true) has to run before
 * anything reaches updateUI, because only it assigns the score labels that updateUI writes to. The
 * timer label, point popups, pause button and resurrect timer are reached through the static
 * UIRootController resolved in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;

public class DeathMatchContext : MonoBehaviour {
	/// <summary>
	/// Match outcome from the local player's side; GetResult derives it from the current scores and
	/// _isRedTeam.
	/// </summary>
	[System.Serializable]
	public enum Result {
		e_Win 	= 0,
		e_Lose	= 1,
		e_Draw	= 2,
	}
	
	/// <summary>
	/// Set in Awake; the Instance getter falls back to a scene search only while this is still
	/// null.
	/// </summary>
	private static DeathMatchContext	_instance	= null;
    /// <summary>
    /// Static, so it is resolved by the first instance whose Start finds a UI camera and is then
    /// shared by later instances.
    /// </summary>
    private static UIRootController    _uiController   = null;
	
	/// <summary>
	/// Assigned only by Show(true); while it is null, updateUI leaves the team marker alone.
	/// </summary>
	private UIButton		_btnScoreBoardMyTeam	= null;

	private SpriteText		_textRedScore;
	private SpriteText		_textBlueScore;
	private SpriteText		_textGoalScore;
	private SpriteText		_textNotices;
	
	/// <summary>
	/// Oldest notice first, at most three entries; AddNotice trims from the front and Update
	/// expires from the front.
	/// </summary>
	private List<string>	_notices		= new List<string>();
	/// <summary>
	/// Seconds since a notice was last added or expired; both paths reset it to zero.
	/// </summary>
	private float			_elapsedLastNotice	= 0;
	
	/// <summary>
	/// Single holder of scores, goal, rest time and both team rosters, so every property and roster
	/// helper reads and writes through it.
	/// </summary>
	public DeathMatchInfoNoti	_deathMatchInfo;
	/// <summary>
	/// True only when StartGame finds the local PC's object id in the red roster; otherwise,
	/// including when the id is in no roster, the local side counts as blue.
	/// </summary>
	private bool				_isRedTeam;
	
	/// <summary>
	/// Starts true, so the match counts as ended until StartGame clears it; EndGame sets it again.
	/// </summary>
	private bool				_isEnded		= true;
	
	/// <summary>
	/// The prefab is loaded once, and the dialog is instantiated once and reused by
	/// GetResultMenuController and ShowResult.
	/// </summary>
	private GameObject		_resultDialogPrefab	= null;
	private GameObject		_resultDialog		= null;
	
	/// <summary>
	/// Returns null when no DeathMatchContext exists in the scene; the first one found is cached.
	/// </summary>
	public static DeathMatchContext Instance {
		get {
            if( _instance == null ) {
                _instance = FindObjectOfType(typeof(DeathMatchContext)) as DeathMatchContext;
				if( _instance == null ) {
					return null;
				}
            }
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Scores are uint, and the setters write straight into _deathMatchInfo; the labels change only
	/// on the next updateUI.
	/// </summary>
	public uint RedScore {
		get {
			return _deathMatchInfo.redTeam.point;
		}
		set {
			_deathMatchInfo.redTeam.point = value;
		}
	}
	
	public uint BlueScore {
		get {
			return _deathMatchInfo.blueTeam.point;
		}
		set {
			_deathMatchInfo.blueTeam.point = value;
		}
	}
	
	public uint GoalScore {
		get {
			return _deathMatchInfo.goalPoint;
		}
	}

	public float RestTime {
		get {
			return _deathMatchInfo.restTime;
		}
		set {
			_deathMatchInfo.restTime = value;
		}
	}

	/// <summary>
	/// Empty team infos let the score and time properties be read before the first StartGame
	/// replaces the whole object.
	/// </summary>
	void Awake() {
		_instance = this;
		
		_deathMatchInfo = new DeathMatchInfoNoti();
		_deathMatchInfo.redTeam = new DeathMatchInfoNoti.PerTeamInfo();
		_deathMatchInfo.blueTeam = new DeathMatchInfoNoti.PerTeamInfo();
	}
	
	// Use this for initialization
	void Start () {
		// Without a UIManager nothing is resolved here, and _uiController keeps whatever value it
		// already had.
		if( null == UIManager.instance ) {
			return;
		}
		
		if( null == _uiController ) {
			Camera uiCamera = UIManager.instance.uiCameras[0].camera;
			if( null == uiCamera ) {
				TorchLogger.LogError( "invalid ui camera setting" );
				return;
			}
			_uiController = uiCamera.GetComponent<UIRootController>();
		}
	}
	
	void OnDestroy() {
		if( null != _resultDialog ) {
			Destroy( _resultDialog );
		}
		
		if( null != _resultDialogPrefab ) {
			_resultDialogPrefab = null;
		}
	}
	
	/// <summary>
	/// Child labels are looked up by name on each show, while the notice label sits outside this
	/// hierarchy, is found by global name and is cached. Hiding looks that object up again and
	/// tolerates it being absent.
	/// </summary>
	public void Show( bool isShow ) {
		if( isShow ) {
			transform.gameObject.SetActiveRecursively( true );
			
			_textRedScore	= transform.FindChild( "Text_RedScore" ).GetComponent<SpriteText>();
			_textBlueScore	= transform.FindChild( "Text_BlueScore" ).GetComponent<SpriteText>();
			_textGoalScore	= transform.FindChild( "Text_GoalScore" ).GetComponent<SpriteText>();
			
			if( null == _textNotices ) {
				_textNotices	= GameObject.Find( "UI_DeathMatchNotice" ).GetComponent<SpriteText>();
			}
			_textNotices.gameObject.SetActiveRecursively( true );
			
			_btnScoreBoardMyTeam = transform.FindChild( "MyTeam_Mark" ).GetComponent<UIButton>();
			
			updateUI();
		}
		else {
			transform.gameObject.SetActiveRecursively( false );
			
			GameObject	goNotices	= GameObject.Find( "UI_DeathMatchNotice" );
			if( null != goNotices ) {
				goNotices.SetActiveRecursively( false );
			}
		}
	}
	
	/// <summary>
	/// Holds three lines: with "a","b","c" queued, adding "d" leaves "b","c","d". Resetting the
	/// timer gives the current oldest line a fresh five seconds before Update expires it.
	/// </summary>
	public void AddNotice( string notice ) {
		if( _notices.Count == 3 ) {
			_notices.RemoveAt( 0 );
		}
		_notices.Add( notice );
		updateUI();
		
		_elapsedLastNotice = 0;
	}
	
	/// <summary>
	/// On enter, a zeroed record is created only if the player is not already in its team's roster,
	/// so an existing record keeps its counts. On leave, the record is removed. Both cases post a
	/// notice.
	/// </summary>
	public void AddPlayerNotice( TorchPCSimulatedController controller, bool isEnter ) {
		bool isRedTeam = false;
		if( controller.GetTeamID() == TorchCharacterController.TeamID.e_RedTeam ) {
			isRedTeam = true;
		}
		if( isEnter ) {
			DeathMatchInfoNoti.PerUserInfo	player	= getPlayer( controller.GetObjectId(), isRedTeam );
			if( null == player ) {
				player	= new DeathMatchInfoNoti.PerUserInfo();
				player.objectId	= controller.GetObjectId();
				player.assistCount	= 0;
				player.curStreakCount	= 0;
				player.deathCount	= 0;
				player.killCount	= 0;
				player.lastKillMeObjectId	= 0;
				player.maxStreakCount	= 0;
				player.point	= 0;
				player.revengeCount	= 0;
				
				setPlayer( player, isRedTeam );
			}
		}
		else {
			removePlayer( controller.GetObjectId(), isRedTeam );
		}
		
		// Green marks the local player's team and red the other; the trailing tag switches the
		// text colour back to white.
		string	playerID	= ( controller.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]" ) + controller._OwnerNetId + "[#FFFFFF]";
		string	textKey		= isEnter ? "nim_enter" : "nim_leave";
		string	notice	= playerID + " " + TorchStringTable.Instance.GetString( textKey, true );
		AddNotice( notice );
	}
	
	public void AddItemNotice( TorchCharacterController controller, TorchItemDef.ItemData itemData ) {
		// Health and mana ball pickups produce no notice.
		switch( itemData.id ) {
		case TorchItemDef.ItemType.HealthBall:
		case TorchItemDef.ItemType.ManaBall:
			return;
		}
		
		string	playerID = (controller.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]") + controller._OwnerNetId + "[#FFFFFF]";
		string	itemName = TorchColorTag.ColoredItemName( itemData.grade, itemData.displayName, 1, false );
        // The "a_pick_item_b" string takes the coloured player id as {0} and the graded item name
        // as {1}.
        string	notice	 = string.Format( TorchStringTable.Instance.GetString("a_pick_item_b", true), playerID, itemName );
		AddNotice( notice );
	}
	
	public void AddKillNotice( DeathMatchKillNoti noti ) {
		// Scores and time are applied and the timer restarted before any lookup, so they update
		// even when a missing object ends the method early.
		BlueScore = noti.blueTeamPoint;
		RedScore  = noti.redTeamPoint;
		
		RestTime  = noti.restTime;
		// The coroutine is started by name so that StopCoroutine can cancel the previous
		// countdown; otherwise two timers would write the same label.
		base.StopCoroutine( "Process_Timer" );
		base.StartCoroutine( "Process_Timer", RestTime );

		Transform attackerObj = ObjectManager.Instance.FindObject( noti.attacker.objectId );
		if( null == attackerObj ) {
			TorchLogger.LogError( "[DeathMatch][DEBUG] cannot find attacker object - objectId " + noti.attacker.objectId );
			return;
		}

		Transform victimObj = ObjectManager.Instance.FindObject( noti.victim.objectId );
		if( null == victimObj ) {
			TorchLogger.LogError( "[DeathMatch][DEBUG] cannot find victim object - objectId " + noti.victim.objectId );
			return;
		}
		
		// Read before setPlayer replaces the record, because the point popup is the difference
		// between the old and new point totals.
		DeathMatchInfoNoti.PerUserInfo _oldAttacker = getPlayer( noti.attacker.objectId, noti.redTeamAttack );
		if( null == _oldAttacker ) {
			TorchLogger.LogError( "[DeathMatch][DEBUG] cannot find old attacker object - objectId " + noti.attacker.objectId );
			return;
		}
		
		setPlayer( noti.attacker, noti.redTeamAttack );

		if( noti.attacker.objectId == ObjectManager.Instance.GetLocalPCObjectId() ) {
			// A gain from 30 to 45 points shows +15. The uint difference is cast to int, so a drop
			// from 45 to 40 wraps and then casts back to -5.
			_uiController.ShowGainedPoint( victimObj, (int)(noti.attacker.point - _oldAttacker.point) );
		}
		
		string revengeString	= "";
		// Revenge applies when the victim was the last one to kill the attacker; the displayed
		// bonus is a fixed +10.
		if( noti.attacker.lastKillMeObjectId == noti.victim.objectId ) {
			revengeString	= " [#0000FF](" + TorchStringTable.Instance.GetString("revenge",true) + " +10)[#FFFFFF]";
		}
		
		string streakString = "";
		// Streak bonus text is (streak - 1) * 10; a streak of 3 shows +20, and a streak of 1 shows
		// nothing.
		if( noti.attacker.curStreakCount >= 2 ) {
			int myStreakPoint = ( (int)noti.attacker.curStreakCount - 1) * 10;
			streakString = " [#FFE400](" + string.Format( TorchStringTable.Instance.GetString("n_streaks",true), noti.attacker.curStreakCount ) + string.Format(" +{0}",myStreakPoint) + ")[#FFFFFF]";
		}
		
		TorchCharacterController attackerController = attackerObj.GetComponent<TorchCharacterController>();
		TorchCharacterController victimController	= victimObj.GetComponent<TorchCharacterController>();
		// Assisters belong to the attacking team. One without an old record is logged and skipped
		// completely, so its record is not updated either.
		foreach( DeathMatchInfoNoti.PerUserInfo assister in noti.assisters ) {
			DeathMatchInfoNoti.PerUserInfo _oldAssister = getPlayer( assister.objectId, noti.redTeamAttack );
			if( null == _oldAssister ) {
				TorchLogger.LogError( "[DeathMatch][DEBUG] cannot find old assister object - objectId " + assister.objectId );
				continue;
			}
			
			// Only an assist by the local player shows a popup and a notice; the notice names the
			// local player and the attacker and carries a fixed +5.
			if( assister.objectId == ObjectManager.Instance.GetLocalPCObjectId() ) {
				_uiController.ShowGainedPoint( victimObj, (int)(assister.point - _oldAssister.point) );
				
				TorchPCLocalController	attackerOfAssist	= ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
	            string assistString = string.Format( TorchStringTable.Instance.GetString("a_assist_b",true), "[#00FF00]" + attackerOfAssist._OwnerNetId + "[#FFFFFF]", "[#00FF00]" + attackerController._OwnerNetId + "[#FFFFFF]" ) + " (+5)";
				AddNotice( assistString );
			}
			
			setPlayer( assister, noti.redTeamAttack );
		}

		// The victim's record goes to the team opposite the attacking side.
		setPlayer( noti.victim, !noti.redTeamAttack );
		
        string attackerID = (attackerController.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]") + attackerController._OwnerNetId + "[#FFFFFF]";
       	string victimID   = (victimController.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]") + victimController._OwnerNetId + "[#FFFFFF]";
        
        // {0} is the attacker and {1} the victim; the revenge and streak suffixes are appended
        // when present.
        string killString = string.Format( TorchStringTable.Instance.GetString("a_kill_b",true), attackerID, victimID ) + revengeString + streakString;
		AddNotice( killString );
	}
	
	/// <summary>
	/// Restarts the countdown from the server's remaining time, replacing any running timer.
	/// </summary>
	public void SyncTime( float restTime ) {
		RestTime  = restTime;
		base.StopCoroutine( "Process_Timer" );
		base.StartCoroutine( "Process_Timer", RestTime );
	}
	
	/// <summary>
	/// The incoming info replaces all earlier scores and roster records, and the local team is
	/// determined from the new red roster.
	/// </summary>
	public void StartGame( DeathMatchInfoNoti info ) {
		_deathMatchInfo	= info;
		
		_isEnded		= false;
		
		if( null != getPlayer( ObjectManager.Instance.GetLocalPCObjectId(), true ) ) {
			_isRedTeam = true;
		}
		else {
			_isRedTeam = false;
		}
		
		updateUI();
		
		base.StopCoroutine( "Process_Timer" );
		base.StartCoroutine( "Process_Timer", RestTime );
	}
	
	/// <summary>
	/// Title messages are queued in order: first the end reason, then win or lose for the local
	/// side. The win quest updates only when the local PC is in the winning roster, a check
	/// separate from _isRedTeam. A draw updates no quest.
	/// </summary>
	public void EndGame( DeathMatchEndNoti noti ) {
		_isEnded		= true;

		TorchPCLocalController	localCtrl	= ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		localCtrl.StopResurrectUI();
		
		// Any end type other than e_LimitTime is announced as "game_set".
		switch( noti.endType ) {
		case DeathMatchEndNoti.EndType.e_LimitTime:
			{
				TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("timeout",true), TorchTitleMessage.BackColor.e_Yellow, 2.0f, false );
			}
			break;
		case DeathMatchEndNoti.EndType.e_LimitPoint:
		default:
			{
				TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("game_set",true), TorchTitleMessage.BackColor.e_Blue, 2.0f, false );
			}
			break;
		}
		
		if( noti.winner == DeathMatchEndNoti.Winner.e_Red ) {
			if( _isRedTeam ) {
				TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("win",true), TorchTitleMessage.BackColor.e_Blue, 2.0f, false );
			}
			else {
				TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("lose",true), TorchTitleMessage.BackColor.e_Red, 2.0f, false );
			}
			if( null != getPlayer( ObjectManager.Instance.GetLocalPCObjectId(), true ) ) {
                TorchItemQuestHelper.UpdateItemQuest( TorchItemQuestHelper._deathMatchWinExecuter );
            }
		}
		else if( noti.winner == DeathMatchEndNoti.Winner.e_Blue ) {
			if( !_isRedTeam ) {
				TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("win",true), TorchTitleMessage.BackColor.e_Blue, 2.0f, false );
			}
			else {
				TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("lose",true), TorchTitleMessage.BackColor.e_Red, 2.0f, false );
			}
			if( null != getPlayer( ObjectManager.Instance.GetLocalPCObjectId(), false ) ) {
                TorchItemQuestHelper.UpdateItemQuest( TorchItemQuestHelper._deathMatchWinExecuter );
            }
		}
		else if( noti.winner == DeathMatchEndNoti.Winner.e_Draw ) {
			TorchTitleMessage.Instance.Queue( TorchStringTable.Instance.GetString("draw",true), TorchTitleMessage.BackColor.e_Yellow, 2.0f, false );
		}

        // e_Etc counts as a played match for quests and announces "no_game".
        if( noti.winner == DeathMatchEndNoti.Winner.e_Etc )
        {
            TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._deathMatchPlayExecuter);
            TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("no_game", true), TorchTitleMessage.BackColor.e_Yellow, 2.0f, false);
        }

		// The result menu appears only after the delay inside Process_ReturnToLobby.
		base.StartCoroutine( "Process_ReturnToLobby", noti );
	}

	public bool IsGameEnded() {
		return _isEnded;
	}
	
	/// <summary>
	/// Based on current scores, not on the end notification's winner: red 50 against blue 40 gives
	/// e_Lose when _isRedTeam is false, and equal scores give e_Draw.
	/// </summary>
	public Result GetResult() {
		if( _deathMatchInfo.redTeam.point > _deathMatchInfo.blueTeam.point ) {
			return _isRedTeam ? Result.e_Win : Result.e_Lose;
		}
		else if( _deathMatchInfo.redTeam.point < _deathMatchInfo.blueTeam.point ) {
			return _isRedTeam ? Result.e_Lose : Result.e_Win;
		}
		return Result.e_Draw;
	}

	/// <summary>
	/// Creates the dialog on first use as a child of the first UI camera, 20 units in front of it,
	/// and returns the same instance afterwards.
	/// </summary>
	public DeathMatchResultMenuController GetResultMenuController() {
		if( null == _resultDialog ) {
			if( null == _resultDialogPrefab ) {
				_resultDialogPrefab = Resources.Load( "Dialog_DeathMatchResult" ) as GameObject;
			}
			
			_resultDialog = Instantiate( _resultDialogPrefab ) as GameObject;
			_resultDialog.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
			_resultDialog.transform.localPosition	= Vector3.forward * 20;
			_resultDialog.transform.localRotation	= Quaternion.identity;
		}
		
		return _resultDialog.GetComponent<DeathMatchResultMenuController>();
	}
	
	public void ShowResult( bool isShow ) {
		// Called only to make sure _resultDialog exists before it is toggled.
		GetResultMenuController();
		_resultDialog.SetActiveRecursively( isShow );
	}
	
	/// <summary>
	/// Hides the result dialog and the pause button right away, waits five seconds, hides the
	/// resurrect timer, then hands the local team and end notification to the result menu.
	/// </summary>
	IEnumerator Process_ReturnToLobby( DeathMatchEndNoti endNoti ) {
		TorchPCLocalController	localCtrl	= ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		localCtrl.StopResurrectUI();
		
		Instance.ShowResult( false );
		_uiController._btnPause.gameObject.SetActiveRecursively( false );
		
		yield return new WaitForSeconds( 5f );

		_uiController._resurrectTime.gameObject.SetActiveRecursively( false );
		
		DeathMatchResultMenuController resultMenu	= Instance.GetResultMenuController();
		resultMenu.Show( _isRedTeam, endNoti );
	}	

	/// <summary>
	/// restTime itself is never decremented. Remaining seconds come from wall-clock time elapsed
	/// since the coroutine started, refreshed about once a second, and the label rests at 0:00
	/// until a restart stops this coroutine.
	/// </summary>
	IEnumerator Process_Timer( float restTime ) {
		_uiController._btnTimer.gameObject.SetActiveRecursively( true );

		System.DateTime	startTime	= System.DateTime.Now;
		while( restTime > 0.01f ) {
			yield return new WaitForSeconds( 1 );
			
			System.TimeSpan	elapsed = System.DateTime.Now - startTime;
			
			// With restTime 125.7 and 3.4 s elapsed, whole elapsed seconds give 125.7 - 3 = 122.7,
			// truncated to 122, which shows as 2:02.
			int	restSec	= (int)(restTime - (int)elapsed.TotalSeconds);
			if( restSec < 0 ) {
				restSec	= 0;
			}
			// Seconds are zero-padded, so 65 seconds shows as 1:05.
			_uiController._btnTimer.Text = string.Format( "{0}:{1:00}", (int)(restSec/60), (int)(restSec%60) );
		}
	}
	
	/// <summary>
	/// Requires Show(true) to have assigned the score labels and the notice label. The notice label
	/// is rebuilt from scratch, one CRLF-terminated line per notice.
	/// </summary>
	private void updateUI() {
		_textRedScore.Text  = RedScore.ToString();
		_textBlueScore.Text = BlueScore.ToString();
		_textGoalScore.Text = GoalScore.ToString();
		
		if( null != _btnScoreBoardMyTeam ) {
			Vector2		textureOffset	= Vector2.zero;
			// The marker texture holds both team marks side by side: red uses offset 0 and blue
			// shifts by half the texture width.
			if( !_isRedTeam ) {
				textureOffset.x	= 0.5f;
			}
			_btnScoreBoardMyTeam.transform.renderer.material.SetTextureOffset( "_MainTex", textureOffset );
		}
		
		_textNotices.Text	= "";
		foreach( string notice in _notices ) {
			_textNotices.Text += notice + "\r\n";
		}
	}
	
	/// <summary>
	/// Linear search of the chosen team only; returns null when the id is absent or belongs to the
	/// other team.
	/// </summary>
	private DeathMatchInfoNoti.PerUserInfo getPlayer( uint objectId, bool isRedTeam ) {
		if( isRedTeam ) {
			foreach( DeathMatchInfoNoti.PerUserInfo player in _deathMatchInfo.redTeam.userInfos ) {
				if( player.objectId == objectId ) {
					return player;
				}
			}
		}
		else {
			foreach( DeathMatchInfoNoti.PerUserInfo player in _deathMatchInfo.blueTeam.userInfos ) {
				if( player.objectId == objectId ) {
					return player;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// A record with the same object id is removed and the new one appended, so the updated player
	/// moves to the end of the list. Returning right after the change stops the loop from
	/// enumerating the modified list.
	/// </summary>
	private void setPlayer( DeathMatchInfoNoti.PerUserInfo player, bool isRedTeam ) {
		if( isRedTeam ) {
			foreach( DeathMatchInfoNoti.PerUserInfo _player in _deathMatchInfo.redTeam.userInfos ) {
				if( _player.objectId == player.objectId ) {
					_deathMatchInfo.redTeam.userInfos.Remove( _player );
					_deathMatchInfo.redTeam.userInfos.Add( player );
					return;
				}
			}
			_deathMatchInfo.redTeam.userInfos.Add( player );
		}
		else {
			foreach( DeathMatchInfoNoti.PerUserInfo _player in _deathMatchInfo.blueTeam.userInfos ) {
				if( _player.objectId == player.objectId ) {
					_deathMatchInfo.blueTeam.userInfos.Remove( _player );
					_deathMatchInfo.blueTeam.userInfos.Add( player );
					return;
				}
			}
			_deathMatchInfo.blueTeam.userInfos.Add( player );
		}
	}
	
	/// <summary>
	/// Removes the first matching record in the chosen team and reports whether one was found.
	/// </summary>
	private bool removePlayer( uint objectId, bool isRedTeam ) {
		if( isRedTeam ) {
			foreach( DeathMatchInfoNoti.PerUserInfo player in _deathMatchInfo.redTeam.userInfos ) {
				if( player.objectId == objectId ) {
					_deathMatchInfo.redTeam.userInfos.Remove( player );
					return true;
				}
			}
		}
		else {
			foreach( DeathMatchInfoNoti.PerUserInfo player in _deathMatchInfo.blueTeam.userInfos ) {
				if( player.objectId == objectId ) {
					_deathMatchInfo.blueTeam.userInfos.Remove( player );
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Expires one notice every five seconds while any remain, so three untouched notices are gone
	/// after fifteen seconds.
	/// </summary>
	void Update(){
		if( _notices.Count > 0 ) {
			_elapsedLastNotice += Time.deltaTime;
			if( _elapsedLastNotice >= 5.0f ) {
				_notices.RemoveAt( 0 );
				updateUI();
				_elapsedLastNotice = 0f;
			}
		}
	}
}
