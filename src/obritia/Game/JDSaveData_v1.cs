/*
 * Defines a protobuf-net save record holding account-wide values (gold, gem, battle points,
 * current character, purchase and item-serial counters, a last-run day and a flag) plus lists of
 * per-character data and purchases. Each PerCharData in turn nests lists of PerItemInfo,
 * PerSkillInfo and PerStageInfo, along with two uint lists, so a single serialize call writes the
 * whole tree as nested length-prefixed messages. At every level, scalar fields are required and
 * always written, while lists are optional, exist from construction and fill by appending.
 * PerStageInfo.Rank pins its names to wire values 0 to 3.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class JDSaveData_v1
	{
		/// <summary>
		/// ver is stored like any other uint at tag 1. This class neither sets nor checks it.
		/// </summary>
		private uint _ver;
		/// <summary>
		/// gold, gem and battlePoint range from 0 to 4294967295. A uint subtraction below zero in a
		/// caller wraps (10 - 11 gives 4294967295), and that value would be saved as is.
		/// </summary>
		private uint _gold;
		private uint _gem;
		private uint _battlePoint;
		/// <summary>
		/// curCharNo, curPurchaseId and curItemSerial are plain uints at tags 5 to 7. Nothing here
		/// ties curCharNo to the charNo of any entry in chars.
		/// </summary>
		private uint _curCharNo;
		private uint _curPurchaseId;
		private uint _curItemSerial;
		/// <summary>
		/// lastRunDay is a bare uint, and this class fixes no unit for it.
		/// </summary>
		private uint _lastRunDay;
		/// <summary>
		/// A required bool is written under tag 9 as a one-byte varint of 0 or 1, even when false.
		/// </summary>
		private bool _recvStarGrade;
		/// <summary>
		/// dummy1 to dummy4 carry no behaviour here. Because they are required, each one is still
		/// written: a fresh instance emits four zero values under tags 10 to 13, at two bytes
		/// apiece.
		/// </summary>
		private uint _dummy1;
		private uint _dummy2;
		private uint _dummy3;
		private uint _dummy4;
		/// <summary>
		/// chars and purchases are tags 14 and 15. Each element is its own length-prefixed entry,
		/// and an empty list writes nothing, so a save with no characters simply has no tag 14.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerCharData> _chars = new global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerCharData>();
		/// <summary>
		/// purchases holds obritia.Shop.PurchaseInfo records, whose contents follow that type's own
		/// tag numbers.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Shop.PurchaseInfo> _purchases = new global::System.Collections.Generic.List<obritia.Shop.PurchaseInfo>();
		/// <summary>
		/// Tag numbers here are the save format. If a number changes, values saved under the old
		/// number no longer reach this property, and by default protobuf-net skips the unknown tag,
		/// so the property comes back at its default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ver
		{
			get { return _ver; }
			set { _ver = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gold
		{
			get { return _gold; }
			set { _gold = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"gem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gem
		{
			get { return _gem; }
			set { _gem = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"battlePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint battlePoint
		{
			get { return _battlePoint; }
			set { _battlePoint = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"curCharNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curCharNo
		{
			get { return _curCharNo; }
			set { _curCharNo = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"curPurchaseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curPurchaseId
		{
			get { return _curPurchaseId; }
			set { _curPurchaseId = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"curItemSerial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curItemSerial
		{
			get { return _curItemSerial; }
			set { _curItemSerial = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"lastRunDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint lastRunDay
		{
			get { return _lastRunDay; }
			set { _lastRunDay = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"recvStarGrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool recvStarGrade
		{
			get { return _recvStarGrade; }
			set { _recvStarGrade = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"dummy1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dummy1
		{
			get { return _dummy1; }
			set { _dummy1 = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"dummy2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dummy2
		{
			get { return _dummy2; }
			set { _dummy2 = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"dummy3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dummy3
		{
			get { return _dummy3; }
			set { _dummy3 = value; }
		}
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"dummy4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dummy4
		{
			get { return _dummy4; }
			set { _dummy4 = value; }
		}
		[global::ProtoBuf.ProtoMember(14, Name = @"chars", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerCharData> chars
		{
			get { return _chars; }
		}
		[global::ProtoBuf.ProtoMember(15, Name = @"purchases", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.PurchaseInfo> purchases
		{
			get { return _purchases; }
		}

		/// <summary>
		/// One character's entry in the save. It holds identity (name, slotNo, charNo, classType),
		/// progress (level, exp, curStageNo and three tower values), invenSize, two dirty flags,
		/// eight dummy uints, a required statistics message, and five lists at tags 23 to 27. Tags
		/// run from 1 to 27 without gaps.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class PerCharData
		{
			/// <summary>
			/// name is the only string in the save tree. protobuf-net writes it as UTF-8 behind a
			/// length prefix.
			/// </summary>
			private string _name;
			private uint _slotNo;
			private uint _charNo;
			/// <summary>
			/// classType is a raw uint rather than an enum, so no set of class values is checked
			/// here.
			/// </summary>
			private uint _classType;
			private uint _level;
			private uint _exp;
			private uint _curStageNo;
			/// <summary>
			/// towerLevel, towerBestScore and towerRestTryCount are independent uints at tags 8 to
			/// 10. No relation between them is enforced in this class.
			/// </summary>
			private uint _towerLevel;
			private uint _towerBestScore;
			private uint _towerRestTryCount;
			/// <summary>
			/// invenSize is stored apart from items, and nothing here limits items.Count to
			/// invenSize.
			/// </summary>
			private uint _invenSize;
			/// <summary>
			/// dirtyInven and dirtySkill are saved as plain bools. This class never sets or clears
			/// them, so their meaning comes entirely from the code that does.
			/// </summary>
			private bool _dirtyInven;
			private bool _dirtySkill;
			/// <summary>
			/// dummy1 to dummy8 occupy tags 14 to 21 and are always written. From tag 16 onward a
			/// varint field's key no longer fits in one byte (16 shifted left by 3 is 128), so each
			/// of those zero values costs three bytes instead of two.
			/// </summary>
			private uint _dummy1;
			private uint _dummy2;
			private uint _dummy3;
			private uint _dummy4;
			private uint _dummy5;
			private uint _dummy6;
			private uint _dummy7;
			private uint _dummy8;
			/// <summary>
			/// statistics is a required obritia.Shop.Statistics message at tag 22, written
			/// length-prefixed inside this character's own entry.
			/// </summary>
			private obritia.Shop.Statistics _statistics;
			/// <summary>
			/// items, skills and stages are repeated nested messages at tags 23 to 25. Each element
			/// is a separate length-prefixed entry, and entries are appended back in their saved
			/// order.
			/// </summary>
			private readonly global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerItemInfo> _items = new global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerItemInfo>();
			private readonly global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerSkillInfo> _skills = new global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerSkillInfo>();
			private readonly global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerStageInfo> _stages = new global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerStageInfo>();
			/// <summary>
			/// newItemSerials and relocDirtySkills are repeated uints without IsPacked, so every
			/// value carries its own tag. Tag 26's key is 208, which takes two bytes, so the
			/// serials 1, 2 and 3 cost three bytes each, nine in total.
			/// </summary>
			private readonly global::System.Collections.Generic.List<uint> _newItemSerials = new global::System.Collections.Generic.List<uint>();
			private readonly global::System.Collections.Generic.List<uint> _relocDirtySkills = new global::System.Collections.Generic.List<uint>();
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"slotNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint slotNo
			{
				get { return _slotNo; }
				set { _slotNo = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint charNo
			{
				get { return _charNo; }
				set { _charNo = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint classType
			{
				get { return _classType; }
				set { _classType = value; }
			}
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint level
			{
				get { return _level; }
				set { _level = value; }
			}
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint exp
			{
				get { return _exp; }
				set { _exp = value; }
			}
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"curStageNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint curStageNo
			{
				get { return _curStageNo; }
				set { _curStageNo = value; }
			}
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"towerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint towerLevel
			{
				get { return _towerLevel; }
				set { _towerLevel = value; }
			}
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"towerBestScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint towerBestScore
			{
				get { return _towerBestScore; }
				set { _towerBestScore = value; }
			}
			[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"towerRestTryCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint towerRestTryCount
			{
				get { return _towerRestTryCount; }
				set { _towerRestTryCount = value; }
			}
			[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"invenSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint invenSize
			{
				get { return _invenSize; }
				set { _invenSize = value; }
			}
			[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"dirtyInven", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool dirtyInven
			{
				get { return _dirtyInven; }
				set { _dirtyInven = value; }
			}
			[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"dirtySkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool dirtySkill
			{
				get { return _dirtySkill; }
				set { _dirtySkill = value; }
			}
			[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"dummy1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy1
			{
				get { return _dummy1; }
				set { _dummy1 = value; }
			}
			[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"dummy2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy2
			{
				get { return _dummy2; }
				set { _dummy2 = value; }
			}
			[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"dummy3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy3
			{
				get { return _dummy3; }
				set { _dummy3 = value; }
			}
			[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"dummy4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy4
			{
				get { return _dummy4; }
				set { _dummy4 = value; }
			}
			[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"dummy5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy5
			{
				get { return _dummy5; }
				set { _dummy5 = value; }
			}
			[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"dummy6", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy6
			{
				get { return _dummy6; }
				set { _dummy6 = value; }
			}
			[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"dummy7", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy7
			{
				get { return _dummy7; }
				set { _dummy7 = value; }
			}
			[global::ProtoBuf.ProtoMember(21, IsRequired = true, Name = @"dummy8", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy8
			{
				get { return _dummy8; }
				set { _dummy8 = value; }
			}
			[global::ProtoBuf.ProtoMember(22, IsRequired = true, Name = @"statistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public obritia.Shop.Statistics statistics
			{
				get { return _statistics; }
				set { _statistics = value; }
			}
			[global::ProtoBuf.ProtoMember(23, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerItemInfo> items
			{
				get { return _items; }
			}
			[global::ProtoBuf.ProtoMember(24, Name = @"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerSkillInfo> skills
			{
				get { return _skills; }
			}
			[global::ProtoBuf.ProtoMember(25, Name = @"stages", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Game.JDSaveData_v1.PerStageInfo> stages
			{
				get { return _stages; }
			}
			[global::ProtoBuf.ProtoMember(26, Name = @"newItemSerials", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<uint> newItemSerials
			{
				get { return _newItemSerials; }
			}
			[global::ProtoBuf.ProtoMember(27, Name = @"relocDirtySkills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<uint> relocDirtySkills
			{
				get { return _relocDirtySkills; }
			}
		}

		/// <summary>
		/// PerItemInfo is the saved form of an item. Tags 1 to 5 match the itemType, stackCount,
		/// enchantLevel, minVal and maxVal of ItemInstance in name, type and number. iid and
		/// equiped follow, as in EquipedItemInfo, then a serial. options uses the same ItemOption
		/// type as ItemInstance but sits at tag 9 instead of 6, so a copy between the two types
		/// must move each field explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class PerItemInfo
		{
			private uint _itemType;
			private uint _stackCount;
			private uint _enchantLevel;
			private uint _minVal;
			private uint _maxVal;
			/// <summary>
			/// iid is a ulong varint of up to ten bytes, while serial below is a uint. They are
			/// separate values at tags 6 and 8.
			/// </summary>
			private ulong _iid;
			private bool _equiped;
			private uint _serial;
			/// <summary>
			/// options is declared between serial and dummy1 and carries tag 9. Its declaration
			/// position has no effect on the wire order.
			/// </summary>
			private readonly global::System.Collections.Generic.List<obritia.Game.ItemOption> _options = new global::System.Collections.Generic.List<obritia.Game.ItemOption>();
			/// <summary>
			/// dummy1 to dummy5 are always written under tags 10 to 14 even when zero, adding ten
			/// bytes per saved item.
			/// </summary>
			private uint _dummy1;
			private uint _dummy2;
			private uint _dummy3;
			private uint _dummy4;
			private uint _dummy5;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint itemType
			{
				get { return _itemType; }
				set { _itemType = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stackCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint stackCount
			{
				get { return _stackCount; }
				set { _stackCount = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"enchantLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint enchantLevel
			{
				get { return _enchantLevel; }
				set { _enchantLevel = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"minVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint minVal
			{
				get { return _minVal; }
				set { _minVal = value; }
			}
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"maxVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint maxVal
			{
				get { return _maxVal; }
				set { _maxVal = value; }
			}
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public ulong iid
			{
				get { return _iid; }
				set { _iid = value; }
			}
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"equiped", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool equiped
			{
				get { return _equiped; }
				set { _equiped = value; }
			}
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"serial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint serial
			{
				get { return _serial; }
				set { _serial = value; }
			}
			[global::ProtoBuf.ProtoMember(9, Name = @"options", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Game.ItemOption> options
			{
				get { return _options; }
			}
			[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"dummy1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy1
			{
				get { return _dummy1; }
				set { _dummy1 = value; }
			}
			[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"dummy2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy2
			{
				get { return _dummy2; }
				set { _dummy2 = value; }
			}
			[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"dummy3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy3
			{
				get { return _dummy3; }
				set { _dummy3 = value; }
			}
			[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"dummy4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy4
			{
				get { return _dummy4; }
				set { _dummy4 = value; }
			}
			[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"dummy5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint dummy5
			{
				get { return _dummy5; }
				set { _dummy5 = value; }
			}
		}

		/// <summary>
		/// Saves one skill. Tags 1 and 2 match the skillIndex and skillLevel of EquipedSkillInfo,
		/// and tag 3 adds an equiped flag.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class PerSkillInfo
		{
			private uint _skillIndex;
			private uint _skillLevel;
			private bool _equiped;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillIndex
			{
				get { return _skillIndex; }
				set { _skillIndex = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"skillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillLevel
			{
				get { return _skillLevel; }
				set { _skillLevel = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"equiped", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool equiped
			{
				get { return _equiped; }
				set { _equiped = value; }
			}
		}

		/// <summary>
		/// Saves one stage's results: stageNo plus a Rank for normal play and a Rank for
		/// time-attack play, all required.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class PerStageInfo
		{
			private uint _stageNo;
			/// <summary>
			/// A new PerStageInfo starts with both ranks at None, the enum's 0. Because the field
			/// is required, None is still written, as varint 0.
			/// </summary>
			private obritia.Game.JDSaveData_v1.PerStageInfo.Rank _normalRank;
			private obritia.Game.JDSaveData_v1.PerStageInfo.Rank _timeAttackRank;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"stageNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint stageNo
			{
				get { return _stageNo; }
				set { _stageNo = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"normalRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public obritia.Game.JDSaveData_v1.PerStageInfo.Rank normalRank
			{
				get { return _normalRank; }
				set { _normalRank = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"timeAttackRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public obritia.Game.JDSaveData_v1.PerStageInfo.Rank timeAttackRank
			{
				get { return _timeAttackRank; }
				set { _timeAttackRank = value; }
			}

			/// <summary>
			/// Each member's ProtoEnum Value is its number on the wire, and here it equals the C#
			/// value, so Silver is saved as 2. Those Value numbers must stay fixed, or a stored 2
			/// would read back as a different rank.
			/// </summary>
			public enum Rank
			{
				[global::ProtoBuf.ProtoEnum(Name = @"None", Value = 0)]
				None = 0,
				[global::ProtoBuf.ProtoEnum(Name = @"Bronze", Value = 1)]
				Bronze = 1,
				[global::ProtoBuf.ProtoEnum(Name = @"Silver", Value = 2)]
				Silver = 2,
				[global::ProtoBuf.ProtoEnum(Name = @"Gold", Value = 3)]
				Gold = 3
			}
		}
	}
}
