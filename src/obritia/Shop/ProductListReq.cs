/*
 * Request message for a product list, encoded with protobuf-net: classType and lang are sent as
 * required varints under tags 1 and 2.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ProductListReq
	{
		private uint _classType;
		private obritia.Shop.Lang _lang;
		private obritia.Shop.PurchaseSyncReq _sync;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		/// <summary>
		/// Optional embedded PurchaseSyncReq under tag 3, so the same request can also carry
		/// PurchaseInfo records; while it is null, protobuf-net writes nothing for it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sync", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Shop.PurchaseSyncReq sync
		{
			get { return _sync; }
			set { _sync = value; }
		}
	}
}
