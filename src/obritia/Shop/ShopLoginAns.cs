/*
 * Login reply as a protobuf-net message: a required chatRoomNo varint and a repeated list of
 * notice strings under tag 2.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ShopLoginAns
	{
		private uint _chatRoomNo;
		/// <summary>
		/// Get-only and never null; with no notices, the encoding holds no tag-2 entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _notice = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chatRoomNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint chatRoomNo
		{
			get { return _chatRoomNo; }
			set { _chatRoomNo = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name = @"notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> notice
		{
			get { return _notice; }
		}
	}
}
