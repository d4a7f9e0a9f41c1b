/*
 * Request contract sending a store purchase for verification, with iapId, orderId, trid,
 * signature, originalData, a price and a sandbox flag. Only sandbox is optional, and it is written
 * only when true.
 */
using System.ComponentModel;
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class PurchaseVerificationReq
	{
		private string _iapId;
		private string orderIdField;
		private string _trid;
		private string signatureField;
		private string _originalData;
		private uint _price;
		/// <summary>
		/// Starts false to match its DefaultValue, so a request that never sets sandbox sends no
		/// tag 6 and decodes as false.
		/// </summary>
		private bool _sandbox = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"iapId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string iapId
		{
			get { return _iapId; }
			set { _iapId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"orderId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string orderId
		{
			get { return orderIdField; }
			set { orderIdField = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"trid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string trid
		{
			get { return _trid; }
			set { _trid = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"signature", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string signature
		{
			get { return signatureField; }
			set { signatureField = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"originalData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string originalData
		{
			get { return _originalData; }
			set { _originalData = value; }
		}
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"sandbox", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool sandbox
		{
			get { return _sandbox; }
			set { _sandbox = value; }
		}
		/// <summary>
		/// price is declared before sandbox but carries tag 7. Wire order and identity follow tag
		/// numbers, so reordering members here changes nothing on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint price
		{
			get { return _price; }
			set { _price = value; }
		}
	}
}
