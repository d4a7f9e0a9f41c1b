/*
 * Request that carries one required uint, useGem, as a varint under tag 1.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class BuyTowerKeyReq
	{
		private uint _useGem;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"useGem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint useGem
		{
			get { return _useGem; }
			set { _useGem = value; }
		}
	}
}
