/*
 * Login request with an id string, a ulong key and a client version string, all required. key has
 * the same type as LoginAns.key. clientVersion also appears in LoginReq, but at tag 4 there rather
 * than tag 3 here.
 */
namespace obritia.Login
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LoginByKeyReq
	{
		private string _id;
		private ulong _key;
		private string _clientVersion;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string clientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value; }
		}
	}
}
