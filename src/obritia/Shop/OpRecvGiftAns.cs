/*
 * Answer with a required success flag and a repeated ItemInfo list. The list is filled through the
 * getter on read and is empty, not null, when no items arrive, even if success is true.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class OpRecvGiftAns
	{
		private bool _success;
		private readonly global::System.Collections.Generic.List<obritia.Shop.ItemInfo> _items = new global::System.Collections.Generic.List<obritia.Shop.ItemInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.ItemInfo> items
		{
			get { return _items; }
		}
	}
}
