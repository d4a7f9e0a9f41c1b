/*
 * Defines a protobuf-net message with one required field, type, of obritia.Game.RoomType, encoded
 * in the TwosComplement format under tag 1.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RoomListReq
	{
		private obritia.Game.RoomType _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.RoomType type
		{
			get { return _type; }
			set { _type = value; }
		}
	}
}
