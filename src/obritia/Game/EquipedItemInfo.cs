/*
 * Pairs an ItemInstance with an equipped flag and a 64-bit iid for protobuf-net. All three fields
 * are required and therefore always written.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class EquipedItemInfo
	{
		private bool _equiped;
		private obritia.Game.ItemInstance _info;
		/// <summary>
		/// iid is a ulong varint, so large values take up to ten bytes.
		/// </summary>
		private ulong _iid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"equiped", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool equiped
		{
			get { return _equiped; }
			set { _equiped = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.ItemInstance info
		{
			get { return _info; }
			set { _info = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"iid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
	}
}
