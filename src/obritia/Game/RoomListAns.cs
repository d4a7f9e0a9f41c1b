/*
 * Defines a protobuf-net message holding a single required uint, totalUserCount, under tag 1.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RoomListAns
	{
		private uint _totalUserCount;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"totalUserCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint totalUserCount
		{
			get { return _totalUserCount; }
			set { _totalUserCount = value; }
		}
	}
}
