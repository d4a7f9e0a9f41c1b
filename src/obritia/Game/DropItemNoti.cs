/*
 * Announces items placed in the world as a protocol-buffer message that holds a list of
 * DropItemInfo entries. Each entry gives an object id, an item id, a position, a nested
 * ItemInstance and a publicItem flag.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DropItemNoti
	{
		/// <summary>
		/// Readonly and created with the message, so items is never null; protobuf-net appends each
		/// decoded entry, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.DropItemNoti.DropItemInfo> _items = new global::System.Collections.Generic.List<obritia.Game.DropItemNoti.DropItemInfo>();
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.DropItemNoti.DropItemInfo> items
		{
			get { return _items; }
		}

		[global::ProtoBuf.ProtoContractAttribute()]
		public class DropItemInfo
		{
			/// <summary>
			/// objectId and itemId are two separate uints; nothing here requires them to differ or
			/// to be unique across entries.
			/// </summary>
			private uint _objectId;
			private uint _itemId;
			private obritia.Game.Vector _pos;
			/// <summary>
			/// A nested message, written length-prefixed under tag 4.
			/// </summary>
			private obritia.Game.ItemInstance _info;
			private bool _publicItem;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint objectId
			{
				get { return _objectId; }
				set { _objectId = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint itemId
			{
				get { return _itemId; }
				set { _itemId = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public obritia.Game.Vector pos
			{
				get { return _pos; }
				set { _pos = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public obritia.Game.ItemInstance info
			{
				get { return _info; }
				set { _info = value; }
			}
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"publicItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool publicItem
			{
				get { return _publicItem; }
				set { _publicItem = value; }
			}
		}
	}
}
