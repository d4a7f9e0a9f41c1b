/*
 * Defines an empty protobuf-net message that serializes to zero bytes.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ResetRoomNoti
	{
	}
}
