/*
 * Reply contract for a purchase verification. It echoes iapId and orderId and reports success
 * along with addGem and addGold amounts. The first five members are required and always written;
 * statusCode is optional and sent only when nonzero.
 */
using System.ComponentModel;
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class PurchaseVerificationAns
	{
		private string _iapId;
		/// <summary>
		/// This backing field is named differently from the others, but serialization goes through
		/// the orderId property and its tag 2.
		/// </summary>
		private string orderIdField;
		private bool _success;
		private uint _addGem;
		private uint _addGold;
		/// <summary>
		/// Defaults to 0 like its DefaultValue attribute, so an unset statusCode is omitted on the
		/// wire and read back as 0.
		/// </summary>
		private uint _statusCode = default(uint);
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
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"addGem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint addGem
		{
			get { return _addGem; }
			set { _addGem = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"addGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint addGold
		{
			get { return _addGold; }
			set { _addGold = value; }
		}
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"statusCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint statusCode
		{
			get { return _statusCode; }
			set { _statusCode = value; }
		}
	}
}
