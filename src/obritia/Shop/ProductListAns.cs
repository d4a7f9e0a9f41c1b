/*
 * Reply message holding one purchaseId, which protobuf-net writes as a required varint under field
 * tag 1.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ProductListAns
	{
		private uint _purchaseId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"purchaseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint purchaseId
		{
			get { return _purchaseId; }
			set { _purchaseId = value; }
		}
	}
}
