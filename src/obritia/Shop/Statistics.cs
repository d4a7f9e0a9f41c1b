/*
 * Per-character counters embedded in DailyReportReq.CharInfo. They count normal, time attack,
 * tower and death match starts, death match wins and losses, and gold spent on potions, skills,
 * enchanting, buying items, stones and composition. All thirteen are required uint fields, so
 * every report writes every counter, zeros included, as a varint under tags 1 to 13.
 */
using ProtoBuf;

namespace obritia.Shop
{
	/// <summary>
	/// Uses the imported ProtoBuf namespace, so the short attribute names resolve to the same
	/// protobuf-net attributes as the fully qualified ones elsewhere.
	/// </summary>
	[ProtoContractAttribute()]
	public class Statistics
	{
		/// <summary>
		/// Match counters. As uint values they cannot go below 0, and the contract does not tie the
		/// win and lose counts to the start count.
		/// </summary>
		private uint _normalStageStartCount;
		private uint _timeAttackStartCount;
		private uint _towerStartCount;
		private uint _deathMatchStartCount;
		private uint _deathMatchWinCount;
		private uint _deathMatchLoseCount;
		/// <summary>
		/// Gold amounts split by spending category; the class holds no total, only the seven
		/// per-category amounts.
		/// </summary>
		private uint _goldUseHealthPotion;
		private uint _goldUseManaPotion;
		private uint _goldUseSkill;
		private uint _goldUseEnchant;
		private uint _goldUseBuyItem;
		private uint _goldUseStone;
		private uint _goldUseComposition;
		/// <summary>
		/// TwosComplement on a uint is the plain varint encoding, so a counter of 300 takes two
		/// bytes on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"normalStageStartCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint normalStageStartCount
		{
			get { return _normalStageStartCount; }
			set { _normalStageStartCount = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"timeAttackStartCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint timeAttackStartCount
		{
			get { return _timeAttackStartCount; }
			set { _timeAttackStartCount = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"towerStartCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint towerStartCount
		{
			get { return _towerStartCount; }
			set { _towerStartCount = value; }
		}
		[ProtoMember(4, IsRequired = true, Name = @"deathMatchStartCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint deathMatchStartCount
		{
			get { return _deathMatchStartCount; }
			set { _deathMatchStartCount = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"deathMatchWinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint deathMatchWinCount
		{
			get { return _deathMatchWinCount; }
			set { _deathMatchWinCount = value; }
		}
		[ProtoMember(6, IsRequired = true, Name = @"deathMatchLoseCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint deathMatchLoseCount
		{
			get { return _deathMatchLoseCount; }
			set { _deathMatchLoseCount = value; }
		}
		[ProtoMember(7, IsRequired = true, Name = @"goldUseHealthPotion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseHealthPotion
		{
			get { return _goldUseHealthPotion; }
			set { _goldUseHealthPotion = value; }
		}
		[ProtoMember(8, IsRequired = true, Name = @"goldUseManaPotion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseManaPotion
		{
			get { return _goldUseManaPotion; }
			set { _goldUseManaPotion = value; }
		}
		[ProtoMember(9, IsRequired = true, Name = @"goldUseSkill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseSkill
		{
			get { return _goldUseSkill; }
			set { _goldUseSkill = value; }
		}
		[ProtoMember(10, IsRequired = true, Name = @"goldUseEnchant", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseEnchant
		{
			get { return _goldUseEnchant; }
			set { _goldUseEnchant = value; }
		}
		[ProtoMember(11, IsRequired = true, Name = @"goldUseBuyItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseBuyItem
		{
			get { return _goldUseBuyItem; }
			set { _goldUseBuyItem = value; }
		}
		[ProtoMember(12, IsRequired = true, Name = @"goldUseStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseStone
		{
			get { return _goldUseStone; }
			set { _goldUseStone = value; }
		}
		/// <summary>
		/// The last tag in use is 13, so a new counter needs an unused tag number for existing data
		/// to keep decoding.
		/// </summary>
		[ProtoMember(13, IsRequired = true, Name = @"goldUseComposition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldUseComposition
		{
			get { return _goldUseComposition; }
			set { _goldUseComposition = value; }
		}
	}
}
