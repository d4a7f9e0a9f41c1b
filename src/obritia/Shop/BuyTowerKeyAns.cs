/*
 * Answer with one required error code under tag 1. The Error enum names only eSuccess = 0, which
 * is also the value a new instance starts with.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class BuyTowerKeyAns
	{
		private obritia.Shop.BuyTowerKeyAns.Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.BuyTowerKeyAns.Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		public enum Error
		{
			[global::ProtoBuf.ProtoEnum(Name = @"eSuccess", Value = 0)]
			eSuccess = 0
		}
	}
}
