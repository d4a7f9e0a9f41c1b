namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ProductBuyAns
	{
		private obritia.Shop.ProductBuyAns.Error _errorCode;
		private ulong _trid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.ProductBuyAns.Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"trid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong trid
		{
			get { return _trid; }
			set { _trid = value; }
		}

		public enum Error
		{
			[global::ProtoBuf.ProtoEnum(Name = @"CartridgeStoreKit", Value = 0)]
			CartridgeStoreKit = 0
		}
	}
}
