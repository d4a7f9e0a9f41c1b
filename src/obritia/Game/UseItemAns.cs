/*
 * Three-field protobuf-net message holding an object id, an item type and a rest count, all
 * required uint varints under tags 1 to 3. itemType is tag 2 here but tag 4 in UseItemReq.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class UseItemAns
	{
		private uint _objectId;
		private uint _itemType;
		private uint _restCount;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		/// <summary>
		/// restCount is unsigned. Subtracting past zero in unchecked code therefore wraps to a
		/// large value such as 4294967295 instead of going negative.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"restCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint restCount
		{
			get { return _restCount; }
			set { _restCount = value; }
		}

		public enum Error
		{
		}
	}
}
