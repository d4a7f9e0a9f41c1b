/*
 * Request that names one gift by its uint giftId, the same field type that GiftInfo uses in
 * OpGiftNoti.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class OpRecvGiftReq
	{
		private uint _giftId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint giftId
		{
			get { return _giftId; }
			set { _giftId = value; }
		}
	}
}
