/*
 * Builds and sends the client's requests, registers the incoming-message handlers, and drives the
 * connection lifecycle. Each Send method checks the socket and, for in-room requests, `roomNo_`
 * and `objectId_`, then fills a protobuf message. Serialize writes it into the shared
 * `sendStream_`, and SendPacket then gets the buffer, the length, the message id and a room
 * number. Those two calls must stay back to back, because any other Serialize in between would
 * overwrite the buffer. The expected order is: login-server login for a key, then a game-server
 * connect, LoginByKey for a usn, EnterRoom, and UDP registration. Update polls the connect signal
 * set by OnConnected, starts the keep-alive loop, and drains received packets into the handlers
 * that Start registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using PridaRix;
using MessageType = obritia.MessageId.MessageId;

public partial class Network : MonoBehaviour {
	// in game
	public bool SendMoveReq( Vector3 curPos, Vector3 destPos, float moveSpeed, uint objectId )
	{
		// Every in-room send needs a connection, a room number and an assigned object id, and
		// returns false if any is missing.
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		// The object id comes from the caller, unlike SendSkillReq, which always uses the room's
		// own `objectId_`.
		var req = new obritia.Game.MoveReq();
		req.objectId = objectId;
		
		// Only x and z are written, scaled by 10 and truncated toward zero. For (3.27, 1.0, -0.55)
		// that gives x=32 and z=-5. The height is left out because receivers rebuild it with the
		// ground raycast in ToVector.
		req.curPos = new obritia.Game.Vector();
		req.curPos.x = posTo(curPos.x);
		req.curPos.z = posTo(curPos.z);
		
		req.destPos = new obritia.Game.Vector();
		req.destPos.x = posTo(destPos.x);
		req.destPos.z = posTo(destPos.z);
		
		// Serialize rewinds sendStream_, so Position is this message's length and GetBuffer may
		// hold older bytes past it.
		Serialize(req);
		
		// The final argument sends over UDP once registration is confirmed, and over TCP before
		// that.
		return GetSocket().SendPacket((ushort)MessageType.MoveReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected);
	}
	
	/// <summary>
	/// Reports a skill used by the local player. Receivers replay it through Skill_Simulated on the
	/// matching simulated player.
	/// </summary>
	public bool SendSkillReq( Vector3 pcPos, float rot_y, int skillIndex, int comboIndex, uint targetObjectId, Vector3 skillTargetPos )
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var msg = new obritia.Game.SkillReq();
		
		// The id is the server-assigned room id of the local player, so this request always
		// describes the local player.
		msg.objectId = _roomContext.objectId_;
		
		msg.pos = new obritia.Game.Vector();
		msg.pos.x = posTo(pcPos.x);
		msg.pos.z = posTo(pcPos.z);
		
		msg.rot_y = rot_y;
		
		msg.skillIndex = skillIndex;
		// comboIndex is an int here but a uint on the wire. A value of -1 arrives as 4294967295.
		msg.comboIndex = (uint)comboIndex;
		// A target id that receivers cannot find is still accepted. OnMessage_SkillReq then plays
		// the skill with a null target.
		msg.targetObjectId = targetObjectId;
		
		msg.skillTargetPos = new obritia.Game.Vector();
		msg.skillTargetPos.x = posTo(skillTargetPos.x);
		msg.skillTargetPos.z = posTo(skillTargetPos.z);
		
		Serialize(msg);
		
		return GetSocket().SendPacket((ushort)MessageType.SkillReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected);
	}
	
	/// <summary>
	/// Reports the end of a melee skill with the attacker's current position and yaw.
	/// OnMessage_SkillEndReq drops the echo when the id matches the local player.
	/// </summary>
	public bool SendSkillEndReq( TorchCharacterController attacker )
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var msg = new obritia.Game.SkillEndReq();
		
		msg.objectId = attacker.GetObjectId();
		// Network.ToVector(Vector3) keeps only x/z. The receiver's ToVector finds the height again
		// from the ground.
		msg.pos = Network.ToVector(attacker.gameObject.transform.position);
		// The yaw is sent in degrees as Unity reports it, from 0 up to 360. Receivers rebuild the
		// rotation with Quaternion.Euler(0, rot_y, 0).
		msg.rot_y = attacker.transform.rotation.eulerAngles.y;
		
		Serialize(msg);
		
		return GetSocket().SendPacket((ushort)MessageType.SkillEndReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected );
	}
	
	/// <summary>
	/// Single-target form of HitReq. It always sends damage, with noDamage set to false, and
	/// carries exactly one target entry.
	/// </summary>
	public bool SendHitReq(TorchCharacterController attacker, TorchCharacterController target, uint skillIndex, uint comboIndex, uint hitDetectIndex, float attackRotation, bool isCritical)
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var msg = new obritia.Game.HitReq();
		msg.objectId = attacker.GetObjectId();
		msg.skillIndex = skillIndex;
		msg.comboIndex = comboIndex;
		msg.hitDetectIndex = hitDetectIndex;
		msg.attackerPos = Network.ToVector(attacker.gameObject.transform.position);
		
		var tInfo = new obritia.Game.HitReq.TargetInfo();
		// attack target pos
		msg.noDamage = false;
		// Each target entry carries its own id, hit angle, critical flag and current x/z position.
		// DamageNoti handling later applies the hit per target.
		tInfo.objectId = target.GetObjectId();
		tInfo.attackRotation = attackRotation;
		tInfo.critical = isCritical;
		tInfo.pos = Network.ToVector(target.gameObject.transform.position);
		msg.targets.Add(tInfo);
		
		Serialize(msg);
		
		return GetSocket().SendPacket((ushort)MessageType.HitReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected);
	}
	
	/// <summary>
	/// One entry for each target of the multi-target HitReq. The target must be set, because its
	/// object id and transform are read when the message is built.
	/// </summary>
	public class HitTargetContext
	{
		public TorchCharacterController target;
		public float attackRotation;
		public bool critical;
	}
	
	/// <summary>
	/// Multi-target form of HitReq. An empty array still sends a request, with an empty target
	/// list.
	/// </summary>
	public bool SendHitReq(TorchCharacterController attacker, HitTargetContext[] targets, uint skillIndex, uint comboIndex, uint hitDetectIndex, bool noDamage)
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var msg = new obritia.Game.HitReq();
		msg.objectId = attacker.GetObjectId();
		msg.skillIndex = skillIndex;
		msg.comboIndex = comboIndex;
		msg.hitDetectIndex = hitDetectIndex;
		msg.attackerPos = Network.ToVector(attacker.gameObject.transform.position);
		
		// attack target pos
		msg.noDamage = noDamage;
		// Targets are added in array order, so the message lists them in the same order the caller
		// gave.
		foreach (var hitTarget in targets)
		{
			var tInfo = new obritia.Game.HitReq.TargetInfo();
			tInfo.objectId = hitTarget.target.GetObjectId();
			tInfo.attackRotation = hitTarget.attackRotation;
			tInfo.critical = hitTarget.critical;
			tInfo.pos = Network.ToVector(hitTarget.target.gameObject.transform.position);
			msg.targets.Add(tInfo);
		}

		Serialize(msg);
		
		return GetSocket().SendPacket((ushort)MessageType.HitReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected);
	}

	/// <summary>
	/// Asks to use a background object. UseObjectAns then calls Use on that object's
	/// BgObjBehaviour, passing the user.
	/// </summary>
	public bool SendUseObject(uint targetObjectId, uint actionIndex)
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.UseObjectReq();
		req.objectId = _roomContext.objectId_;
		
		req.targetObjectId = targetObjectId;
		req.actionIndex = actionIndex;
		
		Serialize(req);
		
		// With no UDP flag, this goes over TCP.
		return GetSocket().SendPacket((ushort)MessageType.UseObjectReq, _roomContext.roomNo_,
									  sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// Sends a position and yaw for the given object. The yaw is taken from the quaternion's Euler
	/// y angle, so any pitch or roll is dropped.
	/// </summary>
	public bool SendSyncPosRotReq(uint objectId, Vector3 pos, Quaternion rot)
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.SyncPosRotReq();
		req.objectId = objectId;
		req.pos = new obritia.Game.Vector();
		req.pos.x = posTo(pos.x);
		req.pos.z = posTo(pos.z);
		req.rot_y = rot.eulerAngles.y;

		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.SyncPosRotReq, _roomContext.roomNo_,
									  sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected);
	}

	/// <summary>
	/// Requests an item use. UseItemAns later sets the stack count for the local player's own
	/// request.
	/// </summary>
	public bool SendUseItem(uint targetObjectId, TorchItemDef.ItemCategory itemCategory, TorchItemDef.ItemType itemType, uint count)
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.UseItemReq();
		req.objectId = _roomContext.objectId_;
		// A target of 0 means using the item on yourself.
		if( 0 == targetObjectId )
		{
			targetObjectId = _roomContext.objectId_;
		}
		
		req.targetObjectId = targetObjectId;
		// Category and type are sent as their numeric enum values. Handlers cast the type back
		// through int to TorchItemDef.ItemType.
		req.itemCategory = (uint)itemCategory;
		req.itemType = (uint)itemType;
		req.count = count;
		
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.UseItemReq, _roomContext.roomNo_,
									  sendStream_.GetBuffer(), (ushort)sendStream_.Position);		
	}
	
	/// <summary>
	/// Runs before the player is in a room, so only the room fields are set here and no connection
	/// or room check is made. EnterRoomAns fills in roomNo_, objectId_, host and state from the
	/// answer.
	/// </summary>
	public bool SendEnterRoomReq(uint roomNo, bool isFastEnter, obritia.Game.RoomType roomType, uint playerCount, uint timeLimit = 0, uint deathMatchGoalPoint = 0)
	{
		// Inclusive upper bounds for the loops below. Categories from Weapon up to 5 are equipped
		// slots, and item types from HealthPotion_Small up to 900002 are looked up one by one.
		const int lastEquipCategory = 5;
		// Item types are enumerated one by one up to this value, so one lookup is made for every
		// enum step between HealthPotion_Small and 900002.
		const int lastItemType = 900002;
		
		// usn_ comes from the game-server LoginAns. EnterRoomAns matches it against the player
		// list to find the local entry, so it must be set before this call.
		var req = new obritia.Game.EnterRoomReq();
		req.usn = _roomContext.usn_;
		req.type = roomType;
		req.playerCount = playerCount;
		req.fastEnter = isFastEnter;
		
		// Fast enter lets the server pick the room. Room 0 creates a new room, and any other
		// number joins that room.
		if( isFastEnter )
		{
			// With fast enter, a roomNo passed as 7 is replaced by 0. req.roomNo and levelIndex
			// then stay at their defaults and the server picks the room.
			roomNo = 0;
		}
		else if( 0 == roomNo )
		{
			// create new room
			req.levelIndex = JDConfig.Instance._levelIndex;
			// Time limit and goal point go out only when a new death match room is created.
			// Joining an existing room never sends them.
			if( obritia.Game.RoomType.DeathMatch == roomType )
			{
				req.timeLimit = timeLimit;
				req.goalPoint = deathMatchGoalPoint;
			}
		}
		else
		{
			// roomNo_ is set before the answer arrives, so sends that check roomNo_ can pass
			// before the room is actually joined.
			_roomContext.roomNo_ = roomNo;
			// The request carries the same number that was just stored in the room context.
			req.roomNo = _roomContext.roomNo_;
			req.levelIndex = JDConfig.Instance._levelIndex;
		}
		
		// The selected character supplies the name here. charNo and the skill list below are read
		// from the same selected character again.
		var pcData = PridaRix.JDGameData.GetSelectedCharData();
		
		// character info
		req.charInfo = new obritia.Game.CharacterTotalInfo();
		req.charInfo.simpleInfo = new obritia.Game.CharacterSimpleInfo();
		req.charInfo.simpleInfo.usn = _roomContext.usn_;
		req.charInfo.simpleInfo.name = pcData.name;
		req.charInfo.simpleInfo.langId = (obritia.Shop.Lang)TorchStringTable.GetLangId();
		req.charInfo.simpleInfo.objectType = PridaRix.JDGameData.GetSelCharClassType();
		req.charInfo.simpleInfo.level = PridaRix.JDGameData.Level;
		req.charInfo.simpleInfo.exp = (ulong)PridaRix.JDGameData.Exp;
		req.charInfo.simpleInfo.charNo = PridaRix.JDGameData.GetSelectedCharData().charNo;
		req.charInfo.simpleInfo.udid = PridaRix.JDGameData.GetUUID();
		
		req.charInfo.instanceInfo = new obritia.Game.CharacterInstanceInfo();
		// Max HP and MP are rounded to the nearest whole number, so 99.5 becomes 100.
		req.charInfo.instanceInfo.curHp = (uint)(PridaRix.JDGameData.MaxHP + 0.5f);
		req.charInfo.instanceInfo.curMp = (uint)(PridaRix.JDGameData.MaxMP + 0.5f);
		req.charInfo.instanceInfo.move = new obritia.Game.MoveCommand();
		// The starting position is a placeholder at the origin. The server sets the real position
		// later.
		req.charInfo.instanceInfo.move.curPos = ToVector(Vector3.zero);
		// destPos equals curPos, so the character starts standing still. spawnSimulatedPC moves
		// toward destPos, and that is then a move to the spot where it already is.
		req.charInfo.instanceInfo.move.destPos = req.charInfo.instanceInfo.move.curPos;
		// Object id 0 marks a player the server has not yet assigned. EnterRoomAns later re-keys
		// the local PC to the assigned id.
		req.charInfo.instanceInfo.objectId = 0;
		
		// equipped items
		for( var category = TorchItemDef.ItemCategory.Weapon; (int)category <= lastEquipCategory; ++category )
		{
			// An empty equipment slot returns null and is skipped, so only the filled slots are
			// sent.
			obritia.Game.JDSaveData_v1.PerItemInfo equiped = PridaRix.JDGameData.GetSelCharEquipedItem(category);
			if( null == equiped )
			{
				continue;
			}
			
			// Equipped entries carry enchant level, value range and options. spawnSimulatedPC
			// feeds every entry in the items list to equipParts to dress remote players.
			var item = new obritia.Game.EquipedItemInfo();
			item.equiped = true;
			item.info = new obritia.Game.ItemInstance();
			item.info.itemType = equiped.itemType;
			item.info.stackCount = 1;
			item.info.enchantLevel = equiped.enchantLevel;
			item.info.minVal = equiped.minVal;
			item.info.maxVal = equiped.maxVal;
			foreach( obritia.Game.ItemOption option in equiped.options )
			{
				item.info.options.Add(option);
			}
			item.iid = equiped.iid;
			req.charInfo.items.Add(item);
		}
		
		// inventory items
		for( var itemType = TorchItemDef.ItemType.HealthPotion_Small; (int)itemType <= lastItemType; ++itemType )
		{
			// Types the character does not own return null and add nothing.
			obritia.Game.JDSaveData_v1.PerItemInfo owned = PridaRix.JDGameData.GetSelCharItem(itemType);
			if( null == owned )
			{
				continue;
			}
			
			// An owned item with no entry in the item table is left out of the request.
			TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)(int)owned.itemType);
			if( null == itemData )
			{
				continue;
			}
			
			// Inventory entries carry only the type and the stack count. equipParts loads only
			// weapons and cloth, so potions in this list do not change the character's look on
			// other clients.
			var item = new obritia.Game.EquipedItemInfo();
			item.equiped = false;
			item.info = new obritia.Game.ItemInstance();
			item.info.itemType = owned.itemType;
			item.info.stackCount = owned.stackCount;
			item.info.enchantLevel = 0;
			req.charInfo.items.Add(item);
		}
		
		// skills
		foreach( obritia.Game.JDSaveData_v1.PerSkillInfo skill in PridaRix.JDGameData.GetSelectedCharData().skills )
		{
			// One skill entry is sent for each skill stored on the selected character.
			var skillInfo = new obritia.Game.EquipedSkillInfo();
			skillInfo.skillIndex = skill.skillIndex;
			// Every skill is sent at level 1, whatever level is stored locally.
			skillInfo.skillLevel = 1;
			req.charInfo.skills.Add(skillInfo);
		}
		
		Serialize(req);
		
		// Room number 0 goes in the packet header because no room has been joined yet.
		return GetSocket().SendPacket((ushort)MessageType.EnterRoomReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	/// <summary>
	/// Signature of the handler that OnMessage_RoomListAns calls with the deserialized answer.
	/// </summary>
	public delegate void OnGetRoomList(obritia.Game.RoomListAns ans);
	
	public bool SendGetRoomList(obritia.Game.RoomType roomType, OnGetRoomList roomListCallback)
	{
		if (false == GetSocket().IsConnected())
		{
			return false;
		}
		// Only one callback is kept, and a newer request replaces the handler of an earlier one.
		roomListCallback_ = roomListCallback;
		
		// The room type filters which rooms the answer lists. The stored callback receives the
		// answer whatever it contains.
		obritia.Game.RoomListReq req = new obritia.Game.RoomListReq();
		
		req.type = roomType;
		
		Serialize(req);
		
		return GetSocket().SendPacket( (ushort)MessageType.RoomListReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	/// <summary>
	/// Sends credentials to the login server. A successful LoginAns, handled while key_ is still 0,
	/// stores the key and the first game server's address. A failed one closes the socket after a
	/// dialog.
	/// </summary>
	public bool SendLoginToLoginServer(string id, string pw, string udid)
	{
		var req = new obritia.Login.LoginReq();
		req.id = id;
		req.pw = pw;
		req.udid = udid;
		// The client version goes with the request, and a VersionMismatch error in LoginAns shows
		// its own localized message.
		req.clientVersion = JDConfig.Instance.versions_.clientVer_;
		req.platform = obritia.Login.Platform.e_android;
		
		Serialize(req);
		// id_ is kept so that the game server login can show it together with the key.
		_roomContext.id_ = id;
		
		return GetSocket().SendPacket((ushort)MessageType.LoginReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	public bool SendResurrectReq(uint targetObjectId)
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}

		var req = new obritia.Game.ResurrectReq();
		// The id is read from ObjectManager. After EnterRoomAns re-keys the local PC, it matches
		// `_roomContext.objectId_`.
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.targetObjectId = targetObjectId;

		Serialize(req);

		return GetSocket().SendPacket((ushort)MessageType.ResurrectReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// Called only by the retry coroutine SendRegisterUDPReqUntilRecvAns. Only TCP connectivity is
	/// checked, because UDP is not confirmed yet.
	/// </summary>
	private bool SendRegisterUDP()
	{
		if (false == GetSocket().IsConnected())
		{
			return false;
		}

		// request to game server to register UDP address
		var req = new obritia.Game.RegisterUDPReq();
		req.usn = _roomContext.usn_;
		// usn, object id and room number let the server tie the UDP sender to this player.
		// RegisterUDPAns is accepted only when its usn matches usn_.
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.roomNo = _roomContext.roomNo_;
		Serialize(req);
		// Forced onto UDP, so that the server learns the client's UDP address from this packet.
		return GetSocket().SendPacket((ushort)MessageType.RegisterUDPReq, _roomContext.roomNo_,
		                       	sendStream_.GetBuffer(), (ushort)sendStream_.Position, true);
	}

	public bool SendLeaveRoom()
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}

		var req = new obritia.Game.LeaveRoomReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		Serialize(req);
		// Room state and UDP are cleared only if the leave request was actually sent.
		if (GetSocket().SendPacket((ushort)MessageType.LeaveRoomReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position))
		{
			// ClearRoom zeroes roomNo_ and objectId_, so every in-room Send method returns false
			// from here on. It also shows the global chat notice.
			_roomContext.ClearRoom();
			// CloseUDP stops any pending UDP registration retries and clears `_udpConnected`, so
			// later sends that pass that flag go over TCP.
			CloseUDP();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The server's ChangeTeamAns is applied to the lobby UI only on success and only while the
	/// lobby menu is open.
	/// </summary>
	public bool SendChangeTeam( bool redTeam )
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.ChangeTeamReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.redTeam = redTeam;
		
		Serialize( req );
		
		return GetSocket().SendPacket((ushort)MessageType.ChangeTeamReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	/// <summary>
	/// timer=true asks for the lobby countdown. The echo under the StartGameReq id starts
	/// NetworkLobbyMenuController's timer.
	/// </summary>
	public bool SendStartGameTimerReq()
	{
		if (false == GetSocket().IsConnected() )
		{
			return false;
		}
		
		var req = new obritia.Game.StartGameReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.timer = true;
		
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.StartGameReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);		
	}
	
	public bool SendStartGameReq()
	{
		if (false == GetSocket().IsConnected() )
		{
			return false;
		}
		
		var req = new obritia.Game.StartGameReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		// With timer=false, the StartGameReq handler ignores the echo. The scene change itself is
		// driven by StartGameNoti.
		req.timer = false;
		
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.StartGameReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	/// <summary>
	/// The echo updates the first matching entry's ready flag in players_ and the lobby's ready
	/// display.
	/// </summary>
	public bool SendReadyGameReq( bool ready )
	{
		if (false == GetSocket().IsConnected() )
		{
			return false;
		}
		
		var req = new obritia.Game.ReadyGameReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.ready = ready;
		
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.ReadyGameReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// Tells the server the level has loaded. LoadSceneCompleteAns then spawns every room player
	/// here, and other clients learn of it through LoadSceneCompleteNoti.
	/// </summary>
	public bool SendLoadSceneCompleteReq()
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.LoadSceneCompleteReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		Serialize(req);

		return GetSocket().SendPacket((ushort)MessageType.LoadSceneCompleteReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// Other clients toggle rage mode on the matching simulated player with SetActivate_RageMode.
	/// </summary>
	public bool SendRageReq( bool isApply )
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.RageReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.apply = isApply;

		Serialize(req);

		return GetSocket().SendPacket((ushort)MessageType.RageReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// TCP keep-alive with room 0 in the header. Process_KeepAlive sends it only after 5 seconds
	/// without any send.
	/// </summary>
	public bool SendKeepAlive()
	{
		if (false == GetSocket().IsConnected())
		{
			return false;
		}

		var req = new obritia.Game.KeepAliveReq();
		req.usn = _roomContext.usn_;
		Serialize(req);

		return GetSocket().SendPacket((ushort)MessageType.KeepAliveReq, 0,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// Goes out only after RegisterUDPAns has set `_udpConnected`, so the flag passed below is
	/// always true here.
	/// </summary>
	public bool SendKeepAliveUDP()
	{
		if (false == _udpConnected)
		{
			return false;
		}

		var req = new obritia.Game.KeepAliveReq();
		req.usn = _roomContext.usn_;
		Serialize(req);

		return GetSocket().SendPacket((ushort)MessageType.KeepAliveReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position, _udpConnected);
	}


	/// <summary>
	/// Signature of the handler that OnMessage_RankRangeAns calls, and only for a successful
	/// answer.
	/// </summary>
	public delegate void OnGetRankRange(obritia.Game.RankRangeAns ans);
	/// <summary>
	/// The bounds are cast to uint, so a negative rank wraps around. No connection check is made
	/// before sending.
	/// </summary>
	public bool SendRankRangeReq( uint rankTable, int startRank, int endRank, bool reqMyRank, OnGetRankRange rankRangeCallBack )
	{
		// Only one callback is kept. A second request before the first answer replaces the handler
		// the first answer will reach.
		rankRangeCallback_ = rankRangeCallBack;

		obritia.Game.RankRangeReq req = new obritia.Game.RankRangeReq();
		
		req.rankTable = rankTable;
		req.startRank = (uint)startRank;
		req.endRank = (uint)endRank;

		var selectedPCData = PridaRix.JDGameData.GetSelectedCharData();
		req.charNo = selectedPCData.charNo;
		// The name comes from JDGameData.Name, while charNo comes from the selected character
		// data.
		req.charName = JDGameData.Name;
		req.langId = (obritia.Shop.Lang)TorchStringTable.GetLangId();
		req.classType = JDGameData.GetSelCharClassType();
		req.reqMyRank = reqMyRank;


		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.RankRangeReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	public delegate void OnGetRankList(obritia.Game.RankListAns ans);
	/// <summary>
	/// Builds one item per given rank entry and adds one more for myRankInfo when it is not null,
	/// all tagged with the same rank table. An empty list with no own entry still sends a request.
	/// </summary>
	public bool SendRankListReq(uint rankTable, List<obritia.Game.RankInfo> rankInfos, obritia.Game.RankInfo myRankInfo, OnGetRankList rankListCallBack)
	{
		rankListCallback_ = rankListCallBack;
		
		obritia.Game.RankListReq req = new obritia.Game.RankListReq();
		
		foreach( obritia.Game.RankInfo info in rankInfos )
		{
			obritia.Game.RankListReq.Item item = new obritia.Game.RankListReq.Item();
			item.name = info.name;
			item.rankTable = rankTable;
			req.items.Add(item);
		}
		
		if( null != myRankInfo )
		{
			obritia.Game.RankListReq.Item item = new obritia.Game.RankListReq.Item();
			item.name = myRankInfo.name;
			item.rankTable = rankTable;
			req.items.Add(item);
		}
		
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.RankListReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);		
	}
	
	/// <summary>
	/// TowerResultAns adds the returned bonus to JDGameData.BP and refreshes the currency UI.
	/// </summary>
	public bool SendTowerResultReq( uint point )
	{
		if (false == GetSocket().IsConnected() )
		{
			return false;
		}
		
		obritia.Game.TowerResultReq req = new obritia.Game.TowerResultReq();
		req.charNo = PridaRix.JDGameData.GetSelectedCharData().charNo;
		req.charName = PridaRix.JDGameData.GetSelectedCharData().name;
		req.langId = (obritia.Shop.Lang)TorchStringTable.GetLangId();
		req.classType = PridaRix.JDGameData.GetSelCharClassType();
		req.point = point;
		
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.TowerResultReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	public ServerInfo GetServerInfo()
	{
		// A setting of -1 or an index past the list means no server is selected.
		if (JDGameData.Settings_Server == -1 || JDGameData.Settings_Server >= _serverList.Count)
		{
			return null;
		}

		// With three servers listed, a setting of 2 returns the third entry and a setting of 3
		// returns null.
		return _serverList[JDGameData.Settings_Server];

	}

	/// <summary>
	/// Starts the login-server connection with no close callback. Clear then zeroes key_, so the
	/// next LoginAns takes the login-server branch and records the key and the game server address.
	/// </summary>
	public void AsyncConnectLoginServer(string ip, ushort port)
	{
		// UDP is marked unregistered, so sends that pass `_udpConnected` go over TCP until a new
		// RegisterUDPAns arrives.
		_udpConnected = false;

		// If the connect cannot start, the room context is left alone and isConnecting_ stays
		// false.
		if (false == sock.AsyncConnect(ip, port, OnConnected, null))
		{
			return;
		}

		isConnecting_ = true;
		_roomContext.Clear();
	}

	/// <summary>
	/// Needs `_gameServerIp` and `_gameServerPort`, which are filled by a successful login-server
	/// LoginAns. The room context is not cleared here, so key_ and id_ survive for
	/// SendLoginToGameServer.
	/// </summary>
	public bool AsyncConnectGameServer()
	{
		if (_gameServerIp == null || _gameServerPort == 0)
		{
			return false;
		}

		_udpConnected = false;
		// Only the game server connection registers OnClosed, so dropping the login server does
		// not switch to offline mode.
		if (false == sock.AsyncConnect(_gameServerIp, _gameServerPort, OnConnected, OnClosed))
		{
			return false;
		}

		isConnecting_ = true;
		return true;
	}

	/// <summary>
	/// key_ is set by the login-server LoginAns and reset by RoomContext.Clear or by a graceful
	/// close. This reports a login only while the socket is also connected.
	/// </summary>
	public bool IsLogined()
	{
		if (GetSocket().IsConnected() && _roomContext.key_ > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sends the stored id and key. Because key_ is non-zero, LoginAns takes the game-server branch
	/// and stores usn_, which EnterRoom needs.
	/// </summary>
	public bool SendLoginToGameServer()
	{
		var req = new obritia.Login.LoginByKeyReq();
		req.id = _roomContext.id_;
		req.key = _roomContext.key_;
		req.clientVersion = JDConfig.Instance.versions_.clientVer_;
		Serialize(req);
		return GetSocket().SendPacket((ushort)MessageType.LoginByKeyReq,
									  0, sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	public bool SendLevelUpReq()
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.LevelUpReq();
		
		req.objectId = _roomContext.objectId_;
		// The level comes from the saved game data. Other clients play a level-up effect, and the
		// local player's own echo is ignored.
		req.level = PridaRix.JDGameData.Level;
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.LevelUpReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	/// <summary>
	/// The answer PickUpItemAns goes to the picker. Other clients receive the request relayed under
	/// the PickUpItemReq id and remove the item from the ground.
	/// </summary>
	public bool SendPickUpItemReq( uint itemId, TorchItemDef.ItemType itemType )
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		var req = new obritia.Game.PickUpItemReq();
		
		req.objectId = _roomContext.objectId_;
		req.itemId= itemId;
		req.itemType = (uint)itemType;
		// hh is a 12-hour clock with no AM/PM marker, so morning and evening times look the same.
		req.localDateTime = System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.PickUpItemReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// Asks the game server to run its test kill-all for this room. The request carries only the
	/// local object id.
	/// </summary>
	public bool SendTestAllKillReq()
	{
		if (false == GetSocket().IsConnected()	||	0 == _roomContext.roomNo_	||	0 == _roomContext.objectId_)
		{
			return false;
		}
		
		TorchLogger.Log( "Send all kill to game server" );
		var req = new obritia.Game.TestAllKillReq();
		
		req.objectId = _roomContext.objectId_;
		Serialize(req);
		
		return GetSocket().SendPacket((ushort)MessageType.TestAllKillReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}
	
	/// <summary>
	/// Sends room chat with the room number as the channel. Only roomNo_ is checked here, unlike
	/// the other in-room sends.
	/// </summary>
	public bool SendChatReq(string message)
	{
		if (false == GetSocket().IsConnected())
		{
			return false;
		}
		
		// check room
		if( 0 == _roomContext.roomNo_ )
		{
			return false;
		}
		
		// check char data
		var pcData = PridaRix.JDGameData.GetSelectedCharData();
		if (null == pcData)
		{
			return false;
		}
		
		var msg = new obritia.Shop.ChatReq();
		msg.charName = pcData.name;
		msg.chnlNo = _roomContext.roomNo_;
		msg.classType = pcData.classType;
		msg.lang = (obritia.Shop.Lang)TorchStringTable.GetLangId();
		msg.message = message;
		// e_Chat marks a player message. OnMessage_ChatReq shows it as a system line only for
		// e_System.
		msg.category = obritia.Shop.ChatReq.Category.e_Chat;
		msg.objectId = _roomContext.objectId_;
		
		Serialize(msg);
		
		return GetSocket().SendPacket((ushort)MessageType.ChatReq, _roomContext.roomNo_,
			sendStream_.GetBuffer(), (ushort)sendStream_.Position);
	}

	/// <summary>
	/// `_gracefulClose` is set before the socket closes, so OnClosed takes the graceful branch,
	/// clears key_, and skips the offline fallback. isConnecting_ is cleared so Update stops
	/// waiting for a connect signal.
	/// </summary>
	public void GracefulClose()
	{
		_gracefulClose = true;
		isConnecting_ = false;
		_roomContext.Clear();
		sock.Close();
		CloseUDP();
	}

	/// <summary>
	/// Used by SendLeaveRoom and GracefulClose. Stopping the coroutine first ends any further
	/// register requests before the UDP side is disconnected.
	/// </summary>
	public void CloseUDP()
	{
		StopCoroutine("SendRegisterUDPReqUntilRecvAns");
		sock.DisconnectUDP();
		_udpConnected = false;
	}

	void Start()
	{
		// create message handlers
		dispatcher_.AddPacketHandler((ushort)MessageType.LoginAns, OnMessage_LoginAns);
		// Each message id maps to one OnMessage handler. Update dispatches every received packet
		// through this table.
		dispatcher_.AddPacketHandler((ushort)MessageType.EnterRoomAns, OnMessage_EnterRoomAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.EnterRoomNoti, OnMessage_EnterRoomNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.LeaveRoomNoti, OnMessage_LeaveRoomNoti);

		dispatcher_.AddPacketHandler((ushort)MessageType.MoveNoti, OnMessage_MoveNoti);
		// Several Req ids are registered as incoming messages. Their handlers treat them as other
		// players' requests relayed by the server and apply them to simulated players.
		dispatcher_.AddPacketHandler((ushort)MessageType.SkillReq, OnMessage_SkillReq);
		dispatcher_.AddPacketHandler((ushort)MessageType.SkillEndReq, OnMessage_SkillEndReq);
		dispatcher_.AddPacketHandler((ushort)MessageType.SpawnObjectNoti, OnMessage_SpawnObjectNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.ChaseTargetNoti, OnMessage_ChaseTargetNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.AttackTargetNoti, OnMessage_AttackTargetNoti);

		dispatcher_.AddPacketHandler((ushort)MessageType.HpChangeNoti, OnMessage_HpChangeNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.MpChangeNoti, OnMessage_MpChangeNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.ResurrectNoti, OnMessage_ResurrectNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.UseObjectAns, OnMessage_UseObjectAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.RegenObjectNoti, OnMessage_RegenObjectNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.UseItemAns, OnMessage_UseItemAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.DamageNoti, OnMessage_DamageNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.SyncPosNoti, OnMessage_SyncPosNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.RoomListAns, OnMessage_RoomListAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.DropItemNoti, OnMessage_DropItemNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.TriggerNoti, OnMessage_TriggerNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.RegisterUDPAns, OnMessage_RegisterUDPAns);

		dispatcher_.AddPacketHandler((ushort)MessageType.RageReq, OnMessage_RageReq);
		dispatcher_.AddPacketHandler((ushort)MessageType.LoadSceneCompleteAns, OnMessage_LoadSceneCompleteAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.LoadSceneCompleteNoti, OnMessage_LoadSceneCompleteNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.PickUpItemReq, OnMessage_PickUpItemReq);
		dispatcher_.AddPacketHandler((ushort)MessageType.PickUpItemAns, OnMessage_PickUpItemAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.KeepAliveReq, OnMessage_KeepAliveReq);

		dispatcher_.AddPacketHandler((ushort)MessageType.DeathMatchInfoNoti, OnMessage_DeathMatchInfoNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.DeathMatchKillNoti, OnMessage_DeathMatchKillNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.DeathMatchEndNoti, OnMessage_DeathMatchEndNoti);			
		dispatcher_.AddPacketHandler((ushort)MessageType.ResetRoomNoti, OnMessage_ResetRoomNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.TimeSyncNoti, OnMessage_TimeSyncNoti);
		
		dispatcher_.AddPacketHandler((ushort)MessageType.TimeAttackStartNoti, OnMessage_TimeAttackStartNoti);
		dispatcher_.AddPacketHandler((ushort)MessageType.TimeAttackEndNoti, OnMessage_TimeAttackEndNoti);
		
		dispatcher_.AddPacketHandler((ushort)MessageType.RankRangeAns, OnMessage_RankRangeAns);
		dispatcher_.AddPacketHandler((ushort)MessageType.RankListAns, OnMessage_RankListAns);
		
		dispatcher_.AddPacketHandler((ushort)MessageType.TowerResultAns, OnMessage_TowerResultAns);			
		
		dispatcher_.AddPacketHandler((ushort)MessageType.ChatReq, OnMessage_ChatReq);
		
		// The StartGameReq id is handled by OnMessage_StartGameTimerReq. That handler only acts on
		// echoes whose timer flag is set.
		dispatcher_.AddPacketHandler((ushort)MessageType.StartGameReq, OnMessage_StartGameTimerReq);
		
		dispatcher_.AddPacketHandler((ushort)MessageType.StartGameNoti, OnMessage_StartGameNoti);			
		
		dispatcher_.AddPacketHandler((ushort)MessageType.ReadyGameReq, OnMessage_ReadyGameReq);
		
		dispatcher_.AddPacketHandler((ushort)MessageType.ChangeTeamAns, OnMessage_ChangeTeamAns);
	}

	/// <summary>
	/// errorCode is not inspected. Update decides success by checking sock.IsConnected after the
	/// event fires.
	/// </summary>
	void OnConnected(System.Net.Sockets.SocketError errorCode)
	{
		// Reset here so that a later drop of this connection counts as unexpected.
		_gracefulClose = false;
		// The signal crosses from the socket callback thread to Update on the main thread.
		asyncConnectEvent_.Set();
	}

	/// <summary>
	/// Runs once per connection, started by Update after a successful connect. It ends on its own
	/// when IsConnected turns false.
	/// </summary>
	IEnumerator Process_KeepAlive()
	{
		// Both timestamps are reset first, so times left from an earlier connection cannot trigger
		// an immediate keep-alive or timeout.
		sock.SetLastSendTime();
		sock.SetLastRecvTime();

		// Every second a UDP keep-alive goes out. TCP keep-alive waits for 5s without a send, and
		// the socket closes after 20s without any receive.
		while (sock.IsConnected())
		{
			yield return new WaitForSeconds(1);
			// Returns false without sending until UDP is registered, so before that only the TCP
			// check below has any effect.
			Network.Instance.SendKeepAliveUDP();
			// For example, with the last send 6 seconds ago, delta is 6 and a TCP keep-alive goes
			// out. At 3 seconds nothing is sent.
			TimeSpan delta = DateTime.Now - sock.GetLastSendTime();
			if (delta.TotalSeconds >= 5f)
			{
				Network.Instance.SendKeepAlive();
			}

			TimeSpan recvDelta = DateTime.Now - sock.GetLastRecvTime();
			if (recvDelta.TotalSeconds >= 20f)
			{
				// After Close, IsConnected is false at the next check and the loop ends.
				sock.Close();
				TorchLogger.LogError("[DEBUG] keep-alive timeout -> close socket");
			}
		}
	}

	/// <summary>
	/// Registered only for the game-server connection. It runs both after an unexpected drop and
	/// after GracefulClose.
	/// </summary>
	void OnClosed()
	{
		isConnecting_ = false;
		// An unexpected drop falls back to single-player and offline mode. In PVP, a dialog also
		// leads back to the main menu.
		if (false == _gracefulClose)
		{
			TorchLogger.Log( "Disconnected from server!! -> change single mode..." );
			
			Camera uiCamera = UIManager.instance.uiCameras[0].camera;
			// The PVP dialog is shown only when a UI camera exists and the mode is PVP outside the
			// unlimited tower.
			if (null != uiCamera	&&
				!JDConfig.Instance.IsUnlimitTower()	&&
			    JDConfig.Instance.IsPVP() )
			{
				UIRootController rootController = uiCamera.GetComponent<UIRootController>();
				rootController.ShowNotice( TorchStringTable.Instance.GetString("disconnected_pvp"), 3.0f );

				ModalDialogController pause;
				pause = UIRootController.CreateSimpleModalDialog(uiCamera.transform, 2);
				pause._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				pause._textMessage.Text = TorchStringTable.Instance.GetString("disconnected_pvp");
				pause._btnOK.Text = TorchStringTable.Instance.GetString("yes");
				pause._flag = ModalDialogController.MB_OK;
				// Pressing OK runs OnNetworkClosed_PVP, which closes the connection gracefully and
				// returns to the main menu.
				pause._callbackOK = OnNetworkClosed_PVP;
				pause.Show();
			}
			
			// Local AI takes over and `_offlineMode` is set, so play continues without the server.
			TorchAIManager_Single.Instance.ChangeToSingleMode();
			Network.Instance._offlineMode = true;
		}
		else
		{
			// After a graceful close the login key is dropped, so IsLogined becomes false.
			_roomContext.key_ = 0;
		}
		
		// These three are zeroed on both branches, so every in-room Send method returns false
		// afterwards. players_ is left as it was.
		_roomContext.usn_ = 0;
		_roomContext.objectId_ = 0;
		_roomContext.roomNo_ = 0;
	}
	
	/// <summary>
	/// GracefulClose runs first, so the room context and UDP are cleared before the local player's
	/// abnormal item state is removed and the menu changes.
	/// </summary>
	void OnNetworkClosed_PVP( ModalDialogController dialog )
	{
		// go back
		GracefulClose();
		
		TorchPCLocalController localPC = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if( null != localPC )
		{
			localPC.RemoveItemAbnormal();
		}
		
		MenuManager.BackToMainMenu( "main" );
	}

	void Update()
	{
		if (isConnecting_)
		{
			// WaitOne(0) polls without blocking the frame. The AutoResetEvent resets itself once
			// it is seen.
			if (!asyncConnectEvent_.WaitOne(0))
				return;

			// Cleared before the result is checked, so a failed connect does not keep Update
			// waiting.
			isConnecting_ = false;

			if (sock.IsConnected())
			{
				TorchLogger.Log("Connected");
				// The keep-alive loop is restarted so that two loops never run for one connection.
				StopCoroutine("Process_KeepAlive");
				StartCoroutine("Process_KeepAlive");
			}
			else
			{
				TorchLogger.LogError("Fail to connect");
				// On failure the socket is closed and this frame skips the packet drain.
				sock.Close();
				return;
			}
		}

		ushort packetId;
		MemoryStream s;
		// All queued packets are drained this frame. The stream is rewound so that each handler
		// deserializes from the start.
		for (packetId = 0; (s = sock.RecvPacket(ref packetId)) != null; )
		{
			s.Position = 0;
			// Handlers run here inside Update on the main thread, so they can touch Unity objects
			// directly.
			dispatcher_.Dispatch(packetId, s);
		}

	}

	/// <summary>
	/// `_gracefulClose` is not set here, unlike GracefulClose.
	/// </summary>
	void OnApplicationQuit()
	{
		sock.Close();
	}	
}
