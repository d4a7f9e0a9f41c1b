/*
 * Login request with id, pw, udid and clientVersion strings plus a Platform value, five required
 * fields numbered 1 to 5. Strings go out as length-prefixed UTF-8, so an id of "abc" takes three
 * bytes plus a length byte and a tag byte.
 */
namespace obritia.Login
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LoginReq
	{
		private string _id;
		private string _pw;
		private string _udid;
		private string _clientVersion;
		private obritia.Login.Platform _platform;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pw", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string pw
		{
			get { return _pw; }
			set { _pw = value; }
		}
		/// <summary>
		/// udid also appears at tag 1 of ProductBuyReq, with the same string type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string clientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value; }
		}
		/// <summary>
		/// platform goes out as the integer value of the Platform enum, a plain varint under
		/// TwosComplement.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Login.Platform platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
	}
}
