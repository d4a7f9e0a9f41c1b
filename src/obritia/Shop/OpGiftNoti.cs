/*
 * Notification that lists gifts; each GiftInfo holds a gift id, a description string and its own
 * list of ItemInfo. Both lists are made with their owner and filled through their getters on read.
 * A notice with no gifts, or a gift with no items, therefore reads back as an empty list. A gift's
 * giftId has the same uint type as OpRecvGiftReq.giftId.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class OpGiftNoti
	{
		private readonly global::System.Collections.Generic.List<obritia.Shop.OpGiftNoti.GiftInfo> _gifts = new global::System.Collections.Generic.List<obritia.Shop.OpGiftNoti.GiftInfo>();
		[global::ProtoBuf.ProtoMember(1, Name = @"gifts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.OpGiftNoti.GiftInfo> gifts
		{
			get { return _gifts; }
		}

		/// <summary>
		/// GiftInfo is its own nested contract, encoded as a length-delimited sub-message under tag
		/// 1 of the outer message, one entry per gift.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GiftInfo
		{
			private uint _giftId;
			private string _desc;
			private readonly global::System.Collections.Generic.List<obritia.Shop.ItemInfo> _items = new global::System.Collections.Generic.List<obritia.Shop.ItemInfo>();
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint giftId
			{
				get { return _giftId; }
				set { _giftId = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string desc
			{
				get { return _desc; }
				set { _desc = value; }
			}
			/// <summary>
			/// items is repeated and has no IsRequired. Each ItemInfo becomes a separate tag-3
			/// entry, written in list order.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Shop.ItemInfo> items
			{
				get { return _items; }
			}
		}
	}
}
