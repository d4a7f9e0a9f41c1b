/*
 * Daily report contract: account totals gold, gem and bp, followed by one CharInfo per character.
 * Each CharInfo holds progress numbers, a list of equipped items and a required Statistics
 * message. Nested messages are embedded as length-prefixed fields, so the whole report serializes
 * in one pass from DailyReportReq down through CharInfo to EquipedItemInfo and Statistics. Both
 * lists are created with their owner and exposed without setters, so callers fill them with Add.
 */
using System.Collections.Generic;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DailyReportReq
	{
		private uint _gold;
		private uint _gem;
		private uint _bp;
		/// <summary>
		/// Readonly and initialized here, so chars is never null. Deserializing into an existing
		/// instance adds to whatever the list already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Shop.DailyReportReq.CharInfo> _chars = new global::System.Collections.Generic.List<obritia.Shop.DailyReportReq.CharInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gold
		{
			get { return _gold; }
			set { _gold = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"gem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gem
		{
			get { return _gem; }
			set { _gem = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"bp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bp
		{
			get { return _bp; }
			set { _bp = value; }
		}
		/// <summary>
		/// Repeated field with no Name or IsRequired. An empty list writes nothing, and each
		/// element is written as its own tag 4 entry.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.DailyReportReq.CharInfo> chars
		{
			get { return _chars; }
		}

		/// <summary>
		/// Per-item summary inside a character's equipment list; all three numbers are required.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class EquipedItemInfo
		{
			private uint _itemType;
			private uint _enchantLevel;
			private uint _avgStat;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint itemType
			{
				get { return _itemType; }
				set { _itemType = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"enchantLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint enchantLevel
			{
				get { return _enchantLevel; }
				set { _enchantLevel = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"avgStat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint avgStat
			{
				get { return _avgStat; }
				set { _avgStat = value; }
			}
		}

		/// <summary>
		/// One character's snapshot: tags 1 to 5 are scalars, tag 6 is the repeated equipment list
		/// and tag 7 is the embedded Statistics.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CharInfo
		{
			private uint _level;
			private uint _classType;
			private uint _curStage;
			private uint _towerMaxLevel;
			private uint _invenSlotSize;
			private obritia.Shop.Statistics _statistics;
			/// <summary>
			/// Same pattern as _chars: never null, filled by Add, and appended to on
			/// deserialization.
			/// </summary>
			private readonly global::System.Collections.Generic.List<obritia.Shop.DailyReportReq.EquipedItemInfo> _equipedItems = new global::System.Collections.Generic.List<obritia.Shop.DailyReportReq.EquipedItemInfo>();
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint level
			{
				get { return _level; }
				set { _level = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint classType
			{
				get { return _classType; }
				set { _classType = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"curStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint curStage
			{
				get { return _curStage; }
				set { _curStage = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"towerMaxLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint towerMaxLevel
			{
				get { return _towerMaxLevel; }
				set { _towerMaxLevel = value; }
			}
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"invenSlotSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint invenSlotSize
			{
				get { return _invenSlotSize; }
				set { _invenSlotSize = value; }
			}
			[global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Shop.DailyReportReq.EquipedItemInfo> equipedItems
			{
				get { return _equipedItems; }
			}
			/// <summary>
			/// Required reference member. Unlike the lists, which exist from construction, this
			/// stays null until a Statistics instance is assigned.
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"statistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::obritia.Shop.Statistics statistics
			{
				get { return _statistics; }
				set { _statistics = value; }
			}
		}
	}
}
