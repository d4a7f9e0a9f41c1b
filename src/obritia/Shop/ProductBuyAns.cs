/*
 * Purchase answer with a required error code, a required 64-bit trid and a repeated ItemInfo list.
 * The list is filled through its getter, so an answer with no items reads back as an empty list.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ProductBuyAns
	{
		private obritia.Shop.ProductBuyAns.Error _errorCode;
		private ulong _trid;
		private readonly global::System.Collections.Generic.List<obritia.Shop.ItemInfo> _items = new global::System.Collections.Generic.List<obritia.Shop.ItemInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.ProductBuyAns.Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		/// <summary>
		/// trid is a ulong varint and is written even when it is 0, because the field is required.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"trid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong trid
		{
			get { return _trid; }
			set { _trid = value; }
		}
		[global::ProtoBuf.ProtoMember(3, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.ItemInfo> items
		{
			get { return _items; }
		}

		/// <summary>
		/// The 0 value of this enum is CartridgeStoreKit and E_OK is 1. A new ProductBuyAns
		/// therefore reads as CartridgeStoreKit until errorCode is set, so E_OK has to be assigned
		/// explicitly.
		/// </summary>
		public enum Error
		{
			[global::ProtoBuf.ProtoEnum(Name = @"CartridgeStoreKit", Value = 0)]
			CartridgeStoreKit = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"E_OK", Value = 1)]
			E_OK = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"E_INVALID_CLASS", Value = 2)]
			E_INVALID_CLASS = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"E_INVALID_CODE", Value = 3)]
			E_INVALID_CODE = 3
		}
	}
}
