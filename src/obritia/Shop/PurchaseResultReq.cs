/*
 * Gift check exchange: CheckGiftReq sends an opaque JSON string, and CheckGiftAns answers with a
 * required success flag and an optional giftGem count.
 */
using System.ComponentModel;
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class CheckGiftReq
	{
		private string _jsonData;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"jsonData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string jsonData
		{
			get { return _jsonData; }
			set { _jsonData = value; }
		}
	}

	[global::ProtoBuf.ProtoContractAttribute()]
	public class CheckGiftAns
	{
		private bool _success;
		/// <summary>
		/// Starts at 0 to match its DefaultValue, so a reply with no gift omits the field and
		/// decodes as 0.
		/// </summary>
		private uint _giftGem = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"giftGem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint giftGem
		{
			get { return _giftGem; }
			set { _giftGem = value; }
		}
	}
}
