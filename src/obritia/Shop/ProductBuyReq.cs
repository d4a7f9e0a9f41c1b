/*
 * Purchase request with the device udid, a product code, the character's name, class type, number
 * and level, and a local date-time string, as seven required fields numbered 1 to 7. charName and
 * charNo also appear in TowerResultReq at other tags (2 and 1 there, 3 and 5 here); classType is
 * tag 4 in both.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ProductBuyReq
	{
		private string _udid;
		private uint _productCode;
		private string _charName;
		private uint _classType;
		private uint _charNo;
		private uint _charLevel;
		private string _localDateTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		/// <summary>
		/// productCode has the same uint type as ProductInfo.productCode, so a catalog entry's code
		/// can be sent here directly.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"productCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint productCode
		{
			get { return _productCode; }
			set { _productCode = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		/// <summary>
		/// charLevel is a uint varint; levels up to 127 fit in one byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"charLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charLevel
		{
			get { return _charLevel; }
			set { _charLevel = value; }
		}
		/// <summary>
		/// localDateTime travels as free text. This contract applies no date format, so sender and
		/// receiver have to agree on one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"localDateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localDateTime
		{
			get { return _localDateTime; }
			set { _localDateTime = value; }
		}
	}
}
