/*
 * Catalog entry for one product. It holds a product code and class type, four uint prices, a cash
 * price string, an IAP id, an icon name, a display name and a description, a forceServer flag, and
 * a repeated list of ItemInfo contents. Fields 1 to 12 are required and written every time. Only
 * the item list at tag 13 is repeated, and it may be empty.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ProductInfo
	{
		private uint _productCode;
		private uint _classType;
		private uint _bpPrice;
		private uint _gemPrice;
		private uint _goldPrice;
		private uint _dollarPrice;
		private string _cashPrice;
		private string _iapId;
		private string _iconName;
		private string _name;
		private string _desc;
		private bool _forceServer;
		private readonly global::System.Collections.Generic.List<obritia.Shop.ItemInfo> _items = new global::System.Collections.Generic.List<obritia.Shop.ItemInfo>();
		/// <summary>
		/// productCode is the same uint that ProductBuyReq sends under tag 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"productCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint productCode
		{
			get { return _productCode; }
			set { _productCode = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		/// <summary>
		/// The four numeric prices are separate uint varints, and a price of 0 is still sent.
		/// bpPrice 0, for example, takes two bytes: a tag byte and a zero byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"bpPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bpPrice
		{
			get { return _bpPrice; }
			set { _bpPrice = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"gemPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gemPrice
		{
			get { return _gemPrice; }
			set { _gemPrice = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"goldPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldPrice
		{
			get { return _goldPrice; }
			set { _goldPrice = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"dollarPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dollarPrice
		{
			get { return _dollarPrice; }
			set { _dollarPrice = value; }
		}
		/// <summary>
		/// cashPrice is a string rather than a number, so its text is carried as given and this
		/// contract does no numeric parsing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"cashPrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string cashPrice
		{
			get { return _cashPrice; }
			set { _cashPrice = value; }
		}
		/// <summary>
		/// iapId is a plain length-prefixed string. Unlike productCode, it is not a number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"iapId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string iapId
		{
			get { return _iapId; }
			set { _iapId = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"iconName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string iconName
		{
			get { return _iconName; }
			set { _iconName = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
		/// <summary>
		/// forceServer is a bool varint holding 0 or 1. Because the field is required, false is
		/// written too.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"forceServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool forceServer
		{
			get { return _forceServer; }
			set { _forceServer = value; }
		}
		/// <summary>
		/// items has no setter. protobuf-net adds decoded ItemInfo entries into the list made with
		/// the object, so a product with no items reads back with an empty list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.ItemInfo> items
		{
			get { return _items; }
		}
	}
}
