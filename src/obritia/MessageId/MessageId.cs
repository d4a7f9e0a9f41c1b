/*
 * Numbers the login and game messages from 1 to 62 with no gaps. Each member's ProtoEnum Value
 * equals its C# value, so the number on the wire and the number in code agree. Many names match
 * message contracts in the Game and Login namespaces, such as SpawnObjectNoti and LoginReq. No
 * member has the value 0, so default(MessageId) has no name.
 */
namespace obritia.MessageId
{
	/// <summary>
	/// Message ids of the login and game server, sent in the packet header. The client calls it MessageType.
	/// </summary>
	public enum MessageId
	{
		/// <summary>
		/// Values 1 to 3 name the two login requests and the login answer. LoginAns carries a ulong
		/// key, the same type that LoginByKeyReq sends back.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"LoginReq", Value = 1)]
		LoginReq = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"LoginByKeyReq", Value = 2)]
		LoginByKeyReq = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"LoginAns", Value = 3)]
		LoginAns = 3,
		/// <summary>
		/// Values 4 to 13 cover movement, leaving and entering rooms, and dropping and picking up
		/// items. EnterRoom takes Req, Ans and Noti forms at 11, 12 and 13.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"MoveReq", Value = 4)]
		MoveReq = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"MoveNoti", Value = 5)]
		MoveNoti = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"LeaveRoomReq", Value = 6)]
		LeaveRoomReq = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"LeaveRoomNoti", Value = 7)]
		LeaveRoomNoti = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"DropItemNoti", Value = 8)]
		DropItemNoti = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"PickUpItemReq", Value = 9)]
		PickUpItemReq = 9,
		[global::ProtoBuf.ProtoEnum(Name = @"PickUpItemAns", Value = 10)]
		PickUpItemAns = 10,
		[global::ProtoBuf.ProtoEnum(Name = @"EnterRoomReq", Value = 11)]
		EnterRoomReq = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"EnterRoomAns", Value = 12)]
		EnterRoomAns = 12,
		[global::ProtoBuf.ProtoEnum(Name = @"EnterRoomNoti", Value = 13)]
		EnterRoomNoti = 13,
		[global::ProtoBuf.ProtoEnum(Name = @"SkillReq", Value = 14)]
		SkillReq = 14,
		/// <summary>
		/// Value 15 shares its name with the SpawnObjectNoti contract, which carries a list of
		/// SpawnObjectInfo.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"SpawnObjectNoti", Value = 15)]
		SpawnObjectNoti = 15,
		/// <summary>
		/// UseObjectReq (16) and UseObjectAns (17) name contracts whose objectId and targetObjectId
		/// sit at the same tags 1 and 2.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"UseObjectReq", Value = 16)]
		UseObjectReq = 16,
		[global::ProtoBuf.ProtoEnum(Name = @"UseObjectAns", Value = 17)]
		UseObjectAns = 17,
		[global::ProtoBuf.ProtoEnum(Name = @"RegenObjectNoti", Value = 18)]
		RegenObjectNoti = 18,
		[global::ProtoBuf.ProtoEnum(Name = @"TriggerNoti", Value = 19)]
		TriggerNoti = 19,
		[global::ProtoBuf.ProtoEnum(Name = @"HpChangeNoti", Value = 20)]
		HpChangeNoti = 20,
		[global::ProtoBuf.ProtoEnum(Name = @"MpChangeNoti", Value = 21)]
		MpChangeNoti = 21,
		[global::ProtoBuf.ProtoEnum(Name = @"ChaseTargetNoti", Value = 22)]
		ChaseTargetNoti = 22,
		[global::ProtoBuf.ProtoEnum(Name = @"AttackTargetNoti", Value = 23)]
		AttackTargetNoti = 23,
		[global::ProtoBuf.ProtoEnum(Name = @"HitReq", Value = 24)]
		HitReq = 24,
		[global::ProtoBuf.ProtoEnum(Name = @"DamageNoti", Value = 25)]
		DamageNoti = 25,
		/// <summary>
		/// Values 26 and 27 name SyncPosNoti and SyncPosRotReq. Their contracts have identical
		/// fields, so the id alone tells the two bodies apart.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"SyncPosNoti", Value = 26)]
		SyncPosNoti = 26,
		[global::ProtoBuf.ProtoEnum(Name = @"SyncPosRotReq", Value = 27)]
		SyncPosRotReq = 27,
		/// <summary>
		/// UseItemReq (28) and UseItemAns (29) name contracts that carry itemType at different
		/// tags, 4 and 2.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"UseItemReq", Value = 28)]
		UseItemReq = 28,
		[global::ProtoBuf.ProtoEnum(Name = @"UseItemAns", Value = 29)]
		UseItemAns = 29,
		[global::ProtoBuf.ProtoEnum(Name = @"RoomListReq", Value = 30)]
		RoomListReq = 30,
		[global::ProtoBuf.ProtoEnum(Name = @"RoomListAns", Value = 31)]
		RoomListAns = 31,
		[global::ProtoBuf.ProtoEnum(Name = @"LevelUpReq", Value = 32)]
		LevelUpReq = 32,
		[global::ProtoBuf.ProtoEnum(Name = @"SkillEndReq", Value = 33)]
		SkillEndReq = 33,
		[global::ProtoBuf.ProtoEnum(Name = @"ResurrectReq", Value = 34)]
		ResurrectReq = 34,
		[global::ProtoBuf.ProtoEnum(Name = @"ResurrectNoti", Value = 35)]
		ResurrectNoti = 35,
		[global::ProtoBuf.ProtoEnum(Name = @"ChatReq", Value = 36)]
		ChatReq = 36,
		[global::ProtoBuf.ProtoEnum(Name = @"RegisterUDPReq", Value = 37)]
		RegisterUDPReq = 37,
		[global::ProtoBuf.ProtoEnum(Name = @"RegisterUDPAns", Value = 38)]
		RegisterUDPAns = 38,
		[global::ProtoBuf.ProtoEnum(Name = @"KeepAliveReq", Value = 39)]
		KeepAliveReq = 39,
		/// <summary>
		/// Value 40 shares its name with the one-field TestAllKillReq contract.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"TestAllKillReq", Value = 40)]
		TestAllKillReq = 40,
		[global::ProtoBuf.ProtoEnum(Name = @"ReadyGameReq", Value = 41)]
		ReadyGameReq = 41,
		/// <summary>
		/// Values 42 and 43 pair StartGameReq and StartGameNoti; both contracts carry objectId at
		/// tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"StartGameReq", Value = 42)]
		StartGameReq = 42,
		[global::ProtoBuf.ProtoEnum(Name = @"StartGameNoti", Value = 43)]
		StartGameNoti = 43,
		[global::ProtoBuf.ProtoEnum(Name = @"ChangeTeamReq", Value = 44)]
		ChangeTeamReq = 44,
		[global::ProtoBuf.ProtoEnum(Name = @"ChangeTeamAns", Value = 45)]
		ChangeTeamAns = 45,
		[global::ProtoBuf.ProtoEnum(Name = @"LoadSceneCompleteReq", Value = 46)]
		LoadSceneCompleteReq = 46,
		[global::ProtoBuf.ProtoEnum(Name = @"LoadSceneCompleteAns", Value = 47)]
		LoadSceneCompleteAns = 47,
		[global::ProtoBuf.ProtoEnum(Name = @"LoadSceneCompleteNoti", Value = 48)]
		LoadSceneCompleteNoti = 48,
		[global::ProtoBuf.ProtoEnum(Name = @"RageReq", Value = 49)]
		RageReq = 49,
		[global::ProtoBuf.ProtoEnum(Name = @"DeathMatchInfoNoti", Value = 50)]
		DeathMatchInfoNoti = 50,
		[global::ProtoBuf.ProtoEnum(Name = @"DeathMatchKillNoti", Value = 51)]
		DeathMatchKillNoti = 51,
		[global::ProtoBuf.ProtoEnum(Name = @"DeathMatchEndNoti", Value = 52)]
		DeathMatchEndNoti = 52,
		[global::ProtoBuf.ProtoEnum(Name = @"ResetRoomNoti", Value = 53)]
		ResetRoomNoti = 53,
		/// <summary>
		/// Of values 54 to 56, only TimeSyncNoti names a contract with a field. The two TimeAttack
		/// contracts are empty, so their id is their whole content.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"TimeSyncNoti", Value = 54)]
		TimeSyncNoti = 54,
		[global::ProtoBuf.ProtoEnum(Name = @"TimeAttackStartNoti", Value = 55)]
		TimeAttackStartNoti = 55,
		[global::ProtoBuf.ProtoEnum(Name = @"TimeAttackEndNoti", Value = 56)]
		TimeAttackEndNoti = 56,
		[global::ProtoBuf.ProtoEnum(Name = @"RankRangeReq", Value = 57)]
		RankRangeReq = 57,
		[global::ProtoBuf.ProtoEnum(Name = @"RankRangeAns", Value = 58)]
		RankRangeAns = 58,
		/// <summary>
		/// Values 59 and 60 pair TowerResultReq, which reports a character's result, with
		/// TowerResultAns, which carries bonusBp.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"TowerResultReq", Value = 59)]
		TowerResultReq = 59,
		[global::ProtoBuf.ProtoEnum(Name = @"TowerResultAns", Value = 60)]
		TowerResultAns = 60,
		[global::ProtoBuf.ProtoEnum(Name = @"RankListReq", Value = 61)]
		RankListReq = 61,
		/// <summary>
		/// RankListAns has the highest value, 62. A new message needs 63 or above, because reusing
		/// a number would make two messages indistinguishable.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"RankListAns", Value = 62)]
		RankListAns = 62
	}
}
