/*
 * Defines a protobuf-net message holding objectId, itemId and itemType as required uints and
 * localDateTime as a required string.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class PickUpItemReq
	{
		private uint _objectId;
		private uint _itemId;
		private uint _itemType;
		private string _localDateTime;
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
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		/// <summary>
		/// The string is written as UTF-8 with a length prefix; this type neither checks nor parses
		/// its format, so whatever text the sender puts here passes through unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"localDateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localDateTime
		{
			get { return _localDateTime; }
			set { _localDateTime = value; }
		}
	}
}
