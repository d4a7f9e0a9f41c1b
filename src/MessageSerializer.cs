/*
 * Converts the game's login, game and shop messages, save data and their nested records and
 * enumerations to and from protobuf-net streams through one type model. GetKeyImpl turns a type
 * into its index in the knownTypes list. Protobuf-net then calls Serialize or Deserialize with
 * that index, and a switch maps it to the matching Write or Read overload. Message and record
 * types are cast and handed straight to Read, while each enumeration goes through a static _N
 * wrapper that handles a null box first. The state these methods share is the order of knownTypes,
 * which GetKeyImpl and both switches must agree on, key by key.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

using obritia.MessageId;
using obritia.Login;
using obritia.Game;
using obritia.Shop;

public sealed partial class MessageSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Reads a Rank enum as a protobuf message whose field 1 carries the wire number. The passed-in
	/// value is returned unchanged when the stream has no field 1, so a caller that supplies a
	/// prior value keeps it. Unknown fields are skipped rather than rejected.
	/// </summary>
	private static obritia.Game.JDSaveData_v1.PerStageInfo.Rank Read(obritia.Game.JDSaveData_v1.PerStageInfo.Rank value, global::ProtoBuf.ProtoReader source)
	{
		// val is only a scratch slot for the mapped member. It is copied into value after the
		// inner switch, so a stream without field 1 never touches value and the caller's value
		// comes back as it was.
		global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank val = default(global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank);
		// Holds the field number of the header just read: 1 for the rank, or any other number for
		// a field this reader ignores.
		int num;
		// ReadFieldHeader returns zero at the end of the current message or group, which ends the
		// loop. Any positive number is a field number.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// Each pass of the loop handles one field, so field 1 may come before, after or
			// between unknown fields, as protobuf allows.
			switch (num)
			{
			// Field 1 is the only field this enum message defines. Its payload is read as a 32-bit
			// varint and then mapped to a member.
			case 1:
			{
				// The wire number is mapped explicitly rather than cast, so the enum's numeric
				// values in C# may differ from the numbers on the wire without breaking the
				// format. For example, wire 2 always yields Silver, whatever integer that
				// member holds.
				int num2 = source.ReadInt32();
				// Traced: a stream holding field 1 with the varint 3 reaches case 3, leaves Gold
				// in val, and that then replaces whatever value the caller passed in.
				switch (num2)
				{
				// An explicitly encoded 0 is still a present field. It overwrites a prior value
				// with None, unlike a stream that omits field 1, which keeps the prior value.
				case 0:
					val = global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank.None;
					break;
				// Bronze, Silver and Gold are wire numbers 1, 2 and 3 in that order. A further
				// rank needs its own case here, or its number falls into the default case and
				// throws.
				case 1:
					val = global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Bronze;
					break;
				case 2:
					val = global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Silver;
					break;
				case 3:
					val = global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Gold;
					break;
				default:
					// A wire number outside 0..3 throws through the reader instead of producing an
					// undefined enum value. A payload written by a build with more ranks will fail
					// to load here.
					source.ThrowEnumException(typeof(global::obritia.Game.JDSaveData_v1.PerStageInfo.Rank), num2);
					// This break satisfies C#'s rule against falling through to the next case
					// label. Control does not reach it when the reader throws.
					break;
				}
				// If field 1 appears more than once, the last occurrence wins, as protobuf
				// specifies for scalar fields.
				value = val;
				// This break leaves only the inner switch's enclosing case. The while loop then
				// reads the next field header, so a repeated field 1 is processed again.
				break;
			}
			default:
				// SkipField consumes the unknown field's whole payload according to its wire type.
				// The next ReadFieldHeader therefore starts at the following header instead of
				// inside the skipped data.
				source.SkipField();
				break;
			}
		}
		// Traced through _151 with a null box: a stream holding only an unknown field 5 returns
		// default(Rank). value was seeded with that default and nothing replaced it.
		return value;
	}

	/// <summary>
	/// The key of a type is its position in knownTypes, and IndexOf returns -1 for a type that is
	/// not listed. The numbers in Serialize and Deserialize must match this order exactly.
	/// Inserting or reordering an entry in knownTypes shifts every later key and sends values to
	/// the wrong Write or Read.
	/// </summary>
	protected override int GetKeyImpl(Type type)
	{
		// IndexOf compares Type objects, so a derived type of a listed class is not found and also
		// gets -1. For example, JDSaveData_v1 must sit at index 43, because case 43 of both
		// switches casts to it.
		return ((System.Collections.IList)this.knownTypes).IndexOf(type);
	}

	/// <summary>
	/// Dispatches on the key from GetKeyImpl. The cast in each case throws InvalidCastException if
	/// the value is not of the type registered at that index. An unknown key, including -1, writes
	/// nothing and raises no error, so the caller receives an empty payload.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		// Traced: writing a ProductBuyReq, which case 45 casts, needs GetKeyImpl to have returned
		// 45. That means ProductBuyReq must be the forty-sixth entry of knownTypes.
		switch (key)
		{
		// Keys 0 to 96 are the top-level request, answer and notification messages. Keys from 97
		// up are nested records and enumerations that those messages contain.
		case 0:
			// Key 0 is an enumeration even though it sits among the messages. Its read side goes
			// through _0 rather than a direct Read.
			Write((obritia.MessageId.MessageId)value, dest);
			break;
		// By namespace, keys 1 to 7 are login messages, 8 to 43 and 71 to 96 are game messages,
		// and 44 to 70 are shop messages.
		case 1:
			// Each message case casts value to the one class registered at that key. Casting null
			// to a class succeeds, so a null value passes the cast and reaches Write as null.
			Write((obritia.Login.LoginReq)value, dest);
			break;
		case 2:
			Write((obritia.Login.LogoutReq)value, dest);
			break;
		case 3:
			Write((obritia.Login.LogoutAns)value, dest);
			break;
		case 4:
			Write((obritia.Login.ServerListReq)value, dest);
			break;
		case 5:
			Write((obritia.Login.ServerListAns)value, dest);
			break;
		case 6:
			Write((obritia.Login.LoginByKeyReq)value, dest);
			break;
		case 7:
			Write((obritia.Login.LoginAns)value, dest);
			break;
		case 8:
			Write((obritia.Game.CharacterSimpleInfo)value, dest);
			break;
		case 9:
			Write((obritia.Game.MoveReq)value, dest);
			break;
		case 10:
			Write((obritia.Game.MoveNoti)value, dest);
			break;
		case 11:
			Write((obritia.Game.LeaveRoomReq)value, dest);
			break;
		case 12:
			Write((obritia.Game.LeaveRoomNoti)value, dest);
			break;
		case 13:
			Write((obritia.Game.DropItemNoti)value, dest);
			break;
		case 14:
			Write((obritia.Game.PickUpItemReq)value, dest);
			break;
		case 15:
			Write((obritia.Game.PickUpItemAns)value, dest);
			break;
		case 16:
			Write((obritia.Game.EnterRoomReq)value, dest);
			break;
		case 17:
			Write((obritia.Game.EnterRoomAns)value, dest);
			break;
		case 18:
			Write((obritia.Game.EnterRoomNoti)value, dest);
			break;
		case 19:
			Write((obritia.Game.SkillReq)value, dest);
			break;
		case 20:
			Write((obritia.Game.SpawnObjectInfo)value, dest);
			break;
		case 21:
			Write((obritia.Game.SpawnObjectNoti)value, dest);
			break;
		case 22:
			Write((obritia.Game.DestroyObjectNoti)value, dest);
			break;
		case 23:
			Write((obritia.Game.UseObjectReq)value, dest);
			break;
		case 24:
			Write((obritia.Game.UseObjectAns)value, dest);
			break;
		case 25:
			Write((obritia.Game.RegenObjectNoti)value, dest);
			break;
		case 26:
			Write((obritia.Game.TriggerNoti)value, dest);
			break;
		case 27:
			Write((obritia.Game.HpChangeNoti)value, dest);
			break;
		case 28:
			Write((obritia.Game.MpChangeNoti)value, dest);
			break;
		case 29:
			Write((obritia.Game.ChaseTargetNoti)value, dest);
			break;
		case 30:
			Write((obritia.Game.AttackTargetNoti)value, dest);
			break;
		case 31:
			Write((obritia.Game.HitReq)value, dest);
			break;
		case 32:
			Write((obritia.Game.DamageNoti)value, dest);
			break;
		case 33:
			Write((obritia.Game.SyncPosNoti)value, dest);
			break;
		case 34:
			Write((obritia.Game.SyncPosRotReq)value, dest);
			break;
		case 35:
			Write((obritia.Game.UseItemReq)value, dest);
			break;
		case 36:
			Write((obritia.Game.UseItemAns)value, dest);
			break;
		case 37:
			Write((obritia.Game.RoomListReq)value, dest);
			break;
		case 38:
			Write((obritia.Game.RoomListAns)value, dest);
			break;
		case 39:
			Write((obritia.Game.LevelUpReq)value, dest);
			break;
		case 40:
			Write((obritia.Game.SkillEndReq)value, dest);
			break;
		case 41:
			Write((obritia.Game.ResurrectReq)value, dest);
			break;
		case 42:
			Write((obritia.Game.ResurrectNoti)value, dest);
			break;
		case 43:
			// JDSaveData_v1 has key 43. The records nested in it, PerCharData, PerItemInfo,
			// PerSkillInfo, PerStageInfo and its Rank, have their own keys 115, 143, 144, 145 and
			// 151, so each can be handled on its own key.
			Write((obritia.Game.JDSaveData_v1)value, dest);
			break;
		case 44:
			Write((obritia.Shop.SavedTransactions)value, dest);
			break;
		case 45:
			Write((obritia.Shop.ProductBuyReq)value, dest);
			break;
		case 46:
			Write((obritia.Shop.ProductBuyAns)value, dest);
			break;
		case 47:
			Write((obritia.Shop.ProductListReq)value, dest);
			break;
		case 48:
			Write((obritia.Shop.ProductListAns)value, dest);
			break;
		case 49:
			Write((obritia.Shop.PurchaseInfo)value, dest);
			break;
		case 50:
			Write((obritia.Shop.PurchaseSyncReq)value, dest);
			break;
		case 51:
			Write((obritia.Shop.PurchaseSyncAns)value, dest);
			break;
		case 52:
			Write((obritia.Shop.EnchantItemReq)value, dest);
			break;
		case 53:
			Write((obritia.Shop.EnchantItemAns)value, dest);
			break;
		case 54:
			Write((obritia.Shop.ComposeItemReq)value, dest);
			break;
		case 55:
			Write((obritia.Shop.ComposeItemAns)value, dest);
			break;
		case 56:
			Write((obritia.Shop.ChatReq)value, dest);
			break;
		case 57:
			Write((obritia.Shop.ShopLoginReq)value, dest);
			break;
		case 58:
			Write((obritia.Shop.ShopLoginAns)value, dest);
			break;
		case 59:
			Write((obritia.Shop.LogReq)value, dest);
			break;
		case 60:
			Write((obritia.Shop.RemoveItemReq)value, dest);
			break;
		case 61:
			Write((obritia.Shop.CheckGiftReq)value, dest);
			break;
		case 62:
			Write((obritia.Shop.CheckGiftAns)value, dest);
			break;
		case 63:
			Write((obritia.Shop.PurchaseVerificationReq)value, dest);
			break;
		case 64:
			Write((obritia.Shop.PurchaseVerificationAns)value, dest);
			break;
		case 65:
			Write((obritia.Shop.BuyTowerKeyReq)value, dest);
			break;
		case 66:
			Write((obritia.Shop.BuyTowerKeyAns)value, dest);
			break;
		case 67:
			Write((obritia.Shop.DailyReportReq)value, dest);
			break;
		case 68:
			Write((obritia.Shop.OpGiftNoti)value, dest);
			break;
		case 69:
			Write((obritia.Shop.OpRecvGiftReq)value, dest);
			break;
		case 70:
			Write((obritia.Shop.OpRecvGiftAns)value, dest);
			break;
		case 71:
			Write((obritia.Game.RegisterUDPReq)value, dest);
			break;
		case 72:
			Write((obritia.Game.RegisterUDPAns)value, dest);
			break;
		case 73:
			Write((obritia.Game.KeepAliveReq)value, dest);
			break;
		case 74:
			Write((obritia.Game.TestAllKillReq)value, dest);
			break;
		case 75:
			Write((obritia.Game.ReadyGameReq)value, dest);
			break;
		case 76:
			Write((obritia.Game.StartGameReq)value, dest);
			break;
		case 77:
			Write((obritia.Game.StartGameNoti)value, dest);
			break;
		case 78:
			Write((obritia.Game.ChangeTeamReq)value, dest);
			break;
		case 79:
			Write((obritia.Game.ChangeTeamAns)value, dest);
			break;
		case 80:
			Write((obritia.Game.LoadSceneCompleteReq)value, dest);
			break;
		case 81:
			Write((obritia.Game.LoadSceneCompleteAns)value, dest);
			break;
		case 82:
			Write((obritia.Game.LoadSceneCompleteNoti)value, dest);
			break;
		case 83:
			Write((obritia.Game.RageReq)value, dest);
			break;
		case 84:
			Write((obritia.Game.DeathMatchInfoNoti)value, dest);
			break;
		case 85:
			Write((obritia.Game.DeathMatchKillNoti)value, dest);
			break;
		case 86:
			Write((obritia.Game.DeathMatchEndNoti)value, dest);
			break;
		case 87:
			Write((obritia.Game.ResetRoomNoti)value, dest);
			break;
		case 88:
			Write((obritia.Game.TimeSyncNoti)value, dest);
			break;
		case 89:
			Write((obritia.Game.TimeAttackStartNoti)value, dest);
			break;
		case 90:
			Write((obritia.Game.TimeAttackEndNoti)value, dest);
			break;
		case 91:
			Write((obritia.Game.RankRangeReq)value, dest);
			break;
		case 92:
			Write((obritia.Game.RankRangeAns)value, dest);
			break;
		case 93:
			Write((obritia.Game.TowerResultReq)value, dest);
			break;
		case 94:
			Write((obritia.Game.TowerResultAns)value, dest);
			break;
		case 95:
			Write((obritia.Game.RankListReq)value, dest);
			break;
		case 96:
			Write((obritia.Game.RankListAns)value, dest);
			break;
		case 97:
			// Enumerations are written through the same Write overloads as messages. Their
			// matching reads go through the _N wrappers in Deserialize.
			Write((obritia.Login.Platform)value, dest);
			break;
		case 98:
			Write((obritia.Login.ServerItem)value, dest);
			break;
		case 99:
			Write((obritia.Login.LoginAns.Error)value, dest);
			break;
		case 100:
			Write((obritia.Shop.Lang)value, dest);
			break;
		case 101:
			Write((obritia.Game.Vector)value, dest);
			break;
		case 102:
			Write((obritia.Game.DropItemNoti.DropItemInfo)value, dest);
			break;
		case 103:
			Write((obritia.Game.CharacterTotalInfo)value, dest);
			break;
		case 104:
			Write((obritia.Game.RoomType)value, dest);
			break;
		case 105:
			Write((obritia.Game.EnterRoomAns.Error)value, dest);
			break;
		case 106:
			Write((obritia.Game.RoomState)value, dest);
			break;
		case 107:
			Write((obritia.Game.DeathMatchRecord)value, dest);
			break;
		case 108:
			Write((obritia.Game.AIState)value, dest);
			break;
		case 109:
			Write((obritia.Game.SpawnObjectInfo.DefenceModeContext)value, dest);
			break;
		case 110:
			Write((obritia.Game.UseObjectAns.Error)value, dest);
			break;
		case 111:
			Write((obritia.Game.HitReq.TargetInfo)value, dest);
			break;
		case 112:
			Write((obritia.Game.DamageNoti.TargetInfo)value, dest);
			break;
		case 113:
			Write((obritia.Game.UseItemAns.Error)value, dest);
			break;
		case 114:
			Write((obritia.Game.RoomItem)value, dest);
			break;
		case 115:
			Write((obritia.Game.JDSaveData_v1.PerCharData)value, dest);
			break;
		case 116:
			Write((obritia.Shop.Transaction)value, dest);
			break;
		case 117:
			Write((obritia.Shop.ProductBuyAns.Error)value, dest);
			break;
		case 118:
			// ItemInfo at 118 and ProductInfo at 119 are the shop records that the inventory menu
			// loops over in its product list and buy answer, and casts back from its list rows.
			Write((obritia.Shop.ItemInfo)value, dest);
			break;
		case 119:
			Write((obritia.Shop.ProductInfo)value, dest);
			break;
		case 120:
			Write((obritia.Shop.PurchaseInfo.Type)value, dest);
			break;
		case 121:
			Write((obritia.Shop.PurchaseInfo.ResurrectInfo)value, dest);
			break;
		case 122:
			Write((obritia.Shop.PurchaseInfo.SkillInfo)value, dest);
			break;
		case 123:
			Write((obritia.Shop.EnchantItemAns.Error)value, dest);
			break;
		case 124:
			Write((obritia.Shop.ComposeItemAns.Error)value, dest);
			break;
		case 125:
			Write((obritia.Shop.ChatReq.Category)value, dest);
			break;
		case 126:
			Write((obritia.Shop.RemoveItemReq.Type)value, dest);
			break;
		case 127:
			Write((obritia.Shop.BuyTowerKeyAns.Error)value, dest);
			break;
		case 128:
			Write((obritia.Shop.DailyReportReq.CharInfo)value, dest);
			break;
		case 129:
			Write((obritia.Shop.OpGiftNoti.GiftInfo)value, dest);
			break;
		case 130:
			Write((obritia.Game.CharacterInstanceInfo)value, dest);
			break;
		case 131:
			Write((obritia.Game.LoadSceneCompleteAns.UsingItemInfo)value, dest);
			break;
		case 132:
			Write((obritia.Game.DeathMatchInfoNoti.PerTeamInfo)value, dest);
			break;
		case 133:
			Write((obritia.Game.DeathMatchInfoNoti.PerUserInfo)value, dest);
			break;
		case 134:
			Write((obritia.Game.DeathMatchEndNoti.EndType)value, dest);
			break;
		case 135:
			Write((obritia.Game.DeathMatchEndNoti.Winner)value, dest);
			break;
		case 136:
			Write((obritia.Game.RankInfo)value, dest);
			break;
		case 137:
			Write((obritia.Game.RankRangeAns.RankReward)value, dest);
			break;
		case 138:
			Write((obritia.Game.RankListReq.Item)value, dest);
			break;
		case 139:
			Write((obritia.Login.ServerItem.State)value, dest);
			break;
		case 140:
			Write((obritia.Game.ItemInstance)value, dest);
			break;
		case 141:
			Write((obritia.Game.EquipedItemInfo)value, dest);
			break;
		case 142:
			Write((obritia.Game.EquipedSkillInfo)value, dest);
			break;
		case 143:
			Write((obritia.Game.JDSaveData_v1.PerItemInfo)value, dest);
			break;
		case 144:
			Write((obritia.Game.JDSaveData_v1.PerSkillInfo)value, dest);
			break;
		case 145:
			Write((obritia.Game.JDSaveData_v1.PerStageInfo)value, dest);
			break;
		case 146:
			Write((obritia.Shop.Statistics)value, dest);
			break;
		case 147:
			Write((obritia.Shop.Transaction.State)value, dest);
			break;
		case 148:
			Write((obritia.Shop.DailyReportReq.EquipedItemInfo)value, dest);
			break;
		case 149:
			Write((obritia.Game.MoveCommand)value, dest);
			break;
		case 150:
			Write((obritia.Game.ItemOption)value, dest);
			break;
		// Key 151 is the last case. A type appended to knownTypes needs a case 152 here and in
		// Deserialize; otherwise it falls to the default case and is written as nothing.
		case 151:
			Write((obritia.Game.JDSaveData_v1.PerStageInfo.Rank)value, dest);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Mirrors Serialize key for key, so both switches must change together. For reference types
	/// the existing instance passed in is handed to Read, so that fields can merge into it. An
	/// unknown key returns null rather than throwing.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		// Traced: a RoomType decoded on key 104 reaches _104 and comes back boxed, while a
		// reference type such as Vector on key 101 is cast and read directly.
		switch (key)
		{
		case 0:
			// Enumeration keys go through a wrapper because unboxing null to a value type would
			// throw NullReferenceException. Each wrapper substitutes the enum's default first.
			return _0(value, source);
		case 1:
			// Casting null to a reference type succeeds and yields null, so a null value reaches
			// Read unchanged. Only the value-type enums need the _N wrappers.
			return Read((obritia.Login.LoginReq)value, source);
		case 2:
			return Read((obritia.Login.LogoutReq)value, source);
		case 3:
			return Read((obritia.Login.LogoutAns)value, source);
		case 4:
			return Read((obritia.Login.ServerListReq)value, source);
		case 5:
			return Read((obritia.Login.ServerListAns)value, source);
		case 6:
			return Read((obritia.Login.LoginByKeyReq)value, source);
		case 7:
			return Read((obritia.Login.LoginAns)value, source);
		case 8:
			return Read((obritia.Game.CharacterSimpleInfo)value, source);
		case 9:
			return Read((obritia.Game.MoveReq)value, source);
		case 10:
			return Read((obritia.Game.MoveNoti)value, source);
		case 11:
			return Read((obritia.Game.LeaveRoomReq)value, source);
		case 12:
			return Read((obritia.Game.LeaveRoomNoti)value, source);
		case 13:
			return Read((obritia.Game.DropItemNoti)value, source);
		case 14:
			return Read((obritia.Game.PickUpItemReq)value, source);
		case 15:
			return Read((obritia.Game.PickUpItemAns)value, source);
		case 16:
			return Read((obritia.Game.EnterRoomReq)value, source);
		case 17:
			return Read((obritia.Game.EnterRoomAns)value, source);
		case 18:
			return Read((obritia.Game.EnterRoomNoti)value, source);
		case 19:
			return Read((obritia.Game.SkillReq)value, source);
		case 20:
			return Read((obritia.Game.SpawnObjectInfo)value, source);
		case 21:
			return Read((obritia.Game.SpawnObjectNoti)value, source);
		case 22:
			return Read((obritia.Game.DestroyObjectNoti)value, source);
		case 23:
			return Read((obritia.Game.UseObjectReq)value, source);
		case 24:
			return Read((obritia.Game.UseObjectAns)value, source);
		case 25:
			return Read((obritia.Game.RegenObjectNoti)value, source);
		case 26:
			return Read((obritia.Game.TriggerNoti)value, source);
		case 27:
			return Read((obritia.Game.HpChangeNoti)value, source);
		case 28:
			return Read((obritia.Game.MpChangeNoti)value, source);
		case 29:
			return Read((obritia.Game.ChaseTargetNoti)value, source);
		case 30:
			return Read((obritia.Game.AttackTargetNoti)value, source);
		case 31:
			return Read((obritia.Game.HitReq)value, source);
		case 32:
			return Read((obritia.Game.DamageNoti)value, source);
		case 33:
			return Read((obritia.Game.SyncPosNoti)value, source);
		case 34:
			return Read((obritia.Game.SyncPosRotReq)value, source);
		case 35:
			return Read((obritia.Game.UseItemReq)value, source);
		case 36:
			return Read((obritia.Game.UseItemAns)value, source);
		case 37:
			return Read((obritia.Game.RoomListReq)value, source);
		case 38:
			return Read((obritia.Game.RoomListAns)value, source);
		case 39:
			return Read((obritia.Game.LevelUpReq)value, source);
		case 40:
			return Read((obritia.Game.SkillEndReq)value, source);
		case 41:
			return Read((obritia.Game.ResurrectReq)value, source);
		case 42:
			return Read((obritia.Game.ResurrectNoti)value, source);
		case 43:
			// Save data on key 43 takes this direct path, so a JDSaveData_v1 passed in as value is
			// the very instance handed to Read.
			return Read((obritia.Game.JDSaveData_v1)value, source);
		case 44:
			return Read((obritia.Shop.SavedTransactions)value, source);
		case 45:
			return Read((obritia.Shop.ProductBuyReq)value, source);
		case 46:
			return Read((obritia.Shop.ProductBuyAns)value, source);
		case 47:
			return Read((obritia.Shop.ProductListReq)value, source);
		case 48:
			return Read((obritia.Shop.ProductListAns)value, source);
		case 49:
			return Read((obritia.Shop.PurchaseInfo)value, source);
		case 50:
			return Read((obritia.Shop.PurchaseSyncReq)value, source);
		case 51:
			return Read((obritia.Shop.PurchaseSyncAns)value, source);
		case 52:
			return Read((obritia.Shop.EnchantItemReq)value, source);
		case 53:
			return Read((obritia.Shop.EnchantItemAns)value, source);
		case 54:
			return Read((obritia.Shop.ComposeItemReq)value, source);
		case 55:
			return Read((obritia.Shop.ComposeItemAns)value, source);
		case 56:
			return Read((obritia.Shop.ChatReq)value, source);
		case 57:
			return Read((obritia.Shop.ShopLoginReq)value, source);
		case 58:
			return Read((obritia.Shop.ShopLoginAns)value, source);
		case 59:
			return Read((obritia.Shop.LogReq)value, source);
		case 60:
			return Read((obritia.Shop.RemoveItemReq)value, source);
		case 61:
			return Read((obritia.Shop.CheckGiftReq)value, source);
		case 62:
			return Read((obritia.Shop.CheckGiftAns)value, source);
		case 63:
			return Read((obritia.Shop.PurchaseVerificationReq)value, source);
		case 64:
			return Read((obritia.Shop.PurchaseVerificationAns)value, source);
		case 65:
			return Read((obritia.Shop.BuyTowerKeyReq)value, source);
		case 66:
			return Read((obritia.Shop.BuyTowerKeyAns)value, source);
		case 67:
			return Read((obritia.Shop.DailyReportReq)value, source);
		case 68:
			return Read((obritia.Shop.OpGiftNoti)value, source);
		case 69:
			return Read((obritia.Shop.OpRecvGiftReq)value, source);
		case 70:
			return Read((obritia.Shop.OpRecvGiftAns)value, source);
		case 71:
			return Read((obritia.Game.RegisterUDPReq)value, source);
		case 72:
			return Read((obritia.Game.RegisterUDPAns)value, source);
		case 73:
			return Read((obritia.Game.KeepAliveReq)value, source);
		case 74:
			return Read((obritia.Game.TestAllKillReq)value, source);
		case 75:
			return Read((obritia.Game.ReadyGameReq)value, source);
		case 76:
			return Read((obritia.Game.StartGameReq)value, source);
		case 77:
			return Read((obritia.Game.StartGameNoti)value, source);
		case 78:
			return Read((obritia.Game.ChangeTeamReq)value, source);
		case 79:
			return Read((obritia.Game.ChangeTeamAns)value, source);
		case 80:
			return Read((obritia.Game.LoadSceneCompleteReq)value, source);
		case 81:
			return Read((obritia.Game.LoadSceneCompleteAns)value, source);
		case 82:
			return Read((obritia.Game.LoadSceneCompleteNoti)value, source);
		case 83:
			return Read((obritia.Game.RageReq)value, source);
		case 84:
			return Read((obritia.Game.DeathMatchInfoNoti)value, source);
		case 85:
			return Read((obritia.Game.DeathMatchKillNoti)value, source);
		case 86:
			return Read((obritia.Game.DeathMatchEndNoti)value, source);
		case 87:
			return Read((obritia.Game.ResetRoomNoti)value, source);
		case 88:
			return Read((obritia.Game.TimeSyncNoti)value, source);
		case 89:
			return Read((obritia.Game.TimeAttackStartNoti)value, source);
		case 90:
			return Read((obritia.Game.TimeAttackEndNoti)value, source);
		case 91:
			return Read((obritia.Game.RankRangeReq)value, source);
		case 92:
			return Read((obritia.Game.RankRangeAns)value, source);
		case 93:
			return Read((obritia.Game.TowerResultReq)value, source);
		case 94:
			return Read((obritia.Game.TowerResultAns)value, source);
		case 95:
			return Read((obritia.Game.RankListReq)value, source);
		case 96:
			return Read((obritia.Game.RankListAns)value, source);
		case 97:
			// Keys 97 and 99 are enumerations, but key 98 is a message and is read directly.
			return _97(value, source);
		case 98:
			return Read((obritia.Login.ServerItem)value, source);
		case 99:
			return _99(value, source);
		case 100:
			return _100(value, source);
		case 101:
			return Read((obritia.Game.Vector)value, source);
		case 102:
			return Read((obritia.Game.DropItemNoti.DropItemInfo)value, source);
		case 103:
			return Read((obritia.Game.CharacterTotalInfo)value, source);
		case 104:
			return _104(value, source);
		case 105:
			// EnterRoomAns.Error on key 105 is a nested enum and is therefore wrapped, while
			// EnterRoomAns itself on key 17 is a message read directly.
			return _105(value, source);
		case 106:
			return _106(value, source);
		case 107:
			return Read((obritia.Game.DeathMatchRecord)value, source);
		case 108:
			return _108(value, source);
		case 109:
			return Read((obritia.Game.SpawnObjectInfo.DefenceModeContext)value, source);
		case 110:
			return _110(value, source);
		case 111:
			return Read((obritia.Game.HitReq.TargetInfo)value, source);
		case 112:
			return Read((obritia.Game.DamageNoti.TargetInfo)value, source);
		case 113:
			return _113(value, source);
		case 114:
			return Read((obritia.Game.RoomItem)value, source);
		case 115:
			return Read((obritia.Game.JDSaveData_v1.PerCharData)value, source);
		case 116:
			return Read((obritia.Shop.Transaction)value, source);
		case 117:
			return _117(value, source);
		case 118:
			return Read((obritia.Shop.ItemInfo)value, source);
		case 119:
			return Read((obritia.Shop.ProductInfo)value, source);
		case 120:
			return _120(value, source);
		case 121:
			return Read((obritia.Shop.PurchaseInfo.ResurrectInfo)value, source);
		case 122:
			return Read((obritia.Shop.PurchaseInfo.SkillInfo)value, source);
		case 123:
			return _123(value, source);
		case 124:
			return _124(value, source);
		case 125:
			return _125(value, source);
		case 126:
			return _126(value, source);
		case 127:
			return _127(value, source);
		case 128:
			return Read((obritia.Shop.DailyReportReq.CharInfo)value, source);
		case 129:
			return Read((obritia.Shop.OpGiftNoti.GiftInfo)value, source);
		case 130:
			return Read((obritia.Game.CharacterInstanceInfo)value, source);
		case 131:
			return Read((obritia.Game.LoadSceneCompleteAns.UsingItemInfo)value, source);
		case 132:
			return Read((obritia.Game.DeathMatchInfoNoti.PerTeamInfo)value, source);
		case 133:
			return Read((obritia.Game.DeathMatchInfoNoti.PerUserInfo)value, source);
		case 134:
			return _134(value, source);
		case 135:
			return _135(value, source);
		case 136:
			return Read((obritia.Game.RankInfo)value, source);
		case 137:
			return Read((obritia.Game.RankRangeAns.RankReward)value, source);
		case 138:
			return Read((obritia.Game.RankListReq.Item)value, source);
		case 139:
			return _139(value, source);
		case 140:
			return Read((obritia.Game.ItemInstance)value, source);
		case 141:
			return Read((obritia.Game.EquipedItemInfo)value, source);
		case 142:
			return Read((obritia.Game.EquipedSkillInfo)value, source);
		case 143:
			return Read((obritia.Game.JDSaveData_v1.PerItemInfo)value, source);
		case 144:
			return Read((obritia.Game.JDSaveData_v1.PerSkillInfo)value, source);
		case 145:
			return Read((obritia.Game.JDSaveData_v1.PerStageInfo)value, source);
		case 146:
			return Read((obritia.Shop.Statistics)value, source);
		case 147:
			return _147(value, source);
		case 148:
			return Read((obritia.Shop.DailyReportReq.EquipedItemInfo)value, source);
		case 149:
			return Read((obritia.Game.MoveCommand)value, source);
		case 150:
			return Read((obritia.Game.ItemOption)value, source);
		case 151:
			return _151(value, source);
		default:
			// Both -1 from GetKeyImpl and any key above 151 land here.
			return null;
		}
	}

	/// <summary>
	/// Reads a boxed enum that may be null. When the reader is asked to build a new value rather
	/// than merge into one, it passes null. Every _N wrapper below follows this pattern for the
	/// enum registered at key N, and the result comes back boxed.
	/// </summary>
	internal static object _0(object obj, ProtoReader source)
	{
		// Traced: a null obj and a stream with no value for the enum return default(MessageId),
		// boxed as object.
		if (obj == null)
		{
			// default(T) is the zero value of the enum. It is kept only when the stream holds no
			// value for the enum.
			return Read(default(obritia.MessageId.MessageId), source);
		}
		// A non-null obj is unboxed and handed to Read as the prior value. The result is boxed
		// again on return, so the caller receives a new box rather than obj itself.
		return Read((obritia.MessageId.MessageId)obj, source);
	}

	/// <summary>
	/// _97 through _151 repeat _0's null check for their own enum types. Only the type in
	/// default(...) and in the unboxing cast changes, and it must be the type that Serialize casts
	/// at the same key.
	/// </summary>
	internal static object _97(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Login.Platform), source);
		}
		return Read((obritia.Login.Platform)obj, source);
	}

	internal static object _99(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Login.LoginAns.Error), source);
		}
		return Read((obritia.Login.LoginAns.Error)obj, source);
	}

	internal static object _100(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.Lang), source);
		}
		return Read((obritia.Shop.Lang)obj, source);
	}

	/// <summary>
	/// RoomType on key 104 is the enum JDConfig keeps in _roomType to tell normal, time attack,
	/// tower and deathmatch rooms apart.
	/// </summary>
	internal static object _104(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.RoomType), source);
		}
		return Read((obritia.Game.RoomType)obj, source);
	}

	internal static object _105(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.EnterRoomAns.Error), source);
		}
		return Read((obritia.Game.EnterRoomAns.Error)obj, source);
	}

	internal static object _106(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.RoomState), source);
		}
		return Read((obritia.Game.RoomState)obj, source);
	}

	internal static object _108(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.AIState), source);
		}
		return Read((obritia.Game.AIState)obj, source);
	}

	internal static object _110(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.UseObjectAns.Error), source);
		}
		return Read((obritia.Game.UseObjectAns.Error)obj, source);
	}

	internal static object _113(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.UseItemAns.Error), source);
		}
		return Read((obritia.Game.UseItemAns.Error)obj, source);
	}

	/// <summary>
	/// ProductBuyAns.Error on key 117 is the type of the errorCode field that
	/// InvenMenuController.OnProductBuyAns tests against E_OK and CartridgeStoreKit.
	/// </summary>
	internal static object _117(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.ProductBuyAns.Error), source);
		}
		return Read((obritia.Shop.ProductBuyAns.Error)obj, source);
	}

	internal static object _120(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.PurchaseInfo.Type), source);
		}
		return Read((obritia.Shop.PurchaseInfo.Type)obj, source);
	}

	internal static object _123(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.EnchantItemAns.Error), source);
		}
		return Read((obritia.Shop.EnchantItemAns.Error)obj, source);
	}

	internal static object _124(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.ComposeItemAns.Error), source);
		}
		return Read((obritia.Shop.ComposeItemAns.Error)obj, source);
	}

	internal static object _125(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.ChatReq.Category), source);
		}
		return Read((obritia.Shop.ChatReq.Category)obj, source);
	}

	internal static object _126(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.RemoveItemReq.Type), source);
		}
		return Read((obritia.Shop.RemoveItemReq.Type)obj, source);
	}

	internal static object _127(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.BuyTowerKeyAns.Error), source);
		}
		return Read((obritia.Shop.BuyTowerKeyAns.Error)obj, source);
	}

	/// <summary>
	/// _134 and _135 serve the two enums nested in DeathMatchEndNoti, while the notification itself
	/// is read directly on key 86.
	/// </summary>
	internal static object _134(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.DeathMatchEndNoti.EndType), source);
		}
		return Read((obritia.Game.DeathMatchEndNoti.EndType)obj, source);
	}

	internal static object _135(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Game.DeathMatchEndNoti.Winner), source);
		}
		return Read((obritia.Game.DeathMatchEndNoti.Winner)obj, source);
	}

	/// <summary>
	/// ServerItem.State on key 139 is nested in ServerItem, which is a message on key 98. The
	/// parent is read directly and only the state goes through this wrapper.
	/// </summary>
	internal static object _139(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Login.ServerItem.State), source);
		}
		return Read((obritia.Login.ServerItem.State)obj, source);
	}

	/// <summary>
	/// _147 reads Transaction.State, which is nested in the Transaction record on key 116; that
	/// record is read directly.
	/// </summary>
	internal static object _147(object obj, ProtoReader source)
	{
		if (obj == null)
		{
			return Read(default(obritia.Shop.Transaction.State), source);
		}
		return Read((obritia.Shop.Transaction.State)obj, source);
	}

	/// <summary>
	/// Key 151 is the Rank enum. Its Read, at the top of this class, rejects any wire number
	/// outside 0..3.
	/// </summary>
	internal static object _151(object obj, ProtoReader source)
	{
		// Traced: a null obj and a stream whose field 1 holds 2 call Read with default(Rank) and
		// return Silver boxed. A stream whose field 1 holds 7 throws instead.
		if (obj == null)
		{
			return Read(default(obritia.Game.JDSaveData_v1.PerStageInfo.Rank), source);
		}
		return Read((obritia.Game.JDSaveData_v1.PerStageInfo.Rank)obj, source);
	}
}
