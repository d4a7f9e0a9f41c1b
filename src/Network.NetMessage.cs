/*
 * Applies deserialized server messages to the shared room context, to spawned scene objects and to
 * the menus. Each handler reads its message with Deserialize<T>, looks up objects by server object
 * id through ObjectManager and passes the data on to character, AI, item or UI controllers; most
 * handlers log and return when an id is not found. Login answers arrive twice: the first stores
 * the key and the game server address, and the second stores the usn. EnterRoomAns then fills
 * _roomContext, connects UDP and starts a retry coroutine that RegisterUDPAns stops. The
 * LoadSceneComplete handlers spawn characters from that stored room data, and ToVector converts
 * wire positions, which are in tenths of a unit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using ProtoBuf;
using PridaRix;

public partial class Network : MonoBehaviour {
	// note: Messagehandler naming convention: OnMessage_PacketName

	private void OnMessage_LoginAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Login.LoginAns>(s);
		
		// Any code other than NoErr shows a modal error dialog, closes the socket and returns, so
		// no key or usn is stored for a failed login.
		if (ans.errorCode != obritia.Login.LoginAns.Error.NoErr)
		{
			ModalDialogController dlg;
			dlg = UIRootController.CreateSimpleModalDialog(null, 2);
			dlg._btnBackground.Text = TorchStringTable.Instance.GetString("error");
			// These three codes have their own localized strings, looked up by the enum name.
			// Every other code uses the generic login_fail_a text with the numeric code formatted
			// into it; for example, code 7 shows that text with 7 inserted.
			if (ans.errorCode == obritia.Login.LoginAns.Error.VersionMismatch ||
				ans.errorCode == obritia.Login.LoginAns.Error.InvalidClient ||
				ans.errorCode == obritia.Login.LoginAns.Error.Partial)
			{
				dlg._textMessage.Text = TorchStringTable.Instance.GetString( ans.errorCode.ToString());
			}
			else
			{
				dlg._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("login_fail_a"), (int) ans.errorCode );
			}
			dlg._btnOK.Text = TorchStringTable.Instance.GetString("ok");
			dlg._flag = ModalDialogController.MB_OK;
			dlg.Show();
			
			// implicit close socket
			GetSocket().Close();
			return;
		}
		
		// login from login server successfully
		if (_roomContext.key_ == 0)
		{
			// A zero key_ marks the answer from the login server. Storing the key here sends the
			// next LoginAns to the else branch, which treats it as the game server login.
			_roomContext.key_ = ans.key;

			// Only the first listed server is used. An empty list leaves the previous
			// _gameServerIp and _gameServerPort as they were, and the port is narrowed to ushort.
			if (ans.serverList.servers.Count > 0)
			{
				_gameServerIp = ans.serverList.servers[0].ip;
				_gameServerPort = (ushort)ans.serverList.servers[0].port;
			}
		}
		else // login from game server sucessfully
		{
			// usn_ is how later handlers recognize the local player: EnterRoomAns, EnterRoomNoti,
			// LeaveRoomNoti and RegisterUDPAns all compare against it.
			_roomContext.usn_ = ans.usn;
		}
	}

	/// <summary>
	/// Loads the look of one equipped item onto a character through its customizer. Weapons load by
	/// name with the elemental option taken from the item's options, cloth items load as a
	/// customizing part, and any other item kind is ignored. A missing customizer or an unknown
	/// item type logs a warning and changes nothing.
	/// </summary>
	private void equipParts(Transform pc, obritia.Game.ItemInstance itemInstance)
	{
		TorchCharacterCustomizer customizer = pc.GetComponent<TorchCharacterCustomizer>();
		if( null == customizer )
		{
			TorchLogger.LogWarning( "there is no character customizer in pc." );
			return;
		}
		
		// The wire item type is cast through int to convert it to the local ItemType enum.
		TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType)(int)itemInstance.itemType);
		
		if( null == itemData )
		{
			TorchLogger.LogWarning( "cannot find itemdata..." );
			return;
		}
		
		if( itemData.IsWeapon() )
		{
			customizer.LoadWeapon( itemData.name, itemData.GetItemElementalOption(itemInstance.options) );
		}
		else if( itemData.IsCloth() )
		{
			customizer.LoadCustomizingPart( itemData );
		}
	}
	
	/// <summary>
	/// Finds the local player's room record by the object id ObjectManager holds for the local PC.
	/// If players_ has no such entry, for example before EnterRoomAns has filled it, the call logs
	/// an error and spawns nothing.
	/// </summary>
	public void SpawnLocalPC()
	{
		obritia.Game.CharacterTotalInfo localPC = _roomContext.GetPlayer(  ObjectManager.Instance.GetLocalPCObjectId() );
		if( null == localPC )
		{
			TorchLogger.LogError( "[DEBUG][SpawnLocalPC] cannot find local player - objectId " + ObjectManager.Instance.GetLocalPCObjectId() );
			return;
		}
		
		spawnLocalPC( localPC );
	}
	
	/// <summary>
	/// Moves the already existing local PC to the server position and yaw, sets its team from
	/// redTeam, enables its controller and caches the full info on it. The position goes through
	/// ToVector, so its height comes from the ground raycast, and SetOnFloor runs only after the
	/// position is set.
	/// </summary>
	private void spawnLocalPC( obritia.Game.CharacterTotalInfo info )
	{
		Transform pc = ObjectManager.Instance.GetLocalPC();
		pc.rotation = Quaternion.Euler( 0f, info.instanceInfo.move.rot_y, 0f );
		pc.position = ToVector( info.instanceInfo.move.curPos );		
		TorchPCLocalController localPCController = pc.GetComponent<TorchPCLocalController>();
		if( info.redTeam )
		{
			localPCController.SetTeamID( TorchCharacterController.TeamID.e_RedTeam );
		}
		else
		{
			localPCController.SetTeamID( TorchCharacterController.TeamID.e_BlueTeam );
		}
		localPCController.enabled = true;
		
		localPCController._info = info; // hp, mp cache.
		
		localPCController.SetOnFloor();
	}
	
	/// <summary>
	/// Creates a remote player's object from the server info and sets it up: team, equipped items,
	/// dead state when hp is zero, then movement toward destPos. If the spawned object has no
	/// TorchPCSimulatedController, none of this setup runs and null is returned; callers still pass
	/// that result to AddPlayerNotice.
	/// </summary>
	private TorchPCSimulatedController spawnSimulatedPC( obritia.Game.CharacterTotalInfo info )
	{
		Transform pc = ObjectManager.Instance.SpawnSimulatedPC( info );
		TorchPCSimulatedController simPCController = pc.GetComponent<TorchPCSimulatedController>();
		if( null != simPCController )
		{
			if( info.redTeam )
			{
				simPCController.SetTeamID( TorchCharacterController.TeamID.e_RedTeam );
			}
			else
			{
				simPCController.SetTeamID( TorchCharacterController.TeamID.e_BlueTeam );
			}
			
			// use inventory
			foreach( obritia.Game.EquipedItemInfo item in info.items )
			{
				equipParts( pc, item.info );
			}

			// A player whose hp is already zero in the server data is killed on spawn. HitEffect
			// then gets a neutral status, with no stun and zero push-back, so the character shows
			// as dead instead of standing.
			if( 0 == info.instanceInfo.curHp )
			{
				simPCController.Kill( null, pc.position );
				var status = new TorchCharacterController.HitStatusAttr();
				status.isStunned = false;
				status.pushBackDist = 0f;
				simPCController.HitEffect( pc, -1, status, 0f, false );
			}
			
			// The character walks toward destPos from wherever SpawnSimulatedPC placed it, so a
			// player caught mid-move keeps heading to the server destination.
			simPCController.MoveChar_Simulated( ToVector(info.instanceInfo.move.destPos) );
			simPCController.SetOnFloor();
		}
		
		return simPCController;
	}

	/// <summary>
	/// Accepted only while the room list menu is shown, or when no MenuManager exists. Otherwise
	/// the answer is logged and dropped before its error code is even checked.
	/// </summary>
	private void OnMessage_EnterRoomAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Game.EnterRoomAns>(s);

		if( null != MenuManager.Instance && !MenuManager.Instance.IsInRoomListMenu() )
		{
			TorchLogger.LogError( "[EnterRoomAns] not in room list menu" );
			return;
		}
		 
		if (ans.errorCode != 0)
		{
			// Only a failed fast-enter is reported back to the room list; every other failure is
			// just logged.
			if( ans.fastEnter && null != RoomListMenuController.Instance )
			{
				RoomListMenuController.Instance.OnFastEnterFailed();
			}
			else
			{
				TorchLogger.LogError( string.Format("[EnterRoomAns][Error] : errorCode = {0}, roomNo = {1}", ans.errorCode, ans.roomNo) );
			}
			
			return;
		}

		// room info
		_roomContext.roomNo_ = ans.roomNo;
		// Host and room state are recorded here; StartGameNoti later checks hostObjectId_ while
		// the room is in the wait state.
		_roomContext.hostObjectId_ = ans.hostObjectId;
		_roomContext.state_ = ans.roomState;

		// room players
		foreach (var p in ans.players)
		{
			// players_ is appended to, not replaced, so entries from an earlier room stay unless
			// ClearRoom has emptied the list.
			_roomContext.players_.Add(p);

			// The entry whose usn matches the one from the game server login is the local player.
			if (p.simpleInfo.usn == _roomContext.usn_)
			{
				_roomContext.objectId_ = p.instanceInfo.objectId;

				TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
				// The player's name is stored as the owner net id on the local controller.
				pc._OwnerNetId = p.simpleInfo.name;
				// set teamID
				if( JDConfig.Instance.IsPVP() )
				{
					pc.SetTeamID( p.redTeam ? TorchCharacterController.TeamID.e_RedTeam : TorchCharacterController.TeamID.e_BlueTeam );
				}

				// Switches ObjectManager's local PC id from its current value to the id the server
				// assigned, which is the id that later messages use to refer to this player.
				ObjectManager.Instance.ReplaceLocalPCObjectId(ObjectManager.Instance.GetLocalPCObjectId(), _roomContext.objectId_);
			}
		}
		
		if( JDConfig.Instance.IsPVP() )
		{
			foreach( obritia.Game.DeathMatchRecord rec in ans.deathMatchRecs )
			{
				_roomContext.deathMatchRecs_.Add( rec );
			}
		}

		// connect UDP
		if (!GetSocket().ConnectUDP((ushort)ans.udpPort))
		{
			TorchLogger.LogError("failed to connect UDP - port = " + ans.udpPort);
			return;
		}

		// The coroutine is started by name so that RegisterUDPAns can stop it with
		// StopCoroutine(string). If ConnectUDP fails above, neither the retries nor the lobby menu
		// change happen.
		StartCoroutine("SendRegisterUDPReqUntilRecvAns");
		MenuManager.Instance.ChangeMenu("lobby", true);
	}

	/// <summary>
	/// Adds another player who joined the room. A message carrying our own usn is rejected, so the
	/// local player cannot be added twice; in PVP the newcomer's deathmatch record is stored as
	/// well.
	/// </summary>
	private void OnMessage_EnterRoomNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.EnterRoomNoti>(s);

		// validate: noti is not mine
		if (noti.player.simpleInfo.usn == _roomContext.usn_)
		{
			TorchLogger.LogError(string.Format("EnterRoomNoti: recv noti of me - usn {0}", _roomContext.usn_));
			return;
		}

		// add entered player
		_roomContext.players_.Add(noti.player);
		
		if( JDConfig.Instance.IsPVP() )
		{
			_roomContext.deathMatchRecs_.Add( noti.deathMatchRec );
		}

		// update UI
		if( null != MenuManager.Instance && MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			// The player list is refreshed only when the network lobby menu is showing; in other
			// menus the room context changes without any UI update.
			NetworkLobbyMenuController._instance.RefreshPlayerList();
		}
	}

	/// <summary>
	/// Handles another player leaving. The host is updated first, because the leaving player may
	/// have been the host. In the lobby only the player list is refreshed; in game, or when no
	/// MenuManager exists, the player's object is destroyed and mobs chasing it are retargeted.
	/// </summary>
	private void OnMessage_LeaveRoomNoti(MemoryStream s)
	{
		obritia.Game.LeaveRoomNoti noti = Deserialize<obritia.Game.LeaveRoomNoti>(s);
		// validate: noti is not mine
		if (noti.usn == _roomContext.usn_)
		{
			TorchLogger.LogError(string.Format("LeaveRoomNoti: recv noti of me - usn {0}", _roomContext.usn_));
			return;
		}

		// set host info
		_roomContext.hostObjectId_ = noti.hostObjectId;

		// remove left player
		_roomContext.RemovePlayer(noti.objectId);

		// update UI
		if( null != MenuManager.Instance && MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			NetworkLobbyMenuController._instance.RefreshPlayerList();
		}
		else
		{
			// in game scene - remove simulated character
			if( JDConfig.Instance.IsPVP() ) // PVP mode
			{
				Transform playerObject = ObjectManager.Instance.FindObject( noti.objectId );
				if( null == playerObject )
				{
					// In PVP, an id with no scene object returns here, so the DestroyObject call
					// and the mob loop below are skipped as well.
					return;
				}
				
				TorchPCSimulatedController simulatedPlayer = playerObject.GetComponent<TorchPCSimulatedController>();
				if( null != simulatedPlayer )
				{
					// The leave notice has to be sent before DestroyObject, because it needs the
					// player's controller.
					DeathMatchContext.Instance.AddPlayerNotice( simulatedPlayer, false );
				}
			}
			
			ObjectManager.Instance.DestroyObject( noti.objectId );

			// Scans every registered object, and any mob AI whose target was the departed player
			// drops that target.
			foreach (System.Collections.DictionaryEntry pair in ObjectManager.Instance.GetObjectTable())
			{
				var tr = (Transform) pair.Value;
				TorchMobAIController m = tr.GetComponent<TorchMobAIController>();
				if (null != m && noti.objectId == m.GetTargetObjectId())
				{
					m.LostTarget();
				}
			}	
		}
	}

	/// <summary>
	/// Only objects with TorchPCSimulatedController move. The local PC and mobs found under the id
	/// are ignored without logging.
	/// </summary>
	private void OnMessage_MoveNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.MoveNoti>(s);

		// get character
		Transform ch = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == ch)
		{
			TorchLogger.LogError(string.Format("MoveReq: not exist char - objectId = {0}", noti.objectId));
			return;
		}
		
		TorchPCSimulatedController simulatedPlayer = ch.GetComponent<TorchPCSimulatedController>();
		if( simulatedPlayer )
		{
			// move character
			simulatedPlayer.MoveChar_Simulated( ToVector(noti.destPos)	);
		}
	}

	/// <summary>
	/// Replays a remote player's skill with the server's position, target point, yaw, skill index
	/// and combo index. If the target id is not found, targetObj is null and is passed on as null.
	/// </summary>
	private void OnMessage_SkillReq(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.SkillReq>(s);
		
		// get character
		Transform ch = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == ch)
		{
			TorchLogger.LogError(string.Format("MoveReq: not exist char - objectId = {0}", noti.objectId));
			return;
		}
		
		TorchPCSimulatedController simulatedPlayer = ch.GetComponent<TorchPCSimulatedController>();
		
		if( simulatedPlayer )
		{
			Transform targetObj = ObjectManager.Instance.FindObject( noti.targetObjectId );
			// do skill
			simulatedPlayer.Skill_Simulated( ToVector(noti.pos), targetObj, ToVector(noti.skillTargetPos), noti.rot_y, noti.skillIndex, noti.comboIndex);
		}
	}
	
	private void OnMessage_SkillEndReq(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.SkillEndReq>(s);
		
		// The server echoes our own skill end back to us; the local PC has already finished it, so
		// the message is ignored.
		if( noti.objectId == ObjectManager.Instance.GetLocalPCObjectId() )
		{
			return;
		}
		
		// get character
		Transform ch = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == ch)
		{
			TorchLogger.LogError(string.Format("MoveReq: not exist char - objectId = {0}", noti.objectId));
			return;
		}
		
		TorchPCSimulatedController simulatedPlayer = ch.GetComponent<TorchPCSimulatedController>();
		
		if( simulatedPlayer )
		{
			// do hit effect
			simulatedPlayer.MeleeSkillEnd_Simulated( ToVector(noti.pos), noti.rot_y );
		}
	}
	
	/// <summary>
	/// Copies the three defence-mode values one to one from the wire format into the AI struct.
	/// </summary>
	private TorchMobAIController.AIDefenceModeContext ToDefenceModeContext( obritia.Game.SpawnObjectInfo.DefenceModeContext src )
	{
		TorchMobAIController.AIDefenceModeContext ret = new TorchMobAIController.AIDefenceModeContext();
		ret._getAgroProbInCalmState = src.probInCalm;
		ret._getAgroProbInUpsetState = src.probInUpset;
		ret._upsetStateDuration = src.upsetDuration;
		return ret;
	}

	/// <summary>
	/// Spawns each object in the batch through ObjectManager at the converted position. Characters
	/// are placed on the floor. Mobs take their AI state and a fresh item drop list, background
	/// objects already used play their use animation, and chasing or attacking mobs resume those
	/// actions.
	/// </summary>
	private void OnMessage_SpawnObjectNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.SpawnObjectNoti>(s);

		foreach (var o in noti.objects)
		{
			Transform tr = ObjectManager.Instance.SpawnObject(o.objectType, o.objectId, ToVector(o.pos), o.rot_y, o.hp, o.mp);
			
			TorchCharacterController charController = tr.GetComponent<TorchCharacterController>();
			if( null != charController )
			{
				charController.SetOnFloor();
			}

			// When the object has no character controller, charController is null and the as-cast
			// gives null, so mob setup is skipped.
			TorchMobAIController mc = charController as TorchMobAIController;
			if (null != mc)
			{
				mc.aiState = (TorchMobAIController.AIState)o.aiState;
				
				// Only mobs with a runSpeed above 0.1 take the server's defence context and level;
				// the rest keep their own values.
				if( mc._animContext.runSpeed > 0.1f )
				{
					if( null != o.defenceModeContext )
					{
						mc._defenceModeContext = ToDefenceModeContext( o.defenceModeContext );
					}
				
					mc.Level = (int)o.level;
				}
				
				// The drop list is cleared first, so it holds only the current level's drop
				// groups.
				mc.ClearItemDropList();
				mc.AddItemDropList( ProtoLevelSceneHandler.Instance._levelConfig._listItemDropGroups );
			}
			
			var b = tr.GetComponent<BgObjBehaviour>();
			if ( null != b && o.bgObjectUsed)
			{
				b.Simulated_Use();
			}

			if (o.aiState == obritia.Game.AIState.e_Chase)
			{
				// chaseTarget looks up the target by id. A target that appears later in this same
				// batch is not spawned yet, so the lookup logs an error and this mob does not
				// chase.
				chaseTarget(o.objectId, o.targetObjectId, tr.position, o.rot_y, o.speed);
			}
			else if (o.aiState == obritia.Game.AIState.e_Attack)
			{
				TorchAIManager_Single.Instance.Net_AttackTarget(tr, o.skillIndex, false, 0f);
			}
		}
	}

	/// <summary>
	/// Used both by spawning and by ChaseTargetNoti. It applies the server's move speed, brings the
	/// mob toward the server position and then engages the target.
	/// </summary>
	void chaseTarget(uint objectId, uint targetObjectId, Vector3 objectPos, float rot_y, float speed)
	{
		Transform pc = ObjectManager.Instance.FindObject(objectId);
		if (pc == null)
		{
			TorchLogger.LogError(string.Format("ChaseTargetNoti: not exist object - objectId = {0}", objectId));
			return;
		}
		
		Transform target = ObjectManager.Instance.FindObject(targetObjectId);
		if (target == null)
		{
			TorchLogger.LogError(string.Format("ChaseTargetNoti: not exist object - targetObjectId = {0}", targetObjectId));
			return;
		}
		
		TorchMobAIController mc = pc.GetComponent<TorchMobAIController>();
		if (mc)
		{
			// apply move speed sent from server
			mc.ApplyMoveSpeed(speed);
			
			if (_syncTest)
			{
				// With _syncTest set, the mob snaps to the server position and yaw, taking its
				// height from the target.
				objectPos.y = target.position.y;
				pc.position = objectPos;
				pc.rotation = Quaternion.Euler(0, rot_y, 0);
			}
			else
			{
				// Example: a server position of (10,0,5) and a local position of (8,2,5) give a
				// sync of (2,0,0). Height is zeroed so that ground-snapping differences are not
				// corrected.
				Vector3 sync = objectPos - pc.position;
				sync.y = 0;
				mc.SetChaseSync(sync);
			}
			
			mc.EngageTarget(target, 0);
		}
	}

	private void OnMessage_ChaseTargetNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.ChaseTargetNoti>(s);

		chaseTarget(noti.objectId, noti.targetObjectId, ToVector(noti.pos), noti.rot_y, noti.speed);
	}

	/// <summary>
	/// Syncs a mob's position, turns it toward its target and starts the server-chosen skill.
	/// </summary>
	private void OnMessage_AttackTargetNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.AttackTargetNoti>(s);

		Transform pc = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == pc)
		{
			TorchLogger.LogError(string.Format("AttackTargetNoti: not exist object - objectId = {0}", noti.objectId));
			return;
		}

		// sync position & rotation
		TorchMobAIController mc = pc.GetComponent<TorchMobAIController>();
		if (mc)
		{
			Vector3 attackTargetPos = ToVector(noti.pos);
			// The position sync happens before the target lookup, so it is applied even when the
			// target is missing.
			if (_syncTest)
			{
				attackTargetPos.y = pc.position.y;
				pc.position = attackTargetPos;
				pc.rotation = Quaternion.Euler(0, noti.rot_y, 0);
			}
			else
			{
				mc.SetAttackPosSync(attackTargetPos);
			}
		}

		// get target
		Transform target = ObjectManager.Instance.FindObject(noti.targetObjectId);
		if (null == target)
		{
			TorchLogger.LogError(string.Format("AttackTargetNoti: not exist object - targetObjectId = {0}", noti.targetObjectId));
			return;
		}

		// rotate to target
		var v = target.position - pc.position;
		// The look vector is flattened so the mob only turns around the vertical axis.
		v.y = 0;
		pc.rotation = Quaternion.LookRotation(v);

		// delay arrives in milliseconds; for example, 250 becomes 0.25 seconds.
		TorchAIManager_Single.Instance.Net_AttackTarget(pc, noti.skillIndex, noti.critical, noti.delay / 1000.0f);
	}
	
	/// <summary>
	/// objectId, hpDelta, critical and resultHp are parallel lists, all indexed by i.
	/// </summary>
	private void OnMessage_HpChangeNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.HpChangeNoti>(s);
		
		int i=0;
		foreach (var o in noti.objectId)
		{
			Transform pc = ObjectManager.Instance.FindObject(o);
			if (null == pc)
			{
				TorchLogger.LogError(string.Format("HpChangeNoti: not exist object - objectId = {0}", o));
				// An unknown id returns from the whole handler, so entries after it in the batch
				// are not applied.
				return;
			}
			
			TorchCharacterController controller = pc.GetComponent<TorchCharacterController>();
			if (controller)
			{
				controller.ChangeHp(null, noti.hpDelta[i], noti.critical[i], (int)noti.resultHp[i] );
			}
			
			// i advances even when the object has no controller, which keeps the index aligned
			// with the parallel lists.
			++i;
		}
	}

	/// <summary>
	/// Works like the hp handler with mpDelta and resultMp: an unknown id ends the batch, and i
	/// stays aligned with the lists.
	/// </summary>
	private void OnMessage_MpChangeNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.MpChangeNoti>(s);
		
		int i=0;
		foreach (var o in noti.objectId)
		{
			Transform pc = ObjectManager.Instance.FindObject(o);
			if (null == pc)
			{
				TorchLogger.LogError(string.Format("MpChangeNoti: not exist object - objectId = {0}", o));
				return;
			}
			
			TorchCharacterController controller = pc.GetComponent<TorchCharacterController>();
			if (controller)
			{
				controller.ChangeMp(noti.mpDelta[i], (int)noti.resultMp[i] );
			}
			
			++i;
		}
	}

	private void OnMessage_ResurrectNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.ResurrectNoti>(s);
		
		// A resurrection of the local PC with zero result hp is rejected.
		if( noti.resultHp == 0	&&
			noti.objectId == ObjectManager.Instance.GetLocalPCObjectId() 
		)
		{
			TorchLogger.LogError( "ResurrectNoti: error" );
			return;
		}
		
		// The resurrected character is targetObjectId, not objectId.
		Transform pc = ObjectManager.Instance.FindObject(noti.targetObjectId);
		if (null == pc)
		{
			TorchLogger.LogError(string.Format("ResurrectNoti: not exist target object - objectId = {0}", noti.targetObjectId));
			return;
		}

		TorchCharacterController controller = pc.GetComponent<TorchCharacterController>();
		// Only PCs are resurrected; other characters found under the id are left unchanged.
		if( controller._isPC )
		{
			controller.Resurrect( (int)noti.resultHp, (int)noti.resultMp );
			
			if (JDConfig.Instance.IsPVP())
			{
				// sync position and rotation
				controller.transform.position = ToVector(noti.pos);
				controller.transform.rotation = Quaternion.Euler(0, noti.rot_y, 0);
				
				TorchPCSimulatedController simulatedController = controller as TorchPCSimulatedController;
				if( null != simulatedController )
				{
					// In PVP the simulated player's move target is set to its new position after
					// the teleport.
					simulatedController.SetMove( controller.transform.position );
				}
			}
		}
	}

	/// <summary>
	/// objectId is the user and targetObjectId the background object; Use receives the user's
	/// transform.
	/// </summary>
	private void OnMessage_UseObjectAns(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.UseObjectAns>(s);
		
		Transform obj = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == obj)
		{
			TorchLogger.LogError(string.Format("UseObjectAns: not exist object - objectId = {0}", noti.objectId));
			return;
		}
		
		Transform objTarget = ObjectManager.Instance.FindObject(noti.targetObjectId);
		if (null == objTarget)
		{
			TorchLogger.LogError(string.Format("UseObjectAns: not exist target object - objectId = {0}", noti.targetObjectId));
			return;
		}
		
		BgObjBehaviour bgObj = objTarget.GetComponent<BgObjBehaviour>();
		if (null != bgObj)
		{
			bgObj.Use( obj );
		}
	}

	/// <summary>
	/// Resets a background object to its unused state, logging when the id is missing or the object
	/// is not a background object.
	/// </summary>
	private void OnMessage_RegenObjectNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.RegenObjectNoti>(s);

		Transform obj = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == obj)
		{
			TorchLogger.LogError(string.Format("RegenObjectNoti: cannot find object {0}", noti.objectId));
			return;
		}

		BgObjBehaviour bg = obj.GetComponent<BgObjBehaviour>();
		if (null == bg)
		{
			TorchLogger.LogError(string.Format("RegenObjectNoti: it's not bg object {0}", noti.objectId));
			return;
		}

		bg.Regen();
	}

	
	private void OnMessage_UseItemAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Game.UseItemAns>(s);
		
		// Only answers to the local PC's own item use are applied.
		if (ans.objectId != ObjectManager.Instance.GetLocalPCObjectId())
		{
			TorchLogger.LogError(string.Format("UseItemAns: it's not my request - objectId = {0}", ans.objectId));
			return;
		}
		
		obritia.Game.JDSaveData_v1.PerItemInfo item = PridaRix.JDGameData.GetSelCharItem((TorchItemDef.ItemType)(int)ans.itemType);
		if( null != item )
		{
			// The stored stack count is overwritten with the server's remaining count, and the
			// item UI is then updated from it.
			item.stackCount = ans.restCount;
			TorchPCLocalController pcLocal = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
			pcLocal.Update_ItemUI( (TorchItemDef.ItemType)(int)item.itemType, (int)item.stackCount, true );
		}
	}

	/// <summary>
	/// One attacker hits many targets, and each target controller processes its own hit entry with
	/// the shared attack position, skill, combo and hit-detect indices.
	/// </summary>
	private void OnMessage_DamageNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.DamageNoti>(s);

		// get attacker
		Transform attacker = ObjectManager.Instance.FindObject(noti.objectId);
		if (attacker == null)
		{
			TorchLogger.LogError(string.Format("DamageNoti: not exist attacker - objectId {0}", noti.objectId));
			return;
		}

		// multiple targets
		Vector3 attackTargetPos = ToVector(noti.attackPos);
		foreach (var e in noti.targets)
		{
			Transform target = ObjectManager.Instance.FindObject(e.objectId);
			if (target == null)
			{
				TorchLogger.LogError(string.Format("DamageNoti: not exist object - targetObjectId = {0}", e.objectId));
				// An unknown target returns from the handler, so the remaining targets in the list
				// take no hit.
				return;
			}

			// get character controller
			TorchCharacterController cc = target.GetComponent<TorchCharacterController>();
			if (cc)
			{
				cc.ProcessHit_Simulated(attacker, attackTargetPos, noti.skillIndex, noti.comboIndex, noti.hitDetectIndex, e);
			}
		}
	}
	
	private void OnMessage_SyncPosNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.SyncPosNoti>(s);
		
		// get character
		Transform ch = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == ch)
		{
			TorchLogger.LogError(string.Format("SyncPosNoti: not exist object - objectId = {0}", noti.objectId));
			return;
		}
		
		// exception handling : local object
		if (noti.objectId == ObjectManager.Instance.GetLocalPCObjectId())
		{
			return;
		}
		
		// update position
		TorchPCSimulatedController simulatedPlayer = ch.GetComponent<TorchPCSimulatedController>();
		if( null != simulatedPlayer )
		{
			simulatedPlayer.SetMove( ToVector(noti.pos) );
		}
		else
		{
			// Objects that are not simulated PCs teleport horizontally but keep their current
			// height, which replaces the raycast height from ToVector, and take the server yaw.
			Vector3 pos = ToVector(noti.pos);
			pos.y = ch.transform.position.y;
			ch.transform.position = pos;
			ch.transform.rotation = Quaternion.Euler(0, noti.rot_y, 0);			
		}
	}

	void OnMessage_RoomListAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Game.RoomListAns>(s);

		// The answer is passed to the registered room list callback, or dropped when none is set.
		if (roomListCallback_ != null)
		{
			roomListCallback_(ans);
		}
	}

	private void OnMessage_DropItemNoti(MemoryStream s)
	{
		// The check runs before deserializing, so a drop that arrives while the local PC is not
		// yet initialized is discarded completely.
		if( false == ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>().Inited )
		{
			TorchLogger.Log( "[DEBUG] ignore drop item noti because scene is not loaded completed yet" );
			return;
		}
		
		var noti = Deserialize<obritia.Game.DropItemNoti>(s);
		
		foreach (var instance in noti.items)
		{		
			// An objectId of 0 or the local PC's id means the item is dropped here; items
			// belonging to another player are skipped.
			if( 0 != instance.objectId	&&	ObjectManager.Instance.GetLocalPCObjectId() != instance.objectId )
			{
				// item of another player: nothing to drop
			}
			else
			{
				Vector3 itemPos = ToVector(instance.pos);
				TorchItemManager.Instance.DropItemToGroundByServer( (int)instance.itemId, instance.info,  instance.publicItem, itemPos, 2.0f, Quaternion.identity, 60.0f );
			}
		}
	}

	/// <summary>
	/// Forces the named level trigger into its triggered state; either or both trigger components
	/// may be present, and each one found is set.
	/// </summary>
	private void OnMessage_TriggerNoti(MemoryStream s)
	{
		var instance = Deserialize<obritia.Game.TriggerNoti>(s);
		
		if( null == ProtoLevelSceneHandler.Instance )
		{
			TorchLogger.LogError( "TriggerNoti: cannot find ProtoLevelSceneHandler - " + instance.triggerName );
			return;
		}
		
		Transform trigger = ProtoLevelSceneHandler.Instance._levelConfig.FindTrigger( instance.triggerName );
		if( null == trigger )
		{
			TorchLogger.LogError( "TriggerNoti: cannot find trigger name - " + instance.triggerName );
			return;
		}
		
		var activateTrigger = trigger.GetComponent<ActivateTrigger>();
		if( null != activateTrigger )
		{
			activateTrigger.ForcelySetTriggered();
		}
		
		var torchTrigger = trigger.GetComponent<TorchTrigger>();
		if( null != torchTrigger )
		{
			torchTrigger.ForcelySetTriggered();
		}
	}

	/// <summary>
	/// Sends the UDP registration up to five times, one second apart, and stops early when
	/// RegisterUDPAns stops it. After the fifth send it simply ends, and _udpConnected stays false.
	/// </summary>
	IEnumerator SendRegisterUDPReqUntilRecvAns()
	{
		for (int i = 0; i < 5; ++i)
		{
			SendRegisterUDP();
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Becomes true once the server acknowledges UDP registration for this usn.
	/// </summary>
	bool _udpConnected = false;
	private void OnMessage_RegisterUDPAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Game.RegisterUDPAns>(s);

		// validate: ans is mine
		if (ans.usn != _roomContext.usn_)
		{
			// An answer for another usn is ignored, and the retries keep running.
			TorchLogger.LogError(string.Format("RegisterUDPAns: invalid usn - mine {0}, theirs {1}", _roomContext.usn_, ans.usn));
			return;
		}

		// stop retry timer
		StopCoroutine("SendRegisterUDPReqUntilRecvAns");

		_udpConnected = true;
	}

	/// <summary>
	/// apply turns rage mode on or off for a remote player; objects other than simulated PCs are
	/// ignored.
	/// </summary>
	private void OnMessage_RageReq(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.RageReq>(s);

		// get character
		Transform ch = ObjectManager.Instance.FindObject(noti.objectId);
		if (null == ch)
		{
			TorchLogger.LogError(string.Format("OnMessage_RageReq: not exist object - objectId = {0}", noti.objectId));
			return;
		}

		var simulatedPlayer = ch.GetComponent<TorchPCSimulatedController>();
		if( null != simulatedPlayer )
		{
			simulatedPlayer.SetActivate_RageMode( noti.apply );
		}
	}

	/// <summary>
	/// Received after our scene has loaded, with the current state of every player. Each player's
	/// stored instanceInfo is replaced, then either the local PC is placed or a remote player is
	/// spawned. Timed items already in use are then resumed at their elapsed time.
	/// </summary>
	private void OnMessage_LoadSceneCompleteAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Game.LoadSceneCompleteAns>(s);
		
		foreach( obritia.Game.CharacterInstanceInfo instanceInfo in ans.infos )
		{
			obritia.Game.CharacterTotalInfo info = _roomContext.GetPlayer( instanceInfo.objectId );
			if( null == info )
			{
				// Unknown ids are skipped with continue, so the other players are still spawned.
				TorchLogger.LogError( "[DEBUG][LoadSceneCompleteAns] cannot find room player - objectId " + instanceInfo.objectId );
				continue;
			}
			
			info.instanceInfo = instanceInfo;
			if( instanceInfo.objectId == ObjectManager.Instance.GetLocalPCObjectId() )
			{
				spawnLocalPC( info );
			}
			else
			{
				TorchPCSimulatedController simPlayerController = spawnSimulatedPC( info );				
				if (JDConfig.Instance.IsPVP())
				{
					DeathMatchContext.Instance.AddPlayerNotice( simPlayerController, true );
				}
			}
		}
		
		// using item
		foreach( obritia.Game.LoadSceneCompleteAns.UsingItemInfo item in ans.usingItemInfos )
		{
			Transform pcTr = ObjectManager.Instance.FindObject( item.objectId );
			if( null == pcTr )
			{
				TorchLogger.LogWarning( "[LoadSceneCompleteAns] cannot find simulated pc - objectId " + item.objectId );
				continue;
			}
			
			TorchPCSimulatedController pc = pcTr.GetComponent<TorchPCSimulatedController>();
			if( null == pc )
			{
				TorchLogger.LogWarning( "[LoadSceneCompleteAns] it is not simulated pc - objectId " + item.objectId );
				continue;
			}
			
			TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType)(int)item.itemType);
			if( null == itemData )
			{
				TorchLogger.LogWarning( "[LoadSceneCompleteAns] cannot find item data - itemType " + item.itemType );
				continue;
			}
			
			// Example: an item with a duration of 30 and a restTime of 12 resumes 18 seconds into
			// its effect.
			float elapsed = itemData.duration - item.restTime;
			pc.UseItem( itemData, elapsed );
			
			TorchLogger.LogWarning( "[LoadSceneCompleteAns] sync using item - itemType " + item.itemType + ", elapsed " + elapsed );
		}				
	}

	/// <summary>
	/// Spawns a player who finished loading after us. If an object with that id already exists, for
	/// example one spawned from LoadSceneCompleteAns, the message is ignored so the player is not
	/// spawned twice.
	/// </summary>
	private void OnMessage_LoadSceneCompleteNoti(MemoryStream s)
	{
		var noti = Deserialize<obritia.Game.LoadSceneCompleteNoti>(s);
		
		Transform obj = ObjectManager.Instance.FindObject( noti.objectId );
		if( null != obj )
		{
			return;
		}
		
		obritia.Game.CharacterTotalInfo info = _roomContext.GetPlayer( noti.objectId );
		if( null == info )
		{
			TorchLogger.LogError( "[DEBUG][LoadSceneCompleteNoti] cannot find room player - objectId " + noti.objectId );
			return;
		}

		info.instanceInfo = noti.info;

		TorchPCSimulatedController tpcsc = spawnSimulatedPC( info );
		if (JDConfig.Instance.IsPVP())
		{
			DeathMatchContext.Instance.AddPlayerNotice( tpcsc, true );
		}
	}
	
	/// <summary>
	/// Handles the server's answer to a pickup. Items marked useImmediate are applied at once, with
	/// a PVP notice.
	/// </summary>
	private void OnMessage_PickUpItemAns(MemoryStream s)
	{
		var ans = Deserialize<obritia.Game.PickUpItemAns>(s);
		
		if( false == ans.success )
		{
			TorchLogger.LogError( "[DEBUG][PickUpItemAns] cannot pick up item - id " + ans.itemId + ", type " + ans.itemType );
			return;
		}
		
		// The public item is removed from the manager's registry before ownership is checked, so
		// it is removed even when the answer names another player.
		TorchItemBehaviour item = TorchItemManager.Instance.RemovePublicItem( (int)ans.itemId );  
		if( null == item )
		{
			TorchLogger.LogWarning( "[DEBUG][PickUpItemAns] cannot find public item - id " + ans.itemId + ", type " + ans.itemType );
			return;
		}
		
		if( ans.objectId != ObjectManager.Instance.GetLocalPCObjectId() )
		{
			TorchLogger.LogError( "[DEBUG][PickUpItemAns] this is not my item - id " + ans.itemId + ", type " + ans.itemType );
			return;
		}
				
		TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		// The server's iid is handed to the local PC together with the item.
		pc.PickUpItem( item, ans.iid );
		
		TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType)(int)ans.itemType);
		if( null != itemData	&&	true == itemData.useImmediate )
		{
			Transform pcObj = ObjectManager.Instance.FindObject( ans.objectId );
			if( null != pcObj )
			{
				TorchCharacterController pcController = pcObj.GetComponent<TorchCharacterController>();
				pcController.UseItem(itemData, 0.0f);
				
				if( JDConfig.Instance.IsPVP() )
				{
					DeathMatchContext.Instance.AddItemNotice( pcController, itemData );
				}
			}			
		}
	}
	
	/// <summary>
	/// Handles another player's pickup: the item is removed from the registry and destroyed on the
	/// ground, and immediate-use items are applied to that player.
	/// </summary>
	private void OnMessage_PickUpItemReq(MemoryStream s)
	{
		var req = Deserialize<obritia.Game.PickUpItemReq>(s);
		
		// remove item.
		TorchItemBehaviour item = TorchItemManager.Instance.RemovePublicItem( (int)req.itemId );  
		if( null == item )
		{
			TorchLogger.LogWarning( "[DEBUG] cannot find public item - id " + req.itemId + ", type " + req.itemType );
			return;
		}
		
		if( req.objectId == ObjectManager.Instance.GetLocalPCObjectId() )
		{
			TorchLogger.LogError( "[DEBUG][PickUpItemReq] cannot recv local pc's objectId - id " + req.itemId + ", type " + req.itemType );
			return;
		}
				
		// destroy item at ground
		item.DestroyItem();
		
		TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType)(int)req.itemType);
		if( null != itemData	&&	true == itemData.useImmediate )
		{
			Transform pcObj = ObjectManager.Instance.FindObject( req.objectId );
			if( null != pcObj )
			{
				TorchCharacterController pcController = pcObj.GetComponent<TorchCharacterController>();
				pcController.UseItem(itemData, 0.0f);
				
				if( JDConfig.Instance.IsPVP() )
				{
					DeathMatchContext.Instance.AddItemNotice( pcController, itemData );
				}
			}			
		}
	}
	
	/// <summary>
	/// Wire coordinates are in tenths, so x = 125 becomes 12.5. Height comes from a 200-unit ray
	/// cast down from 100 above against the background layer, which finds ground between +100 and
	/// -100; a miss leaves y at 0.
	/// </summary>
	public static Vector3 ToVector(obritia.Game.Vector v)
	{
		// apply position ratio multi 10
		Vector3 pos = new Vector3(posTo(v.x), 0, posTo(v.z));

		// set height
		RaycastHit hit;
		if (Physics.Raycast(pos + 100 * Vector3.up, Vector3.down, out hit, 200, TorchCharacterController.bgLayerMask))
		{
			pos.y = hit.point.y;
		}

		return pos;
	}

	/// <summary>
	/// The reverse conversion drops y and truncates toward zero, so 12.57 becomes 125 and -0.05
	/// becomes 0.
	/// </summary>
	public static obritia.Game.Vector ToVector(Vector3 v)
	{
		var result = new obritia.Game.Vector();
		result.x = posTo(v.x);
		result.z = posTo(v.z);
		return result;
	}
	
	private void OnMessage_LevelUpReq(MemoryStream s)
	{
		var req = Deserialize<obritia.Game.LevelUpReq>(s);
		
		// get character
		Transform ch = ObjectManager.Instance.FindObject(req.objectId);
		if (null == ch)
		{
			TorchLogger.LogError(string.Format("LevelUpReq: not exist object - objectId = {0}", req.objectId));
			return;
		}
		
		// The local PC's own level-up is ignored here; only simulated players play the effect.
		if( ch == ObjectManager.Instance.GetLocalPC() )
		{
			return;
		}
		
		TorchPCSimulatedController simulatedPlayer = ch.GetComponent<TorchPCSimulatedController>();
		if( null != simulatedPlayer )
		{
			simulatedPlayer.LevelUpEffect();
		}
	}
	
	private void OnMessage_ReadyGameReq( MemoryStream s )
	{
		// When a MenuManager exists and the network lobby is not shown, the message is dropped;
		// with no MenuManager it is still applied.
		if( MenuManager.Instance &&	false == MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			return;
		}
		
		var req = Deserialize<obritia.Game.ReadyGameReq>(s);
		
		foreach( obritia.Game.CharacterTotalInfo charInfo in _roomContext.players_ )
		{
			// The first room player with the matching object id gets the ready flag.
			if( req.objectId == charInfo.instanceInfo.objectId )
			{
				charInfo.ready = req.ready;
				break;
			}
		}
		
		if( null != MenuManager.Instance &&	null != NetworkLobbyMenuController._instance &&  MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			NetworkLobbyMenuController._instance.SetReady( req.objectId, req.ready );
		}
	}
	
	private void OnMessage_ChangeTeamAns( MemoryStream s )
	{
		if( null != MenuManager.Instance && false == MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			return;
		}
		
		var ans = Deserialize<obritia.Game.ChangeTeamAns>(s);
		// A failed team change is ignored. Success is shown only in the lobby UI; the redTeam
		// values in players_ are not changed here.
		if( false == ans.success )
		{
			return;
		}
		
		if( null != MenuManager.Instance &&	null != NetworkLobbyMenuController._instance && MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			NetworkLobbyMenuController._instance.ChangeTeam( ans.objectId, ans.redTeam );
		}
	}
	
	private void OnMessage_StartGameTimerReq( MemoryStream s )
	{
		if( null != MenuManager.Instance &&	false == MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			return;
		}
		
		var req = Deserialize<obritia.Game.StartGameReq>(s);
		
		// Only a request with the timer flag set starts the lobby countdown.
		if( false == req.timer )
		{
			return;
		}
		
		if( null != NetworkLobbyMenuController._instance )
		{
			NetworkLobbyMenuController._instance.StartGameTimer();
		}
	}
	
	private void OnMessage_StartGameNoti( MemoryStream s )
	{
		if( null != MenuManager.Instance &&	false == MenuManager.Instance.IsInNetworkLobbyMenu() )
		{
			return;
		}
		
		var noti = Deserialize<obritia.Game.StartGameNoti>(s);
		
		// In the wait state only the host's start is accepted; in any other state only a start
		// carrying the local PC's id is accepted.
		if( obritia.Game.RoomState.RS_Wait == _roomContext.state_ )
		{
			if( noti.objectId != _roomContext.hostObjectId_	)
			{
				TorchLogger.LogError(string.Format("StartGameNoti: only host can start game in wait state - objectId = {0}", noti.objectId));
				return;
			}
		}
		else
		{
			if( noti.objectId != ObjectManager.Instance.GetLocalPCObjectId() )
			{
				TorchLogger.LogError(string.Format("StartGameNoti: only local pc can start game in play state - objectId = {0}", noti.objectId));
				return;
			}
		}
		
		// The success flag is passed to the lobby scene start, and a false return is logged
		// together with the configured level index.
		if( null != NetworkLobbyMenuController._instance && false == NetworkLobbyMenuController._instance.StartGameScene( noti.success ) )
		{
			TorchLogger.LogError(string.Format("StartGameNoti: failed to change scene - objectId = {0}, levelIndex = {1}", noti.objectId, JDConfig.Instance._levelIndex));
		}		
	}
	
	/// <summary>
	/// Handled but does nothing; the stream is not read.
	/// </summary>
	private void OnMessage_KeepAliveReq( MemoryStream s )
	{
	}
	
	private void OnMessage_DeathMatchInfoNoti( MemoryStream s )
	{
		var noti = Deserialize<obritia.Game.DeathMatchInfoNoti>(s);
		
		// A null DeathMatchContext means no match scene is active, so the message is logged and
		// dropped.
		if( null == DeathMatchContext.Instance )
		{
			TorchLogger.LogError( "[DEBUG] recv DeathMatchInfoNoti in not game mode" );
			return;
		}
		
		DeathMatchContext.Instance.StartGame(noti);
	}
	
	private void OnMessage_DeathMatchKillNoti( MemoryStream s )
	{
		var noti = Deserialize<obritia.Game.DeathMatchKillNoti>(s);
		
		if( null == DeathMatchContext.Instance )
		{
			TorchLogger.LogError( "[DEBUG] recv DeathMatchKillNoti in not game mode" );
			return;
		}
		
		DeathMatchContext.Instance.AddKillNotice( noti );
	}
	
	private void OnMessage_DeathMatchEndNoti( MemoryStream s )
	{
		var noti = Deserialize<obritia.Game.DeathMatchEndNoti>(s);
		
		if( null == DeathMatchContext.Instance )
		{
			TorchLogger.LogError( "[DEBUG] recv DeathMatchEndNoti in not game mode" );
			return;
		}
		
		// oldRec is the incoming record and newRec the stored one. Final kills and deaths are
		// copied from the message into _roomContext by object id, and records with no stored match
		// are skipped.
		foreach( obritia.Game.DeathMatchRecord oldRec in noti.deathMatchRecs )
		{
			foreach( obritia.Game.DeathMatchRecord newRec in _roomContext.deathMatchRecs_ )
			{
				if( oldRec.objectId == newRec.objectId )
				{
					newRec.kill = oldRec.kill;
					newRec.death = oldRec.death;
					break;
				}
			}
		}
		
		DeathMatchContext.Instance.EndGame( noti );
	}
	
	private void OnMessage_ResetRoomNoti( MemoryStream s )
	{
		obritia.Game.ResetRoomNoti noti = Deserialize<obritia.Game.ResetRoomNoti>(s);
		
		// Returns the room to the wait state and clears every ready flag but keeps the player
		// list; the item manager is then cleared.
		_roomContext.ResetRoom();
		TorchItemManager.Instance.Clear();
	}
	
	private void OnMessage_TimeSyncNoti( MemoryStream s )
	{
		obritia.Game.TimeSyncNoti noti = Deserialize<obritia.Game.TimeSyncNoti>(s);
		
		// PVP takes precedence over time attack, and each sync goes only to a context that exists.
		if( JDConfig.Instance.IsPVP()	&& null != DeathMatchContext.Instance )
		{
			DeathMatchContext.Instance.SyncTime( noti.restTime );
		}
		else if( JDConfig.Instance.IsTimeAttack() && null != TimeAttackContext.Instance )
		{
			TimeAttackContext.Instance.SyncTime( noti.restTime );
		}
	}
	
	private void OnMessage_TimeAttackStartNoti( MemoryStream s )
	{
		obritia.Game.TimeAttackStartNoti noti = Deserialize<obritia.Game.TimeAttackStartNoti>(s);
		
		// Ignored unless the level config is in time attack mode and a level scene handler exists.
		if( false == JDConfig.Instance.IsTimeAttack() )
		{
			return;
		}
		
		ProtoLevelSceneHandler proto = ProtoLevelSceneHandler.Instance;
		if( null == proto )
		{
			return;
		}
		
		TorchLevelConfig config = proto._levelConfig;
		config.StartTimeAttack_Multi();
	}
	
	private void OnMessage_TimeAttackEndNoti( MemoryStream s )
	{
		obritia.Game.TimeAttackEndNoti noti = Deserialize<obritia.Game.TimeAttackEndNoti>(s);
		
		// Ignored under the same conditions as the start message: no time attack mode or no level
		// scene handler.
		if( false == JDConfig.Instance.IsTimeAttack() )
		{
			return;
		}
		
		ProtoLevelSceneHandler proto = ProtoLevelSceneHandler.Instance;
		if( null == proto )
		{
			return;
		}
		
		TorchLevelConfig config = proto._levelConfig;
		config.EndTimeAttack_Multi();
	}
	
	private void OnMessage_RankRangeAns( MemoryStream s )
	{
		obritia.Game.RankRangeAns ans = Deserialize<obritia.Game.RankRangeAns>(s);
		// A failed answer is logged and not passed to the callback.
		if( false == ans.success )
		{
			TorchLogger.LogError( "[ERROR] ranking req error" );
			return;
		}
		
		if( rankRangeCallback_ != null)
		{
			rankRangeCallback_(ans);
		}
	}
	
	private void OnMessage_RankListAns( MemoryStream s )
	{
		obritia.Game.RankListAns ans = Deserialize<obritia.Game.RankListAns>(s);
		
		// Passed to the registered rank list callback, or dropped when none is set.
		if( rankListCallback_ != null )
		{
			rankListCallback_(ans);
		}
	}
	
	private void OnMessage_TowerResultAns( MemoryStream s )
	{
		obritia.Game.TowerResultAns ans = Deserialize<obritia.Game.TowerResultAns>(s);
		
		// The bonus is added to the global BP total, and the BP display is refreshed when one
		// exists.
		PridaRix.JDGameData.BP += ans.bonusBp;
		TorchLogger.Log( string.Format("[TowerResultAns] bonus bp = {0}, total bp = {1}", ans.bonusBp, PridaRix.JDGameData.BP) );
		
		if( null != GoldGemBPController.Instance )
		{
			GoldGemBPController.Instance.UpdateUI();
		}
	}
	
	private void OnMessage_ChatReq( MemoryStream s )
	{
		obritia.Shop.ChatReq req = Deserialize<obritia.Shop.ChatReq>(s);
		TorchLogger.Log( string.Format( "RoomChat: recv chatting message - charName {0}, message {1}", req.charName, req.message ));
		
		// roomNo_ of 0, the value ClearRoom sets, means we are not in a room, so room chat is
		// ignored.
		if( Instance._roomContext.roomNo_ == 0 )
		{
			TorchLogger.Log( string.Format( "ShopClient: ignore room chat message - charName {0}, message {1}", req.charName, req.message ));
			return;
		}
		
		if( null != ChatController.Instance )
		{
			// Messages in the system category are flagged as system messages in the chat view.
			ChatController.Instance.AddMessage(	req.charName, req.message, req.category == obritia.Shop.ChatReq.Category.e_System ? true : false );
		}
	}
}
