/*
 * Batch message sent with protobuf-net: a required udid string and a nowGem count, then any number
 * of PurchaseInfo records as repeated field 3.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class PurchaseSyncReq
	{
		private string _udid;
		private uint _nowGem;
		/// <summary>
		/// The list is created with the object and has no setter, so callers can only add to it. An
		/// empty list writes no field-3 entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Shop.PurchaseInfo> _infos = new global::System.Collections.Generic.List<obritia.Shop.PurchaseInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nowGem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint nowGem
		{
			get { return _nowGem; }
			set { _nowGem = value; }
		}
		[global::ProtoBuf.ProtoMember(3, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.PurchaseInfo> infos
		{
			get { return _infos; }
		}
	}
}
