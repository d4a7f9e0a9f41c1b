/*
 * Protobuf-net contract with no fields, so its body serializes to zero bytes.
 */
namespace obritia.Login
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LogoutReq
	{
	}
}
