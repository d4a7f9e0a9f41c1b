/*
 * A message with no fields: when serialized it writes zero bytes, so only its type carries
 * meaning.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DestroyObjectNoti
	{
	}
}
