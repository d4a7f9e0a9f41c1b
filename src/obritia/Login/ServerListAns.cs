/*
 * Wraps a repeated list of ServerItem entries under tag 1. The list is made with the object and
 * filled through the getter on read, so an empty answer yields an empty list rather than null.
 */
namespace obritia.Login
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ServerListAns
	{
		private readonly global::System.Collections.Generic.List<obritia.Login.ServerItem> _servers = new global::System.Collections.Generic.List<obritia.Login.ServerItem>();
		[global::ProtoBuf.ProtoMember(1, Name = @"servers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Login.ServerItem> servers
		{
			get { return _servers; }
		}
	}
}
