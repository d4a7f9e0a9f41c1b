/*
 * Item entry used in the gift, purchase and product messages, holding an item type, a stack count
 * and a 64-bit iid as required varints. Each of those messages holds these as a repeated list.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ItemInfo
	{
		private uint _itemType;
		private uint _stackCount;
		private ulong _iid;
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
		/// <summary>
		/// iid is a ulong, so ids up to 2^64−1 fit, and the largest take ten varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
	}
}
