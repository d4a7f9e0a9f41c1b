/*
 * Describes one item for protobuf-net: its type, stack count, enchant level, a min and a max
 * value, and a list of ItemOption entries. The five scalars are required uints, always written.
 * options is optional and writes nothing when it is empty.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ItemInstance
	{
		private uint _itemType;
		private uint _stackCount;
		private uint _enchantLevel;
		/// <summary>
		/// minVal and maxVal are stored independently at tags 4 and 5. This class enforces no
		/// ordering between them.
		/// </summary>
		private uint _minVal;
		private uint _maxVal;
		/// <summary>
		/// Each ItemOption is written as its own tag 6 entry in list order, and is appended back in
		/// that same order on reading.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.ItemOption> _options = new global::System.Collections.Generic.List<obritia.Game.ItemOption>();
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
		[global::ProtoBuf.ProtoMember(6, Name = @"options", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.ItemOption> options
		{
			get { return _options; }
		}
	}
}
