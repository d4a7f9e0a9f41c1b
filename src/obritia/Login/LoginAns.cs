/*
 * Login answer with an error code, a ulong key, a uint usn and an optional nested ServerListAns.
 * The first three fields are required. serverList is optional, so a null value is left off the
 * wire and stays null on the reading side. The key has the same type as LoginByKeyReq.key.
 */
namespace obritia.Login
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LoginAns
	{
		private obritia.Login.LoginAns.Error _errorCode;
		private ulong _key;
		private uint _usn;
		private obritia.Login.ServerListAns _serverList;
		/// <summary>
		/// NoErr is 0, so a new LoginAns reports NoErr until errorCode is set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Login.LoginAns.Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		/// <summary>
		/// A ulong as a TwosComplement varint takes 1 to 10 bytes depending on its size; any value
		/// of 2^63 or above takes all ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"usn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		/// <summary>
		/// Because this member is optional and may come back null, readers check it before they
		/// reach servers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"serverList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Login.ServerListAns serverList
		{
			get { return _serverList; }
			set { _serverList = value; }
		}

		/// <summary>
		/// Each value from 0 to 3 is pinned on the wire by its ProtoEnum Value. Renumbering one
		/// changes what the other side decodes.
		/// </summary>
		public enum Error
		{
			[global::ProtoBuf.ProtoEnum(Name = @"NoErr", Value = 0)]
			NoErr = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"VersionMismatch", Value = 1)]
			VersionMismatch = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"InvalidClient", Value = 2)]
			InvalidClient = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"Partial", Value = 3)]
			Partial = 3
		}
	}
}
