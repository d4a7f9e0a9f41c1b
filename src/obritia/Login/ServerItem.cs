/*
 * One server endpoint: an ip string and a port as a uint varint, both required. ServerListAns
 * holds these as its repeated entries.
 */
namespace obritia.Login
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ServerItem
	{
		private string _ip;
		private uint _port;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ip
		{
			get { return _ip; }
			set { _ip = value; }
		}
		/// <summary>
		/// A port such as 8080 needs 13 bits, so it takes two varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint port
		{
			get { return _port; }
			set { _port = value; }
		}

		public enum State
		{
		}
	}
}
