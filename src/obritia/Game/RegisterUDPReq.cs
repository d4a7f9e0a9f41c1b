/*
 * Defines a protobuf-net message of three required uints: usn, objectId and roomNo under tags 1 to
 * 3.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RegisterUDPReq
	{
		private uint _usn;
		private uint _objectId;
		private uint _roomNo;
		/// <summary>
		/// usn sits at tag 1 here, as in RegisterUDPAns and KeepAliveReq, while objectId moves to
		/// tag 2 and roomNo takes tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"usn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roomNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomNo
		{
			get { return _roomNo; }
			set { _roomNo = value; }
		}
	}
}
