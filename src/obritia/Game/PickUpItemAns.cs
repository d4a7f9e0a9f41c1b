/*
 * Defines a protobuf-net message of five required fields: a success flag, itemId, itemType,
 * objectId and a 64-bit iid.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class PickUpItemAns
	{
		/// <summary>
		/// Because every field is required, all five are written even when success is false and the
		/// other values are zero.
		/// </summary>
		private bool _success;
		private uint _itemId;
		private uint _itemType;
		private uint _objectId;
		private ulong _iid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// iid is a ulong; as a varint, a value up to 127 takes one byte and the full 64-bit range
		/// takes up to ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
	}
}
